using Cashier.Common.Validation;
using Shared.Util.Helper;

namespace Cashier.Infrastructure.Global
{
    /// <summary>
    /// 输入的金额、重量校验：不合格时抛出 ValidationException，提示文字即异常消息
    /// </summary>
    public static class PriceAssests
    {
        /// <summary>
        /// 金额文本转金额：必须是数字，最多两位小数，不超过订单最大金额
        /// </summary>
        /// <param name="amountString">输入的金额</param>
        public static decimal EnsureAmount(string amountString) => amountString.EnsureAmount();

        /// <summary>
        /// 重量（或计数）检查：必须是大于0的数字，不超过当前称重单位的上限；单位为克时只能是整数
        /// </summary>
        /// <param name="quantityString">输入的数量</param>
        /// <param name="weightName">提示中的名称，如"重量"、"计数"</param>
        public static void CheckWeightQuantity(string quantityString, string weightName)
        {
            // The first failing check throws, so unparseable text reports a format error rather
            // than a range error. TryParse uses the current culture.
            Assert.True(decimal.TryParse(quantityString, out var quantity), $"{weightName}格式不正确，当前输入值为：{quantityString}");
            Assert.True(quantity > 0, $"{weightName}必须大于0");
            Assert.True(quantity <= ShareData.WeightMax, $"{weightName}不能大于{ShareData.WeightMax}");
            // With WeightCanDecimal false, 2.0 passes and 2.5 fails.
            Assert.True(ShareData.WeightCanDecimal || quantity == decimal.Truncate(quantity), $"{weightName}只能输入整数");
        }
    }
}
