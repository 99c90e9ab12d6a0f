using Cashier.Common.Enums;
using Cashier.Common.Model;

namespace Cashier.Main.Business.Pay.SaveOrder
{
    /// <summary>
    /// Passed between views for payment. payCode defaults to an empty string, never null.
    /// </summary>
    public class PayNavParam
    {
        /// <summary>
        /// 支付类型
        /// </summary>
        public PmSignType payType { get; set; }
        /// <summary>
        /// 支付来源
        /// </summary>
        public PaySource scanPaySource { get; set; }
        /// <summary>
        /// 支付完成金额
        /// </summary>

        public decimal amount { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public SymeDorPayMode payModel { get; set; }
        /// <summary>
        /// 支付码
        /// </summary>
        public string payCode { get; set; } = "";
    }
}
