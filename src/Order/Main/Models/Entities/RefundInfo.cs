namespace Order.Main.Models.Entities
{
    /// <summary>
    /// All values are set from outside. Nothing here computes Amt from the product and package
    /// totals.
    /// </summary>
    public class RefundInfo
    {
        /// <summary>
        /// 应退金额，该笔订单应退金额=产品应退总额-包装应退总额
        /// </summary>
        public decimal Amt { get; set; }

        /// <summary>
        /// 包装应退总额(套餐内)
        /// </summary>
        public decimal CbRefundPackagePaidAmt { get; set; }

        /// <summary>
        /// 产品应退总额(套餐内)
        /// </summary>
        public decimal CbRefundPaidAmt { get; set; }

        /// <summary>
        /// 产品应退总额(套餐内)
        /// </summary>
        public decimal CbRefundProdPaidAmt { get; set; }

        /// <summary>
        /// 包装已退总额(主项 套餐)
        /// </summary>
        public decimal PackagePaidAmt { get; set; }

        /// <summary>
        /// 实际已退总额(主项 套餐)
        /// </summary>
        public decimal PaidAmt { get; set; }

        /// <summary>
        /// 是否部分退货
        /// </summary>
        public bool PartialRefund { get; set; }

        /// <summary>
        /// 退款数量
        /// </summary>
        public int RefundQuantity { get; set; }
    }
}
