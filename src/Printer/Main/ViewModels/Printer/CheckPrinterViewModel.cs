/*
 * Shows the printer models returned by PrinterService and filters them by connection type, brand
 * and a search text. OnNavigatedTo starts LoadCmdMthod, which raises _isInit and fills OriginList
 * from the device query. It then fills Models with an all-brands entry followed by the brands,
 * applies the filter code passed as "PrinterType", clears _isInit and runs SearchList once. While
 * _isInit is set, the setters of SelecteModels and Search and the type command skip SearchList, so
 * the property changes made during loading never filter a half-built list. SearchList rebuilds
 * PrinterList from OriginList on every call and sets HasRecordData.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using Infrastructure.Interfaces;
using Printer.Model;
using Printer.Main.Service;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Data;
using static System.Collections.Specialized.BitVector32;
using System.Windows.Data;

namespace Printer.Main.ViewModels.Printer;

public class CheckPrinterViewModel : BaseViewModel, INavigationAware
{
    private readonly PrinterService _printerService;
    /// <summary>
    /// True while LoadCmdMthod loads data and applies the initial filter; the setters and
    /// ChangedTypeMethod check it to hold off SearchList until LoadCmdMthod runs it once at the
    /// end.
    /// </summary>
    private bool _isInit;

    private IRegionManager _regionManager;

    public CheckPrinterViewModel(PrinterService printerService, IRegionManager regionManager, IToast toast) : base(toast)
    {
        _printerService = printerService;
        _regionManager = regionManager;
        InitializeCommands();
    }

    #region 属性绑定
    // 添加原始筛选类型字段
    private string _initialFilterType = "0";
    /// <summary>
    /// Both fields hold the type codes handled in ChangedTypeMethod, where "0" means no connection
    /// filter; _initialFilterType keeps the code received on navigation until LoadCmdMthod applies
    /// it.
    /// </summary>
    private string _currentFilterType = "0";
    public string Title => Strings.AddPrinter + " / " + Strings.CheckPrinterAdaptModels;
        private string _selectedType;
        /// <summary>
        /// Label that SearchList looks for inside each row's localized Types, where null or empty
        /// turns the connection filter off; setting it does not search, and ChangedTypeMethod runs
        /// the search afterwards.
        /// </summary>
        public string SelectedType
        {
            get { return _selectedType; }
            set
            {
                if (string.Equals(_selectedType, value, StringComparison.Ordinal)) return;
                SetProperty(ref _selectedType, value);
            }
        }
        private ObservableCollection<CheckPrinterInfo> _printerList = new ObservableCollection<CheckPrinterInfo>();
        public ObservableCollection<CheckPrinterInfo> PrinterList
        {
            get { return _printerList; }
            set
            {
                if (Equals(_printerList, value)) return;
                SetProperty(ref _printerList, value);
            }
        }
        /// <summary>
        /// Full unfiltered set from the last CheckAllPrinters call; SearchList rebuilds PrinterList
        /// from it by adding the same item objects, not copies.
        /// </summary>
        private ObservableCollection<CheckPrinterInfo> _originList = new ObservableCollection<CheckPrinterInfo>();
        public ObservableCollection<CheckPrinterInfo> OriginList
        {
            get { return _originList; }
            set
            {
                if (Equals(_originList, value)) return;
                SetProperty(ref _originList, value);
            }
        }
        /// <summary>
        /// Brand choices; after a load the first entry is the all-brands label, which SearchList
        /// treats as no brand filter.
        /// </summary>
        private ObservableCollection<string> _models = new ObservableCollection<string>();
        public ObservableCollection<string> Models
        {
            get { return _models; }
            set
            {
                if (Equals(_models, value)) return;
                SetProperty(ref _models, value);
            }
        }
        private bool _hasRecordData;
        public bool HasRecordData
        {
            get { return _hasRecordData; }
            set
            {
                if (_hasRecordData == value) return;
                SetProperty(ref _hasRecordData, value);
            }
        }

        private string _selecteModels;
        /// <summary>
        /// Selected brand; SearchList compares it with the first Models entry, so choosing that
        /// entry shows every brand.
        /// </summary>
        public string SelecteModels
        {
            get { return _selecteModels; }
            set
            {
                if (string.Equals(_selecteModels, value, StringComparison.Ordinal)) return;
                SetProperty(ref _selecteModels, value);
                if (!_isInit)
                {
                    SearchList();
                }
            }
        }

        private string _search;
        /// <summary>
        /// Each change refilters immediately once loading is done.
        /// </summary>
        public string Search
        {
            get { return _search; }

            set
            {
                if (string.Equals(_search, value, StringComparison.Ordinal)) return;
                SetProperty(ref _search, value);
                if (!_isInit)
                {
                    SearchList();
                }
            }
        }

        // 添加CurrentFilterType属性，用于选项切换的绑定
        public string CurrentFilterType
        {
            get { return _currentFilterType; }
            set
            {
                if (string.Equals(_currentFilterType, value, StringComparison.Ordinal)) return;
                SetProperty(ref _currentFilterType, value);
            }
        }
        #endregion
        #region Command

        private ICommand _clearSearchCommand;
        public ICommand ClearSearchCommand { get => _clearSearchCommand; private set { if (Equals(_clearSearchCommand, value)) return; _clearSearchCommand = value; OnPropertyChanged(nameof(ClearSearchCommand)); } }
        private ICommand _closeCommand;
        public ICommand CloseCommand { get => _closeCommand; private set { if (Equals(_closeCommand, value)) return; _closeCommand = value; OnPropertyChanged(nameof(CloseCommand)); } }

        private ICommand _queryTypeCommand;
        public ICommand QueryTypeCommand
        {
            get => _queryTypeCommand;
            private set
            {
                if (Equals(_queryTypeCommand, value)) return;
                _queryTypeCommand = value;
                OnPropertyChanged(nameof(QueryTypeCommand));
            }
        }
        private ICommand _searchCommand;
        public ICommand SearchCommand
        {
            get => _searchCommand;
            private set
            {
                if (Equals(_searchCommand, value)) return;
                _searchCommand = value;
                OnPropertyChanged(nameof(SearchCommand));
            }
        }

        #endregion

        // 添加CloseRequested事件
        public event EventHandler CloseRequested;
        public IRegionManager TRegionManager => _regionManager;

        private void InitializeCommands()
        {
            CloseCommand = new DelegateCommand(CloseMethod);
            // The command parameter is the type code as a string, handled by ChangedTypeMethod.
            QueryTypeCommand = new DelegateCommand<string>(ChangedTypeMethod);
            SearchCommand = new DelegateCommand(SearchList);
            // Goes through the Search setter so the list refilters; if Search is already empty the
            // setter returns early and nothing is recomputed.
            ClearSearchCommand = new DelegateCommand(() => Search = string.Empty);
        }

        private void CloseMethod()
        {
            // ts holds the navigation journal saved in OnNavigatedTo; while it is null or has no
            // back entry, closing does nothing.
            if (this.ts?.CanGoBack ?? false)
            {
                this.ts.GoBack();
            }
        }

        /// <summary>
        /// Maps a type code to the label SearchList matches: "0" clears the filter, "1" is USB, and
        /// "2", "3" and "4" use localized labels. Any other code resets to "0", and a null code is
        /// ignored, leaving the current filter as it was. Example: "1" sets SelectedType to "USB"
        /// and CurrentFilterType to "1", then refilters unless loading is in progress.
        /// </summary>
        private void ChangedTypeMethod(string type)
        {
            if (type == null)
            {
                return;
            }
            
            // 更新当前筛选类型
            CurrentFilterType = type;
            
            switch (type)
            {
                case "0":
                    SelectedType = null;
                    break;
                case "1":
                    SelectedType = "USB";
                    break;
                case "2":
                    SelectedType = LocalizationHelper.GetStringByValue("网络");
                    break;
                case "4":
                    SelectedType = LocalizationHelper.GetStringByValue("蓝牙");
                    break;
                case "3":
                    SelectedType = LocalizationHelper.GetStringByValue("云打印机");
                    break;
                default:
                    SelectedType = null;
                    CurrentFilterType = "0";
                    break;
            }

            if (!_isInit)
            {
                SearchList();
            }
        }

        /// <summary>
        /// Empties both lists before querying, so if the query throws nothing from an earlier load
        /// stays visible.
        /// </summary>
        public async Task LoadAllPrintersData()
        {
            PrinterList.Clear();
            OriginList.Clear();
            await CheckAllPrinters();
        }

        public async Task CheckAllPrinters()
        {
            try
            {
                var results = await _printerService.QueryDeviceList();
                // 初始化归类选项
                var list = new List<string>() { $"{Strings.All}{Strings.Brand}" };
                OriginList.Clear();
                if (results != null)
                {
                    foreach (var item in results)
                    {
                        // Each device becomes one row; ConvertType turns the connection code
                        // string into labels and an empty PaperWidth is shown as "--".
                        OriginList.Add(new CheckPrinterInfo
                        {
                            Types = ConvertType(item.ConnectionType),
                            Description = ConverTypeDescription(item.DeviceSubType),
                            Name = item.BrandName,
                            Model = item.ModelName,
                            PruperWidth = string.IsNullOrEmpty(item.PaperWidth) ? "--" : item.PaperWidth
                        });
                        // Collects brand entries for the brand filter in first-seen order, after
                        // the all-brands entry.
                        if (!list.Contains(item.BrandName))
                        {
                            list.Add(LocalizationHelper.GetStringByValue(item.BrandName));
                        }
                    }
                }

                this.Models.Clear();
                foreach (var item in list)
                {
                    this.Models.Add(item);
                }

                // During a normal load this runs while _isInit is set, so selecting the first
                // entry here does not start a search.
                SelecteModels = this.Models.FirstOrDefault() ?? Strings.All + Strings.Brand;
            }
            catch (Exception ex)
            {
                // The error is only written to the console; the lists stay as they were left
                // before the failure.
                Console.WriteLine($"加载打印机列表出错: {ex.Message}");
            }
        }

        /// <summary>
        /// Splits the code string on ':' and '#' and maps each part: "1" to USB, "2" and "3" to
        /// fixed labels, and any other part to "蓝牙", then joins the results with commas. Example:
        /// "1#2" gives "USB,网络"; a string made only of separators gives "未知".
        /// </summary>
        private string ConvertType(string connectionType)
        {
            var types = connectionType.Split(new[] { ':', '#' }, StringSplitOptions.RemoveEmptyEntries);
            var lists = new List<string>();

            if (types.Length == 0)
                return "未知";

            foreach (var type in types)
            {
                switch (type)
                {
                    case "1":
                        lists.Add($"USB");
                        break;
                    case "2":
                        lists.Add($"网络");
                        break;
                    case "3":
                        lists.Add("云打印机");
                        break;
                    default:
                        lists.Add("蓝牙");
                        break;
                }
            }

            return string.Join(",", lists);
        }

        private string ConverTypeDescription(string deviceSubType)
        {
            // Only "1" yields the first label; every other value, null included, yields the
            // second.
            return deviceSubType == "1" ? "小票打印机" : "标签打印机";
        }

        /// <summary>
        /// Applies the connection type, brand and text filters to OriginList in that order and
        /// refills PrinterList. With no source rows it empties PrinterList and clears
        /// HasRecordData; during loading with rows present it returns without touching PrinterList.
        /// </summary>
        private void SearchList()
        {
            if (_isInit || OriginList.Count == 0)
            {
                if (OriginList.Count == 0)
                {
                    PrinterList.Clear();
                    HasRecordData = false;
                }
                return;
            }

            var list = OriginList.AsEnumerable();
            if (!string.IsNullOrEmpty(SelectedType))
            {
                // Substring match, so a row with several types such as "USB,网络" passes the USB
                // filter.
                list = list.Where(t => LocalizationHelper.GetStringByValue(t.Types).Contains(SelectedType));
            }

            if (SelecteModels != this.Models.FirstOrDefault())
            {
                list = list.Where(t => t.Name == SelecteModels);
            }

            if (!string.IsNullOrEmpty(Search))
            {
                var lowerSearch = Search.ToLower();
                // Lowercases both sides for a case-insensitive substring match on either the model
                // or the brand name.
                list = list.Where(t => t.Model.ToLower().Contains(lowerSearch) || t.Name.ToLower().Contains(lowerSearch));
            }
            PrinterList.Clear();
            foreach (var item in list)
            {
                // Rows whose type is exactly "蓝牙" are left out, while rows that combine it with
                // other types stay.
                if(item.Types == "蓝牙")
                    continue;
                // Writes localized text into the item object itself, which is the same object held
                // in OriginList.
                item.Types = LocalizationHelper.GetString(item.Types);
                item.Description = LocalizationHelper.GetString(item.Description);
                item.Name = LocalizationHelper.GetString(item.Name);
                item.Model = LocalizationHelper.GetString(item.Model);
                PrinterList.Add(item);
            }

            HasRecordData = PrinterList.Count > 0;
        }

        #region INavigationAware 实现
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // LoadCmdMthod is not awaited and runs only up to its first await, so the lines below
            // set ts and the filter code while the device query is pending; LoadCmdMthod reads
            // _initialFilterType only after the load finishes.
            LoadCmdMthod();

            ts = navigationContext.NavigationService.Journal;
            // 重置筛选类型和当前选项
            _initialFilterType = "0";
            CurrentFilterType = "0";

            // 从导航参数获取初始筛选类型
            if (navigationContext.Parameters.ContainsKey("PrinterType"))
            {
                // Replaces the default "0" with the caller's code; ChangedTypeMethod later resets
                // any code it does not know back to "0".
                _initialFilterType = navigationContext.Parameters.GetValue<string>("PrinterType");
                CurrentFilterType = _initialFilterType;
            }
        }

        // 实现 INavigationAware.IsNavigationTarget
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // 总是允许导航到此视图
            return true;
        }

        // 实现 INavigationAware.OnNavigatedFrom
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion

    /// <summary>
    /// The filter code is applied only after OriginList and Models are filled, and the final
    /// SearchList comes after _isInit is cleared, because every search attempted before that point
    /// is skipped.
    /// </summary>
    public override async Task LoadCmdMthod()   
    {
        // 设置初始化标志，防止数据加载过程触发搜索
        _isInit = true;

        // 先加载所有打印机数据
        await LoadAllPrintersData();

        // 根据CurrentFilterType选择应用相应的筛选 - 使用ChangedTypeMethod确保一致的过滤逻辑
        ChangedTypeMethod(_initialFilterType);

        // 重置初始化标志
        _isInit = false;

        // 最后执行一次搜索确保数据显示正确
        SearchList();
    }
}

/// <summary>
/// One display row; SearchList overwrites its string fields with localized text.
/// </summary>
public class CheckPrinterInfo
{
    public string Types { get; set; }
    public string Description { get; set; }
    public string Name { get; set; }
    public string Model { get; set; }
    public string PruperWidth { get; set; }
}


// 打印机设备信息
public class PrinterDevice
{
    public string ConnectionType { get; set; }
    public string DeviceSubType { get; set; }
    public string BrandName { get; set; }
    public string ModelName { get; set; }
    public string PaperWidth { get; set; }
}
// 字符串相等转换器
public class StringCompareConverter : IValueConverter
{
    /// <summary>
    /// Compares the ToString results of value and parameter ordinally; when both are null they
    /// compare equal and the result is true.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return string.Equals(value?.ToString(), parameter?.ToString(), StringComparison.Ordinal);
    }

    /// <summary>
    /// Writes the parameter back only when checked; an unchecked state leaves the source as it is.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return (bool)value ? parameter : Binding.DoNothing;
    }
}
