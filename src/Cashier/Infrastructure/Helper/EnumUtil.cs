/*
 * Builds value and text lists from an enum's members, parses text into enum values, and maps
 * online payment type codes to display names. GetEnumMetas reads the EnumMetaAttribute on each
 * field, writes the field's integer value into it, and sorts the results by Order.
 * GetValueDescriptions and GetValueNames project those metas into KeyValueItem pairs of the value
 * as text and the description or the name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cashier.Common.Enums;
using Cashier.Infrastructure.Model;

namespace Cashier.Infrastructure.Helper
{
    public static class EnumUtil
    {
        public static List<EnumMetaAttribute> GetEnumMetas(Type enumType)
        {
            var metas = new List<EnumMetaAttribute>();
            var enumFields = enumType.GetFields();

            foreach (var field in enumFields)
            {
                var type = typeof(EnumMetaAttribute);
                var attrs = field.GetCustomAttributes(type, false);

                // Only fields that carry EnumMetaAttribute are kept, so members without it never
                // appear in any of the lists.
                if (attrs.Length > 0)
                {
                    var meta = (EnumMetaAttribute)attrs[0];
                    // The unboxing cast to int only succeeds for enums whose underlying type is
                    // int.
                    meta.Value = (int)field.GetValue(null);
                    metas.Add(meta);
                }
            }

            // List.Sort is not stable, so members with equal Order may come out in any order.
            metas.Sort((x, y) => x.Order.CompareTo(y.Order));
            return metas;
        }

        public static List<KeyValueItem> GetValueDescriptions(this Type enumType)
        {
            return GetEnumMetas(enumType).Select(o => new KeyValueItem(o.Value.ToString(), o.Description)).ToList();
        }

        public static List<KeyValueItem> GetValueNames(Type enumType)
        {
            return GetEnumMetas(enumType).Select(o => new KeyValueItem(o.Value.ToString(), o.Name)).ToList();
        }

        public static T Parse<T>(string enumValue, T defaultValue = default(T)) where T : struct
        {
            // Enum.TryParse accepts a member name or a number, case-sensitively; "7" parses to 7
            // even if no member has that value.
            if (Enum.TryParse(enumValue, out T value))
                return value;

            return defaultValue;
        }
        public static string GetOnlinePaymentTypeDesc(string pay_type)
        {
            if (string.IsNullOrEmpty(pay_type))
            {
                return "";
            }

            // Any other code, such as "30", falls through to an empty string, the same as null or
            // empty input.
            switch (pay_type)
            {
                case "10":
                    return "微信";
                case "20":
                    return "支付宝";
                case "60":
                    return "QQ钱包支付";
                case "70":
                    return "百度钱包支";
                case "80":
                    return "京东钱包支";
                case "90":
                    return "口碑支付";
                case "100":
                    return "翼支付";
                case "110":
                    return "银联云闪付";
                case "120":
                    return "龙支付";
                case "140":
                    return "和包支付";
                case "150":
                    return "福卡支付";
                case "160":
                    return "数字人民币";
                case "170":
                    return "招行支付";
                case "180":
                    return "微信企业付";
                case "190":
                    return "支付宝企业付";
                case "200":
                    return "微信B2B支付";
            }
            return "";
        }
    }
}
