/*
 * Receipt printer for a USB channel with empty print steps. InitCmd and End do nothing, Init
 * returns a completed task, and Start returns true, so the channel receives only what the action
 * sends.
 */
using Printer.HardwareDevice.Device.Printer;
using Printer.HardwareDevice.Interface;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Printer.Receipt
{
    public class UsbPrinter : PrinterBase
    {
        public override string DeviceId { get; }
        public UsbPrinter(ICommunicationChannel channel) : base(channel) { }

        public override void InitCmd()
        {
            return;
        }

        public override Task Init()
        {
            return Task.FromResult(0);
        }

        public override bool Start()
        {
            return true;
        }

        public override void End()
        {

        }
    }
}
