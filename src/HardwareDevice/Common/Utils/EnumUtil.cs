/*
 * Uses reflection to collect the EnumMetaAttribute on each enum member, writes the member's int
 * value into that attribute, and returns the attributes sorted by Order. GetValueDescriptions
 * turns that list into value and description pairs.
 */
using Printer.HardwareDevice.Common.Attr;
using HardwareDevice.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace HardwareDevice.Common.Utils
{
    public class EnumUtil
    {
        /// <summary>
        /// 获取枚举类子项描述信息
        /// </summary>
        /// <param name="enumType">枚举类型</param>
        /// <returns></returns>
        public static List<EnumMetaAttribute> GetEnumMetas(Type enumType)
        {
            List<EnumMetaAttribute> list = new List<EnumMetaAttribute>();
            //通过反射获取枚举定义
            FieldInfo[] fields = enumType.GetFields();

            //遍历筛选出自定义Attribute的枚举
            foreach (var field in fields)
            {
                Type attributeType = typeof(EnumMetaAttribute);
                //获取自定义属性
                var attr = field.GetCustomAttributes(attributeType, false);
                // Members without the attribute are skipped. This includes the value__ field that
                // reflection also returns for an enum.
                if (attr.Length > 0)
                {
                    // Only the first matching attribute is used.
                    EnumMetaAttribute t = (EnumMetaAttribute)attr[0];
                    //当前枚举项关联的int值
                    t.Value = (int)field.GetValue(null);
                    list.Add(t);
                }
            }
            //排序
            list.Sort(delegate (EnumMetaAttribute x, EnumMetaAttribute y)
            {
                // List.Sort is not stable, so members with equal Order can come out in any order.
                return x.Order.CompareTo(y.Order);
            });
            return list;
        }
        public static List<HDKeyValueItem> GetValueDescriptions(Type enumType)
        {
            // The key is the int value as text, so a member equal to 3 gives "3".
            return EnumUtil.GetEnumMetas(enumType).Select(o => new HDKeyValueItem(o.Value.ToString(), o.Description)).ToList();
        }
    }

}
