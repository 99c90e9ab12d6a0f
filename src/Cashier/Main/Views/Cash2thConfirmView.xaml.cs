/*
 * Window that shows a QR code image picked by the current UI language and closes through a bound
 * command. When the window loads, LoadXjecqrImage reads the culture from LocalizeDictionary and
 * maps it to a file name with GetXjecqrImageName. It then sets xjecqrImage from a pack URI in the
 * Cashier assembly. If building or loading that image throws, the simplified Chinese image is
 * loaded instead, so the view still shows a code.
 */
using Cashier.Common.Config;
using Cashier.UI.Controls;
using Prism.Commands;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WPFLocalizeExtension.Engine;

namespace Cashier.Main.Views
{
    /// <summary>
    /// 现金打二维码确认界面
    /// </summary>
    public partial class Cash2thConfirmView : XWindow
    {
        public Cash2thConfirmView()
        {
            InitializeComponent();
            this.Loaded += Cash2thConfirmView_Loaded;
        }

        /// <summary>
        /// Each read of the property builds a new DelegateCommand. A binding reads it once and
        /// keeps that instance, which only closes the window.
        /// </summary>
        public ICommand CloseCmd { get { return new DelegateCommand(OnClose); } }
        
        private void OnClose()
        {
            this.Close();
        }

        private void Cash2thConfirmView_Loaded(object sender, RoutedEventArgs e)
        {
            // 加载时根据当前语言，设置现金打二维码图片
            LoadXjecqrImage();
        }

        /// <summary>
        /// Responds only to the Culture property; notifications for any other property name leave
        /// the image unchanged.
        /// </summary>
        private void OnCultureChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Culture")
            {
                // 语言改变时，重新加载二维码图片
                LoadXjecqrImage();
            }
        }

        private void LoadXjecqrImage()
        {
            // 获取当前系统语言，通过匹配culture名称，决定用哪些二维码图片
            string currentCulture = LocalizeDictionary.CurrentCulture.Name;
            string xjecqrImageName = GetXjecqrImageName(currentCulture);
            
            try
            {
                // 构建图片路径（从OEM.Themes的资源文件，使用pack URI格式）
                string imagePath = $"pack://application:,,,/Cashier;component/Images/Setting/{xjecqrImageName}";
                Uri imageUri = new Uri(imagePath);
                xjecqrImage.Source = new BitmapImage(imageUri);
            }
            catch (Exception ex)
            {
                // 如果加载失败，用默认的二维码图片（中文版的简体）
                Console.WriteLine($"Failed to load xjecqr image for culture {currentCulture}: {ex.Message}");
                // The fallback is the zh-CN file, the same one GetXjecqrImageName returns for
                // unknown cultures.
                string defaultImagePath = "pack://application:,,,/Cashier;component/Images/Setting/xjecqr@2x.png";
                xjecqrImage.Source = new BitmapImage(new Uri(defaultImagePath));
            }
        }

        private string GetXjecqrImageName(string cultureName)
        {
            // 根据不同语言返回对应的二维码图片文件名
            // 中文简体（zh-CN）使用xjecqr@2x.png
            // 中文繁體（zh-HK）使用xjecqr_zh-HK@2x.png
            // 英文（en）使用xjecqr_en@2x.png
            // 馬來西亞（ms-MY）使用xjecqr_ms-MY@2x.png
            // 印度尼西亞（id）使用xjecqr_id@2x.png
            
            if (cultureName == "zh-CN")
                return "xjecqr@2x.png";
            else if (cultureName == "zh-HK")
                return "xjecqr_zh-HK@2x.png";
            else if (cultureName == "en")
                return "xjecqr_en@2x.png";
            else if (cultureName == "ms-MY")
                return "xjecqr_ms-MY@2x.png";
            else if (cultureName == "id")
                return "xjecqr_id@2x.png";
            else
                return "xjecqr@2x.png";  // 默认返回中文版本
        }

        private void Cash2thConfirmView_Unloaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
