namespace Order.Main.Models.Entities
{
    /// <summary>
    /// One discount line on an order. The amount is decimal and the source type is an integer code.
    /// </summary>
    public class DiscDetailModel
    {
        /// <summary>
        /// 活动名称
        /// </summary>
        public string ActivityName { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal DiscAmt { get; set; }

        /// <summary>
        /// 优惠活动类型
        /// </summary>
        public string ActivityType { get; set; }

        /// <summary>
        /// 优惠活动单据号
        /// </summary>
        public string ActivityNumber { get; set; }

        /// <summary>
        /// 优惠来源类型
        /// </summary>
        public int PayDisc { get; set; }
    }
}
