/*
 * Backs the USB add step: on arrival it picks an instruction image that matches the current UI
 * language. Its next-step command then looks for the first USB printer that is neither saved nor
 * missing a VID or PID, and opens the edit view with it. If the detection result has no USB entry
 * at all, a blank driver-based printer is offered instead; when USB entries exist but none
 * qualifies, a toast reports that none is available. Cancel and return clear the navigation
 * journal and cancel region navigation, while Back steps back through the journal.
 */
using Printer.HardwareDevice.Helper;
using Printer.Main.Models.Printer;
using Printer.Main.Service;
using Printer.Model;
using Printer.Model.Enums;
using Printer.Model.Other;
using Printer.Model.Util;
using Prism.Commands;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using Infrastructure.Interfaces;

namespace Printer.Main.ViewModels
{
    public class AddUSBPrinterViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// 当前导航的历史记录
        /// </summary>
        private IRegionNavigationJournal Journal;

        /// <summary>
        /// Assigned in the constructor after the commands are created. The commands only use it
        /// when they run, so that order is harmless.
        /// </summary>
        private IRegionManager _regionManager;

        private PrinterVisualService _printerVisualService;

        #region Pro(属性)

        private string _usbScanImagePath;

        /// <summary>
        /// usb 扫描图片
        /// </summary>
        public string UsbScanImagePath
        {
            get { return _usbScanImagePath; }
            set
            {
                if (string.Equals(_usbScanImagePath, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref _usbScanImagePath, value);
            }
        }

        #endregion

        private DelegateCommand checkPrinterCommand;
        public DelegateCommand CheckPrinterCommand
        {
            get => checkPrinterCommand;
            set
            {
                if (Equals(checkPrinterCommand, value))
                {
                    return;
                }

                checkPrinterCommand = value;
                this.OnPropertyChanged(nameof(CheckPrinterCommand));
            }
        }

        private DelegateCommand returnCommand;
        public DelegateCommand ReturnCommand
        {
            get => returnCommand;
            set
            {
                if (Equals(returnCommand, value))
                {
                    return;
                }

                returnCommand = value;
                this.OnPropertyChanged(nameof(ReturnCommand));
            }
        }

        private DelegateCommand cancelCommand;
        public DelegateCommand CancelCommand
        {
            get => cancelCommand;
            set
            {
                if (Equals(cancelCommand, value))
                {
                    return;
                }

                cancelCommand = value;
                this.OnPropertyChanged(nameof(CancelCommand));
            }
        }

        private DelegateCommand nextStepCommand;
        public DelegateCommand NextStepCommand
        {
            get => nextStepCommand;
            set
            {
                if (Equals(nextStepCommand, value))
                {
                    return;
                }

                nextStepCommand = value;
                this.OnPropertyChanged(nameof(NextStepCommand));
            }
        }
        /// <summary>
        /// Raises change notification only when a different list instance is assigned; changes to
        /// the list's contents do not notify.
        /// </summary>
        private List<Brand> brands;
        /// <summary>
        /// 品牌
        /// </summary>
        public List<Brand> Brands
        {
            get => brands;
            set
            {
                if (Equals(brands, value))
                {
                    return;
                }

                brands = value;
                this.OnPropertyChanged(nameof(Brands));
            }
        }

        #region Command(命令)
        private DelegateCommand backCommand;
        /// <summary>
        /// The getter builds a new DelegateCommand on every read and overwrites backCommand with
        /// it.
        /// </summary>
        public System.Windows.Input.ICommand BackCommand => backCommand = new DelegateCommand(Back);
        #endregion
        public AddUSBPrinterViewModel(IRegionManager regionManager, PrinterVisualService printerVisualService, IToast toast) : base(toast)
        {
            Title = Strings.AddPrinter + " / " + Strings.USBConnectPrinter;
            _printerVisualService = printerVisualService;
            ReturnCommand = new DelegateCommand(ReturnMethod);
            _regionManager = regionManager;
            NextStepCommand = new DelegateCommand(NextStepMethod);
            CancelCommand = new DelegateCommand(ReturnMethod);
            CheckPrinterCommand = new DelegateCommand(CheckedPringinfo);
        }

        private void InitImagePath()
        {
            // zh-HK and zh-TW share one image, and any culture not listed, including the default
            // one, gets the generic image. The paths are pack URIs into the Cashier assembly.
            switch (LocalizationHelper.ReturnFormat())
            {
                case "en-US":
                    UsbScanImagePath = "pack://application:,,,/Cashier;component/Images/Printer/usbScan-en-US.png";
                    break;

                case "id-ID":
                    UsbScanImagePath = "pack://application:,,,/Cashier;component/Images/Printer/usbScan-id-ID.png";
                    break;

                case "ms-MY":
                    UsbScanImagePath = "pack://application:,,,/Cashier;component/Images/Printer/usbScan-ms-MY.png";
                    break;

                case "zh-HK":
                case "zh-TW":
                    UsbScanImagePath = "pack://application:,,,/Cashier;component/Images/Printer/usbScan-zh-HK.png";
                    break;

                default:
                    UsbScanImagePath = "pack://application:,,,/Cashier;component/Images/Printer/usbScan.png";
                    break;
            }

        }

        private void CheckedPringinfo()
        {
            // PrinterType "1" is passed so the check view can tell that it was opened from the USB
            // step.
            _regionManager.RequestNavigate("PrinterMainRegion", "CheckPrinterView", new NavigationParameters
            {
                { "PrinterType", "1" }
            });
        }
        private void Back()
        {
            // Safe to call before OnNavigatedTo, since a null journal is skipped.
            if (Journal?.CanGoBack ?? false)
            {
                Journal.GoBack();
            }
        }
        private void ReturnMethod()
        {
            // Unlike Back, this dereferences Journal directly, so it relies on OnNavigatedTo
            // having run first. Clearing the journal removes the back history before pending
            // region navigation is cancelled.
            Journal.Clear();
            _regionManager.Cancel();
        }

        private async void NextStepMethod()
        {

            PrinterBaseModel printerBase = null;

            // Detection runs synchronously on the calling thread, even though the method is async.
            var printer = FindHardwareDevice.FindPrinterAsync(1, true);
            if (printer.ContainsKey(global::HardwareDevice.Enums.ConnectionType.Usb))
            {
                var sb = printer[global::HardwareDevice.Enums.ConnectionType.Usb] as List<string>;
                if (sb != null && sb.Count > 0)
                {
                    foreach (var print in sb)
                    {
                        var PrinterInfo = UsbPrinterHelper.GetUsbPrinter(print);

                        // Saved printers are skipped before the VID and PID check, so only
                        // unsaved, resolvable devices are logged as failures. For example, devices
                        // [saved, missing PID, valid] select the third one.
                        if (_printerVisualService.IsExitUSBPrinter(PrinterInfo.Name))
                        {
                            continue;
                        }

                        if (string.IsNullOrEmpty(PrinterInfo.VID) || string.IsNullOrEmpty(PrinterInfo.PID))
                        {
                            _logger.Error("打印机解析失败 :" + print);
                            continue;
                        }

                        printerBase = new USBReceiptPrinter(PrinterInfo.VID, PrinterInfo.PID, PrinterInfo.Name);
                        break;
                    }

                }
            }
            else
            {
                // Reached only when the detection result has no USB key. An empty or non-list USB
                // entry skips both branches and leads to the toast below.
                printerBase = new BuiltReceiptPrinter("");
                printerBase.Description = "驱动";
                printerBase.Connet = ConnetType.Built;
                printerBase.Name = "";


            }


            // Null here means USB devices were reported but none was both unsaved and resolvable.
            if (printerBase == null)
            {
                Toast.Show(Strings.NoAvailableUsbPrinter);
                return;
            }

            // Unlike the search page, no PrintPageStatus is passed here.
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("PrinterBase", printerBase);
            _regionManager.RequestNavigate("PrinterMainRegion", "EditPrinterView", parameters);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Sets the image on every arrival, so a language change is reflected the next time
            // this page is shown.
            Journal = navigationContext.NavigationService.Journal;
            InitImagePath();
        }
    }
}
