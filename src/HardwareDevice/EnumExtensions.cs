/*
 * Reads enum metadata by reflection. It looks up the field whose name matches the value and reads
 * either its Description text or a named property of a given attribute, falling back when nothing
 * is found. GetContainModels and GetContainBrandName apply the generic reader to ContainAttribute
 * on a brand value.
 */
using HardwareDevice.Common.Attr;
using HardwareDevice.Common.Enums;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace HardwareDevice
{
    /// <summary>
    /// 枚举特性读取
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Description特性的文本，没有时为枚举名
        /// </summary>
        public static string GetDesc(this Enum value)
        {
            // A value that is not a single named member, such as an undefined number, finds no
            // field, so the enum's ToString text is returned.
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        /// <summary>
        /// 读取枚举项上指定特性的属性值，没有该特性时为默认值
        /// </summary>
        public static T GetAttributeProperty<T>(this Enum value, Type attributeType, string propertyName)
        {
            var attribute = value.GetType().GetField(value.ToString())?.GetCustomAttributes(attributeType, false).FirstOrDefault();
            // propertyName must exist on attributeType and its value must cast to T.
            return attribute == null ? default : (T)attributeType.GetProperty(propertyName).GetValue(attribute);
        }

        /// <summary>
        /// 品牌包含的型号
        /// </summary>
        public static EScaleModel[] GetContainModels(this EScaleBrand brand)
        {
            return brand.GetAttributeProperty<EScaleModel[]>(typeof(ContainAttribute), nameof(ContainAttribute.Models)) ?? Array.Empty<EScaleModel>();
        }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public static string GetContainBrandName(this EScaleBrand brand)
        {
            return brand.GetAttributeProperty<string>(typeof(ContainAttribute), nameof(ContainAttribute.BrandName)) ?? brand.ToString();
        }
    }
}
