/*
 * A window that shows a culture-specific czecqr image and closes through CloseCmd. On load it
 * reads the current WPFLocalizeExtension culture name, maps that name to an image file name, and
 * sets the image control's source from a pack URI in the Cashier assembly. If that load throws, it
 * logs to the console and falls back to the default file. OnCultureChanged repeats the load when
 * it receives a PropertyChanged notification for "Culture", and ignores every other property name.
 */
using Cashier.Device;
using Cashier.Main.ViewModels;
using Cashier.UI.Controls;
using Prism.Commands;
using Prism.Ioc;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Cashier.Main.Views
{
    /// <summary>
    /// WeighSecondDescView.xaml 的交互逻辑
    /// </summary>
    public partial class WeighSecondDescView : XWindow
    {
        public WeighSecondDescView()
        {
            InitializeComponent();
            this.Loaded += WeighSecondDescView_Loaded;
        }

        /// <summary>
        /// Each read returns a new DelegateCommand that wraps OnClose.
        /// </summary>
        public ICommand CloseCmd
        {
            get { return new DelegateCommand(OnClose); }
        }

        void OnClose()
        {
            this.Close();
        }

        private void WeighSecondDescView_Loaded(object sender, RoutedEventArgs e)
        {
            // 加载czecqr图片
            LoadCzecqrImage();
        }
        
        private void OnCultureChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Culture")
            {
                LoadCzecqrImage();
            }
        }
        
        private void LoadCzecqrImage()
        {
            string currentCulture = WPFLocalizeExtension.Engine.LocalizeDictionary.CurrentCulture.Name;
            string imageName = GetCzecqrImageName(currentCulture);
            
            // 尝试从OEM.Themes程序集加载图片
            try
            {
                // The image is a resource in this assembly. If the file for this culture
                // is missing, the exception is caught below.
                string imagePath = $"pack://application:,,,/Cashier;component/Images/Setting/{imageName}";
                czecqrImage.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(imagePath));
            }
            catch (Exception ex)
            {
                // 如果加载失败，记录错误并使用默认图片
                System.Console.WriteLine($"Failed to load czecqr image for culture {currentCulture}: {ex.Message}");
                // This is the same file that GetCzecqrImageName returns for zh-CN and for unknown
                // cultures. If this load also throws, the exception leaves the method uncaught.
                string defaultImagePath = "pack://application:,,,/Cashier;component/Images/Setting/czecqr@2x.png";
                czecqrImage.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(defaultImagePath));
            }
        }
        
        private string GetCzecqrImageName(string cultureName)
        {
            // Only exact names match. "en-US" does not match "en" and falls to the default, which
            // is the zh-CN image.
            switch (cultureName)
            {
                case "zh-CN":
                    return "czecqr@2x.png";
                case "zh-HK":
                    return "czecqr_zh-HK@2x.png";
                case "en":
                    return "czecqr_en@2x.png";
                case "ms-MY":
                    return "czecqr_ms-MY@2x.png";
                case "id":
                    return "czecqr_id@2x.png";
                default:
                    return "czecqr@2x.png";
            }
        }

        private void WeighSecondDescView_Unloaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
