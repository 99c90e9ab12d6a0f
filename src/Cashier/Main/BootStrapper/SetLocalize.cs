/*
 * Applies the user's stored UI language to the current thread, the default for new threads,
 * WPFLocalizeExtension's dictionary and the default Language of FrameworkElement. The culture name
 * comes from UserService. If reading fails, zh-CN is saved and used; if the name is empty, the
 * installed OS UI culture is used.
 */
using Cashier.Common.Util;
using Cashier.Model.Context;
using Cashier.UIPro.Windows;
using NLog;
using Shared.Services;
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using WPFLocalizeExtension.Engine;

namespace Cashier.Main.BootStrapper
{
    public class SetLocalize
    {
        private readonly static Logger _logger = LogManager.GetCurrentClassLogger();

        public static void SetArea()
        {
            UserService userService = new UserService();
            try
            {
                string cultureName;
                try
                {
                    cultureName = userService.GetLangSet();
                }
                catch (Exception)
                {
                    userService.SaveLangSet("zh-CN");
                    cultureName = "zh-CN";
                }
                if (cultureName.IsNullOrEmpty())
                {
                    cultureName = CultureInfo.InstalledUICulture.Name;
                }
                // An unknown culture name throws here and goes to the outer catch, leaving every
                // culture unchanged.
                var culture = new CultureInfo(cultureName);
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
                CultureInfo.DefaultThreadCurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = culture;

                if (LocalizeDictionary.Instance != null)
                {
                    LocalizeDictionary.Instance.Culture = culture;
                }
                // WPF allows this metadata override only once per type. A second SetArea call
                // therefore throws here and is only logged, after the thread cultures have already
                // changed.
                FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                     new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(culture.IetfLanguageTag)));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"设置文化失败: {ex.Message}");
            }
        }
    }
}
