using Printer.Main.Service;
using Printer.Model;
using Prism.Commands;
using Prism.Regions;
using Shared.Language.Strings;
using System;
using Infrastructure.Interfaces;

namespace Printer.Main.ViewModels
{
    /// <summary>
    /// Manual Bluetooth step. The printer is given by its Bluetooth name and serial number, and Next
    /// hands it to the editor as a new Bluetooth receipt printer.
    /// </summary>
    public class AddBluetoothPrinterViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// 当前导航的历史记录
        /// </summary>
        private IRegionNavigationJournal Journal;

        private IRegionManager _regionManager;

        private PrinterVisualService _printerVisualService;

        private string bluetoothName;
        /// <summary>
        /// 蓝牙打印机名称
        /// </summary>
        public string BluetoothName
        {
            get => bluetoothName;
            set
            {
                if (string.Equals(bluetoothName, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref bluetoothName, value);
            }
        }

        private string bluetoothSn;
        /// <summary>
        /// 蓝牙打印机序列号
        /// </summary>
        public string BluetoothSn
        {
            get => bluetoothSn;
            set
            {
                if (string.Equals(bluetoothSn, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref bluetoothSn, value);
            }
        }

        public DelegateCommand CheckPrinterCommand { get; }

        public DelegateCommand ReturnCommand { get; }

        public DelegateCommand CancelCommand { get; }

        public DelegateCommand NextStepCommand { get; }

        private DelegateCommand backCommand;
        public System.Windows.Input.ICommand BackCommand => backCommand ?? (backCommand = new DelegateCommand(Back));

        public AddBluetoothPrinterViewModel(IRegionManager regionManager, PrinterVisualService printerVisualService, IToast toast) : base(toast)
        {
            Title = Strings.AddPrinter + " / " + Strings.BluetoothConnectPrinter;
            _regionManager = regionManager;
            _printerVisualService = printerVisualService;
            ReturnCommand = new DelegateCommand(ReturnMethod);
            CancelCommand = new DelegateCommand(ReturnMethod);
            NextStepCommand = new DelegateCommand(NextStepMethod);
            CheckPrinterCommand = new DelegateCommand(CheckPrinterMethod);
        }

        /// <summary>
        /// 打印机自检
        /// </summary>
        private void CheckPrinterMethod()
        {
            _regionManager.RequestNavigate("PrinterMainRegion", "CheckPrinterView", new NavigationParameters
            {
                { "PrinterType", "4" }
            });
        }

        private void Back()
        {
            if (Journal?.CanGoBack ?? false)
            {
                Journal.GoBack();
            }
        }

        /// <summary>
        /// Clears the history before returning to the printer list, as the other add steps do.
        /// </summary>
        private void ReturnMethod()
        {
            Journal.Clear();
            _regionManager.Cancel();
        }

        /// <summary>
        /// A serial number already saved is refused. Otherwise the editor receives the new printer
        /// with the name as its Name and description.
        /// </summary>
        private void NextStepMethod()
        {
            if (_printerVisualService.IsExitBluePrinter(BluetoothSn))
            {
                Toast.Show("无法重复添加");
                return;
            }

            var model = new BlueReceiptPrinter(BluetoothName, BluetoothSn);
            model.Name = BluetoothName;
            _regionManager.RequestNavigate("PrinterMainRegion", "EditPrinterView", new NavigationParameters
            {
                { "PrinterBase", model }
            });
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
            Journal = navigationContext.NavigationService.Journal;
        }
    }
}
