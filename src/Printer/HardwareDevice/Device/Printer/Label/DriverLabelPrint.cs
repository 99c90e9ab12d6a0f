/*
 * Label printer that brackets each print run with TSPL commands encoded as UTF-8. Start sends the
 * TSPL Cls command, End sends the command built by TSPL.Print(1, 1), and Init and InitCmd pass
 * straight through to the channel.
 */
using Printer.HardwareDevice.Helper;
using Printer.HardwareDevice.Instruction;
using Printer.HardwareDevice.Interface;
using System.Text;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Printer.Label
{
    public class DriverLabelPrint:PrinterBase
    {
        public DriverLabelPrint(ICommunicationChannel channel) : base(channel) { }
        public override string DeviceId { get; }
        public override Task Init()
        {
            return _channel.Init();
        }

        public override void InitCmd()
        {
           _channel.InitCmd();
        }
        public void Print()
        {
            // Sends ESC @, the ESC/POS initialize sequence, without awaiting it, so Print returns
            // before the write finishes.
            _channel.SendAsync(new byte[] { 0x1B, 0x40 });
        }

        public override bool Start()
        {
             // The send is not awaited, so Start returns true before the write completes, and a
             // failed write does not change that result.
             _channel.SendAsync(
                 EncoderHelper.GetBytes(TSPL.Cls(), "UTF-8"));
            return true;
        }

        public override void End()
        {
            _ = _channel.SendAsync(EncoderHelper.GetBytes(TSPL.Print(1, 1), "UTF-8"));
        }
    }
}
