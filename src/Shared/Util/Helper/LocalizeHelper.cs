/*
 * Maps the current thread's culture name onto a small language enum by prefix checks, and falls
 * back to Simplified Chinese when nothing matches.
 */
using System.Threading;
using System.ComponentModel;

namespace Shared.Util.Helper
{
    public class LocalizeHelper
    {
        /// <summary>
        /// 获取当前语言
        /// </summary>
        public static LanguageCode GetLanguageCode()
        {
            string lang = Thread.CurrentThread.CurrentCulture.Name;
            if (lang.StartsWith("zh-CN")) return LanguageCode.zh_CN;
            if (lang.StartsWith("zh-HK")) return LanguageCode.zh_HK;
            // Any culture starting with "en", such as en-GB, maps to en_US; names like zh-TW or
            // fr-FR fall through to the zh_CN default.
            if (lang.StartsWith("en")) return LanguageCode.en_US;
            if (lang.StartsWith("id")) return LanguageCode.id_ID;
            if (lang.StartsWith("ms-MY")) return LanguageCode.ms_MY;
            return LanguageCode.zh_CN;
        }
    }

    /// <summary>
    /// 不同语种
    /// </summary>
    public enum LanguageCode
    {
        [Description("zh-CN")]
        zh_CN = 0,
        [Description("zh-HK")]
        zh_HK = 1,
        [Description("en-US")]
        en_US = 2,
        [Description("id")]
        id_ID = 3,
        [Description("ms-MY")]
        ms_MY = 4,
        /// <summary>
        /// These members carry no Description attribute and take the implicit values 5, 6 and 7.
        /// </summary>
        Vi,
        Hi,
        Ru,
        }

}
