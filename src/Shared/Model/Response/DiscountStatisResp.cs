namespace Shared.Model.Response
{
    /// <summary>
    /// Each row carries two code and name pairs, activityType and discountType; they are
    /// independent fields and either stays 0 when absent.
    /// </summary>
    public class DiscountStatisResp
    {
        /// <summary>
        /// 优惠类型 促销活动
        /// </summary>
        public int  activityType { get; set; }
        /// <summary>
        /// 优惠名称 促销活动
        /// </summary>
        public string  activityTypeName { get; set; }
        /// <summary>
        /// 优惠金额	
        /// </summary>
        public decimal  discountAmount { get; set; }
        /// <summary>
        /// 优惠类型
        /// </summary>
        public int discountType { get; set; }
        /// <summary>
        /// 优惠名称
        /// </summary>
        public string discountTypeName { get; set; }
        /// <summary>
        /// 占比=交易额占比	
        /// </summary>
        public decimal proportion { get; set; }
    }
}
