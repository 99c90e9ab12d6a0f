/*
 * Maps a discount DTO's raw integer fields to enums. Activity type goes through ActivityTypeUtils,
 * and discount object and discount mode are cast when Enum.IsDefined accepts the value.
 */
using Cashier.Common.Enums;
using Cashier.Common.Util;
using Cashier.Dtos.Order;

namespace Cashier.Main.Extens
{
    public static class SymeDorOrderDiscountDtoExtensions
    {
        public static ActivityType GetActivityTypeEnum(this SymeDorOrderDiscountDto dto) => ActivityTypeUtils.GetActivityTypeEnum(dto.ActivityType);


        public static DiscountObject GetDiscountTypeEnum(this SymeDorOrderDiscountDto dto)
        {
            if (Enum.IsDefined(typeof(DiscountObject), dto.DiscountType))
            {
                return (DiscountObject)dto.DiscountType;
            }

            // An undefined number falls back to the enum's zero value rather than an unnamed cast.
            return default;
        }

        public static DiscountMode GetDiscountModeEnum(this SymeDorOrderDiscountDto dto)
        {
            if (Enum.IsDefined(typeof(DiscountMode), dto.DiscountMode))
            {
                return (DiscountMode)dto.DiscountMode;
            }

            return default;
        }
    }
}
