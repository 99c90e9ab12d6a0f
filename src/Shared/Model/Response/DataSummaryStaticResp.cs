namespace Shared.Model.Response
{
    /// <summary>
    /// Single summary object, not a list. Counts use mixed types: orderNum is decimal while
    /// refundNum is int. Fields missing from the reply stay 0, and nothing here derives one figure
    /// from another.
    /// </summary>
    public class DataSummaryStaticResp
    {
        /// <summary>
        /// 成本
        /// </summary>
        public decimal cogsAmt { get; set; }
        /// <summary>
        /// 优惠取额（折扣金额
        /// </summary>
        public decimal discountAmt { get; set; }
        /// <summary>
        /// 折后客单价
        /// </summary>
        public decimal discountedUnitPrice { get; set; }
        /// <summary>
        /// 毛利率
        /// </summary>
        public decimal grossMargin { get; set; }
        /// <summary>
        /// 会员储值
        /// </summary>
        public decimal memberRechargeAmount { get; set; }
        /// <summary>
        /// 营业额（实收金额
        /// </summary>
        public decimal netSalesAmt { get; set; }
        /// <summary>
        /// 订单数
        /// </summary>
        public decimal orderNum { get; set; }
        /// <summary>
        /// 利润
        /// </summary>
        public decimal profitAmt { get; set; }
        /// <summary>
        /// 退还金额
        /// </summary>
        public decimal refundAmt { get; set; }
        /// <summary>
        /// 退单数
        /// </summary>
        public int refundNum { get; set; }
        /// <summary>
        /// 商品销售额(暂定营业额))
        /// </summary>
        public decimal saleAmt { get; set; }

    }
}
