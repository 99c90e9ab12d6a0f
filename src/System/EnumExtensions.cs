/*
 * Reflection helpers that read attributes from enum fields: EnumMetaAttribute's Name and Code,
 * Description text and RequestNameAttribute. Also converts an int to ActivityType, with undefined
 * values mapped to None.
 */
using System.Reflection;
using Cashier.Common.Enums;
using Cashier.Common.Extens;

namespace System;

public static class EnumExtensions
{
    private static FieldInfo GetEnumField(Enum enumObj)
    {
        var type = enumObj.GetType();  // 获取type
        // Enum.GetName returns null for a value with no named member, and GetField(null) then
        // throws, so GetMeta and its callers need defined values.
        var propertyName = Enum.GetName(type, enumObj); // name of property
        return type.GetField(propertyName);  // field info
    }

    public static EnumMetaAttribute GetMeta(this Enum enumObj)
    {
        var enumField = GetEnumField(enumObj);
        var enumType = typeof(EnumMetaAttribute);
        var metas = enumField.GetCustomAttributes(enumType, false);  // 获取type的自定义属性
        // Only the first EnumMetaAttribute is used. A field without one yields null, which GetName
        // and GetCode turn into "".
        return metas.Length > 0 ? (EnumMetaAttribute)metas[0] : null;
    }

    /// <summary>
    /// 枚举的 Description 特性文字；没有时为枚举名
    /// </summary>
    public static string GetDescription(this Enum enumObj)
    {
        var field = enumObj.GetType().GetField(enumObj.ToString());
        return field?.GetCustomAttribute<ComponentModel.DescriptionAttribute>()?.Description ?? enumObj.ToString();
    }

    /// <summary>
    /// 优惠类型值转枚举；未定义的值为 None
    /// </summary>
    public static ActivityType ActivityTypeIntToEnumType(this int value) =>
        Enum.IsDefined(typeof(ActivityType), value) ? (ActivityType)value : ActivityType.None;

    public static string GetName(this Enum enumObj)
    {
        return enumObj.GetMeta()?.Name ?? "";
    }

    public static string GetCode(this Enum enumObj)
    {
        return enumObj.GetMeta()?.Code ?? "";
    }

    /// <summary>
    /// 扩展方法，获取枚举值的请求名称
    /// </summary>
    /// <param name="value">请求要获取的枚举值</param>
    /// <returns>返回请求名</returns>
    /// <exception cref="ArgumentNullException"></exception>
    public static string GetRequestName(this object value)
    {
        if (value == null) throw new ArgumentNullException(nameof(value));

        // The field is looked up by ToString text, so a value with no matching field returns null.
        // A field without RequestNameAttribute falls back to the member name.
        var field = value.GetType().GetField(value.ToString());
        if (field == null)
        {
            return null;
        }
        var attribute =
            Attribute.GetCustomAttribute(field, typeof(RequestNameAttribute)) as RequestNameAttribute;

        if (attribute != null)
        {
            return attribute.RequestName;
        }

        return value.ToString();
    }
}
