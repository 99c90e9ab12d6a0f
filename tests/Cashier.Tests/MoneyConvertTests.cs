/*
 * Checks yuan–fen conversion both ways (1 yuan = 100 fen), from text and decimals, with unparsable
 * text and rounding.
 */
using Cashier.Common.Share;
using Shared.Util.Helper;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Payment amounts travel in fen to the pay services and back in yuan.</summary>
    public class MoneyConvertTests
    {
        [Fact]
        public void YuanAndFenConvertBothWays()
        {
            Assert.Equal(150, MoneyConvertHelper.YuanToFen("1.5"));
            Assert.Equal(1.5m, MoneyConvertHelper.FenToYuan(150));
            // Unparsable text gives 0.00 instead of throwing.
            Assert.Equal(0.00m, MoneyConvertHelper.FenToYuan("x", 2));
        }

        [Fact]
        public void YuanWithMoreThanTwoDecimalsRoundsToTheNearestFen()
        {
            // 12.346 yuan is 1234.6 fen, which rounds to 1235. The decimal and string versions
            // agree.
            Assert.Equal(1235, MoneyHelper.YuanToFen(12.346m));
            Assert.Equal(1235, MoneyConvertHelper.YuanToFen("12.346"));
        }
    }
}
