namespace Shared.Model.Response
{
    /// <summary>
    /// Quantities are decimal, so fractional counts such as 1.5 fit.
    /// </summary>
    public class ProductOverviewResp
    {
        /// <summary>
        /// 折扣总金额
        /// </summary>
        public decimal discountAmt { get; set; }
        /// <summary>
        /// 退货总数量
        /// </summary>
        public decimal refundNum { get; set; }
        /// <summary>
        /// 售出总数量
        /// </summary>
        public decimal saleNum { get; set; }
    }
}
