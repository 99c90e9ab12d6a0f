/*
 * Reads setting values from the global configuration and turns them into strings, bools or ints
 * with a default value. Keys can be built by joining segments with ConfigKeys.Separator. A
 * separate resolver class does typed lookups in a dictionary passed to its constructor. Each
 * ConfigUtils read goes through the one-argument GetConfig, so they all treat a missing
 * configuration object the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.Common.Global;

namespace Cashier.Common.Config
{
    public static class ConfigUtils
    {
        /// <summary>
        /// 获取配置 默认值：""
        /// </summary>
        /// <param name="key">配置key</param>
        /// <param name="defaultValue">配置默认值</param>
        /// <returns></returns>
        public static string GetConfig(string key,string defaultValue)
        {
           // If Global.Configuration is null, the null-conditional makes value null. A null or
           // empty value then returns defaultValue, so both a missing entry and "" fall back to
           // the default.
           string value= Global.Global.Configuration?.GetSection(key).Value;
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
            else
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <param name="key">配置key</param>
        /// <returns></returns>
        public static string GetConfig(string key)
        {
            // Returns null when the configuration object is null. It can also return the empty
            // string, because this overload applies no default.
            return Global.Global.Configuration?.GetSection(key).Value;
        }

        /// <summary>
        /// 获取配置，转为bool类型
        /// </summary>
        /// <param name="key">配置key</param>
        public static bool GetConfigBool(string key,bool defaultValue = false)
        {
            var str = GetConfig(key);
            if (string.IsNullOrEmpty(str))
            {
                return defaultValue;
            }
            // A string that parses as an integer counts as true only when it is exactly "1". So
            // "0", "2" and "-1" give false, and " 1" also gives false, because TryParse accepts
            // the spaces but the comparison does not.
            if (Int32.TryParse(str, out int val))
            {
                return str == "1";
            }
            // Convert.ToBoolean accepts "true" or "false" in any letter case, with surrounding
            // spaces. Any other text, such as "yes", throws FormatException to the caller.
            return Convert.ToBoolean(str);
        }

        /// <summary>
        /// 获取配置，转为int类型
        /// </summary>
        /// <param name="key">配置key</param>
        public static int GetConfigInt(string key, int defaultValue = 0)
        {
            var str = GetConfig(key);
            if (string.IsNullOrEmpty(str))
            {
                return defaultValue;
            }
            // Non-numeric text throws FormatException, and a value outside the int range throws
            // OverflowException. Only a null or empty value falls back to the default.
            return Convert.ToInt32(str);
        }

        /// <summary>
        /// 键值键好兼容
        /// </summary>
        /// <param name="segments"></param>
        /// <returns></returns>
        public static string ComposeKey(params object[] segments)
        {
            // A null or empty segment list gives "", not the separator.
            if (segments == null || segments.Length == 0)
                return "";

            // Because enclosedBy is empty, each segment is placed as-is. For example,
            // ComposeKey("a", 5) gives "a:5", and a null segment becomes an empty part, as in
            // "a::b".
            var enclosedBy = "";

            return string.Join(ConfigKeys.Separator, segments.Select(o => $"{enclosedBy}{o}{enclosedBy}"));
        }

    }
    /// <summary>
    /// 从字典里获取参数
    /// </summary>
    public class DictionaryConfigResolver
    {
        private readonly Dictionary<string, string> _keyValues;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="keyValues"></param>
        public DictionaryConfigResolver(Dictionary<string, string> keyValues)
        {
            // Keeps the caller's dictionary reference and does not copy it, so later changes the
            // caller makes to it are seen by every lookup.
            _keyValues = keyValues;
        }
        /// <summary>
        /// 从字典里获取内容
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public string GetString(string key,string defaultValue="")
        {
            if (IsInvalid(key))
                return defaultValue;
            // Reached only after IsInvalid has confirmed the key exists, so the indexer cannot
            // throw KeyNotFoundException here.
            return _keyValues[key];
        }
        /// <summary>
        /// 从字典里获取内容
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool GetBool(string key,bool defaultValue = false)
        {
            if (IsInvalid(key))
                return defaultValue;
            return _keyValues[key].ToBoolean();
        }
        /// <summary>
        /// 从字典里获取内容
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int GetInt(string key)
        {
            // Unlike GetString and GetBool, this method takes no default value: a missing key
            // always gives 0.
            if (IsInvalid(key))
                return 0;
            // Convert.ToInt32 turns a null stored value into 0. Non-numeric text throws
            // FormatException.
            return Convert.ToInt32(_keyValues[key]);
        }
        
        /// <summary>
        /// Treats a null dictionary, an empty dictionary or a missing key as invalid. If the
        /// dictionary is not empty, a null key makes ContainsKey throw ArgumentNullException.
        /// </summary>
        private bool IsInvalid(string key)
        {
            if (_keyValues == null || _keyValues.Count == 0)
                return true;
            if (!_keyValues.ContainsKey(key))
                return true;
            return false;
        }
    }
}
