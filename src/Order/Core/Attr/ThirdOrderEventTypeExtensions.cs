/*
 * Reads per-member metadata of ThirdOrderEventType by reflection. Each lookup finds the enum field
 * by the value's name, then reads either ThirdOrderEventInfoAttribute (count, title, numeric
 * value) or DescriptionAttribute from it. A value not declared in the enum has no such field, and
 * a member may lack the attribute; either case falls back to 0, an empty title or the value's own
 * name. ToThirdOrderEventType runs the reverse lookup from an attribute value to a member, and
 * ShouldPlayAudio is derived from the count.
 */
using Infrastructure.Attr;
using Infrastructure.Enums;
using System;
using System.ComponentModel;
using System.Reflection;

namespace Order.Core.Attr
{
    public static class ThirdOrderEventTypeExtensions
    {
        public static int GetCount(this ThirdOrderEventType eventType)
        {
            var fieldInfo = eventType.GetType().GetField(eventType.ToString());
            var attribute = fieldInfo?.GetCustomAttribute<ThirdOrderEventInfoAttribute>();
            return attribute?.Count ?? 0;
        }
        public static string GetDescription(this ThirdOrderEventType eventType)
        {
            var fieldInfo = eventType.GetType().GetField(eventType.ToString());
            var attribute = fieldInfo?.GetCustomAttribute<DescriptionAttribute>(); 
            return attribute?.Description ?? eventType.ToString();
        }
        /// <summary>
        /// Scans every declared member in the order Enum.GetValues yields them and returns the
        /// first whose attribute Value equals the input, so with duplicate values the earlier
        /// member wins; members without the attribute never match.
        /// </summary>
        public static ThirdOrderEventType? ToThirdOrderEventType(this int value)
        {
            foreach (ThirdOrderEventType eventType in Enum.GetValues(typeof(ThirdOrderEventType)))
            {
                var fieldInfo = eventType.GetType().GetField(eventType.ToString());
                var attribute = fieldInfo?.GetCustomAttribute<ThirdOrderEventInfoAttribute>();
                if (attribute?.Value == value)
                {
                    return eventType;
                }
            }
            return null; // 如果没有找到匹配的枚举值，返回null
        }
        /// <summary>
        /// A member with no attribute gets a count of 0, so it never plays audio; the same holds
        /// for any count of 0 or below.
        /// </summary>
        public static bool ShouldPlayAudio(this ThirdOrderEventType eventType) => eventType.GetCount() > 0;
        public static string GetTitle(this ThirdOrderEventType eventType)
        {
            var fieldInfo = eventType.GetType().GetField(eventType.ToString());
            var attribute = fieldInfo?.GetCustomAttribute<ThirdOrderEventInfoAttribute>();
            return attribute?.Title ?? "";
        }
    }
}
