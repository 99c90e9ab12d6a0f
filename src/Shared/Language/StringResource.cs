/*
 * Markup extension that returns a plain string, resolved once when the XAML loads.
 */
using Shared.Language.Helper;
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Shared.Language
{
    /// <summary>
    /// 界面文字：按 Key（如 Language.Text.GiveUp，取最后一段）读取当前语言的文字
    /// </summary>
    public class StringResource : MarkupExtension
    {
        public string Key { get; set; }

        public UpdateSourceTrigger UpdateSourceTrigger { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // A key with no dot is used whole, because LastIndexOf gives -1 and Substring(0) keeps
            // everything; a null key passes null to GetString.
            return LocalizationHelper.GetString(Key?.Substring(Key.LastIndexOf('.') + 1));
        }
    }
}
