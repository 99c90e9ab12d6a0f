using Cashier.Common.Enums;
using Cashier.Common.Util;
using System.Text.RegularExpressions;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Orders: each sale, refund and recharge gets an order number of its own kind.</summary>
    public class OrderNoTests
    {
        [Fact]
        public void OrderNumbersCarryTheirKindThePosNumberAndTheTime()
        {
            Assert.Matches(new Regex(@"^LSXSW\d{8}\d{12}\d{6}$"), OrderNoUtil.GetOrderNo());
            Assert.StartsWith("LSTHW", OrderNoUtil.GetOrderNo(MiveDorSaleOrderType.Return));
            Assert.StartsWith("LSCZW", OrderNoUtil.GetOrderNo(MiveDorSaleOrderType.Recharge));
            Assert.Matches(new Regex(@"^LSN7W\d{18}$"), OrderNoUtil.GetTerminalTrace(isN7: true));
        }
    }
}
