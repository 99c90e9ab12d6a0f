namespace Order.Main.Models.Entities
{
    /// <summary>
    /// Ties a refund quantity to one original order line and spec.
    /// </summary>
    public class ImpactRefundItem
    {
        /// <summary>
        /// 原订单商品Id
        /// </summary>
        public long OriginalOrderItemId { get; set; }

        /// <summary>
        /// 退款数量
        /// </summary>
        public decimal RefundQuantity { get; set; }

        /// <summary>
        /// 规格Id
        /// </summary>
        public long SpecId { get; set; }
    }
}
