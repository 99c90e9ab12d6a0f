/*
 * JSON helpers for deserializing strings into new()-constrained types, converting JTokens that may
 * hold JSON as string text, and serializing without null properties.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;

namespace System;

public static class JsonExtensions
{
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();


    public static T GetObject<T>(this string str)
        where T : new()
    {
        // Blank input gives a fresh new T(), but a parse failure below returns default(T), which
        // is null for reference types.
        if (string.IsNullOrWhiteSpace(str))
            return new T();

        try
        {
            return JsonConvert.DeserializeObject<T>(str);
        }
        catch (JsonException ex)
        {
            _logger.Error(ex, $"JSON字符串格式不正确:{str}");
        }
        catch (Exception e)
        {
            _logger.Error(e, $"反序列化失败：{str}");
        }

        return default(T);
    }

    /// <summary>
    /// 反序列化任何类型，如果已经是，直接返回
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="token"></param>
    /// <returns></returns>
    public static T ToDynamicObject<T>(this JToken token)
    {
        if (token == null) return default;
        // 如果该token为字符串，将会进行字符串反序列化格式
        if (token.Type == JTokenType.String)
        {
            return JsonConvert.DeserializeObject<T>(token.ToString());
        }

        return token.ToObject<T>();
    }

    /// <summary>
    /// 序列化,忽略null
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string ToJsonNullIgnore(this object obj)
    {
        var settings = new JsonSerializerSettings
        {
            Formatting = Formatting.None,
            NullValueHandling = NullValueHandling.Ignore
        };
        return obj != null ? JsonConvert.SerializeObject(obj, settings) : "";
    }
}
