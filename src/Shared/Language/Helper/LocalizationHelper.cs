/*
 * Wraps the generated Strings resource class with lookups that tolerate missing data. Forward
 * lookups turn a key into text for the current culture: the culture comes from LocalizeDictionary,
 * or from the thread UI culture when that is absent, and a missing entry falls back to a local map
 * and then to the key itself. A reverse cache built for ten fixed culture names maps each
 * culture's display text back to its resource key. GetStringByValue uses that cache to turn text
 * stored in one language into the current language. The cache is filled once by the static
 * constructor and can be rebuilt with ReloadCache.
 */
using NLog;
using Shared.Language.Strings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using WPFLocalizeExtension.Engine;

namespace Shared.Language.Helper
{
    /// <summary>
    /// 本地化助手类
    /// 提供基于 LocalizationManager 的资源访问功能
    /// </summary>
    public static class LocalizationHelper
    {
        /// <summary>
        /// All logging goes through null-conditional calls, so a missing logger silences output
        /// without throwing.
        /// </summary>
        private static readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();
        
        // 性能优化：缓存每种语言的值到键的映射
        // 结构: CultureName -> (Value -> Key)
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, string>> _valueToKeyMap 
            = new ConcurrentDictionary<string, ConcurrentDictionary<string, string>>();

        // 支持的语言列表
        private static readonly string[] _supportedCultureNames = new[] {
            "zh-CN", "zh-HK", "zh-TW", "zh-MO", 
            "en", "en-US", "en-GB", 
            "ms-MY", 
            "id", "id-ID"
        };

        /// <summary>
        /// Field initializers, including the maps declared below this constructor, run before this
        /// body, so _valueToKeyMap already exists when it is filled. Failures for a single culture
        /// are caught inside LoadCultureToCache and do not stop the loop.
        /// </summary>
        static LocalizationHelper()
        {
            try
            {
                _logger?.Info("开始预加载本地化资源缓存...");
                foreach (var culture in _supportedCultureNames)
                {
                    LoadCultureToCache(culture);
                }
                _logger?.Info($"本地化资源缓存预加载完成，共加载 {_supportedCultureNames.Length} 种语言");
            }
            catch (Exception ex)
            {
                _logger?.Error("预加载本地化资源缓存时发生错误: " + ex.Message);
            }
        }

        /// <summary>
        /// 状态值映射表
        /// </summary>
        private static readonly IReadOnlyDictionary<string, string> StatusMap = new Dictionary<string, string>
        {
            ["小程序"] = Strings.Strings.小程序支付
        };

        // 保留本地回退表作为最后的备用
        private static readonly Dictionary<string, string> LangFallbackMap = new()
        {
            ["小程序"] = Strings.Strings.小程序支付
        };

        /// <summary>
        /// Resolves in this order: an empty key gives "", then ResourceManager for the current
        /// culture, then LangFallbackMap, then the key itself. For example, an unknown key "Foo"
        /// returns "Foo". Exceptions are logged, and the key is returned.
        /// </summary>
        public static string GetString(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            try
            {
                var culture = GetCurrentCulture();
                var value = Strings.Strings.ResourceManager.GetString(key, culture);

                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }

                if (LangFallbackMap.TryGetValue(key, out var fallbackValue))
                {
                    return fallbackValue;
                }

                return key ?? "";
            }
            catch (Exception ex)
            {
                _logger?.Error($"获取本地化字符串时出错 ({key}): {ex.Message}");
                return key ?? "";
            }
        }

        /// <summary>
        /// 获取当前文化信息
        /// </summary>
        public static CultureInfo GetCurrentCulture()
        {
            // An empty IetfLanguageTag, as on the invariant culture, counts as unset. Any
            // exception while reading LocalizeDictionary is swallowed, and the thread's
            // CurrentUICulture is used instead.
            try
            {
                if (LocalizeDictionary.Instance != null &&
                    LocalizeDictionary.Instance.Culture != null &&
                    !string.IsNullOrEmpty(LocalizeDictionary.Instance.Culture.IetfLanguageTag))
                {
                    return LocalizeDictionary.Instance.Culture;
                }
            }
            catch
            {
            }

            return CultureInfo.CurrentUICulture;
        }

        /// <summary>
        /// 规范化语言区域代码
        /// </summary>
        /// <returns>规范化后的语言区域代码（如 "zh-CN", "zh-HK", "zh-TW", "en-US", "en-GB"）</returns>
        public static string ReturnFormat()
        {
            var culture = GetCurrentCulture();
            string cultureName = culture?.Name ?? "zh-CN";

            // 对常见语言代码进行规范化
            switch (cultureName)
            {
                // Only two names change: "en" becomes "en-US" and "id" becomes "id-ID". Every
                // other name, listed or not (for example "fr-FR"), comes back as it is.
                case "zh-CN":
                    return "zh-CN";
                case "zh-HK":
                    return "zh-HK";
                case "zh-TW":
                    return "zh-TW";
                case "zh-MO":
                    return "zh-MO";
                case "en":
                    return "en-US";
                case "en-US":
                    return "en-US";
                case "en-GB":
                    return "en-GB";
                case "ms-MY":
                    return "ms-MY";
                case "id":
                    return "id-ID";
                case "id-ID":
                    return "id-ID";
                default:
                    return cultureName;
            }
        }

        /// <summary>
        /// 当前语言区域代码（规范化后，如 "zh-CN"、"en-US"）
        /// </summary>
        public static string CurrentLocale => ReturnFormat();

        /// <summary>
        /// 获取当前语言的显示名称
        /// </summary>
        public static string GetCurrentLanguageName()
        {
            // DisplayName is rendered in the UI language of the .NET runtime, not necessarily in
            // the selected culture.
            var culture = GetCurrentCulture();
            return culture?.DisplayName ??"简体中文";
        }

        /// <summary>
        /// 检查资源键是否存在
        /// </summary>
        public static bool ResourceKeyExists(string key)
        {
            // Uses the same lookup as GetString but without its fallbacks, so a key served only by
            // LangFallbackMap reports false. A null key throws inside ResourceManager, is caught,
            // and gives false.
            try
            {
                var culture = GetCurrentCulture();
                var value = Strings.Strings.ResourceManager.GetString(key, culture);
                return !string.IsNullOrEmpty(value);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 批量获取多个本地化字符串
        /// </summary>
        public static Dictionary<string, string> GetStrings(params string[] keys)
        {
            // A key that is repeated in the arguments yields a single entry.
            var result = new Dictionary<string, string>();
            foreach (var key in keys)
            {
                result[key] = GetString(key);
            }
            return result;
        }

        /// <summary>
        /// 刷新资源缓存
        /// 清空并重新加载所有支持语言的反向缓存
        /// </summary>
        public static void ReloadCache()
        {
            try
            {
                _logger?.Info("开始重新加载本地化资源缓存...");
                // Between Clear and each culture being reloaded, GetKeyFromCache misses for that
                // culture, so a concurrent GetStringByValue call returns its input unchanged.
                _valueToKeyMap.Clear();
                
                foreach (var culture in _supportedCultureNames)
                {
                    LoadCultureToCache(culture);
                }
                
                _logger?.Info("本地化资源缓存重新加载完成");
            }
            catch (Exception ex)
            {
                _logger?.Error("重新加载本地化资源缓存时发生错误: " + ex.Message);
            }
        }

        /// <summary>
        /// 加载指定语言的资源到反向缓存
        /// </summary>
        private static ConcurrentDictionary<string, string> LoadCultureToCache(string cultureName)
        {
            // If two threads load the same culture at once, the factory may run twice, but only
            // one map is stored. A culture whose load failed keeps an empty map until ReloadCache
            // runs.
            return _valueToKeyMap.GetOrAdd(cultureName, name => 
            {
                var newMap = new ConcurrentDictionary<string, string>();
                try 
                {
                    // An unknown culture name throws CultureNotFoundException, which is caught
                    // below and leaves the map empty.
                    var culture = CultureInfo.GetCultureInfo(name);
                    
                    // 获取特定语言的资源集
                    var resourceSet = Strings.Strings.ResourceManager.GetResourceSet(culture, true, true);
                    
                    // With tryParents set to true, a culture that has no satellite resources of
                    // its own gets a parent's or the neutral resource set, so its map holds those
                    // texts.
                    if (resourceSet != null)
                    {
                        int count = 0;
                        foreach (System.Collections.DictionaryEntry entry in resourceSet)
                        {
                            var key = entry.Key.ToString();
                            var val = entry.Value?.ToString();
                            
                            // When two keys share the same text, the key enumerated later
                            // overwrites the earlier one, so that text resolves to only one key.
                            if (!string.IsNullOrEmpty(val))
                            {
                                // Value 作为 Key，防止 Value 为 Null 导致 ConcurrentDictionary 报错
                                newMap[val] = key; 
                                count++;
                            }
                        }
                        _logger?.Debug($"加载语言 [{name}] 完成，共 {count} 条资源");
                    }
                }
                catch (Exception ex)
                {
                    _logger?.Warn($"加载语言资源失败 [{name}]: {ex.Message}");
                }
                
                return newMap;
            });
        }

        /// <summary>
        /// 根据值反向查找资源Key，并返回当前语言下的翻译
        /// </summary>
        /// <param name="value">原始值（如 "小程序"）</param>
        /// <param name="cultureName">源语言（默认 zh-CN）</param>
        /// <returns>翻译后的值，如果无法翻译则返回原始值</returns>
        public static string GetStringByValue(string value, string cultureName = "zh-CN")
        {
            // Tries the given source culture first, then all ten supported cultures, the source
            // included. On a hit, the key goes through GetString in the current culture. For
            // example, a text found under key K in the "zh-CN" map returns K's text in the current
            // culture. Text found nowhere comes back unchanged.
            if (string.IsNullOrEmpty(value)) return string.Empty;

            // 1. 尝试在指定的源语言中查找
            if (!string.IsNullOrEmpty(cultureName))
            {
                var key = GetKeyFromCache(value, cultureName);
                if (key != null)
                    return GetString(key);
            }

            // 2. 如果源语言中没找到，尝试遍历所有支持的语言查找
            foreach (var culture in _supportedCultureNames)
            {
                 var key = GetKeyFromCache(value, culture);
                 if (key != null)
                     return GetString(key);
            }

            // 3. 都找不到，返回原始值
            return value;
        }

        /// <summary>
        /// Only reads cultures that are already cached and never loads one, so a name outside the
        /// preloaded list always returns null.
        /// </summary>
        private static string? GetKeyFromCache(string value, string cultureName)
        {
            if (_valueToKeyMap.TryGetValue(cultureName, out var cultureMap))
            {
                if (cultureMap.TryGetValue(value, out var key))
                {
                    return key;
                }
            }
            return null;
        }
    }
}
