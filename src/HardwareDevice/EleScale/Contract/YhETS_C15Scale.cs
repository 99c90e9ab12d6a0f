/*
 * Adds nothing to AclasOs2xScale, so this scale uses that class's connection, polling and parsing
 * unchanged.
 */
using HardwareDevice.Enums;
using HardwareDevice.EleScale.DataTransfer;
using Printer.HardwareDevice.Device.Channel;
using NLog;
using HardwareDevice.ImportDll;

namespace HardwareDevice.EleScale.Contract
{
    public class YhETS_C15Scale : AclasOs2xScale
    {
        public YhETS_C15Scale(SerialPortChannel serialPortChannel)
            : base(serialPortChannel)
        {

        }
    }
}
