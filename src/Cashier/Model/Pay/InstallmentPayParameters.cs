/*
 * Extends PayParameters with an installment count, which is stored as given without checks.
 */
namespace Cashier.Model.Pay
{
    public class InstallmentPayParameters : PayParameters
    {
        /// <summary>
        /// 分期
        /// </summary>
        public int InstallmentCount { get; set; }
    }
}
