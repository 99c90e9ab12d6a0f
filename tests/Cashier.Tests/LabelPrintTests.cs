using Printer.Template.Receipt;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Label printing: millimetres become printer dots at the label printer's 203 dpi.</summary>
    public class LabelPrintTests
    {
        [Fact]
        public void A40MmLabelAt203DpiIs320DotsWide()
        {
            Assert.Equal(320, new LabelContentParse().MapMmToDots(203, 40));
        }
    }
}
