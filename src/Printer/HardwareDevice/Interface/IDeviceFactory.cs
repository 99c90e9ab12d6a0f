/*
 * Builds an IHardwareDevice from a DeviceConfig.
 */
using Printer.HardwareDevice.Paramter;

namespace Printer.HardwareDevice.Interface
{
    public interface IDeviceFactory
    {
        IHardwareDevice CreateDevice(DeviceConfig config);
    }
}
