/*
 * StringParse.ReplaceArgs pads a cell to its column width, counting each Chinese character as two
 * columns and filling with the character of the line style. It wraps text longer than the width
 * and can leave the last column without trailing fill. The other tests check that reprinted slips
 * start with the reprint mark and that cloud-printer XML keeps the columns of a row with a line
 * style.
 */
using Printer.Model;
using Printer.Template.Enums;
using Printer.Template.Helper;
using Printer.Template.Receipt;
using Printer.Template.Receipt.Template;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Receipt printing: a text cell is padded to its column, a Chinese character taking two columns.</summary>
    public class ReceiptTextTests
    {
        [Fact]
        public void ChineseTakesTwoColumnsWhenAligning()
        {
            // "合计a" takes 2+2+1 = 5 of the 10 columns, so the 5 fill characters split into 2
            // before and 3 after.
            Assert.Equal("--合计a---", StringParse.ReplaceArgs("合计a", 10, AlignStyle.Center, FontStyle.NomalFont, LineStyle.MiddleLine));
            Assert.Equal("     12.50", StringParse.ReplaceArgs("12.50", 10, AlignStyle.Right, FontStyle.NomalFont, LineStyle.None));
            // The double-width font halves the 14 columns to 7: "合计" takes 4 of them and 3 spaces
            // fill the rest.
            Assert.Equal("合计   ", StringParse.ReplaceArgs("合计", 14, AlignStyle.Left, FontStyle.WidthBold, LineStyle.None));
        }

        [Fact]
        public void AnEmptyCellIsAFullRuleAndTheLastColumnGetsNoTrailingFill()
        {
            // Empty text with width 6 becomes six '=' characters.
            Assert.Equal("======", StringParse.ReplaceArgs("", 6, AlignStyle.Left, FontStyle.NomalFont, LineStyle.DoubleLine));
            // With the last argument false, "7.00" gets no fill up to width 8.
            Assert.Equal("7.00", StringParse.ReplaceArgs("7.00", 8, AlignStyle.Left, FontStyle.NomalFont, LineStyle.None, false));
        }

        [Fact]
        public void ALongCellWrapsOntoAPaddedNextRow()
        {
            // "合计金额12" fills the first row's 10 columns exactly (4×2+2); ".50" and 7 spaces pad
            // the second row to 10.
            Assert.Equal("合计金额12" + Environment.NewLine + ".50       ", StringParse.ReplaceArgs("合计金额12.50", 10, AlignStyle.Left, FontStyle.NomalFont, LineStyle.None));
        }

        [Fact]
        public void AReprintedRefundRequestSlipStartsWithTheReprintMark()
        {
            var slip = new Order.Main.OrderPrint.AfterSalesTaskOrderPrintInTicket { IsRecover = true, values = new List<Cashier.Common.Print.VariableValueTemplate>() };
            slip.BuildTemplateData();
            // The reprint mark is the first row even though every value is empty.
            Assert.Equal("（补打）", slip.RowTemplateDatas[0].Content);
        }

        [Fact]
        public void AReprintedSelfDeliverySlipStartsWithTheReprintMark()
        {
            // The slip reads the remark, goods and customer entries, so each is given (empty).
            var values = new[] { "remark", "goodInfo", "customer" }.Select(k => new Cashier.Common.Print.VariableValueTemplate { Key = k }).ToList();
            var slip = new Order.Main.OrderPrint.SelfTakeoutOrderPrintInTicket { IsRecover = true, values = values };
            slip.BuildTemplateData();
            Assert.Equal("（补打）", slip.RowTemplateDatas[0].Content);
        }

        [Fact]
        public void ACloudReceiptKeepsTheColumnsOfARowWithALineStyle()
        {
            var columns = new List<ColumnTemplate> { new() { Content = "合计", Percent = 50 }, new() { Content = "12.50", Percent = 50 } };
            var row = new RowTemplate { ControlType = ControlType.MuilColums, LineStyle = LineStyle.MiddleLine, Content = columns };

            var xml = CloudPrinterTemplate.GenerateXmlTemplate(new CloudReceiptPrinter("SN1"), new List<RowTemplate> { row });

            // The second column's text still appears in its own text element after the XML is
            // built.
            Assert.Contains(">12.50</text>", xml);
        }
    }
}
