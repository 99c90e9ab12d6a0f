/*
 * Checks PriceHelper's discount ratio, its rounding of amounts and quantities, and its amount
 * limits, using fixed values.
 */
using Shared.Util.Helper;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Selling: the amount rules a cart line and an order total go through.</summary>
    public class PriceTests
    {
        [Fact]
        public void DiscountIsThePriceRatioAndAmountsRoundToFen()
        {
            // Discounting 100 to 80 gives 0.8, and an original price of zero gives 0 instead of
            // failing.
            Assert.Equal(0.8m, PriceHelper.ComputeDiscountValue(100m, 80m));
            Assert.Equal(0m, PriceHelper.ComputeDiscountValue(0m, 80m));
            // Amounts round to two places, so 1.005 becomes 1.01; quantities keep three, so 1.2346
            // becomes 1.235.
            Assert.Equal(1.01m, PriceHelper.RoundAmount(1.005m));
            Assert.Equal(1.235m, PriceHelper.RoundQuantity(1.2346m));
        }

        [Fact]
        public void AmountsWithMoreThanTwoPlacesOrOverTheMaximumAreRefused()
        {
            // 1.500 has only zeros past the second place, so it passes; 1.505 does not.
            PriceHelper.CheckAmount(1.500m);
            Assert.ThrowsAny<System.Exception>(() => PriceHelper.CheckAmount(1.505m));
            Assert.ThrowsAny<System.Exception>(() => PriceHelper.CheckAmount(PriceHelper.MaxOrderAmount + 1));
        }
    }
}
