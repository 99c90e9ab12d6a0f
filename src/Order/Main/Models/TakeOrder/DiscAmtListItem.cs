namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// ActivityId and DiscountMode are nullable so an absent value is not read as 0. DiscountRatio
    /// defaults to zero with a scale of four decimal places.
    /// </summary>
    public class DiscAmtListItem
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public int? ActivityId { get; set; }

        /// <summary>
        /// 活动名称
        /// </summary>
        public string ActivityName { get; set; }

        /// <summary>
        /// 优惠方式（0：手动优惠，1：系统优惠),
        /// </summary>
        public int? DiscountMode { get; set; }

        /// <summary>
        /// 折扣比例
        /// </summary>
        public decimal DiscountRatio { get; set; } = 0.0000m;

        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amt { get; set; }

        /// <summary>
        /// 是否统计到优惠金额
        /// </summary>
        public bool IsPositive { get; set; }
    }
}
