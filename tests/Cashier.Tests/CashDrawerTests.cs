using Printer.Template.Receipt;
using System.Text;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>The cash drawer's two pulses, built from their command strings, keep their bytes (OpenCash sends them as Latin1).</summary>
    public class CashDrawerTests
    {
        [Fact]
        public void DrawerPulsesKeepTheirBytes()
        {
            var pulses = new PrintContentParse().BuildOpenCashBoxContent().Select(c => Encoding.Latin1.GetBytes(c.Content.ToString()));
            Assert.Equal(new[] { new byte[] { 0x1B, 0x70, 0x00, 0x3C, 0xE1 }, new byte[] { 0x1B, 0x70, 0x01, 0x64, 0xC8 } }, pulses);
        }
    }
}
