/*
 * Label printer whose Start always returns true and whose End sends nothing, so a print run writes
 * only what the caller's action sends. Init and InitCmd forward to the channel.
 */
using Printer.HardwareDevice.Helper;
using Printer.HardwareDevice.Instruction;
using Printer.HardwareDevice.Interface;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Printer.Label
{
    public class UsbLabelPrint : PrinterBase
    {
        public UsbLabelPrint(ICommunicationChannel channel) : base(channel) { }
        public override string DeviceId { get; }
        public override Task Init()
        {
            return _channel.Init();
        }

        public override void InitCmd()
        {
           _channel.InitCmd();
        }
        public override void End()
        {

        }

        public override bool Start()
        {
          return  true;
        }
    }
}
