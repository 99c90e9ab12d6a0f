/*
 * Receipt printer that adds no framing of its own. Init returns a completed task, InitCmd and End
 * are empty, and Start returns true, so only the action's bytes reach the channel.
 */
using System.Threading.Tasks;
using Printer.HardwareDevice.Device.Printer;
using Printer.HardwareDevice.Interface;

namespace Printer.HardwareDevice.Device.Printer.Receipt
{
    public class GenericPrinter : PrinterBase
    {
        public override string DeviceId { get; }
        public GenericPrinter(ICommunicationChannel channel) : base(channel) { }
        public override Task Init()
        {
            return Task.FromResult(0);
        }

        public override void InitCmd()
        {
            return;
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
