/*
 * Checks the values a batch stock-in line derives: the subtotal is quantity times purchase price,
 * and a warning depends on the purchase price set against the selling price.
 */
using Product.Model;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Stock: a batch stock-in line prices its quantity and warns when the purchase price leaves little margin.</summary>
    public class StockTests
    {
        [Fact]
        public void QuantityTimesPurchasePriceAndAThinMarginWarns()
        {
            int totals = 0;
            // The callback counts recalculations, and setting the quantity and then the purchase
            // price fires it twice.
            var line = new BetchInOrOutStockInfo { Price = 10m, AllPriceCallBack = () => totals++ };
            line.InStockNumber = "3";
            line.PurPrice = "8.5";

            // 3 × 8.5 = 25.5. A purchase price of 8.5 against a selling price of 10 warns, while 5
            // does not.
            Assert.Equal(25.5m, line.PurPriceSubtotal);
            Assert.True(line.ShowWarn);
            Assert.Equal(8.5m, line.UsePurPrice);
            Assert.Equal(2, totals);

            line.PurPrice = "5";
            Assert.Equal(15m, line.PurPriceSubtotal);
            Assert.False(line.ShowWarn);
        }

        [Fact]
        public void NoSellingPriceGivesNoWarning()
        {
            // With no selling price, 2 × 1 still gives a subtotal of 2, but no warning is raised.
            var line = new BetchInOrOutStockInfo { InStockNumber = "2" };
            line.PurPrice = "1";
            Assert.Equal(2m, line.PurPriceSubtotal);
            Assert.False(line.ShowWarn);
        }
    }
}
