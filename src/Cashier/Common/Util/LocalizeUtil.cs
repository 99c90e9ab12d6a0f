/*
 * Maps the current thread's culture name to a LanguageCode by prefix, and falls back to zh_CN for
 * any culture not listed.
 */
using System;
using System.Threading;
using Shared.Language;

namespace Cashier.Common.Util
{
    public class LocalizeUtil
    {
        public static LanguageCode GetLanguageCode()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            var name = culture.Name;
            // The checks are ordered prefix matches: "en-GB" maps to en_US, "id" covers any
            // Indonesian variant, and "zh-TW" or "ms-BN" fall through to the default.
            if (name.StartsWith("zh-CN"))
            {
                return LanguageCode.zh_CN;
            }
            else if (name.StartsWith("zh-HK"))
            {
                return LanguageCode.zh_HK;
            }
            else if (name.StartsWith("en"))
            {
                return LanguageCode.en_US;
            }
            else if (name.StartsWith("id"))
            {
                return LanguageCode.id_ID;
            }
            else if (name.StartsWith("ms-MY"))
            {
                return LanguageCode.ms_MY;
            }

            return LanguageCode.zh_CN;
        }
    }
}
