using Cashier.Common.Enums;
using PayEnums = Cashier.Common.Enums.PayEnums;

namespace Member.Main.Models.Pay
{
    /// <summary>
    /// Carries a pay code with its payment type. ErrorMsg holds the failure text when IsOk is
    /// false.
    /// </summary>
    public class PayCodeModel
    {
        /// <summary>
        /// 是否ok
        /// </summary>
        public bool IsOk { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        public PayEnums.PaymentType PayType { get; set; }
        /// <summary>
        /// 支付码
        /// </summary>
        public string PayCode { get; set; }
        /// <summary>
        /// 错误提示
        /// </summary>
        public string ErrorMsg { get; set; }
    }
}
