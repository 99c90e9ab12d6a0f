/*
 * Receipt printer with every print step empty: Init completes at once, InitCmd and End do nothing,
 * and Start returns true, so a run writes only the action's data.
 */
using Printer.HardwareDevice.Interface;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Printer.Receipt
{
    /// <summary>
    /// win底层驱动
    /// </summary>
    public class DrivePrinter : PrinterBase
    {
       public override string DeviceId { get; }
        public DrivePrinter(ICommunicationChannel channel) : base(channel) { }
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
