/*
 * Backs a dialog that shows a picture chosen by the current UI culture and returns OK or Cancel to
 * the caller. OnDialogOpened loads the image into Img, and OkCommand and CloseCommand raise
 * RequestClose with the matching ButtonResult.
 */
using Cashier.Model;
using Cashier.Model.Pay.New;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using System;
using Prism.Services.Dialogs;
using System.Windows;
using System.Windows.Media.Imaging;
using Prism.Events;

namespace Cashier.Main.ViewModels.Pay.Wap
{
    public class AddOfflineOrderViewModel : Prism.Mvvm.BindableBase, IDialogAware
    {
        private PaysContext _requestInfo;
        public string Title { get { return ""; } }
        BitmapImage _img;
        public event Action<IDialogResult> RequestClose;

        public BitmapImage Img
        {
            get => _img;
            set
            {
                if (object.Equals(_img, value)) return;
                this.SetProperty(ref _img, value);
            }
        }

        public DelegateCommand CloseCommand { get => _closeCommand; set { if (object.Equals(_closeCommand, value)) return; _closeCommand = value; RaisePropertyChanged(nameof(CloseCommand)); } }

        public DelegateCommand OkCommand { get => _okCommand; set { if (object.Equals(_okCommand, value)) return; _okCommand = value; RaisePropertyChanged(nameof(OkCommand)); } }

        private DelegateCommand _closeCommand;
        private DelegateCommand _okCommand;

        /// <summary>
        /// The commands are built once here and kept for the dialog's lifetime.
        /// </summary>
        public AddOfflineOrderViewModel()
        {
            InitCommand();
        }

        private void InitCommand()
        {
            CloseCommand = new DelegateCommand(Close);

            OkCommand = new DelegateCommand(Ok);
        }

        /// <summary>
        /// Builds a pack URI for the localized image in the Cashier assembly; if creating the
        /// BitmapImage throws, the default image is loaded instead.
        /// </summary>
        private void LoadClassicalImage()
        {
            string culture = WPFLocalizeExtension.Engine.LocalizeDictionary.CurrentCulture.Name;
            string imageName = GetClassicalImageName(culture);
            try
            {
                var url = $"pack://application:,,,/Cashier;component/Images/Pay/{imageName}";
                Img = new BitmapImage(new Uri(url));
            }
            catch (Exception)
            {
                var url = "pack://application:,,,/Cashier;component/Images/Pay/addofflineOrder.png";
                Img = new BitmapImage(new Uri(url));
            }
        }

        /// <summary>
        /// Matches the full culture name exactly, so "zh-HK" gets its own file, while a name such
        /// as "en-US" or "zh-TW" falls through to the default, the same file that "zh-CN" uses.
        /// </summary>
        private string GetClassicalImageName(string cultureName)
        {
            switch (cultureName)
            {
                case "zh-CN":
                    return "addofflineOrder.png";
                case "zh-HK":
                    return "addofflineOrder_zh-HK.png";
                case "en":
                    return "addofflineOrder_en.png";
                case "ms-MY":
                    return "addofflineOrder_ms-MY.png";
                case "id":
                    return "addofflineOrder_id.png";
                default:
                    return "addofflineOrder.png"; // 默认图片
            }
        }

        void Close()
        {
            this.RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
        }

        void Ok()
        {
            this.RequestClose.Invoke(new DialogResult(ButtonResult.OK));
        }

        /// <summary>
        /// The dialog may always close, whichever button or route triggers it.
        /// </summary>
        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {

        }

        /// <summary>
        /// The image is chosen when the dialog opens, so a culture change applies on the next
        /// opening; the dialog parameters are not read.
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            LoadClassicalImage();
        }
    }
}
