/*
 * Drives the automatic printer search page. A scan clears the result list, then runs on a
 * thread-pool task that probes USB, driver-installed, serial, parallel, network and Bluetooth
 * printers in that fixed order. Each find is added to the bound Printers collection through the
 * WPF dispatcher, and most probes first skip devices that PrinterVisualService reports as already
 * saved. SearchingContent, IsSearching, IsComplate and AddPrinterPage tell the view which panel
 * and status to show. The other commands switch between the manual and automatic panels, or
 * navigate within PrinterMainRegion to the per-type add views, the edit view or the check view;
 * going back uses the journal captured in OnNavigatedTo.
 */
using Mapster;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Printer.HardwareDevice.Helper;
using Printer.Main.Models.Printer;
using Printer.Main.Service;
using Printer.Model;
using Printer.Model.Enums;
using Printer.Model.Util;
using Shared.Language.Strings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Linq;
using System.Net.Http;
using System.Printing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Infrastructure.Interfaces;
using Cashier.Common.Http;

namespace Printer.Main.ViewModels
{
    public class AddPrinterViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// 当前导航的历史记录
        /// </summary>
        private IRegionNavigationJournal Journal;

        /// <summary>
        /// Progress text shown while scanning. It is written from the background scan task, and
        /// LoadPrint resets it to empty when the scan ends.
        /// </summary>
        private string _SearchingContent = string.Empty;

        /// <summary>
        /// Remote text file of comma-separated MAC prefixes used by QueryNetWorkPrinter. If the
        /// download returns nothing, a built-in list is used instead.
        /// </summary>
        private const string PrinterMacPrefixes = "https://downloads.example/windows/Config/PrinterMacPrefixes.txt";

        private readonly IRegionManager _regionManager;

        private readonly PrinterVisualService _printerVisualService;

        private AddPrinterPage _addPrinterPage;

        private bool _IsSearching;


        /// <summary>
        /// Selects the panel the view shows. Searching during a scan, Hand for manual adding, and
        /// None when a finished scan found no printers.
        /// </summary>
        public AddPrinterPage AddPrinterPage
        {
            get { return _addPrinterPage; }
            set
            {
                if (_addPrinterPage == value)
                {
                    return;
                }

                _addPrinterPage = value;
                OnPropertyChanged(nameof(AddPrinterPage));
            }
        }

        public bool IsSearching
        {
            get => _IsSearching;
            set
            {
                if (_IsSearching == value)

                {
                    return;
                }

                SetProperty(ref _IsSearching, value);
            }
        }

        public string SearchingContent
        {
            get => _SearchingContent;
            set
            {
                if (string.Equals(_SearchingContent, value, StringComparison.Ordinal))

                {
                    return;
                }

                SetProperty(ref _SearchingContent, value);
            }
        }

        private bool _SupportBlue;
        public bool SupportBlue
        {
            get { return _SupportBlue; }
            set
            {
                if (_SupportBlue == value)
                {
                    return;
                }

                _SupportBlue = value;
                OnPropertyChanged(nameof(SupportBlue));
            }
        }

        private ObservableCollection<PrinterBaseModel> _printers = new ObservableCollection<PrinterBaseModel>();
        public ObservableCollection<PrinterBaseModel> Printers
        {
            get { return _printers; }
            set
            {
                if (Equals(_printers, value))
                {
                    return;
                }

                _printers = value;
                OnPropertyChanged(nameof(Printers));
            }
        }

        private int _numPrinters;
        /// <summary>
        /// Mirrors Printers.Count and is reassigned on the UI thread right after every addition.
        /// </summary>
        public int NumPrinters
        {
            get { return _numPrinters; }
            set
            {
                if (_numPrinters == value)
                {
                    return;
                }

                _numPrinters = value;
                OnPropertyChanged(nameof(NumPrinters));
            }
        }

        private bool _IsComplate;
        /// <summary>
        /// False while a scan runs. LoadPrint sets it to true once all probes end, whether they
        /// succeeded or threw.
        /// </summary>
        public bool IsComplate
        {
            get { return _IsComplate; }
            set
            {
                if (_IsComplate == value)
                {
                    return;
                }

                _IsComplate = value;
                OnPropertyChanged(nameof(IsComplate));
            }
        }

        private DelegateCommand _CheckPrinterCommand;
        public DelegateCommand CheckPrinterCommand
        {
            get { return _CheckPrinterCommand; }
            set
            {
                if (Equals(_CheckPrinterCommand, value))
                {
                    return;
                }

                _CheckPrinterCommand = value;
                OnPropertyChanged(nameof(CheckPrinterCommand));
            }
        }

        private DelegateCommand<string> _AddPrinterCommand;
        public DelegateCommand<string> AddPrinterCommand
        {
            get { return _AddPrinterCommand; }
            set
            {
                if (Equals(_AddPrinterCommand, value))
                {
                    return;
                }

                _AddPrinterCommand = value;
                OnPropertyChanged(nameof(AddPrinterCommand));
            }
        }

        private DelegateCommand<string> _ChangedHandOrAutomaticCommand;
        public DelegateCommand<string> ChangedHandOrAutomaticCommand
        {
            get { return _ChangedHandOrAutomaticCommand; }
            set
            {
                if (Equals(_ChangedHandOrAutomaticCommand, value))
                {
                    return;
                }

                _ChangedHandOrAutomaticCommand = value;
                OnPropertyChanged(nameof(ChangedHandOrAutomaticCommand));
            }
        }

        private DelegateCommand _ReturnCommand;
        public DelegateCommand ReturnCommand
        {
            get { return _ReturnCommand; }
            set
            {
                if (Equals(_ReturnCommand, value))
                {
                    return;
                }

                _ReturnCommand = value;
                OnPropertyChanged(nameof(ReturnCommand));
            }
        }

        private DelegateCommand _ReSearchCommand;
        public DelegateCommand ReSearchCommand
        {
            get { return _ReSearchCommand; }
            set
            {
                if (Equals(_ReSearchCommand, value))
                {
                    return;
                }

                _ReSearchCommand = value;
                OnPropertyChanged(nameof(ReSearchCommand));
            }
        }

        private DelegateCommand<PrinterBaseModel> _EditPrinterCommand;
        public DelegateCommand<PrinterBaseModel> EditPrinterCommand
        {
            get { return _EditPrinterCommand; }
            set
            {
                if (Equals(_EditPrinterCommand, value))
                {
                    return;
                }

                _EditPrinterCommand = value;
                OnPropertyChanged(nameof(EditPrinterCommand));
            }
        }

        private DelegateCommand _AutoSearchCommand;
        public DelegateCommand AutoSearchCommand
        {
            get { return _AutoSearchCommand; }
            set
            {
                if (Equals(_AutoSearchCommand, value))
                {
                    return;
                }

                _AutoSearchCommand = value;
                OnPropertyChanged(nameof(AutoSearchCommand));
            }
        }

        /// <summary>
        /// Every command is created here once, so the view binds to fixed instances for the
        /// lifetime of this view model.
        /// </summary>
        public AddPrinterViewModel(IRegionManager regionManager, PrinterVisualService printerVisualService, IToast toast) : base(toast)
        {
            Title = Strings.Common_Printer + "/" + Strings.AddPrinter;

            _printerVisualService = printerVisualService;
            _regionManager = regionManager;

            ReturnCommand = new DelegateCommand(ReturnMethod);
            ChangedHandOrAutomaticCommand = new DelegateCommand<string>(ChangedHandOrAutomaticMethod);
            AddPrinterCommand = new DelegateCommand<string>(AddPrinterMethod);
            ReSearchCommand = new DelegateCommand(ReSearchMethod);
            AutoSearchCommand = new DelegateCommand(AutoSearchMethod);
            EditPrinterCommand = new DelegateCommand<PrinterBaseModel>(EditPrinterMethod);
            CheckPrinterCommand = new DelegateCommand(CheckPrinterMethod);
        }

        private void CheckPrinterMethod()
        {
            // Navigates without parameters, unlike the USB page, which passes a PrinterType value
            // to the same view.
            _regionManager.RequestNavigate("PrinterMainRegion", "CheckPrinterView");
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a fresh view and view model on every navigation
            // here, so each visit starts with empty state.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The journal is needed later by ReturnMethod. SupportBlue is reset on each arrival.
            Journal = navigationContext.NavigationService.Journal;
            SupportBlue = false;
        }

        public async override Task LoadCmdMthod()
        {
            // Each load runs a full scan, which replaces any earlier results.
            await Searching();
        }

        private async Task Searching()
        {
            // Clearing before the scan prevents results from a previous scan mixing with the new
            // ones. The page is switched to Searching before any probe runs.
            Printers.Clear();
            NumPrinters = 0;
            IsComplate = false;
            AddPrinterPage = AddPrinterPage.Searching;

            await LoadPrint();
        }

        private async Task LoadPrint()
        {
            try
            {
                IsSearching = true;
               
                // Probes run off the UI thread because several of them block. For that reason,
                // every change to Printers inside them goes through
                // Application.Current.Dispatcher. An exception from any probe that escapes its own
                // handling ends the remaining probes and lands in the catch below.
                await Task.Run(async () =>
                {
                    SearchingContent = "USB U口打印机搜索中...";
                    QueryUSBPrinter();

                    SearchingContent = "USB 内置打印机搜索中...";
                    QueryBuiltPrinter();
                    SearchingContent = "USB COM打印机搜索中...";
                    QueryCOMPrinter();

                    SearchingContent = "USB 并口打印机搜索中...";
                    QueryLPTPrinter();

                    SearchingContent = "网络打印机搜索中...";
                    await QueryNetWorkPrinter();

                    SearchingContent = "蓝牙打印机搜索中...";
                    await QueryBluePrinter();
                });
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
            }

            // Runs after both success and a caught failure, so the view always leaves the
            // searching state.
            SearchingContent = string.Empty;
            IsSearching = false;
            IsComplate = true;

            // With nothing found, the page switches to None so the view can show its empty state.
            // Otherwise it stays on Searching, showing the list.
            if (Printers.Count == 0)
            {
                AddPrinterPage = AddPrinterPage.None;
            }


        }


        private void ChangedHandOrAutomaticMethod(string method)
        {
            // Stops the searching indicator without cancelling a running scan. Any argument other
            // than "Hand" selects the automatic Searching panel, and no new scan is started.
            IsSearching = false;
            switch (method)
            {
                case "Hand":
                    AddPrinterPage = AddPrinterPage.Hand;
                    break;
                default:
                    AddPrinterPage = AddPrinterPage.Searching;
                    break;
            }
        }

        private void ReturnMethod()
        {
            IsSearching = false;

            // Does nothing when the journal is unset or has no earlier entry.
            if (Journal?.CanGoBack ?? false)
            {
                Journal.GoBack();
            }
        }
        private void AddPrinterMethod(string type)
        {
            // Maps the button's type string to an add view in PrinterMainRegion. Unrecognised
            // strings fall through and do nothing.
            switch (type)
            {
                case "USB":
                    {
                        _regionManager.RequestNavigate("PrinterMainRegion", "AddUSBPrinterView");
                        break;
                    }

                case "NetWork":
                    {
                        _regionManager.RequestNavigate("PrinterMainRegion", "AddNetWorkPrinterView");
                        break;
                    }
                case "Cloud":
                    {
                        _regionManager.RequestNavigate("PrinterMainRegion", "AddCloudPrinterView");
                        break;
                    }
                case "Blue":
                    {
                        _regionManager.RequestNavigate("PrinterMainRegion", "AddBluetoothPrinterView");
                        break;
                    }
            }
        }
        private async void ReSearchMethod()
        {
            // Starts a fresh scan through the same reset-and-load path as the initial load.
            Searching();
        }

        private void AutoSearchMethod()
        {
            // Only switches the panel back to the search results. It does not rescan.
            AddPrinterPage = AddPrinterPage.Searching;
        }

        private void QueryUSBPrinter()
        {
            try
            {
                // The result is a dictionary keyed by connection type. Only the USB entry is read
                // here, and it is cast to a list of device strings.
                var printdevices = FindHardwareDevice.FindPrinterAsync(1, true);
                if (printdevices.ContainsKey(global::HardwareDevice.Enums.ConnectionType.Usb))
                {
                    var sb = printdevices[global::HardwareDevice.Enums.ConnectionType.Usb] as List<string>;
                    foreach (var printer in sb)
                    {
                        var PrinterInfo = UsbPrinterHelper.GetUsbPrinter(printer);

                        // Device strings that UsbPrinterHelper cannot resolve to both a VID and a
                        // PID are logged and skipped.
                        if (string.IsNullOrEmpty(PrinterInfo.VID) || string.IsNullOrEmpty(PrinterInfo.PID))
                        {
                            _logger.Error("打印机解析失败 :" + printer);
                            continue;
                        }
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // The duplicate check runs on the UI thread together with the add,
                            // matching saved printers by device name. The name also fills SNO.
                            if (!_printerVisualService.IsExitUSBPrinter(PrinterInfo.Name))
                            {
                                Printers.Add(new USBReceiptPrinter()
                                {
                                    VID = PrinterInfo.VID,
                                    PID = PrinterInfo.PID,
                                    Name = PrinterInfo.Name,
                                    SNO = PrinterInfo.Name,
                                    Connet = ConnetType.U,
                                    Online = true
                                });
                                NumPrinters = Printers.Count;
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // USB failures are logged and swallowed, so the remaining probes still run.
                _logger.Error(ex);
            }

        }

        private void QueryBuiltPrinter()
        {
            // Falls back to scanning local print queues only when the helper returns null or
            // nothing. Queues are kept only if their trimmed names pass IsPassBuiltRule.
            List<string> lastLPTNames = FindHardwareDevice.GetInstalledPrinters();

            if (lastLPTNames == null || lastLPTNames.Count == 0)
            {
                lastLPTNames = new List<String>();
                LocalPrintServer localPrintServer = new LocalPrintServer();
                foreach (PrintQueue printer in localPrintServer.GetPrintQueues())
                {
                    if (FindHardwareDevice.IsPassBuiltRule(printer.Name.Trim()))
                    {
                        lastLPTNames.Add(printer.Name.Trim());
                    }
                }
            }

            if (lastLPTNames.Count > 0)
            {
                //过滤打印机
                List<string> filterNames = new List<string>();
                // Drops virtual and export queues by exact name or substring, case-insensitively
                // for one of them. Any name containing a colon is also dropped.
                foreach (var iip in lastLPTNames)
                {
                    //======增加把Microsoft Print to PDF、OneNote等过滤掉
                    if (iip.ToString() != "导出为WPS PDF" &&
                        !iip.ToString().Contains("OneNote for Windows") && !iip.ToString().Contains("Microsoft") &&
                        !iip.ToString().Contains("OneNote") && !iip.ToString().Contains(":") &&
                        !iip.ToLower().Contains("onenote") && !iip.ToString().Contains("Microsoft Print to PDF"))
                    {
                        filterNames.Add(iip.ToString());
                    }
                }

                // Only the first remaining name becomes a candidate, and only when no built-in
                // printer is saved yet. For example, names ["A", "B"] add a single printer "A"
                // with description "驱动A".
                if (!_printerVisualService.IsExitBuiltPrinter() && filterNames.Count > 0)
                {
                    var printer = new BuiltReceiptPrinter(filterNames[0]);
                    printer.Description = "驱动" + filterNames[0];
                    printer.Connet = ConnetType.Built;
                    printer.Name = filterNames[0];
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        Printers.Add(printer);
                        NumPrinters = Printers.Count;
                    });
                }
            }
        }

        private void QueryCOMPrinter()
        {
            List<string> ports = FindHardwareDevice.GetAllCOM();
            // No COM ports means no serial candidate.
            if (ports.Count <= 0)
            {
                return;
            }

            // Only the first port is considered. For example, ports ["COM3", "COM4"] add a single
            // printer named "COM3", unless COM3 is already saved.
            if (!_printerVisualService.IsExitCOMPrinter(ports.FirstOrDefault()))
            {
                var printer = new COMReceiptPrinter();
                printer.COM = ports.FirstOrDefault();
                printer.Description = "串口" + ports.FirstOrDefault();
                printer.Connet = ConnetType.Com;
                printer.Name = ports.FirstOrDefault();
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Printers.Add(printer);
                    NumPrinters = Printers.Count;
                });
            }
        }

        private void QueryLPTPrinter()
        {
            // Takes only the first parallel port. No saved-printer check is made here.
            List<string> lpts = FindHardwareDevice.GetLptPar();
            if (lpts.Count <= 0)
            {
                return;
            }

            var printer = new LPTReceiptPrinter(lpts.First());
            printer.LPT = lpts.FirstOrDefault();
            printer.Description = "并口" + lpts.FirstOrDefault();
            printer.Connet = ConnetType.LPT;
            printer.Name = lpts.FirstOrDefault();
            Application.Current.Dispatcher.Invoke(() =>
            {
                Printers.Add(printer);
                NumPrinters = Printers.Count;
            });
        }

        private async Task QueryNetWorkPrinter()
        {
            // An empty or failed download falls back to the hard-coded comma-separated list below.
            var data = await MiveDorHttpClient.SendAsync(HttpMethod.Get, PrinterMacPrefixes);

            if (string.IsNullOrEmpty(data))
            {
                data = "00-47-50,40-2A-8F,28-0e-8b";
            }

            // Each prefix is trimmed before SerachNet.Find scans the network. The result is a list
            // of IP address strings that are used as name and address.
            List<string> Ipls = await SerachNet.Find(data.Split(',').Select(x => x.Trim()).ToArray());

            foreach (var item in Ipls)
            {
                if (!_printerVisualService.IsExitNetWorkPrinter(item))
                {
                    // The add is awaited at ContextIdle priority, so each printer appears after
                    // pending UI work, and the loop continues only once it has been added.
                    await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                    {
                        var printer = new NetWorkReceiptPrinter();
                        printer.Ip = item;
                        printer.Name = item;
                        printer.Description = "ip:" + item;
                        Printers.Add(printer);
                        NumPrinters = Printers.Count;
                    }));
                }
            }
        }

        private async Task QueryBluePrinter()
        {
            await Task.CompletedTask;
        }

        private void EditPrinterMethod(PrinterBaseModel printerBase)
        {
            IsSearching = false;
            // A Bluetooth printer that is not remembered cannot be edited yet. Instead, the system
            // Bluetooth settings panel is opened on a background task and navigation is skipped.
            if (printerBase as BlueReceiptPrinter != null && !(printerBase as BlueReceiptPrinter).IsRemembered)
            {
                Task.Run(() =>
                {
                    var proc = new Process();
                    proc.StartInfo.FileName = "control";
                    proc.StartInfo.Arguments = "bthprops.cpl";
                    proc.Start();
                });
                return;
            }

            // The chosen printer and the Add status are passed so that EditPrinterView knows it is
            // creating a new entry, not changing a saved one.
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("PrinterBase", printerBase);
            parameters.Add("PrintPageStatus", PrintPageStatus.Add);
            _regionManager.RequestNavigate("PrinterMainRegion", "EditPrinterView", parameters);
        }
    }
}
