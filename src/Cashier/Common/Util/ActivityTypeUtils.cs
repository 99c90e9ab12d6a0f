using Cashier.Common.Enums;
using System;

namespace Cashier.Common.Util
{
    /// <summary>
    /// 活动类型工具
    /// </summary>
    public static class ActivityTypeUtils
    {
        /// <summary>
        /// 存储的活动类型值转枚举，未定义的值为 None（同 ActivityTypeIntToEnumType）
        /// </summary>
        public static ActivityType GetActivityTypeEnum(int activityType)
        {
            return activityType.ActivityTypeIntToEnumType();
        }

        /// <summary>
        /// 是否整单优惠（抹分、抹角、整单改价、整单减免、整单打折）
        /// </summary>
        public static bool IsWholeDisc(this int activityType)
        {
            return GetActivityTypeEnum(activityType) is ActivityType.RoundFen or ActivityType.RoundJiao
                or ActivityType.WholeBargain or ActivityType.WholeReduction or ActivityType.WholeDiscount;
        }
    }
}
