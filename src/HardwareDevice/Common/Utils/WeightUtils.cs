/*
 * Converts a weight from a named unit to kilograms and rounds the result to three decimal places;
 * unlisted units throw ArgumentException.
 */
using System;

namespace HardwareDevice.Common.Utils
{
    public static class WeightUtils
    {
        /// <summary>
        /// 将数值从指定的单位转换为公斤（kg）。
        /// </summary>
        /// <param name="weight">需要转换的数值</param>
        /// <param name="unit">当前单位，如 "g", "克", "两", "市斤", "公斤", "kg" 等</param>
        /// <returns>转换后的公斤数</returns>
        /// <exception cref="ArgumentException">当单位不被支持时抛出</exception>
        public static decimal ConvertToKilograms(decimal weight, string unit)
        {
            decimal kgValue = 0.000m;
            if (!string.IsNullOrWhiteSpace(unit))
            {
                unit = unit.Trim();
            }
            // Upper-casing lets "kg", "Kg" and "KG" match alike, while the Chinese unit names are
            // unaffected. A whitespace-only unit is not trimmed and falls through to the default
            // case.
            switch (unit.ToUpper())
            {
                case "G":
                case "克":// 1g = 0.001kg
                    kgValue = weight * 0.001m;
                    break;

                case "两":// 1两 = 50g
                    // 1 两 is 50 g, so 2 两 gives 2 × 50 × 0.001 = 0.1 kg.
                    kgValue = weight * 50 * 0.001m;
                    break;

                case "JIN"://1SJ= 0.5KG
                case "SJ":
                case "市斤":
                case "斤":
                    // 3 斤 gives 3 × 0.5 = 1.5 kg.
                    kgValue = weight * 0.5m;
                    break;

                case "公斤":
                case "KG":
                    kgValue = weight;
                    break;

                case "TJ":
                    kgValue = weight * 0.6m;
                    break;

                case "TL":
                    // Factor 37.5 × 0.001, so 2 TL gives 0.075 kg.
                    kgValue = weight * 37.5m * 0.001m;
                    break;

                case "LB":
                    kgValue = weight * 0.454m;
                    break;

                default:
                    throw new ArgumentException("不支持的重量单位：" + unit);
            }
            // Rounds to three places through NumberUtil. For example, 1.2345 G becomes 0.0012345
            // kg and then 0.001, and 1 LB becomes 0.454.
            return NumberUtil.RoundFixed(kgValue, 3);
            // 返回3位精度，对应电子秤精度~：kg（ 精度： 0.001）,兼容电子秤显示重量数据
        }
    }
}
