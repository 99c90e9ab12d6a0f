/*
 * Shows and closes one shared LoadingWindow from any thread. ShowLoading picks the tip text, then
 * on the UI dispatcher reuses or creates the window and shows it above the current top window.
 * CloseLoading closes the window and clears the shared field, so the next ShowLoading builds a
 * fresh one.
 */
using NLog;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System.Windows;
using System.Windows.Threading;
using WPFLocalizeExtension.Engine;

namespace Cashier.Common.Toast
{
    public static class LoadingWindowHelper
    {
        /// <summary>
        /// Created by ShowLoading on the UI thread. CloseLoading sets
        /// it to null, and ShowLoading builds a new one.
        /// </summary>
        public static LoadingWindow loadingWindow;
        static readonly Logger logger = LogManager.GetCurrentClassLogger();
        public static void ShowLoading(string title = "")
        {
            if (string.IsNullOrEmpty(title))
            {
                title = Strings.Common_Loading;
            }
            string tip = string.Empty;
            var isChinese= false;

            //获取当前多语言环境。如果是中文，就直接返回
            tip = LocalizationHelper.GetString(title);
            // The lookup is accepted when it changed the text or the culture is zh-CN or zh-HK;
            // otherwise the tip falls back to Strings.Common_Loading below.
            isChinese = tip != title || (LocalizeDictionary.Instance.Culture.Name == "zh-CN" || LocalizeDictionary.Instance.Culture.Name == "zh-HK");
            if (!isChinese)
            {
                logger.Info("多语言Show" + tip);
            }

            tip = isChinese ? tip : Strings.Common_Loading;

            // Invoke is synchronous, so the caller waits until the window is shown.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (loadingWindow == null)
                {
                    loadingWindow = new LoadingWindow();

                }
                loadingWindow.Tip = tip;
                Toast.ShowTopmost(loadingWindow);
            });
        }



        public static void CloseLoading()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                loadingWindow?.Close();
                loadingWindow = null;
            });
        }


    }
}
