/*
 * Reads localized strings from the Strings resources and classifies cultures, both using
 * LocalizeDictionary's current culture where no culture is passed.
 */
using System.Globalization;
using WPFLocalizeExtension.Engine;
using Scales.Main.Resource.Strings;

namespace Scales.Main.Common
{
    internal static class LocalizationHelper
    {
        internal static string GetString(string key)
        {
            // The lookup uses the localization engine's culture, not the thread's culture.
            return Strings.ResourceManager.GetString(key, LocalizeDictionary.Instance.Culture);
        }
 

        internal static bool IsSpecialLanguage(CultureInfo culture)
        {
            // This is a case-insensitive prefix test on the culture name. For example, "en",
            // "EN-gb", "id-ID" and "ms-MY" all match, while "zh-CN" does not.
            return culture.Name.StartsWith("en", StringComparison.OrdinalIgnoreCase) ||
                   culture.Name.StartsWith("id", StringComparison.OrdinalIgnoreCase) ||
                   culture.Name.StartsWith("ms", StringComparison.OrdinalIgnoreCase);
        }


        internal static bool IsSpecialLanguage()
        {
            var culture = LocalizeDictionary.Instance.Culture;
            return culture.Name.StartsWith("en", StringComparison.OrdinalIgnoreCase) ||
                   culture.Name.StartsWith("id", StringComparison.OrdinalIgnoreCase) ||
                   culture.Name.StartsWith("ms", StringComparison.OrdinalIgnoreCase);
        }
    }
}
