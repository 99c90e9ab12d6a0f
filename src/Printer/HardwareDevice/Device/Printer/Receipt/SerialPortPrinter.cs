/*
 * Receipt printer for a serial channel whose print steps add nothing. Init completes immediately,
 * InitCmd and End are empty, and Start returns true before the action runs.
 */
using Printer.HardwareDevice.Interface;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Printer.Receipt
{
    public class SerialPortPrinter : PrinterBase
    {
        public override string DeviceId { get; }
        public SerialPortPrinter(ICommunicationChannel channel) : base(channel) { }
    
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

        public override Task Init()
        {
            return Task.FromResult(0);
        }
    }
}
