/*
 * Converts weights and unit prices between named units by looking up each unit's grams-per-unit
 * factor and dividing the two factors. The kilogram and unit-price helpers all route through
 * GetRatio. Names are trimmed and compared case-insensitively there, and a blank or unrecognised
 * name makes the ratio 1, so the value passes through unchanged.
 */
using System;
using System.Collections.Generic;

namespace HardwareDevice.Common.Enums
{
    /// <summary>
    /// 重量单位换算（按克计）
    /// </summary>
    public static class UnitExtensions
    {
        /// <summary>
        /// Grams in one of each unit. Several aliases share a factor, and the comparer ignores
        /// case, so "KG" and "kg" both match.
        /// </summary>
        private static readonly Dictionary<string, decimal> s_grams = new(StringComparer.OrdinalIgnoreCase)
        {
            { "g", 1m }, { "克", 1m },
            { "两", 50m },
            { "斤", 500m }, { "市斤", 500m }, { "jin", 500m }, { "sj", 500m },
            { "kg", 1000m }, { "公斤", 1000m }, { "千克", 1000m },
            { "tj", 600m }, { "tl", 37.5m }, { "lb", 454m }
        };

        /// <summary>
        /// fromUnit 的数量乘以此系数得到 toUnit 的数量，如 斤→kg 为0.5。未知单位为1
        /// </summary>
        public static decimal GetRatio(this string fromUnit, string toUnit)
        {
            if (string.IsNullOrWhiteSpace(fromUnit) || string.IsNullOrWhiteSpace(toUnit)
                || !s_grams.TryGetValue(fromUnit.Trim(), out var from) || !s_grams.TryGetValue(toUnit.Trim(), out var to))
            {
                return 1m;
            }
            // Example: 斤 to kg is 500 / 1000 = 0.5, so 3 斤 becomes 1.5 kg.
            return from / to;
        }

        /// <summary>
        /// 千克换算为指定单位
        /// </summary>
        public static decimal FromKilogramTo(this decimal kilogram, string unitName)
        {
            return kilogram * "kg".GetRatio(unitName);
        }

        /// <summary>
        /// 千克换算为称重单位
        /// </summary>
        public static decimal FromKilogramTo(this decimal kilogram, ScaleUnit unit)
        {
            // Uses the enum member name, not its description, so only members whose names appear
            // in the table convert. Any other unit returns the kilograms unchanged.
            return kilogram.FromKilogramTo(unit.ToString());
        }

        /// <summary>
        /// 单位名称（Description 或枚举名）转称重单位；未知单位为 None
        /// </summary>
        public static ScaleUnit GetScaleUnit(this string unitName)
        {
            if (string.IsNullOrWhiteSpace(unitName))
            {
                return ScaleUnit.None;
            }
            var name = unitName.Trim();
            foreach (ScaleUnit unit in Enum.GetValues(typeof(ScaleUnit)))
            {
                // Returns the first member, in enum value order, whose description or name equals
                // the trimmed input. Unlike GetRatio, this match is case-sensitive.
                if (unit.GetDesc() == name || unit.ToString() == name)
                {
                    return unit;
                }
            }
            return ScaleUnit.None;
        }

        /// <summary>
        /// 按 unitName 计的单价换算为每千克单价
        /// </summary>
        public static decimal ToKgPrice(this decimal price, string unitName)
        {
            // A price per unit becomes a price per kilogram by multiplying by units per kilogram.
            // Example: 10 per 斤 times 1000 / 500 gives 20 per kg.
            return price * "kg".GetRatio(unitName);
        }
    }
}
