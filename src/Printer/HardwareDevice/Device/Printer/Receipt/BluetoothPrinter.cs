/*
 * Receipt printer whose Start only returns true and whose End does nothing, so a print run sends
 * only what the action writes. Init awaits the channel's Init, and InitCmd is a no-op.
 */
using Printer.HardwareDevice.Interface;
using System;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Printer.Receipt
{
    public class BluetoothPrinter : PrinterBase
    {
        public override string DeviceId { get; }
        public BluetoothPrinter(ICommunicationChannel channel) : base(channel) { }


        public override bool Start()
        {
            return true;
        }

        public override void End()
        {
        }

        public override async Task Init()
        {
           await _channel.Init();
        }

        public override void InitCmd()
        {
            return;
        }
    }
}
