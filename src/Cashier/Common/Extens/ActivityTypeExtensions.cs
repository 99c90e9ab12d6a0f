/*
 * Extension helpers that sort promotion and activity types into groups. SetActivityName fills an
 * empty discount item name from a global label table, using the item's label type as the key.
 */
using System;
using System.Linq;
using Cashier.Common.Enums;

namespace Cashier.Common.Extens
{
    public static  class ActivityTypeExtensions
    {
        /// <summary>
        /// Returns true for exactly seven PromotionActivityType members, and false for any other
        /// value.
        /// </summary>
        public static bool IsPromotionActivity(this PromotionActivityType activityType) => activityType == PromotionActivityType.ActSpecialPrice
                                          || activityType == PromotionActivityType.ActDeduction
                                          || activityType == PromotionActivityType.ActDiscount
                                          || activityType == PromotionActivityType.ActFixedPrice
                                          || activityType == PromotionActivityType.AddBuyPrice
                                          || activityType == PromotionActivityType.ActGive
                                          || activityType == PromotionActivityType.MemberPrice;

        /// <summary>
        /// For the ActivityType enum, only PromotionAct and MemberPrice count as promotion
        /// activities. PayDiscount is tested separately below.
        /// </summary>
        public static bool IsPromotionActivity(this ActivityType activityType) => activityType == ActivityType.PromotionAct || activityType == ActivityType.MemberPrice;

        /// <summary>
        /// 是否支付优惠
        /// </summary>
        public static bool IsPayDiscount(this ActivityType activityType) => activityType == ActivityType.PayDiscount;

        public static void SetActivityName(this global::Infrastructure.DTO.Promotion.DiscountShowItem item)
        {
            // Leaves the item alone if it already has a name, or if the global label table is null
            // or empty.
            if (item.Name.IsNotNullAndEmpty() || Global.Global.LableTypes.IsNullOrEmpty()) return;
            // The label type is turned into its integer and then into text to match the table's
            // string keys. For example, a label type whose ToInt is 3 looks up the key "3".
            var labelKey = item.LabelType.ToInt().ToString();
            if (Global.Global.LableTypes.Keys.Contains(labelKey))
            {
                // If the key is absent, Name stays empty, because nothing here sets a fallback.
                item.Name = Global.Global.LableTypes[labelKey];
                return;
            }
        }
    }
}
