/*
 * Backs the form for adding or editing one printer. OnNavigatedTo takes a PrinterBaseModel from
 * the navigation parameters and copies its settings into bindable properties. LoadCmdMthod then
 * fills the driver, port, baud-rate and brand choices for that printer's type. Assignment builds a
 * new printer object of the matching connection class from the current form values and puts it in
 * Printer, so test printing, saving and the cancel check all read that rebuilt object. Saves go to
 * local storage through PrinterVisualService and, for cloud printers, also to the server through
 * PrinterService. In edit mode, a copy taken on arrival lets cancel detect unsaved changes.
 */
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.UIPro.Windows;
using Infrastructure.Interfaces;
using Mapster;
using Mapster.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Common;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Printer.HardwareDevice.Helper;
using Printer.Main.Models;
using Printer.Main.Models.Printer;
using Printer.Main.Service;
using Printer.Model;
using Printer.Model.Enums;
using Printer.Model.Other;
using Shared.Language.Strings;
using Shared.Util;
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Printing;
using System.Windows.Input;
using Cashier.Main.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prism.Mvvm;

namespace Printer.Main.ViewModels
{
    /// <summary>
    /// Toast, _logger and Title are not declared in this class, so they come from BaseViewModel.
    /// Implementing INavigationAware is what lets Prism call OnNavigatedTo and OnNavigatedFrom with
    /// the parameters that seed the form.
    /// </summary>
    public class EditPrinterViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// 打印机别名
        /// </summary>
        private string printerName;
        /// <summary>
        /// The setter keeps at most 10 characters. A 12-character value is cut to its first 10, and
        /// null is stored as is. When the cut result equals the current value, SetProperty raises
        /// no change for PrinterName, but the two command notices below are still raised.
        /// </summary>
        public string PrinterName
        {
            get { return printerName; }
            set
            {
                if (printerName == value) return;
                if (value != null)
                {
                    // Enumerable.Count over a string counts UTF-16 chars, matching the char-based
                    // Substring below.
                    if (value.Count() <= 10)
                    {
                        SetProperty(ref printerName, value);
                    }
                    else
                    {
                        SetProperty(ref printerName, value.Substring(0, 10));
                    }
                }
                else
                {
                    SetProperty(ref printerName, value);
                }

                // TestPrint and CancelCommamd build a new DelegateCommand on every read. Raising
                // change notices for them makes bound controls fetch a fresh command object. Most
                // form setters in this class repeat this pair after changing their value.
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
            }

        }
        
        /// <summary>
        /// 是否标签打印机
        /// </summary>
        private bool _isLabelPrinter;
        /// <summary>
        /// The field is assigned directly, so the change notice for IsLabelPrinter is raised by
        /// hand after the command notices. OnNavigatedTo, InitPropty, LoadCmdMthod and IsCanSelect
        /// all overwrite this value from the current Printer.
        /// </summary>
        public bool IsLabelPrinter
        {
            get { return _isLabelPrinter; }
            set
            {
                if (_isLabelPrinter == value) return;
                _isLabelPrinter = value;
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
                RaisePropertyChanged(nameof(IsLabelPrinter));
            }
        }
        /// <summary>
        /// 打印机连接类型
        /// </summary>
        private ConnetType _connect;
        /// <summary>
        /// Connect selects which concrete printer class Assignment builds for USB-type printers.
        /// CreatePrinterName also reads it, and SelectPrintType can force it to Generic.
        /// </summary>
        public ConnetType Connect
        {
            get { return _connect; }
            set
            {
                if (_connect == value) return;
                SetProperty(ref _connect, value);
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
            }
        }

        /// <summary>
        /// 出单后走纸
        /// </summary>
        private int paperLines;
        /// <summary>
        /// The value is copied from ReceiptPrinterBase in InitPropty and written back by
        /// Assignment. Nothing here limits its range.
        /// </summary>
        public int PaperLines
        {
            get { return paperLines; }
            set
            {
                if (paperLines == value) return;
                paperLines = value;
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
                RaisePropertyChanged(nameof(PaperLines));
            }
        }
        /// <summary>
        /// 打印纸宽度
        /// </summary>
        private PaperWidth _paperWidth;
        public PaperWidth PaperWidth
        {
            get { return _paperWidth; }
            set
            {
                if (_paperWidth == value) return;
                _paperWidth = value;
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
                RaisePropertyChanged(nameof(PaperWidth));
            }
        }
        /// <summary>
        /// 纸张裁剪
        /// </summary>
        private CutWay _cutWay;
        public CutWay CutWay
        {
            get { return _cutWay; }
            set
            {
                if (_cutWay == value) return;
                _cutWay = value;
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
                RaisePropertyChanged(nameof(CutWay));
            }
        }
        /// <summary>
        /// 标签纸张大小
        /// </summary>
        private LabelWidth _labelWidth;
        public LabelWidth LabelWidth
        {
            get { return _labelWidth; }
            set
            {
                if (_labelWidth == value) return;
                _labelWidth = value;
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
                RaisePropertyChanged(nameof(LabelWidth));
            }
        }
        private PrintDirectionType _PrintDirection;
        public PrintDirectionType PrintDirection
        {
            get { return _PrintDirection; }
            set
            {
                if (_PrintDirection == value) return;
                SetProperty(ref _PrintDirection, value);
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
            }
        }

        private int _printColumn;
        public int PrintColumn
        {
            get { return _printColumn; }
            set
            {
                if (_printColumn == value) return;
                _printColumn = value;
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
                RaisePropertyChanged(nameof(PrintColumn));
            }
        }


        /// <summary>
        /// The value is expected to be 1, 2 or 3, because InitializePrintCountOptions marks the
        /// option whose Value equals it. SetSweet is the path that changes it from the form.
        /// </summary>
        private int _sweet;
        public int Sweet
        {
            get { return _sweet; }
            set
            {
                if (_sweet == value) return;
                _sweet = value;
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
                RaisePropertyChanged(nameof(Sweet));
            }
        }

        /// <summary>
        /// Holds 200 only until InitPropty copies Printer.DPI over it on navigation.
        /// </summary>
        private int _dpi = 200;
        public int DPI
        {
            get { return _dpi; }
            set
            {
                if (_dpi == value) return;
                _dpi = value;
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
                RaisePropertyChanged(nameof(DPI));
            }
        }

        /// <summary>
        /// LoadCmdMthod turns this on for USB-type printers that fall through to the last branch,
        /// and off for network and cloud printers.
        /// </summary>
        private bool _IsLabelPrintShow;
        public bool IsLabelPrintShow
        {
            get { return _IsLabelPrintShow; }
            set
            {
                if (_IsLabelPrintShow == value) return;
                SetProperty(ref _IsLabelPrintShow, value);
            }
        }

        /// <summary>
        /// 网络打印机ip
        /// </summary>
        private string ip;
        public string IP
        {
            get { return ip; }
            set
            {
                if (string.Equals(ip, value)) return;
                SetProperty(ref ip, value);
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
            }

        }
        private bool _isOnline;
        public bool IsOnline
        {
            get { return _isOnline; }
            set
            {
                if (_isOnline == value) return;
                SetProperty(ref _isOnline, value);
            }
        }

        /// <summary>
        /// Starts true and is set again in OnNavigatedTo and LoadCmdMthod. It is false while a
        /// cloud printer is being added.
        /// </summary>
        private bool _isShowTest = true;
        public bool IsShowTest
        {
            get { return _isShowTest; }
            set
            {
                if (_isShowTest == value) return;
                SetProperty(ref _isShowTest, value);
            }
        }

        /// <summary>
        /// 蓝牙打印机名称
        /// </summary>
        private string bluetoothName;
        public string BluetoothName
        {
            get { return bluetoothName; }
            set
            {
                if (string.Equals(bluetoothName, value)) return;
                SetProperty(ref bluetoothName, value);
            }

        }

        private string cloudSn;
        public string CloudSn
        {
            get { return cloudSn; }
            set
            {
                if (string.Equals(cloudSn, value)) return;
                SetProperty(ref cloudSn, value);
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
            }

        }

        private string bluetoothSn;
        public string BluetoothSn
        {
            get { return bluetoothSn; }
            set
            {
                if (string.Equals(bluetoothSn, value)) return;
                SetProperty(ref bluetoothSn, value);
            }
        }
        /// <summary>
        /// 打印机是否编辑
        /// </summary>
        private PrintPageStatus _pageStatus;
        /// <summary>
        /// Filled from the "PrintPageStatus" navigation parameter after InitPropty has run. It
        /// decides between the Add and Edit paths in Save, the page title, cancel handling and
        /// SelectPrintType.
        /// </summary>
        public PrintPageStatus PageStatus
        {
            get { return _pageStatus; }
            set
            {
                if (_pageStatus == value) return;
                SetProperty(ref _pageStatus, value);
            }
        }

        private ObservableCollection<PrintCountOption> _printCountOptions;
        public ObservableCollection<PrintCountOption> PrintCountOptions
        {
            get { return _printCountOptions; }
            set
            {
                if (Equals(_printCountOptions, value))
                {
                    return;
                }

                SetProperty(ref _printCountOptions, value);
            }
        }

        // 初始化打印次数选项
        private void InitializePrintCountOptions()
        {
            // Builds three fresh options for counts 1 to 3, replacing any earlier collection.
            PrintCountOptions = new ObservableCollection<PrintCountOption>
            {
                new PrintCountOption { DisplayText = Strings.Count_1, Value = 1 },
                new PrintCountOption { DisplayText = Strings.Count_2, Value = 2 },
                new PrintCountOption { DisplayText = Strings.Count_3, Value = 3 }
            };

            // 设置默认选中
            PrintCountOptions.FirstOrDefault(a => a.Value == Sweet).IsChecked = true;
        }


        private ObservableCollection<PrintCountOption> _printColumnOptions;

        public ObservableCollection<PrintCountOption> PrintColumnOptions
        {
            get { return _printColumnOptions; }
            set
            {
                if (Equals(_printColumnOptions, value))
                {
                    return;
                }
                SetProperty(ref _printColumnOptions, value);
            }
        }
        private void InitializePrintColumnOptions()
        {
            // Same scheme as the count options, but with five choices, 1 to 5, and PrintColumn
            // selects the checked entry.
            PrintColumnOptions = new ObservableCollection<PrintCountOption>
            {
                new PrintCountOption { DisplayText = Strings.Count_1, Value = 1 },
                new PrintCountOption { DisplayText = Strings.Count_2, Value = 2 },
                new PrintCountOption { DisplayText = Strings.Count_3, Value = 3 },
                new PrintCountOption { DisplayText = Strings.Count_4, Value = 4 },
                new PrintCountOption { DisplayText = Strings.Count_5, Value = 5 }
            };

            // 设置默认选中
            PrintColumnOptions.FirstOrDefault(a => a.Value == PrintColumn).IsChecked = true;
        }

        private readonly IRegionManager _regionManager;
        private readonly IContainerProvider _containerProvider;
        private readonly PrinterVisualService _printerVisualService;
        private readonly PrinterService _printerService;
        /// <summary>
        /// Exposes the injected region manager read-only so other code can reach it through this
        /// view model.
        /// </summary>
        public IRegionManager TRegionManager => _regionManager;
        /// <summary>
        /// 当前修改的打印机实例
        /// </summary>
        private PrinterBaseModel _printer;
        /// <summary>
        /// Holds the navigation-supplied printer until Assignment replaces it with a rebuilt
        /// object. From then on, Printer.Name, Online, Id and ConnectionType carry over from the
        /// previous object into the next rebuild.
        /// </summary>
        public PrinterBaseModel Printer
        {
            get { return _printer; }
            set
            {
                if (Equals(_printer, value)) return;
                _printer = value;
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
                RaisePropertyChanged(nameof(Printer));
            }
        }

        /// <summary>
        /// Filled from the "PrintKey" navigation parameter. Assignment passes it only to
        /// YunPrinter485 cloud printers, and SaveCloudPrinter sends it with the add request.
        /// </summary>
        private string _printKey;
        public string PrintKey
        {
            get { return _printKey; }
            set
            {
                if (string.Equals(_printKey, value)) return;

                _printKey = value;
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
                RaisePropertyChanged(nameof(PrintKey));
            }
        }

        private bool _isAddCloud = true;
        public bool IsAddCloud
        {
            get { return _isAddCloud; }
            set
            {
                if (_isAddCloud == value) return;
                _isAddCloud = value;
                RaisePropertyChanged(nameof(IsAddCloud));
            }
        }

        private bool _isEdit;
        public bool IsEdit
        {
            get { return _isEdit; }
            set
            {
                if (_isEdit == value) return;
                _isEdit = value;
                RaisePropertyChanged(nameof(IsEdit));
            }
        }

        /// <summary>
        /// Assignment refuses to build a printer when this is null or empty, and it reads the first
        /// entry whose IsChecked is true. At least one entry must therefore be checked, which
        /// UpdateBrands and the cloud branches of OnNavigatedTo both arrange.
        /// </summary>
        private List<Brand> _brands;
        public List<Brand> Brands
        {
            get { return _brands; }
            set
            {
                if (Equals(_brands, value)) return;
                SetProperty(ref _brands, value);
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
            }
        }
        /// <summary>
        /// CreatePrinterName searches this list for name collisions. While it is null, the
        /// generated name always ends in "01".
        /// </summary>
        private List<string> _allNames;
        public List<string> AllNames
        {
            get { return _allNames; }
            set
            {
                if (Equals(_allNames, value))
                {
                    return;
                }

                _allNames = value;
                RaisePropertyChanged(nameof(AllNames));
            }
        }
        /// <summary>
        /// Filled in LoadCmdMthod from the hardware helper, or from local print queues as a
        /// fallback.
        /// </summary>
        private List<string> _drivers;
        public List<string> Drivers
        {
            get { return _drivers; }
            set
            {
                if (Equals(_drivers, value))
                {
                    return;
                }

                _drivers = value;
                RaisePropertyChanged(nameof(Drivers));
            }
        }

        /// <summary>
        /// Passed to the BuiltReceiptPrinter or GenericReceiptPrinter constructor in Assignment. It
        /// is restored from the printer's DriverName only when Drivers has entries.
        /// </summary>
        private string _SelectDriver;
        public string SelectedDriver
        {
            get { return _SelectDriver; }
            set
            {
                if (string.Equals(_SelectDriver, value)) return;
                _SelectDriver = value;
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
                RaisePropertyChanged(nameof(SelectedDriver));
            }
        }

        /// <summary>
        /// Flipped by SelectPagerLineCommand on each execution.
        /// </summary>
        private bool _IsShowLineTips;
        public bool IsShowLineTips
        {
            get { return _IsShowLineTips; }
            set
            {
                if (_IsShowLineTips == value) return;
                SetProperty(ref _IsShowLineTips, value);
            }
        }

        /// <summary>
        /// 串口集合
        /// </summary>
        private List<string> _portLists;
        public List<string> PortLists
        {
            get { return _portLists; }
            set
            {
                if (Equals(_portLists, value))
                {
                    return;
                }

                _portLists = value;
                RaisePropertyChanged(nameof(PortLists));
            }
        }

        /// <summary>
        /// 所选串口
        /// </summary>
        private string _SelectPort;
        /// <summary>
        /// Assignment rejects the COM connection when this is null or empty.
        /// </summary>
        public string SelectPort
        {
            get { return _SelectPort; }
            set
            {
                if (string.Equals(_SelectPort, value)) return;
                SetProperty(ref _SelectPort, value);
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
            }
        }

        /// <summary>
        /// 所选档口类型（区分是功能档口还是打印档口）
        /// </summary>
        private int _SelectStallType = 1;
        public int SelectStallType
        {
            get { return _SelectStallType; }
            set
            {
                if (_SelectStallType == value) return;
                SetProperty(ref _SelectStallType, value);
            }
        }

        /// <summary>
        /// 打印档口数量
        /// </summary>
        private int _SelectStallCount;
        public int SelectStallCount
        {
            get { return _SelectStallCount; }
            set
            {
                if (_SelectStallCount == value) return;
                SetProperty(ref _SelectStallCount, value);
            }
        }
        private string _SelectPayoutStallText = "收银档口";
        public string SelectPayoutStallText
        {
            get { return _SelectPayoutStallText; }
            set
            {
                if (string.Equals(_SelectPayoutStallText, value)) return;
                SetProperty(ref _SelectPayoutStallText, value);
            }
        }

        private string _SelectKitchenStallText = "后厨档口";
        public string SelectKitchenStallText
        {
            get { return _SelectKitchenStallText; }
            set
            {
                if (string.Equals(_SelectKitchenStallText, value)) return;
                SetProperty(ref _SelectKitchenStallText, value);
            }
        }

        private string _SelectTagStallText = "标签档口";
        public string SelectTagStallText
        {
            get { return _SelectTagStallText; }
            set
            {
                if (string.Equals(_SelectTagStallText, value)) return;
                SetProperty(ref _SelectTagStallText, value);
            }
        }

        /// <summary>
        /// 波特率集合
        /// </summary>
        private List<int> _baudRatesLists;
        public List<int> BaudRatesLists
        {
            get { return _baudRatesLists; }
            set
            {
                if (Equals(_baudRatesLists, value))
                {
                    return;
                }

                _baudRatesLists = value;
                RaisePropertyChanged(nameof(BaudRatesLists));
            }
        }

        /// <summary>
        /// 所选波特率
        /// </summary>
        private int _SelectBandRate;
        /// <summary>
        /// Zero means no rate was chosen, and Assignment rejects the COM connection in that case.
        /// The choices come from GetBaudRate.
        /// </summary>
        public int SelectBandRate
        {
            get { return _SelectBandRate; }
            set
            {
                if (_SelectBandRate == value) return;
                SetProperty(ref _SelectBandRate, value);
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
            }
        }

        /// <summary>
        /// 打印端口集合
        /// </summary>
        private List<string> _lptLists;
        public List<string> LptLists
        {
            get { return _lptLists; }
            set
            {
                if (Equals(_lptLists, value))
                {
                    return;
                }

                _lptLists = value;
                RaisePropertyChanged(nameof(LptLists));
            }
        }

        /// <summary>
        /// 所选打印端口
        /// </summary>
        private string _selectLpt;
        /// <summary>
        /// Defaults to the first LPT entry in the constructor, which may be the "None" placeholder.
        /// LoadCmdMthod overwrites it with the saved port of an LPT printer.
        /// </summary>
        public string SelectLpt
        {
            get { return _selectLpt; }
            set
            {
                if (string.Equals(_selectLpt, value)) return;
                SetProperty(ref _selectLpt, value);
                RaisePropertyChanged(nameof(TestPrint));
                RaisePropertyChanged(nameof(CancelCommamd));
            }
        }

        /// <summary>
        /// 检测打印机
        /// </summary>
        private string _checkPrinterText;
        public string CheckPrinterText
        {
            get { return _checkPrinterText; }
            set
            {
                if (string.Equals(_checkPrinterText, value)) return;

                SetProperty(ref _checkPrinterText, value);
            }
        }

        private string _cloudModelName;
        public string CloudModelName
        {
            get { return _cloudModelName; }
            set
            {
                if (string.Equals(_cloudModelName, value)) return;

                SetProperty(ref _cloudModelName, value);
            }
        }

        /// <summary>
        /// 是否显示打印方式
        /// </summary>
        private bool _isShowCloudPrint;
        public bool IsShowCloudPrint
        {
            get { return _isShowCloudPrint; }
            set
            {
                if (_isShowCloudPrint == value) return;

                SetProperty(ref _isShowCloudPrint, value);
            }
        }

        private bool _isShowCloudSn;
        public bool IsShowCloudSn
        {
            get { return _isShowCloudSn; }
            set
            {
                if (_isShowCloudSn == value) return;

                SetProperty(ref _isShowCloudSn, value);
            }
        }

        private bool _isShowPrintKey;
        /// <summary>
        /// 是否显示密钥
        /// </summary>
        public bool IsShowPrintKey
        {
            get { return _isShowPrintKey; }
            set
            {
                if (_isShowPrintKey == value) return;

                SetProperty(ref _isShowPrintKey, value);
            }
        }

        private bool _isPrintKeyReadOnly;

        /// <summary>
        /// True whenever a key arrived through navigation, so a provided key is shown but cannot be
        /// edited.
        /// </summary>
        public bool IsPrintKeyReadOnly
        {
            get { return _isPrintKeyReadOnly; }
            set
            {
                if (_isPrintKeyReadOnly == value) return;
                SetProperty(ref _isPrintKeyReadOnly, value);
            }
        }


        /// <summary>
        /// Size strings offered to the view. They are separate from the LabelWidth enum property
        /// that Assignment copies.
        /// </summary>
        private List<string> _labelWidths = new List<string>()
        {
            "40*30", "50*30", "50*40", "40*50", "40*60", "30*50",
            "40*40",
        };

        public List<string> LabelWidths
        {
            get { return _labelWidths; }
            set
            {
                if (Equals(_labelWidths, value))
                {
                    return;
                }

                _labelWidths = value;
                RaisePropertyChanged(nameof(LabelWidths));
            }
        }

        /// <summary>
        /// Filled with three entries in the constructor. Each entry's Id string is parsed back to
        /// an int when a label test print is requested.
        /// </summary>
        private ObservableCollection<ComboBoxInfo> _printReceiptList = new ObservableCollection<ComboBoxInfo>();

        private DelegateCommand _openBuiltCommand;
        private DelegateCommand _checkPrinterCommand;
        private ICommand _selectStallCommand;
        private ICommand _selectChildStallCommand;
        private ICommand _selectStallTypeCommand;
        private DelegateCommand<string> _selectPrintStallTypeCommand;
        private ICommand _changePrintStallTypeCommand;
        private ICommand _selectPagerLineCommand;
        private ICommand _printTypeClickCommand;
        private ICommand _managerStallCommand;
        private ICommand _setSweetCommand;
        private ICommand _setPrintColumnCommand;
        private DelegateCommand<ComboBoxInfo> _selectTextPrintCommand;

        public DelegateCommand OpenBuiltCommand
        {
            get { return _openBuiltCommand; }
            set
            {
                if (Equals(_openBuiltCommand, value))
                {
                    return;
                }

                _openBuiltCommand = value;
                RaisePropertyChanged(nameof(OpenBuiltCommand));
            }
        }

        public DelegateCommand CheckPrinterCommand
        {
            get { return _checkPrinterCommand; }
            set
            {
                if (Equals(_checkPrinterCommand, value))
                {
                    return;
                }

                _checkPrinterCommand = value;
                RaisePropertyChanged(nameof(CheckPrinterCommand));
            }
        }

        public ICommand SelectStallCommand
        {
            get { return _selectStallCommand; }
            set
            {
                if (Equals(_selectStallCommand, value))
                {
                    return;
                }

                _selectStallCommand = value;
                RaisePropertyChanged(nameof(SelectStallCommand));
            }
        }

        public ICommand SelectChildStallCommand
        {
            get { return _selectChildStallCommand; }
            set
            {
                if (Equals(_selectChildStallCommand, value))
                {
                    return;
                }

                _selectChildStallCommand = value;
                RaisePropertyChanged(nameof(SelectChildStallCommand));
            }
        }

		public ICommand SelectStallTypeCommand
        {
            get { return _selectStallTypeCommand; }
            set
            {
                if (Equals(_selectStallTypeCommand, value))
                {
                    return;
                }

                _selectStallTypeCommand = value;
                RaisePropertyChanged(nameof(SelectStallTypeCommand));
            }
        }
        
        public DelegateCommand<string> SelectPrintStallTypeCommand
        {
            get { return _selectPrintStallTypeCommand; }
            set
            {
                if (Equals(_selectPrintStallTypeCommand, value))
                {
                    return;
                }

                _selectPrintStallTypeCommand = value;
                RaisePropertyChanged(nameof(SelectPrintStallTypeCommand));
            }
        }

        public ICommand ChangePrintStallTypeCommand
        {
            get { return _changePrintStallTypeCommand; }
            set
            {
                if (Equals(_changePrintStallTypeCommand, value))
                {
                    return;
                }

                _changePrintStallTypeCommand = value;
                RaisePropertyChanged(nameof(ChangePrintStallTypeCommand));
            }
        }

        public ICommand SelectPagerLineCommand
        {
            get { return _selectPagerLineCommand; }
            set
            {
                if (Equals(_selectPagerLineCommand, value))
                {
                    return;
                }

                _selectPagerLineCommand = value;
                RaisePropertyChanged(nameof(SelectPagerLineCommand));
            }
        }

        public ICommand PrintTypeClickCommand
        {
            get { return _printTypeClickCommand; }
            set
            {
                if (Equals(_printTypeClickCommand, value))
                {
                    return;
                }

                _printTypeClickCommand = value;
                RaisePropertyChanged(nameof(PrintTypeClickCommand));
            }
        }
        
        public ICommand ManagerStallCommand
        {
            get { return _managerStallCommand; }
            set
            {
                if (Equals(_managerStallCommand, value))
                {
                    return;
                }

                _managerStallCommand = value;
                RaisePropertyChanged(nameof(ManagerStallCommand));
            }
        }
        
        public ICommand SetSweetCommand
        {
            get { return _setSweetCommand; }
            set
            {
                if (Equals(_setSweetCommand, value))
                {
                    return;
                }

                _setSweetCommand = value;
                RaisePropertyChanged(nameof(SetSweetCommand));
            }
        }

        public ICommand SetPrintColumnCommand
        {
            get { return _setPrintColumnCommand; }
            set
            {
                if (Equals(_setPrintColumnCommand, value))
                {
                    return;
                }

                _setPrintColumnCommand = value;
                RaisePropertyChanged(nameof(SetPrintColumnCommand));
            }
        }

        /// <summary>
        /// The region manager and both services are kept for navigation and persistence. The LPT
        /// list and all commands that take parameters are set up here, before any navigation data
        /// exists.
        /// </summary>
        public EditPrinterViewModel(IRegionManager regionManager, PrinterVisualService printerVisualService,
            PrinterService printerService, IToast toast) : base(toast)
        {
            _printerVisualService = printerVisualService;
            _printerService = printerService;
            _regionManager = regionManager;
            LptLists = GetLpts();
            // If no parallel ports are found, a single "None" entry is added, so the list is never
            // empty and SelectLpt always gets a value. The next check therefore always passes.
            if (LptLists.Count == 0)
            {
                LptLists.Add("None");
            }

            if (LptLists.Count > 0)
            {
                SelectLpt = LptLists.First();
            }

            OpenBuiltCommand = new DelegateCommand(GoInfoPrint);
            CheckPrinterCommand = new DelegateCommand(CheckPrinter);
            SelectPagerLineCommand = new DelegateCommand(SelectShowPagerLineTipMethod);
            PrintTypeClickCommand = new DelegateCommand(PrintTypeClickMethod);
            SelectTextPrintCommand = new DelegateCommand<ComboBoxInfo>(SelectTextPrintMethod);
            // These commands take the clicked PrintCountOption as their parameter, so the view
            // must bind CommandParameter to the option item.
            SetSweetCommand = new DelegateCommand<PrintCountOption>(SetSweet);
            SetPrintColumnCommand = new DelegateCommand<PrintCountOption>(SetPrintColumn);
            SelectPrintStallTypeCommand = new DelegateCommand<string>(SelectPrintType);
            // The Ids "0", "1" and "2" become the label-type number handed to TestPrint in
            // SelectTextPrintMethod.
            PrintReceiptList.Add(new ComboBoxInfo() { Id = "0", Name = Strings.Printer_LabelType_PriceTag });
            PrintReceiptList.Add(new ComboBoxInfo() { Id = "1", Name = Strings.Printer_LabelType_Tag });
            PrintReceiptList.Add(new ComboBoxInfo() { Id = "2", Name = Strings.Printer_LabelType_PrePackaged });
        }

        /// <summary>
        /// 切换标签打印类型
        /// </summary>
        /// <param name="type"></param>
        private void SelectPrintType(string type)
        {
            // Only while adding, the value "3" forces the Generic connection. Any other value, and
            // any value in edit mode, leaves the connection as it is.
            if (PageStatus == PrintPageStatus.Add && type == "3")
            {
                Connect = ConnetType.Generic;
            }
        }
        
        /// <summary>
        /// Stores the chosen count and then clears every option before checking the chosen one, so
        /// exactly one option stays checked. The parameter must be non-null.
        /// </summary>
        private void SetSweet(PrintCountOption printCountOption)
        {
            Sweet = printCountOption.Value;
            foreach (var item in PrintCountOptions)
            {
                item.IsChecked = false;
            }

            printCountOption.IsChecked = true;
        }

        /// <summary>
        /// Same single-selection pattern as SetSweet, applied to PrintColumnOptions and
        /// PrintColumn.
        /// </summary>
        private void SetPrintColumn(PrintCountOption printCountOption)
        {
            PrintColumn = printCountOption.Value;
            foreach (var item in PrintColumnOptions)
            {
                item.IsChecked = false;
            }

            printCountOption.IsChecked = true;
        }
        
        /// <summary>
        /// In edit mode this shows a toast, restores IsLabelPrinter from the current Printer,
        /// undoing any toggle, and returns false. In add mode it returns true.
        /// </summary>
        private bool IsCanSelect(object obj)
        {
            if (PageStatus == PrintPageStatus.Edit)
            {
                Toast.Show("暂不支持切换打印机类型");
                IsLabelPrinter = Printer.IsLabelPrinter;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only shows a toast in edit mode. In add mode it does nothing.
        /// </summary>
        private void PrintTypeClickMethod()
        {
            if (PageStatus == PrintPageStatus.Edit)
            {
                Toast.Show("编辑模式下不支持切换类型");
                return;
            }
        }

        private void SelectShowPagerLineTipMethod()
        {
            IsShowLineTips = !IsShowLineTips;
        }

        private void CheckPrinter()
        {
            // Opens CheckPrinterView in MainSecondRegion and passes the current printer's Type as
            // "PrinterType". Printer must be set, which OnNavigatedTo guarantees.
            _regionManager.RequestNavigate("MainSecondRegion", $"CheckPrinterView", new NavigationParameters()
            {
                { "PrinterType", Printer.Type },
            });
        }

        private void GoInfoPrint()
        {
            // Asks the region manager, through its OpenRegin call, for InstallDriverView in
            // MainSecondRegion. Unlike CheckPrinter, it passes no parameters.
            _regionManager.OpenRegin("MainSecondRegion", $"InstallDriverView");
        }


        private void OnCallback(IDialogResult result)
        {
        }
#nullable enable
        /// <summary>
        /// Captured in OnNavigatedTo. Back, CompleteAndReturn, Delected and PerformCancelCommamd
        /// dereference it, so they depend on navigation having reached this view first.
        /// </summary>
        private Prism.Regions.IRegionNavigationJournal _journal;
#nullable disable
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false tells Prism not to reuse this instance for a later navigation to the
            // same view, so each visit gets a fresh view model and fresh form state.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Leaving the page clears the devices held for test printing, whether the form was
            // saved or not.
            _printerVisualService.ClearTestDevices();
        }

        /// <summary>
        /// Snapshot taken only in edit mode. PerformCancelCommamd and IsEditMethod compare the
        /// rebuilt Printer against it, and it stays null in add mode.
        /// </summary>
        private PrinterBaseModel _originPrinter;
        /// <summary>
        /// Separate copy of a USB printer, so Assignment can reuse its VID, PID and SNO when it
        /// rebuilds a ConnetType.U printer after Printer has been replaced.
        /// </summary>
        private USBReceiptPrinter _usbPrinter;

        /// <summary>
        /// Seeds the whole form from the navigation parameters. The printer comes from
        /// "PrinterBase" and must be non-null, because Printer.Online is read right after.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _journal = navigationContext.NavigationService.Journal;
            //标签打印机的操作
            IsLabelPrinter = false;
            Printer = navigationContext.Parameters.GetValue<PrinterBaseModel>("PrinterBase");
            IsEdit = navigationContext.Parameters.GetValue<bool>("Edit");
            IsAddCloud = navigationContext.Parameters.GetValue<bool>("IsAddCloud");
            PrintKey = navigationContext.Parameters.GetValue<string>("PrintKey");
            // Locks the key box whenever a non-empty key came in with the navigation.
            IsPrintKeyReadOnly = !string.IsNullOrEmpty(PrintKey);
            IsOnline = Printer.Online;
            // InitPropty must run before the two option initializers, because they select the
            // entries matching the Sweet and PrintColumn values it copies.
            InitPropty();
            InitializePrintCountOptions();
            InitializePrintColumnOptions();
            PageStatus = navigationContext.Parameters.GetValue<PrintPageStatus>("PrintPageStatus");
            // Hides the test-print entry only when adding a cloud printer. Edits and every other
            // kind of add keep it visible.
            try
            {
                //在添加云打印时隐藏检测打印机
                if (Printer != null && PageStatus == PrintPageStatus.Add && IsAddCloud)
                {
                    IsShowTest = false;
                }
                else
                {
                    IsShowTest = true;
                }
            }
            catch (Exception Exception)
            {
                IsShowTest = true;
            }

            var u = Printer as USBReceiptPrinter;
            if (u != null)
            {
                // Mapster's Adapt creates a new USBReceiptPrinter from the current one. The USB
                // identifiers therefore survive after Assignment replaces Printer.
                _usbPrinter = u.Adapt<USBReceiptPrinter>();
            }
            else
            {
                _usbPrinter = null;
            }

            if (PageStatus == PrintPageStatus.Edit)
            {
                // Edit mode keeps a mapped copy for the cancel comparison. In add mode the printer
                // is treated as online and no snapshot exists, so cancel always asks for
                // confirmation.
                _originPrinter = ClonePrinterBaseModel();
            }
            else
            {
                IsOnline = true;
                _originPrinter = null;
            }

            // Cloud printers skip UpdateBrands, so their only brand entry is built here from the
            // printer's own brand and model fields and pre-checked. In add mode this happens only
            // when IsAddCloud is set and Printer is a CloudReceiptPrinter; otherwise Brands stays
            // unset and Assignment will refuse to save.
            bool isCloudPrinter = Printer.Type == PrinterType.CloudSn ||
                                  Printer.Type == PrinterType.YunPrinter485;
            if (isCloudPrinter && PageStatus == PrintPageStatus.Edit)
            {
                Brands = new List<Brand>
                {
                    new Brand
                    {
                        BrandId = Printer.BrandId,
                        Name = Printer.BrandName,
                        IsChecked = true,
                        modelId = Printer.ModelId,
                        modelName = Printer.ModelName
                    }
                };
            }
            else if (IsAddCloud && isCloudPrinter && PageStatus == PrintPageStatus.Add)
            {
                if (Printer is CloudReceiptPrinter s)
                {
                    Brands = new List<Brand>
                    {
                        new Brand
                        {
                            BrandId = s.BrandId,
                            Name = s.BrandName,
                            IsChecked = true,
                            modelId = s.ModelId,
                            modelName = s.ModelName
                        }
                    };
                }
            }
        }
        
        /// <summary>
        /// Receipt printers are mapped as ReceiptPrinterBase. Any other printer is cast to
        /// LabelPrinterBase, so Printer must be one of these two families.
        /// </summary>
        private PrinterBaseModel ClonePrinterBaseModel()
        {
            if (Printer is ReceiptPrinterBase)
            {
                return ((ReceiptPrinterBase)Printer).Adapt<ReceiptPrinterBase>();
            }
            else
            {
                return ((LabelPrinterBase)Printer).Adapt<LabelPrinterBase>();
            }
        }
        
        /// <summary>
        /// Loads the supported brand list for non-cloud printers and marks one entry checked, so
        /// Assignment can read a brand.
        /// </summary>
        private void UpdateBrands()
        {
            if (Printer.Type == PrinterType.CloudSn ||
                Printer.Type == PrinterType.YunPrinter485)
            {
                return;
            }

            try
            {
                var brands = _printerVisualService.GetSupportedBrands();
                // Defaults the selection to the first brand. If the service returns an empty list,
                // First throws, the catch only logs it, and Brands keeps its earlier value.
                brands.First().IsChecked = true;
                // A stored brand counts only when it has a name and a positive id. For example,
                // BrandId 7 with no match in the list is appended as a new checked Brand with that
                // id and name, and the first entry is unchecked.
                if (!string.IsNullOrEmpty(Printer.BrandName) && Printer.BrandId > 0)
                {
                    var brand = brands.FirstOrDefault(f => f.BrandId == Printer.BrandId);

                    if (brand != null)
                    {
                        brands.First().IsChecked = false;
                        brand.IsChecked = true;
                    }
                    else
                    {
                        brands.First().IsChecked = false;
                        Brand b = new Brand() { BrandId = Printer.BrandId, Name = Printer.BrandName, IsChecked = true };
                        brands.Add(b);
                    }
                }
                Brands = brands;
            }
            catch (Exception e)
            {
                _logger.Error(e, "UpdateBrands");
            }
        }

        private async void UpdateCloudBrands(string sn)
        {
        }

        /// <summary>
        /// 刷新打印机参数
        /// </summary>
        /// <returns></returns>
        public override async Task LoadCmdMthod()
        {
            // Sets the text of supported models for the four listed types; any other type leaves
            // CheckPrinterText unchanged. Title is then built from the type and PageStatus, so
            // PageStatus must already be set.
            switch (Printer.Type)
            {
                case PrinterType.USB:
                    CheckPrinterText = Strings.UsbPrinterAdaptModels;
                    break;
                case PrinterType.Network:
                    CheckPrinterText = Strings.NetPrinterAdaptModels;
                    break;
                case PrinterType.CloudSn:
                case PrinterType.YunPrinter485:
                    CheckPrinterText = Strings.CloudPrinterAdaptModels;
                    break;
                case PrinterType.Bluetooth:
                    CheckPrinterText = Strings.BtPrinterAdaptModels;
                    break;
            }

            Title = GetConnectTitle(Printer.Type);

            // When the hardware helper returns nothing, the local print server's queue names are
            // trimmed and kept only if they pass the helper's IsPassBuiltRule check.
            Drivers = HardwareDevice.Helper.FindHardwareDevice.GetInstalledPrinters();
            //打印系统已经安装的打印机
            if (Drivers == null || Drivers.Count == 0)
            {
                List<string> names = new List<string>();
                var l = new LocalPrintServer();
                foreach (PrintQueue pq in l.GetPrintQueues())
                {
                    var printname = pq.Name.Trim();
                    if (HardwareDevice.Helper.FindHardwareDevice.IsPassBuiltRule(printname))
                    {
                        names.Add(printname);
                    }
                }
                Drivers = names;
            }

            if (Printer.Type == PrinterType.USB)
            {

                // Only Built and Generic USB connections carry a driver name, and it is restored
                // only when at least one driver was found.
                if (Printer.Connet == ConnetType.Built || Printer.Connet == ConnetType.Generic)
                {
                    if (Drivers.Any() && Printer is BuiltReceiptPrinter r)
                    {
                        SelectedDriver = r.DriverName;
                    }
                    else if (Drivers.Any() && Printer is GenericReceiptPrinter g)
                    {
                        SelectedDriver = g.DriverName;
                    }
                }
            }

            PortLists = GetPorts();
            BaudRatesLists = GetBaudRate();
            // A COM printer's saved port and rate are restored only when the matching list is
            // non-empty.
            if (Printer is COMReceiptPrinter c)
            {
                if (PortLists.Count > 0)
                {
                    SelectPort = c.COM;
                }

                if (BaudRatesLists.Count > 0)
                {
                    SelectBandRate = c.RateBit;
                }
            }

            if (Printer is LPTReceiptPrinter l1)
            {
                SelectLpt = l1.LPT;
            }

            // These branches pick the connection-specific fields to show. Cloud printers also
            // decide here whether the test entry appears: hidden in Add mode, shown in Edit mode.
            if (Printer is NetWorkReceiptPrinter n)
            {
                IP = n.Ip;
                IsLabelPrintShow = false;
            }
            else if (Printer is CloudReceiptPrinter c1)
            {
                CloudSn = c1.CloudSn;
                IsShowCloudPrint = true;
                CloudModelName = c1.ModelName;
                IsLabelPrintShow = false;
                if (PageStatus == PrintPageStatus.Add)
                {
                    IsShowTest = false;
                }
                else
                {
                    IsShowTest = true;
                }
            }
            else if (Printer is BlueReceiptPrinter b)
            {
                BluetoothName = b.Name;
            }
            else
            {
                if (Printer.Type == PrinterType.USB)
                {
                    IsLabelPrintShow = true;
                }
            }

            // Cloud brands were already set in OnNavigatedTo. Calling UpdateBrands for them would
            // return early anyway.
            if (!(Printer.Type == PrinterType.CloudSn || Printer.Type == PrinterType.YunPrinter485))
            {
                UpdateBrands();
            }

            IsLabelPrinter = Printer.IsLabelPrinter;
            IsShowCloudSn = Printer.Type == PrinterType.CloudSn || Printer.Type == PrinterType.YunPrinter485;
            // The key field appears only for cloud printers whose IsPrintKey equals 1.
            IsShowPrintKey = Printer.IsPrintKey == 1 && IsShowCloudSn;
        }

        /// <summary>
        /// Each read of these expression-bodied properties creates a new DelegateCommand and stores
        /// it in the backing field. The field always holds the last command handed out.
        /// </summary>
        public ICommand BackCommand => backCommand = new DelegateCommand(Back);
        public ICommand TestPrint => testPrint = new DelegateCommand(PerformTestPrint);
        public ICommand SaveCommand => saveCommand = new DelegateCommand(Save);
        public ICommand ClearPrinterNameCommand => clearPrinterNameCommand = new DelegateCommand(ClearPrinterName);
        private DelegateCommand backCommand;
        private DelegateCommand testPrint;
        private DelegateCommand saveCommand;
        private DelegateCommand clearPrinterNameCommand;

        /// <summary>
        /// Clears the name and goes back one journal step when one exists. Nothing is saved.
        /// </summary>
        private void Back()
        {
            PrinterName = string.Empty;

            if (_journal.CanGoBack)
            {
                _journal.GoBack();
            }
        }

        private List<string> GetPorts() => HardwareDevice.Helper.FindHardwareDevice.GetAllCOM();
        private List<int> GetBaudRate()
        {
            // Fixed list of standard serial baud rates. Zero is not among them, so a zero
            // SelectBandRate always means no choice was made.
            return new List<int>() { 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        }

        private List<string> GetLpts() => HardwareDevice.Helper.FindHardwareDevice.GetLptPar();

        /// <summary>
        /// 初始化属性
        /// </summary>
        private void InitPropty()
        {
            // Copies the shared fields first. Receipt-printer fields follow only when the object
            // is a ReceiptPrinterBase, otherwise they keep their previous values.
            IsLabelPrinter = Printer.IsLabelPrinter;            //标签打印机
            Connect = Printer.Connet;
            Sweet = Printer.Sweet;

            PrintColumn = Printer.PrintColumn;
            DPI = Printer.DPI;
            if (Printer is ReceiptPrinterBase x)
            {
                IsLabelPrinter = x.IsLabelPrinter;
                PaperWidth = x.PaperWidth;
                PaperLines = x.PaperLines;
                CutWay = x.CutWay;
                PrintDirection = x.Direction;
                LabelWidth = x.LabelWidth;
            }

            // When the printer has no display name, a default one is generated. Because it goes
            // through the PrinterName setter, it is also cut to 10 characters.
            PrinterName = Printer.ShowName;
            if (string.IsNullOrEmpty(PrinterName))
            {
                PrinterName = CreatePrinterName();
            }
        }

        /// <summary>
        /// Maps bill type numbers 1 to 8 to their display names; any other number gives an empty
        /// string.
        /// </summary>
        private string GetBilTypeName(int type)
        {
            string name = string.Empty;
            switch (type)
            {
                case 1: name = "结账单";
                    break;
                case 2: name = "退款单";
                    break;
                case 3: name = "后厨单";
                    break;
                case 4: name = "退菜单";
                    break;
                case 5: name = "标签单";
                    break;
                case 6: name = "交班单";
                    break;
                case 7: name = "外卖单";
                    break;
                case 8: name = "外卖售后单";
                    break;
            }

            return name;
        }
        

        /// <summary>
        /// 装载参数
        /// </summary>
        /// <returns></returns>
        private bool Assignment()
        {
            // Returns false without touching Printer when there is no brand data. On success,
            // Printer is replaced by a new object built from the form values.
            if (Brands == null || Brands.Count == 0)
            {
                Toast.Show("没有品牌数据,请联系管理员");
                return false;
            }

            // Stays a plain ReceiptPrinterBase when no branch below matches, for example a USB
            // printer whose Connect matches none of the listed cases.
            ReceiptPrinterBase builtPrinter = new ReceiptPrinterBase();
            if (Printer.Type == PrinterType.USB)
            {
                switch (Connect)
                {
                    // A USB-direct printer can only be rebuilt from the copy kept in
                    // OnNavigatedTo. Without that copy the user gets a conversion-error toast.
                    case ConnetType.U:
                        if (_usbPrinter != null)
                        {
                            builtPrinter = new USBReceiptPrinter(_usbPrinter.VID, _usbPrinter.PID, _usbPrinter.SNO);
                        }
                        else
                        {
                            Toast.Show("打印机类型转换错误");
                            return false;
                        }

                        break;
                    case ConnetType.Com:
                        // Both a port name and a non-zero baud rate are required before a COM
                        // printer is built.
                        if (string.IsNullOrEmpty(SelectPort) || SelectBandRate == 0)
                        {
                            Toast.Show("请选择正常的串口以及波特率");
                            return false;
                        }

                        builtPrinter = new COMReceiptPrinter(SelectPort, SelectBandRate);
                        break;

                    case ConnetType.LPT:
                        builtPrinter = new LPTReceiptPrinter(SelectLpt);
                        break;

                    case ConnetType.Built:
                        builtPrinter = new BuiltReceiptPrinter(SelectedDriver);
                        break;
                    case ConnetType.Generic:
                        builtPrinter = new GenericReceiptPrinter(SelectedDriver);
                        break;
                    default: break;
                }
            }
            else if (Printer.Type == PrinterType.Network)
            {
                // The IP is passed as entered. It is not validated here.
                builtPrinter = new NetWorkReceiptPrinter(IP);
            }
            else if (Printer.Type == PrinterType.CloudSn || Printer.Type == PrinterType.YunPrinter485)
            {
                var cloudPrinter = new CloudReceiptPrinter(CloudSn);
                // The key goes onto the cloud printer only for YunPrinter485 and only when it is
                // not empty. CloudSn printers never carry it.
                if (Printer.Type == PrinterType.YunPrinter485 && !string.IsNullOrEmpty(PrintKey))
                {
                    cloudPrinter.PrintKey = PrintKey;
                }

                builtPrinter = cloudPrinter;
            }
            else if (Printer.Type == PrinterType.Bluetooth)
            {
                // Keeps the existing name and Bluetooth serial, and expects the current Printer to
                // be a BlueReceiptPrinter.
                var currentBluePrinter = Printer as BlueReceiptPrinter;
                builtPrinter = new BlueReceiptPrinter(Printer.Name, currentBluePrinter.BluetoothSn);
            }

            // The id, name, online flag and connection type come from the previous Printer. The
            // remaining fields come from the form.
            builtPrinter.Id = Printer.Id;
            builtPrinter.Sweet = Sweet;
            builtPrinter.PaperWidth = PaperWidth;
            builtPrinter.PaperLines = PaperLines;
            builtPrinter.CutWay = CutWay;
            builtPrinter.ShowName = PrinterName;
            builtPrinter.Name = Printer.Name;
            builtPrinter.Online = Printer.Online;
            builtPrinter.Direction = PrintDirection;
            builtPrinter.IsLabelPrinter = IsLabelPrinter;
            builtPrinter.DPI = DPI;
            builtPrinter.LabelWidth = LabelWidth;
            builtPrinter.ConnectionType = Printer.ConnectionType;
            // Each of these lines takes the first checked brand. At least one entry must be
            // checked, or First throws InvalidOperationException.
            builtPrinter.BrandName = Brands.First(t => t.IsChecked).Name;
            builtPrinter.BrandId = Brands.First(t => t.IsChecked).BrandId;
            builtPrinter.ModelId = Brands.First(t => t.IsChecked).modelId;
            builtPrinter.ModelName = Brands.First(t => t.IsChecked).modelName;
            builtPrinter.PrintColumn = PrintColumn;
            Printer = builtPrinter;
            return true;
        }

        /// <summary>
        /// The printer is rebuilt from the form before the test print, so the test reflects unsaved
        /// edits.
        /// </summary>
        private void PerformTestPrint()
        {
            if (Assignment())
            {
                _printerVisualService.TestPrint(Printer);
            }
        }

        /// <summary>
        /// Exceptions from any step, including the awaited saves, close the loading window, show a
        /// generic save-failure toast and are logged.
        /// </summary>
        private async void Save()
        {
            try
            {
                if (!Assignment())
                {
                    return;
                }

                // Writes the backing field straight to the rebuilt printer. It already holds the
                // same value that Assignment set.
                this.Printer.ShowName = printerName;

                switch (PageStatus)
                {
                    case PrintPageStatus.Add:
                        await SaveAdd();
                        break;

                    case PrintPageStatus.Edit:
                        await SaveEdit();
                        break;

                }
            }
            catch (Exception Exception)
            {
                LoadingWindowHelper.CloseLoading();
                Toast.Show("保存异常");
                _logger.Error(Exception, "print save");
            }
        }
        
        // 编辑打印机保存
        private async Task SaveEdit()
        {
            // The local update runs before the server call, and the server call for a cloud
            // printer happens whatever the local result was. Success needs both; for non-cloud
            // printers the server result stays true.
            LoadingWindowHelper.ShowLoading("数据保存中");

            // 修改本地打印机
            var localResult = _printerVisualService.UpdatePrinter(Printer);

            // 根据打印机类型调用相应的服务方法
            bool serverResult = true;
            if (Printer is CloudReceiptPrinter)
            {
                serverResult = await _printerService.EditPrinterAsync(Printer);
            }

            LoadingWindowHelper.CloseLoading();

            if (localResult && serverResult)
            {
                Toast.Show("打印机修改成功");
                LogPrinterSuccess("打印机修改成功");
                CompleteAndReturn();
            }
            else
            {
                // The message names the local failure whenever the local update failed. The server
                // message appears only when the local update succeeded.
                Toast.Show(localResult ? "打印机修改失败(服务器同步失败)" : "打印机修改失败(本地保存失败)");
            }
        }

        // 添加打印机保存
        private async Task SaveAdd()
        {
            // A cloud printer needs a key whenever the key box is shown. Other printers are saved
            // only locally.
            if (Printer is CloudReceiptPrinter)
            {
                // 云打印机添加
                if (IsShowPrintKey && string.IsNullOrEmpty(PrintKey))
                {
                    Toast.Show("密钥不能为空");
                    return;
                }

                await SaveCloudPrinter();
            }
            else
            {
                // 本地打印机添加
                SaveLocalPrinter();
            }
        }

        // 保存云打印机
        private async Task SaveCloudPrinter()
        {
            LoadingWindowHelper.ShowLoading("打印机添加中");
            // The server is called first and returns the id and brand id to store. The printer is
            // written locally only with those values.
            var (success, printerId, brandId) = await _printerService.AddPrinterAsync(Printer, PrintKey);
            LoadingWindowHelper.CloseLoading();

            // Failure or a non-positive id ends the method without a local save and without a
            // toast of its own.
            if (!success || printerId <= 0)
            {
                return;
            }

            Printer.Id = printerId;
            Printer.BrandId = brandId;

            // 再保存到本地数据库
            if (_printerVisualService.AddPrinter(Printer))
            {
                Toast.Show("打印机添加成功");
                LogPrinterSuccess("云打印机添加成功");
                CompleteAndReturn();
            }
            else
            {
                Toast.Show("打印机添加失败(本地保存失败)");
            }
        }

        // 保存本地打印机
        private void SaveLocalPrinter()
        {
            // Local printers get their id from IdWorker instead of from a server.
            Printer.Id = IdWorker.Instance.nextId();
            if (_printerVisualService.AddPrinter(Printer))
            {
                Toast.Show("打印机添加成功");
                LogPrinterSuccess("本地打印机添加成功");
                CompleteAndReturn();
            }
            else
            {
                Toast.Show("打印机添加失败(本地保存失败)");
            }
        }

        // 工具方法
        private void LogPrinterSuccess(string operation)
        {
            try
            {
                // PrintKey is removed from the serialized JSON before logging, so the key does not
                // appear in the log. Serialization errors are logged and never reach the save
                // flow.
                var printerJson = JObject.FromObject(Printer);
                printerJson.Remove("PrintKey");
                string printerInfo = printerJson.ToString(Formatting.Indented);
                _logger.Info($"{operation}: {printerInfo}");
            }
            catch (Exception e)
            {
                _logger.Error(e, $"日志序列化失败: {operation}");
            }
        }

        private void CompleteAndReturn()
        {
            // The journal is cleared first, so no back step can reopen this form afterwards.
            _journal.Clear();
            _regionManager.Cancel();
        }

        private void ClearPrinterName()
        {
            PrinterName = string.Empty;
        }
        
        /// <summary>
        /// 打印机档口页面标题
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string GetConnectTitle(int type)
        {
            // Example: adding a network printer gives Strings.Settings + Strings.Common_Printer +
            // " / " + Strings.NetworkConnectPrinter. Any type not listed gets the USB suffix.
            var act = PageStatus == PrintPageStatus.Add ? Strings.Settings : Strings.Edit;
            if (type == PrinterType.Network)
            {
                return act + Strings.Common_Printer + " / " + Strings.NetworkConnectPrinter;
            }

            if (type == PrinterType.Bluetooth)
            {
                return act + Strings.Common_Printer + " / " + Strings.BluetoothConnectPrinter;
            }

            if (type == PrinterType.CloudSn || type == PrinterType.YunPrinter485)
            {
                return act + Strings.Common_Printer + " / " + Strings.CloudConnectPrinter;
            }

            return act + Strings.Common_Printer + " / " + Strings.USBConnectPrinter;
        }

        private string CreatePrinterName()
        {
            // Every USB connection type, and any unlisted printer type, uses the same USB base
            // name. Cloud names get a trailing space before the number.
            string basicName = null;
            switch (Printer.Type)
            {
                case PrinterType.USB:
                    switch (Connect)
                    {
                        case ConnetType.U:
                            basicName = Strings.USB打印机;
                            break;

                        case ConnetType.Com:
                            basicName = Strings.USB打印机;
                            break;

                        case ConnetType.LPT:
                            basicName = Strings.USB打印机;
                            break;

                        case ConnetType.Built:
                            basicName = Strings.USB打印机;
                            break;

                        case ConnetType.Generic:
                            basicName = Strings.USB打印机;
                            break;
                    }

                    break;
                case PrinterType.Bluetooth:
                    basicName = Strings.蓝牙打印机;
                    break;

                case PrinterType.Network:
                    basicName = Strings.网络打印机;
                    break;

                case PrinterType.CloudSn:
                case PrinterType.YunPrinter485:
                    basicName = Strings.云打印机 + " ";
                    break;

                default:
                    basicName = Strings.USB打印机;
                    break;
            }

            // Numbers are two digits below 10 and plain from 10 up. If "01" is taken, the first
            // pass rebuilds "01" with i = 1, so the next pass tries "02". With names 01 and 02
            // both taken, the result is base + "03".
            string result = basicName + "01";
            int i = 1;
            if (AllNames == null)
                return result;
            while (AllNames.FirstOrDefault(t => t == result) != null)
            {
                if (i < 10)
                    result = basicName + "0" + i.ToString();
                else
                    result = basicName + i.ToString();
                i++;
            }
            return result;
        }

        /// <summary>
        /// Like the commands above, each read creates and stores a new DelegateCommand.
        /// </summary>
        public ICommand DelectedCommand => delectedCommand = new DelegateCommand(Delected);
        public ICommand CancelCommamd => cancelCommamd = new DelegateCommand(PerformCancelCommamd);
        private DelegateCommand delectedCommand;
        private DelegateCommand cancelCommamd;

        public DelegateCommand<ComboBoxInfo> SelectTextPrintCommand
        {
            get { return _selectTextPrintCommand; }
            set
            {
                if (Equals(_selectTextPrintCommand, value))
                {
                    return;
                }

                _selectTextPrintCommand = value;
                RaisePropertyChanged(nameof(SelectTextPrintCommand));
            }
        }

        public ObservableCollection<ComboBoxInfo> PrintReceiptList
        {
            get { return _printReceiptList; }
            set
            {
                if (Equals(_printReceiptList, value))
                {
                    return;
                }

                _printReceiptList = value;
                RaisePropertyChanged(nameof(PrintReceiptList));
            }
        }

        /// <summary>
        /// 按所选标签类型测试打印
        /// </summary>
        /// <param name="info"></param>
        private void SelectTextPrintMethod(ComboBoxInfo info)
        {
            // Rebuilds the printer from the form, then test prints the chosen label type. Its Id
            // string becomes 0, 1 or 2 through ToInt.
            if (Assignment())
            {
                _printerVisualService.TestPrint(Printer, info.Id.ToInt());
            }
        }

        /// <summary>
        /// Runs only after the user confirms in the dialog. For cloud printers the server delete
        /// must succeed before the local record is removed, so a failed server call leaves both
        /// copies in place.
        /// </summary>
        private async void Delected()
        {
            if (CyMessageBox.Show(Strings.ConfirmDeletePrinter, Strings.DeletePrinterTaskWarning,
                    CyMessageBoxButton.OKCancel, Strings.Common_ConfirmDelete, Strings.取消))
            {
                //删除打印机
                try
                {
                    // 根据打印机类型调用相应的服务方法
                    if (Printer is CloudReceiptPrinter)
                    {
                        var result = await _printerService.DeletePrinterAsync(Printer.Id);
                        if (!result)
                        {
                            Toast.Show("打印机删除失败(服务器同步失败)");
                            return;
                        }
                    }

                    _printerVisualService.DelectPrinter(Printer.Id);
                    Toast.Show("打印机删除成功");
                }
                catch (Exception Exception)
                {
                    _logger.Error(Exception);
                    Toast.Show("打印机删除失败");
                    return;
                }

                // Clearing the journal before opening PrinterView in PrinterMainRegion means going
                // back cannot return to the deleted printer.
                _journal.Clear();
                _regionManager.RequestNavigate($"PrinterMainRegion", $"PrinterView");
            }
        }
        
        private void PerformCancelCommamd()
        {
            // Asks for confirmation in add mode, where no snapshot exists, and whenever the
            // comparison finds a difference. An unchanged edit closes without asking.
            if (_originPrinter == null || IsEditMethod() == false)
            {
                var rs = CyMessageBox.Show(Strings.ExitPromptUnsaved, Strings.OKCancelDialog23,
                    CyMessageBoxButton.OKCancel, Strings.Exit, Strings.ContinueFill);
                if (rs)
                {
                    _journal.Clear();
                    _regionManager.Cancel();
                }
            }
            else
            {
                _journal.Clear();
                _regionManager.Cancel();
            }
        }

        /// <summary>
        /// Returns true when the compared settings match the snapshot and false at the first
        /// difference. Assignment runs first and replaces Printer as a side effect; its result is
        /// not checked, so the comparison uses whatever Printer then holds.
        /// </summary>
        private bool IsEditMethod()
        {
            //原打印机是否修改。
            Assignment();
            
            // These shared fields exist on every printer. A change in any one of them counts as
            // unsaved.
            if (_originPrinter.BrandName != Printer.BrandName || 
                _originPrinter.LabelWidth != Printer.LabelWidth || 
                _originPrinter.ShowName != Printer.ShowName || 
                _originPrinter.Direction != Printer.Direction)
            {
                return false;
            }

            if (_originPrinter is ReceiptPrinterBase a)
            {
                // After a successful Assignment, Printer is always a ReceiptPrinterBase, so these
                // casts match the object Assignment built.
                if (a.CutWay != ((ReceiptPrinterBase)Printer).CutWay || 
                    a.PaperLines != ((ReceiptPrinterBase)Printer).PaperLines ||
                    a.PaperWidth != ((ReceiptPrinterBase)Printer).PaperWidth || 
                    a.Sweet != ((ReceiptPrinterBase)Printer).Sweet)
                {
                    return false;
                }
            }

            if (_originPrinter is BuiltReceiptPrinter r)
            {
                if (r.DriverName != ((BuiltReceiptPrinter)Printer).DriverName)
                {
                    return false;
                }
            }
            
            //档口数量是否修改
            if (_originPrinter.StallCount != Printer.Stalls.Count)
            {
                return false;
            }
            
            // Reached only when brand, label width, name, direction, the receipt fields, the
            // driver and the stall count all match the snapshot.
            return true;
        }

        private bool isOpenTestPrint;
        public bool IsOpenTestPrint
        {
            get { return isOpenTestPrint; }
            set
            {
                if (isOpenTestPrint == value) return;
                SetProperty(ref isOpenTestPrint, value);
            }
        }

        private DelegateCommand testPrintLabelCommand;
        /// <summary>
        /// Unlike the other commands, this one is created once on first read and then reused.
        /// </summary>
        public ICommand TestPrintLabelCommand
        {
            get
            {
                if (testPrintLabelCommand == null)
                {
                    testPrintLabelCommand = new DelegateCommand(TestPrintLabel);
                }

                return testPrintLabelCommand;
            }
        }

        private void TestPrintLabel()
        {
            // Only sets the flag to true. Nothing in this class sets it back to false.
            IsOpenTestPrint = true;
        }

        /// <summary>
        /// One selectable choice in the count or column lists. SetSweet and SetPrintColumn keep
        /// exactly one option per list with IsChecked true, and Value is the number copied into the
        /// view model.
        /// </summary>
        public class PrintCountOption : BindableBase
        {
            private string displayText;

            public string DisplayText
            {
                get { return displayText; }
                set
                {
                    if (string.Equals(displayText, value)) return;
                    displayText = value;
                    RaisePropertyChanged(nameof(DisplayText));
                }
            }

            private int _value;

            /// <summary>
            /// 数量
            /// </summary>
            public int Value
            {
                get { return _value; }
                set
                {
                    if (_value == value) return;
                    _value = value;
                    RaisePropertyChanged(nameof(Value));
                }
            }
            
            private bool _isChecked;
            /// <summary>
            /// 是否选中
            /// </summary>
            public bool IsChecked
            {
                get { return _isChecked; }
                set
                {
                    if (_isChecked == value) return;
                    SetProperty(ref _isChecked, value);
                }
            }
        }
    }
}
