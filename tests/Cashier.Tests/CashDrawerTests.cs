using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>The cash drawer's pulses that PrinterVisualService.OpenCash sends reach the network printer with their bytes.</summary>
    public class CashDrawerTests
    {
        [Fact]
        public void DrawerPulsesReachThePrinterWithTheirBytes()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var visual = ReceiptPrinterTests.PrinterOn(listener);

            // The drawer's printer as the settings page offers it (GetOpenCashAllPrinter).
            visual.OpenCash(visual.GetOpenCashAllPrinter()[0].Item2);

            var pulses = new byte[] { 0x1B, 0x70, 0x00, 0x3C, 0xE1, 0x1B, 0x70, 0x01, 0x64, 0xC8 };
            Assert.True(ReceiptPrinterTests.Receive(listener, pulses).AsSpan().IndexOf(pulses) >= 0);
        }
    }
}
