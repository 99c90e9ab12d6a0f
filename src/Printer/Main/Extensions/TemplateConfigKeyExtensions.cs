/*
 * Turns a template configuration key string into its enum value, with Unknown for empty or
 * unrecognized input.
 */
using System;
using Printer.Main.Models.Enums;

namespace Printer.Main.Extensions
{
    public static class TemplateConfigKeyExtensions
    {
        /// <summary>
        /// 将字符串转换为 TemplateConfigKey 枚举
        /// </summary>
        /// <param name="key">字符串键</param>
        /// <returns>对应的枚举值</returns>
        public static TemplateConfigKey ToConfigKey(this string key)
        {
            if (string.IsNullOrEmpty(key))
                return TemplateConfigKey.Unknown;

            // Matching ignores case. A numeric string also parses, even to a number that is not a
            // defined member.
            if (Enum.TryParse<TemplateConfigKey>(key, true, out var result))
                return result;

            return TemplateConfigKey.Unknown;
        }
    }
}
