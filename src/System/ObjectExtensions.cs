/*
 * Lenient conversions from any object to dates, numbers, booleans and strings, plus Mapster
 * copying, reflection into dictionaries, and JSON conversion, cloning and serialization. Most
 * converters share one pattern: null and DBNull give the default, strings are trimmed and
 * normalized through DefaultConvert.ToDBC before TryParse, and other values go to Convert with
 * exceptions turned into the default. ToIntEx instead goes through TryInt, which uses ToStringEx
 * to treat values with empty text as missing.
 */
using Mapster;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Shared.Util.Helper;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;


namespace System;

public static class ObjectExtensions
{
    /// <summary>
    /// TryParseExact tries these formats in order with the invariant culture and the first full
    /// match wins, so text valid as both dd/MM/yyyy and MM/dd/yyyy is read day first.
    /// </summary>
    private static readonly string[] DateFormats = new[]
    {
        "yyyy-MM-dd", "dd/MM/yyyy", "MM/dd/yyyy",
        "yyyyMMdd", "dd MMM yyyy", "yyyy-MM-ddTHH:mm:ss",
        "yyyy-MM-dd HH:mm:ss"
    };

    /// <summary>
    /// 转日期
    /// </summary>
    public static DateTime ToDateTime(this object value, DateTime? defaultValue = null)
    {
        if (value == null)
            return defaultValue ?? DateTime.MinValue;

        // Every input is matched through its trimmed ToString text. AssumeLocal marks results
        // without an offset as local time, and unmatched text gives defaultValue or
        // DateTime.MinValue.
        return DateTime.TryParseExact(
            value.ToString().Trim(),
            DateFormats,
            System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.AssumeLocal,
            out var result) ? result : (defaultValue ?? DateTime.MinValue);
    }


    public static T AdaptClone<T>(this T source)
    {
        // The runtime type is used on both sides so derived instances clone as themselves.
        // Properties marked AdaptIgnore are skipped by the mapping and then copied straight from
        // source. A null source throws at GetType.
        var clone = (T)source.Adapt(source.GetType(), source.GetType());

        // 拷贝需要忽略映射的字段
        var sourceType = source.GetType();
        var ignoreAttr = typeof(AdaptIgnoreAttribute);
        var props = sourceType.GetProperties();
        foreach (var prop in props)
        {
            if (prop.IsDefined(ignoreAttr, false))
            {
                prop.SetValue(clone, prop.GetValue(source));
            }
        }

        return clone;
    }

    /// <summary>
    /// Public instance properties with non-null values become entries keyed by their JsonProperty
    /// name or property name, so {Id=1, Name=null} yields only Id. A later duplicate name
    /// overwrites an earlier one.
    /// </summary>
    public static Dictionary<string, object> ToDictionary(this object obj)
    {
        var dict = new Dictionary<string, object>();

        if (obj == null)
            return dict;

        // 通过反射获取对象的属性
        var properties = obj.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

        foreach (var property in properties)
        {
            // 获取属性的别名（如果有的话）
            var aliasAttribute = property.GetCustomAttribute<Newtonsoft.Json.JsonPropertyAttribute>();
            var propertyName = aliasAttribute?.PropertyName ?? property.Name;

            // 获取属性的值
            var value = property.GetValue(obj);

            // 如果属性值不为空，则将属性名和值添加到字典中
            if (value != null)
            {
                dict[propertyName] = value;
            }
        }

        return dict;
    }

    /// <summary>
    /// 将源对象转换为目标对象
    /// </summary>
    public static T ToDynamicObject<T>(this object source)
    {
        if (source == null)
            return default;

        // The route depends on the source type. An instance of T is returned unchanged and a
        // string is parsed as JSON. A JToken is converted directly unless it is a string token
        // holding JSON text. Anything else is round-tripped through JSON, matching members by
        // name.
        if (source is T t)
            return t;

        if (source is string str)
            return JsonConvert.DeserializeObject<T>(str);

        if (source is JToken token)
        {
            // 对于JToken，使用现有扩展方法
            if (token.Type == JTokenType.String)
                return JsonConvert.DeserializeObject<T>(token.Value<string>());
            return token.ToObject<T>();
        }

        // 对于其他对象类型，使用Json序列化/反序列化作为通用转换方式
        var json = JsonConvert.SerializeObject(source);
        return JsonConvert.DeserializeObject<T>(json);
    }


    /// <summary>
    /// 复制当前对象属性到指定的对象属性中
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    /// <param name="target"></param>
    public static void CopyPropertiesTo<T>(this T source, T target)
    {
        // Maps onto the existing target instance, which is changed in place rather than replaced.
        TypeAdapter.Adapt(source, target);
    }

    public static int ToInts(this object value, int defaultValue = 0)
    {
        if (value == null || value == DBNull.Value)
            return defaultValue;

        // Commas are stripped, so "1,234" gives 1234, but "1.5" fails int.TryParse and gives
        // defaultValue.
        if (value is string str)
        {
            // 处理可能的千分位分隔符
            str = str.Replace(",", "");

            // 处理全角/半角转换
            str = DefaultConvert.ToDBC(str).Trim();

            if (str.IsNullOrEmpty())
                return defaultValue;

            return int.TryParse(str, out int result) ? result : defaultValue;
        }

        if (value is DateTime dateTime)
        {
            // MinValue and MaxValue map to the sentinels 0 and -1. Other dates become whole
            // seconds from DefaultConvert.Dt1970, truncated toward zero. DateTimeOffset below has
            // only the MinValue sentinel.
            if (dateTime == DateTime.MinValue)
                return 0;
            if (dateTime == DateTime.MaxValue)
                return -1;

            var timeSpan = dateTime - DefaultConvert.Dt1970;
            return (int)timeSpan.TotalSeconds;
        }

        if (value is DateTimeOffset dateTimeOffset)
        {
            if (dateTimeOffset == DateTimeOffset.MinValue)
                return 0;

            var timeSpan = dateTimeOffset - DefaultConvert.Dto1970;
            return (int)timeSpan.TotalSeconds;
        }

        if (value is byte[] byteArray)
        {
            if (byteArray == null || byteArray.Length < 1)
                return defaultValue;

            int byteLength = byteArray.Length;
            // Arrays of 1 to 4 bytes are read in machine byte order. One byte is unsigned, two
            // bytes are a signed Int16 (FF FF gives -1), and three bytes are zero-padded to an
            // Int32. Longer arrays reach Convert.ToInt32, which rejects byte[], so defaultValue is
            // returned.
            switch (byteLength)
            {
                case 1:
                    return byteArray[0];

                case 2:
                    return BitConverter.ToInt16(byteArray, 0);
                case 3:
                    // 处理3字节情况（可能需要填充）
                    return BitConverter.ToInt32(new byte[] { byteArray[0], byteArray[1], byteArray[2], 0 }, 0);
                case 4:
                    return BitConverter.ToInt32(byteArray, 0);
                default:
                    break;
            }
        }

        try
        {
            // Convert.ToInt32 rounds fractional numbers to even, so 2.5 gives 2 and 3.5 gives 4.
            // Overflow or an unsupported type falls back to defaultValue.
            return Convert.ToInt32(value);
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Goes through TryInt, so unlike ToInt, strings keep their commas and are parsed by
    /// Convert.ToInt32 in the current culture. Failures give 0.
    /// </summary>
    public static int ToIntEx(this object obj)
    {
        return TryInt(obj);
    }

    /// <summary>
    /// Same conversion rules as ToInts.
    /// </summary>
    /// <summary>
    /// 转为 long；null、DBNull、空或无法转换时返回 defaultValue。文字可带千分位和全角数字，小数按四舍五入取整
    /// </summary>
    public static long ToLong(this object value, long defaultValue = 0)
    {
        if (value == null || value == DBNull.Value)
            return defaultValue;

        if (value is string str)
        {
            str = DefaultConvert.ToDBC(str.Replace(",", "")).Trim();
            return long.TryParse(str, out long result) ? result : defaultValue;
        }

        try
        {
            // DateTime and byte[] get no special handling here; they make Convert.ToInt64 throw,
            // which gives defaultValue.
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Follows exactly the rules of ToInts: comma stripping, the DateTime sentinels, byte arrays up
    /// to 4 bytes, and Convert.ToInt32 for the rest.
    /// </summary>
    public static int ToInt(this object value, int defaultValue = 0)
    {
        if (value == null || value == DBNull.Value)
            return defaultValue;

        if (value is string str)
        {
            // 处理可能的千分位分隔符
            str = str.Replace(",", "");

            // 处理全角/半角转换
            str = DefaultConvert.ToDBC(str).Trim();

            if (str.IsNullOrEmpty())
                return defaultValue;

            return int.TryParse(str, out int result) ? result : defaultValue;
        }

        if (value is DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
                return 0;
            if (dateTime == DateTime.MaxValue)
                return -1;

            var timeSpan = dateTime - DefaultConvert.Dt1970;
            return (int)timeSpan.TotalSeconds;
        }

        if (value is DateTimeOffset dateTimeOffset)
        {
            if (dateTimeOffset == DateTimeOffset.MinValue)
                return 0;

            var timeSpan = dateTimeOffset - DefaultConvert.Dto1970;
            return (int)timeSpan.TotalSeconds;
        }

        if (value is byte[] byteArray)
        {
            if (byteArray == null || byteArray.Length < 1)
                return defaultValue;

            int byteLength = byteArray.Length;
            switch (byteLength)
            {
                case 1:
                    return byteArray[0];

                case 2:
                    return BitConverter.ToInt16(byteArray, 0);
                case 3:
                    // 处理3字节情况（可能需要填充）
                    return BitConverter.ToInt32(new byte[] { byteArray[0], byteArray[1], byteArray[2], 0 }, 0);
                case 4:
                    return BitConverter.ToInt32(byteArray, 0);
                default:
                    break;
            }
        }

        try
        {
            return Convert.ToInt32(value);
        }
        catch
        {
            return defaultValue;
        }
    }


    /// <summary>
    /// 转换成int类型的方法
    /// </summary>
    public static int TryInt(object obj)
    {
        return TryInt(obj, 0);
    }

    /// <summary>
    /// 转换成int类型的方法
    /// </summary>
    public static int TryInt(object obj, int def)
    {
        var ret = def;
        try
        {
            // Values whose ToStringEx text is empty, such as DBNull or "", return def. Otherwise
            // any exception from Convert.ToInt32 leaves def, so "12.5" gives def while the double
            // 12.5 gives 12.
            if (obj == null || ToStringEx(obj) == "")
                return ret;

            if (!obj.Equals(DBNull.Value) && !obj.Equals(null))
                ret = Convert.ToInt32(obj);
        }
        catch
        {
        }

        return ret;
    }

    /// <summary>
    /// 转布尔
    /// </summary>
    public static bool ToBoolean(this object value, bool defaultValue = false)
    {
        if (value == null || value == DBNull.Value)
            return defaultValue;

        // 处理字符串转布尔
        if (value is string str)
        {
            // Text is tried as true/false ignoring case, then as an integer where only positive
            // values are true. So "1" is true, "0" and "-3" are false, and other text such as
            // "yes" gives defaultValue.
            str = str.Trim();
            if (str.IsNullOrEmpty())
                return defaultValue;

            // 直接解析"true"/"false"（忽略大小写）
            if (bool.TryParse(str, out bool boolResult))
                return boolResult;

            // 处理特殊字符串形式（如"TRUE"/"False"）
            if (string.Equals(str, bool.TrueString, StringComparison.OrdinalIgnoreCase))
                return true;
            if (string.Equals(str, bool.FalseString, StringComparison.OrdinalIgnoreCase))
                return false;

            // 转换全角半角并尝试解析数字
            str = DefaultConvert.ToDBC(str);
            if (int.TryParse(str, out int intResult))
                return intResult > 0; // 大于0为true

            return defaultValue; // 解析失败返回默认值
        }

        // 其他类型尝试Convert转换
        try
        {
            // Non-strings use Convert.ToBoolean, where any non-zero number, negatives included, is
            // true.
            return Convert.ToBoolean(value);
        }
        catch
        {
            return defaultValue;
        }
    }

    public static decimal ToDecimal(this object obj, decimal defaultValue = default,
        NumberStyles style = NumberStyles.Currency)
    {
        if (obj == null || obj is DBNull) return defaultValue;
        // NumberStyles.Currency with the invariant culture accepts a sign, thousands separators
        // and parentheses, so "(1,234.50)" gives -1234.50. The text is not passed through ToDBC.
        var result = decimal.TryParse(obj.ToString().Trim(), style,
            System.Globalization.CultureInfo.InvariantCulture, out decimal res);

        return result ? res : defaultValue;
    }

    public static string ToDecimalWithoutTrailingZero(this decimal obj)
    {
        // Whole values print without decimals and others with at most two, so 3.00 gives "3" and
        // 2.456 gives "2.46".
        return obj % 1 == 0 ? obj.ToString("0") : obj.ToString("0.##");
    }

    public static double ToDouble(this object value, double defaultValue = 0)
    {
        if (value == null || value == DBNull.Value)
            return defaultValue;

        if (value is string str)
        {
            // 处理全角/半角转换
            str = DefaultConvert.ToDBC(str).Trim();

            if (str.IsNullOrEmpty())
                return defaultValue;

            return double.TryParse(str, out double result) ? result : defaultValue;
        }

        if (value is byte[] byteArray)
        {
            if (byteArray == null || byteArray.Length < 1)
                return defaultValue;

            int byteLength = byteArray.Length;
            // Lengths 1 to 4 yield integers as in ToInt. Longer arrays are read as a double: 5 to
            // 7 bytes are zero-padded to 8, and a longer array uses only its first 8 bytes.
            switch (byteLength)
            {
                case 1:
                    return byteArray[0];

                case 2:
                    return BitConverter.ToInt16(byteArray, 0);
                case 3:
                    // 处理3字节情况（可能需要填充）
                    return BitConverter.ToInt32(new byte[] { byteArray[0], byteArray[1], byteArray[2], 0 }, 0);
                case 4:
                    return BitConverter.ToInt32(byteArray, 0);
                default:
                    // 补齐为8字节
                    if (byteLength < 8)
                    {
                        byte[] paddedArray = new byte[8];
                        Buffer.BlockCopy(byteArray, 0, paddedArray, 0, byteLength);
                        byteArray = paddedArray;
                    }

                    return BitConverter.ToDouble(byteArray, 0);
            }
        }

        try
        {
            return Convert.ToDouble(value);
        }
        catch
        {
            return defaultValue;
        }
    }

    public static string ToStringEx(this object obj)
    {
        // 初始化为空字符串
        var ret = string.Empty;
        try
        {
            if (obj == null)
                return ret;

            // null and DBNull give an empty string, as does any exception thrown during
            // conversion.
            if (!obj.Equals(DBNull.Value) && !obj.Equals(null))
                ret = Convert.ToString(obj);
        }
        catch
        {
        }

        return ret;
    }


    /// <summary>
    ///     对象转Json
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string ToJson(this object obj)
    {
        return obj != null ? JsonConvert.SerializeObject(obj) : "";
    }

    /// <summary>
    ///     序列化忽略null
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string ToIgnoreJsn(this object obj)
    {
        var settings = new JsonSerializerSettings
        {
            Formatting = Formatting.None,
            NullValueHandling = NullValueHandling.Ignore
        };
        return obj != null ? JsonConvert.SerializeObject(obj, settings) : "";
    }

    /// <summary>
    ///     深度克隆,注意如果对象A引用了对象B,则对象B也会被克隆,因为是通过Newtonsoft反射实现的深度克隆
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    /// <returns></returns>
    public static T DeepClone<T>(this T source)
    {
        if (source == null)
            return default;

        // $id/$ref markers keep shared and circular references shared in the copy.
        // TypeNameHandling.Auto writes $type where the runtime type differs from the declared one,
        // so derived instances come back as themselves. Only members the serializer handles are
        // copied.
        var settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            TypeNameHandling = TypeNameHandling.Auto
        };

        var json = JsonConvert.SerializeObject(source, settings);
        return JsonConvert.DeserializeObject<T>(json, settings);
    }

    /// <summary>
    ///     将JSON字符串转换为指定类型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="json"></param>
    /// <returns></returns>
    public static T ToObject<T>(this string json)
    {
        // Deserializes with default settings through a reader. A null json throws from
        // StringReader, and invalid JSON throws instead of returning a default.
        var settings = new JsonSerializerSettings();
        var serializer = JsonSerializer.Create(settings);
        using (var sr = new StringReader(json))
        using (var reader = new JsonTextReader(sr))
        {
            return serializer.Deserialize<T>(reader);
        }
    }
}
