using Shared.Util.Helper;

namespace Cashier.Common.Validation
{
    /// <summary>
    /// 输入金额的校验：不合格时抛出 ValidationException 或 PriceHelper 的异常，提示文字即异常消息
    /// </summary>
    public static class AmountExtensions
    {
        /// <summary>
        /// 金额文本转金额：必须是数字，最多两位小数，不超过订单最大金额
        /// </summary>
        /// <param name="amountString">输入的金额</param>
        public static decimal EnsureAmount(this string amountString)
        {
            Assert.True(decimal.TryParse(amountString, out var amount), $"金额格式不正确，当前输入值为：{amountString}");
            PriceHelper.CheckAmount(amount);
            return amount;
        }
    }
}
