/*
 * Loading window built on XWindow. Text assigned through its Tip property is looked up for
 * localization; outside Chinese cultures, a lookup that changes nothing makes the window fall back
 * to the default loading string.
 */
using Cashier.UI.ViewModel;
using NLog;
using Shared.Language.Helper;
using System.Windows;
using WPFLocalizeExtension.Engine;

namespace Cashier.UI.Controls
{
    public partial class LoadingWindow : XWindow
    {
        private static NLog.ILogger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// 这里会做多语言转换的
        /// </summary>
        public static readonly DependencyProperty TipProperty =
            DependencyProperty.Register("Tip", typeof(string), typeof(LoadingWindow), new PropertyMetadata(
                Shared.Language.Strings.Strings.Common_Loading));

        public string Tip
        {
            get { return (string)GetValue(TipProperty); }
            // The lookup runs only in this CLR setter, because XAML and bindings call SetValue
            // directly and bypass it. Example: with culture en-US and GetString returning the
            // value unchanged, Tip becomes Common_Loading; under zh-CN the returned text is kept
            // as is.
            set 
            {
                string tipMsg = string.Empty;
                tipMsg = LocalizationHelper.GetString(value);
                bool isShowZN = (tipMsg != value) || (LocalizeDictionary.Instance.Culture.Name == "zh-CN"|| LocalizeDictionary.Instance.Culture.Name == "zh-HK");

                if (!isShowZN)
                {
                    logger.Info(string.Format("多语言Show{0}", tipMsg));
                }

                tipMsg = isShowZN ? tipMsg : Shared.Language.Strings.Strings.Common_Loading;
                SetValue(TipProperty, tipMsg); }
        }

        public LoadingWindow()
        {
            InitializeComponent();
        }
    }

}
