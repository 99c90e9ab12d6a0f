/*
 * Label printer for a Bluetooth channel. Start sends the TSPL Cls command and End sends the
 * TSPL.Print(1, 1) command, both UTF-8 encoded and neither awaited. Init awaits the channel's
 * Init, and InitCmd forwards to the channel.
 */
using Printer.HardwareDevice.Helper;
using Printer.HardwareDevice.Instruction;
using Printer.HardwareDevice.Interface;
using System;
using System.Text;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Printer.Label
{
    public class LabelBluetoothPrinter : PrinterBase
    {
        public override string DeviceId { get; }
        public LabelBluetoothPrinter(ICommunicationChannel channel) : base(channel) { }

        public override async Task Init()
        {
          await  _channel.Init();
          
        }

        public override void InitCmd()
        {
            _channel.InitCmd();
        }

        public override bool Start()
        {
            _channel.SendAsync(
                EncoderHelper.GetBytes(TSPL.Cls(), "UTF-8"));
            return true;
        }

        public override void End()
        {
            // The discard makes the fire-and-forget explicit, so PrintProcess treats End as done
            // as soon as the send is started.
            _ = _channel.SendAsync(EncoderHelper.GetBytes(TSPL.Print(1, 1), "UTF-8"));
        }
    }
}
