using Cashier.Common.Enums;

namespace ServiceMark.Share
{
    /// <summary>
    /// 促销活动的优惠计算类型（PromotionActivity.DiscountType），取值同 PromotionActivityType
    /// </summary>
    public enum ENUM_PROMOTION_DISCOUNT_TYPE
    {
        /// <summary>
        /// 满赠（可选赠品）
        /// </summary>
        POSA_MIX_PROMO_DISC_GIFT = (int)PromotionActivityType.ActGive,
    }
}
