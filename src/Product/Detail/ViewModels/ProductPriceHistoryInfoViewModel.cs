/*
 * Drives a screen that lists a product's price change history, filtered by price type, operator
 * and time range, and loaded 60 rows per page. Navigation passes in the product id and runs Init,
 * which fills the three filter lists, selects their default entries and runs the first query. The
 * _isInit flag keeps the filter setters from querying while those defaults are being set.
 * Afterwards each filter change or date picker confirmation queries again from page 1 and replaces
 * the list, while QueryNextPage appends the following pages. Date picking works through the view
 * handed over by LoadedCommand, whose dsPicker control is read and written directly.
 */
using Cashier.Common.Enums;
using Cashier.Infrastructure.Helper;
using Prism.Commands;
using Prism.Events;
using Product.Core.Interfaces;
using Product.Detail.Model;
using Product.Model;
using Product.Model.Request;
using Product.Detail.Views;
using Shared.Language.Helper;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Product.Model;
using Prism.Regions;
using Prism.Ioc;
using System.Windows;
using System.Windows.Controls;
using Prism.Services.Dialogs;
using Shared.Language.Strings;
using Product.Infrastructure.Enums;
using Product.Infrastructure;
using Product.Model.Request;

namespace Product.Detail.ViewModels
{
    public class ProductPriceHistoryInfoViewModel : ProductBaseViewModel, INavigationAware
    {
        readonly IContainerProvider _containerProvider;
        IEventAggregator _eventAggregator;
        IRegionManager _regionManager;
        private readonly INavRegionManager _navRegionManager;
        private readonly IProductDetailInfoService _productDetailInfoService;
        /// <summary>
        /// Holds the filter lists, the chosen date range, the result rows and the display flags the
        /// view binds to; the constructor creates it and no shown code replaces it.
        /// </summary>
        private ProductPriceHistModel _dataModel;
        public ProductPriceHistModel DataModel
        {
            get { return _dataModel; }
            set
            {
                // Change notification is raised only when a different instance is assigned.
                if (Equals(_dataModel, value))
                {
                    return;
                }
                _dataModel = value;
                RaisePropertyChanged(nameof(DataModel));
            }
        }

        /// <summary>
        /// Init replaces this default instance with the checked entry of PriceChangeTypeList; Id
        /// "0" means no price type filter.
        /// </summary>
        public PriceChangeType selectedPriceChangeType = new PriceChangeType();
        /// <summary>
        /// 价格类型选中
        /// </summary>
        public PriceChangeType SelectedPriceChangeType
        {
            get { return selectedPriceChangeType; }
            set
            {
                if (Equals(selectedPriceChangeType, value))
                {
                    return;
                }
                SetProperty(ref selectedPriceChangeType, value);
                // ComboxSelectionChanged reloads page 1 unless _isInit is set, so this only
                // queries once initialisation has finished.
                ComboxSelectionChanged();
            }
        }
        /// <summary>
        /// Id "0" is the all operators entry; any other entry filters the query by its Name.
        /// </summary>
        public ComboBoxInfo selectedOperator = new ComboBoxInfo();
        /// <summary>
        /// 操作人选中
        /// </summary>
        public ComboBoxInfo SelectedOperator
        {
            get { return selectedOperator; }
            set
            {
                if (Equals(selectedOperator, value))
                {
                    return;
                }
                SetProperty(ref selectedOperator, value);
                ComboxSelectionChanged();
            }
        }
        /// <summary>
        /// The Id picks the range: "0" past 7 days, "1" past 30, "2" past 90, "3" custom through
        /// the date picker.
        /// </summary>
        private ComboBoxInfo selectedOperatorTime = new ComboBoxInfo();
        /// <summary>
        /// 筛选时间选中
        /// </summary>
        public ComboBoxInfo SelectedOperatorTime
        {
            get { return selectedOperatorTime; }
            set
            {
                if (Equals(selectedOperatorTime, value))
                {
                    return;
                }
                SetProperty(ref selectedOperatorTime, value);
                // Unlike the other two filters, this goes through SetQueryDateTime, which updates
                // the date range before it queries.
                SetQueryDateTime(selectedOperatorTime);
            }
        }
        /// <summary>
        /// The command passes the view instance to LoadData, and the date picker methods need that
        /// instance.
        /// </summary>
        private DelegateCommand<ProductPriceHistoryInfoView> _loadedCommand;
        public DelegateCommand<ProductPriceHistoryInfoView> LoadedCommand
        {
            get { return _loadedCommand; }
            set
            {
                if (Equals(_loadedCommand, value))
                {
                    return;
                }
                _loadedCommand = value;
                RaisePropertyChanged(nameof(LoadedCommand));
            }
        }
        private DelegateCommand _closeCommand;
        /// <summary>
        /// 关闭页面
        /// </summary>
        public DelegateCommand CloseCommand
        {
            get { return _closeCommand; }
            set
            {
                if (Equals(_closeCommand, value))
                {
                    return;
                }
                _closeCommand = value;
                RaisePropertyChanged(nameof(CloseCommand));
            }
        }
        private DelegateCommand _resetCommand;
        /// <summary>
        /// 重置按钮
        /// </summary>
        public DelegateCommand ResetCommand
        {
            get { return _resetCommand; }
            set
            {
                if (Equals(_resetCommand, value))
                {
                    return;
                }
                _resetCommand = value;
                RaisePropertyChanged(nameof(ResetCommand));
            }
        }
        private DelegateCommand _startDateTimeCommand;
        /// <summary>
        /// 开始时间点击
        /// </summary>
        public DelegateCommand StartDateTimeCommand
        {
            get { return _startDateTimeCommand; }
            set
            {
                if (Equals(_startDateTimeCommand, value))
                {
                    return;
                }
                _startDateTimeCommand = value;
                RaisePropertyChanged(nameof(StartDateTimeCommand));
            }
        }
        private DelegateCommand _endDateTimeCommand;
        /// <summary>
        /// 结束时间点击
        /// </summary>
        public DelegateCommand EndDateTimeCommand
        {
            get { return _endDateTimeCommand; }
            set
            {
                if (Equals(_endDateTimeCommand, value))
                {
                    return;
                }
                _endDateTimeCommand = value;
                RaisePropertyChanged(nameof(EndDateTimeCommand));
            }
        }
        private DelegateCommand _cancelCommand;
        /// <summary>
        /// 时间取消
        /// </summary>
        public DelegateCommand CancelCommand
        {
            get { return _cancelCommand; }
            set
            {
                if (Equals(_cancelCommand, value))
                {
                    return;
                }
                _cancelCommand = value;
                RaisePropertyChanged(nameof(CancelCommand));
            }
        }
        private DelegateCommand _confirmCommand;
        /// <summary>
        /// 时间确认
        /// </summary>
        public DelegateCommand ConfirmCommand
        {
            get { return _confirmCommand; }
            set
            {
                if (Equals(_confirmCommand, value))
                {
                    return;
                }
                _confirmCommand = value;
                RaisePropertyChanged(nameof(ConfirmCommand));
            }
        }

        /// <summary>
        /// Set only by LoadData; SetStartDateTime, SetEndDateTime and Confirm dereference it, so
        /// LoadedCommand must have run before they are used.
        /// </summary>
        private ProductPriceHistoryInfoView _currentView;
        // 记录查询请求的条数
        private int _pageSize = 60;

        // 记录查询请求的页码
        private int _pageNum = 1;

        public ProductPriceHistoryInfoViewModel(IContainerProvider containerProvider, IRegionManager regionManager, IEventAggregator eventAggregator, INavRegionManager navRegionManager, IProductDetailInfoService productDetailInfoService)
        {
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _navRegionManager = navRegionManager;
            _productDetailInfoService = productDetailInfoService;

            // The commands are created before DataModel is assigned; DataModel must exist before
            // OnNavigatedTo, because Init fills its lists.
            LoadedCommand = new DelegateCommand<ProductPriceHistoryInfoView>(LoadData);
            CloseCommand = new DelegateCommand(Close);
            ResetCommand = new DelegateCommand(Reset);
            StartDateTimeCommand = new DelegateCommand(SetStartDateTime);
            EndDateTimeCommand = new DelegateCommand(SetEndDateTime);
            CancelCommand = new DelegateCommand(Cancel);
            ConfirmCommand = new DelegateCommand(Confirm);
            DataModel = new ProductPriceHistModel();
        }

        /// <summary>
        /// 页面数据加载
        /// </summary>
        /// <param name="view"></param>
        public void LoadData(ProductPriceHistoryInfoView view)
        {
            // The reference is kept so the time commands can reach the view's dsPicker control.
            _currentView = view;
        }
        /// <summary>
        /// True while OnNavigatedTo/Init or Reset are applying default selections;
        /// ComboxSelectionChanged and QueryNextPage do nothing while it is set.
        /// </summary>
        private bool _isInit = false;
        /// <summary>
        /// True while Query awaits the service; a Query call made during that time returns at once,
        /// so a filter change made then is dropped rather than queued.
        /// </summary>
        private bool _isQuary = false;
        /// <summary>
        /// 页面初始化
        /// </summary>
        public async void Init()
        {
            // Init does not set _isInit itself; OnNavigatedTo sets it first, so the three
            // selection assignments below update state without each starting a query, and the
            // single Query at the end loads page 1.
            _pageNum = 1;  // 赋初始值
            DataModel.ProductPriceHistoryList?.Clear();

            // 价格类型
            DataModel.PriceChangeTypeList.Clear();
            // Query matches these Ids: "0" sends no type filter, and "1" to "3" are mapped to
            // PriceHistoryType names.
            DataModel.PriceChangeTypeList.Add(new PriceChangeType { Id = "0", Name = Strings.全部类型, IsCheck = true });
            DataModel.PriceChangeTypeList.Add(new PriceChangeType { Id = "1", Name = Strings.零售价, IsCheck = false });
            DataModel.PriceChangeTypeList.Add(new PriceChangeType { Id = "2", Name = Strings.平均进货价, IsCheck = false });
            DataModel.PriceChangeTypeList.Add(new PriceChangeType { Id = "3", Name = Strings.会员价, IsCheck = false });
            SelectedPriceChangeType = DataModel.PriceChangeTypeList.FirstOrDefault(f => f.IsCheck);

            // 操作人赋值
            DataModel.OperatorList.Clear();
            DataModel.OperatorList.Add(new ComboBoxInfo { Id = "0", Name = Strings.AllOperator, IsCheck = true });
            // Awaited so the operator entries exist before the selection is made; FirstOrDefault
            // still picks the all entry, because the added entries are unchecked.
            await QueryOperator();
            SelectedOperator = DataModel.OperatorList.FirstOrDefault(f => f.IsCheck);

            // 操作时间赋值
            DataModel.OperatorTimeList.Clear();
            DataModel.OperatorTimeList.Add(new ComboBoxInfo { Id = "0", Name = Strings.In_the_past_7_days, IsCheck = false });
            // The past 30 days is the checked default, both here and when Reset restores the
            // selections.
            DataModel.OperatorTimeList.Add(new ComboBoxInfo { Id = "1", Name = Strings.In_the_past_30_days, IsCheck = true });
            DataModel.OperatorTimeList.Add(new ComboBoxInfo { Id = "2", Name = Strings.In_the_past_90_days, IsCheck = false });
            DataModel.OperatorTimeList.Add(new ComboBoxInfo { Id = "3", Name = Strings.Custom, IsCheck = false });
            // This assignment runs SetQueryDateTime, which fills StartDateTime and EndDateTime
            // before the following Query reads them.
            SelectedOperatorTime = DataModel.OperatorTimeList.FirstOrDefault(f => f.IsCheck);
            await Query();
            // Cleared only after the first page has loaded, so later filter changes and scrolling
            // start queries.
            _isInit = false;
        }

        /// <summary>
        /// 获取本地操作人数据
        /// </summary>
        /// <returns></returns>
        private async Task QueryOperator()
        {
            // A null result leaves only the all operators entry in the list.
            var loclaOperator = await _productDetailInfoService.UserListAsync();
            if (loclaOperator != null)
            {
                // addedCount is used instead of i so Ids stay consecutive when names are skipped:
                // names ["a", "", "b"] get Ids "1" and "2" after the all entry's "0".
                int addedCount = 0;
                for (int i = 0; i < loclaOperator.Count; i++)
                {
                    if (string.IsNullOrEmpty(loclaOperator[i])) continue;
                    DataModel.OperatorList.Add(new ComboBoxInfo { Id = $"{addedCount + 1}", Name = loclaOperator[i], IsCheck = false });
                    addedCount++;
                }
            }
        }
        private void SetQueryDateTime(ComboBoxInfo comboBoxInfo)
        {
            // A null selection leaves the dates unchanged and runs no query.
            if (comboBoxInfo == null)
                return;

            // The single day range is the fallback, kept only for Ids outside "0" to "2".
            Tuple<string, string> TypeText = CommonMethods.StartToEndTime(DateTypeEnum.Day);

            // 自定义
            if (comboBoxInfo.Id == "3")
            {
                // Custom opens the picker at the current start date and returns without changing
                // the dates or querying; the query runs when the picker is confirmed.
                SetStartDateTime();
                return;
            }
            switch (comboBoxInfo.Id)
            {
                // 最近7天
                case "0":
                    TypeText = CommonMethods.StartToEndTime(DateTypeEnum.InThePastSevenDays);
                    break;
                case "1":
                    TypeText = CommonMethods.StartToEndTime(DateTypeEnum.InThePastThirtyDays);
                    break;
                case "2":
                    TypeText = CommonMethods.StartToEndTime(DateTypeEnum.InThePastNinetyDays);
                    break;
            }
            // Item1 is the start and Item2 the end; if the helper returns null, both dates become
            // null.
            DataModel.StartDateTime = TypeText?.Item1;
            DataModel.EndDateTime = TypeText?.Item2;

            // Reloads from page 1 with the new range, unless _isInit is set.
            ComboxSelectionChanged();
        }

        /// <summary>
        /// 查询价格变更记录
        /// </summary>
        /// <returns></returns>
        private async Task Query()
        {
            // 上一次查询未结束，直接返回
            if (_isQuary)
            {
                return;
            }
            // Set before the first await and cleared only after the rows are added, so paging and
            // filter queries cannot interleave.
            _isQuary = true;
            OpenPriceChangeReq openPriceChangeReq = new OpenPriceChangeReq();
            openPriceChangeReq.ProductId = DataModel.ProductId;
            openPriceChangeReq.StartTime = DataModel.StartDateTime;
            openPriceChangeReq.EndTime = DataModel.EndDateTime;
            // The operator filter sends the display name, because QueryOperator built those
            // entries from the service's user names.
            if (SelectedOperator.Id != "0")
            {
                openPriceChangeReq.CreateUser = SelectedOperator.Name;
            }
            if (SelectedPriceChangeType.Id != "0")
            {
                switch (SelectedPriceChangeType.Id)
                {
                    case "1":
                        // The request carries the enum member's name as text, not its numeric
                        // value.
                        openPriceChangeReq.PriceHistoryTypeEnum = PriceHistoryType.零售价.ToString();
                        break;
                    case "2":
                        openPriceChangeReq.PriceHistoryTypeEnum = PriceHistoryType.平均进货价.ToString();
                        break;
                    case "3":
                        openPriceChangeReq.PriceHistoryTypeEnum = PriceHistoryType.会员价.ToString();
                        break;
                    case "4":
                        openPriceChangeReq.PriceHistoryTypeEnum = PriceHistoryType.会员价.ToString();
                        break;
                }
            }
            // The page size stays 60, so page 2 requests the next 60 rows after the first page.
            openPriceChangeReq.PageNum = _pageNum;
            openPriceChangeReq.PageSize = _pageSize;
            var response = await _productDetailInfoService.PriceChangeListAsync(openPriceChangeReq);
            if (response != null)
            {
                // Page 1 replaces the list, and later pages append to it; after one QueryNextPage,
                // _pageNum is 2 and the new rows follow the existing 60.
                if (_pageNum == 1)
                {
                    DataModel.ProductPriceHistoryList?.Clear();
                }
                foreach (var obj in response.Records)
                {
                    var data = new PriceHisData
                    {
                        PriceChangeType = LocalizationHelper.GetString(obj.priceHistoryType.ToString()),
                        AfterChange = obj.afterPrice,
                        BeforeChange = obj.beforePrice,
                        ChangeDifference = obj.diffPrice,
                        ChangeReason = LocalizationHelper.GetString(obj.priceHistoryReason),
                        Operator = obj.createUser,
                        OperatorTime = obj.createDate
                    };

                    DataModel.ProductPriceHistoryList.Add(data);
                }
            }

            // Shows the empty message whenever the list ends up empty, including when the response
            // was null and the list was already empty.
            DataModel.IsShowMessage = !DataModel.ProductPriceHistoryList.Any();
            _isQuary = false;
        }

        /// <summary>
        /// 查询下一条数据
        /// </summary>
        public async void QueryNextPage()
        {
            // Suppressed during Init and Reset, so scrolling cannot move to the next page while
            // the first page is loading, and while any query is in flight, because Query would
            // return early and the raised page would never be loaded.
            if (!_isInit && !_isQuary)
            {
                // The page number only advances when a query can actually run, so it stays in step
                // with the rows loaded.
                _pageNum++;
                _pageSize = 60;
                await Query();
            }
        }

        /// <summary>
        /// 关闭页面
        /// </summary>
        private void Close()
        {
            // Removes this view from the "MaskHost" region through the navigation region manager.
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "ProductPriceHistoryInfoView", false);
        }

        /// <summary>
        /// 重置按钮
        /// </summary>
        private async void Reset()
        {
            // Setting _isInit keeps the three setters from querying; SelectedOperatorTime still
            // runs SetQueryDateTime, so the dates are recomputed for the default 30 day range.
            _isInit = true;
            _pageNum = 1;  // 赋初始值
            SelectedPriceChangeType = DataModel.PriceChangeTypeList.FirstOrDefault(f => f.IsCheck);
            SelectedOperator = DataModel.OperatorList.FirstOrDefault(f => f.IsCheck);
            SelectedOperatorTime = DataModel.OperatorTimeList.FirstOrDefault(f => f.IsCheck);
            // The explicit query also covers the case where the selections already equal the
            // defaults, since the setters then return early and do nothing.
            await Query();
            _isInit = false;
        }

        /// <summary>
        /// 开始时间点击
        /// </summary>
        private void SetStartDateTime()
        {
            // Marks that the start field is being edited; Confirm reads this flag to pick its
            // path.
            _currentView.dsPicker.IsFristTextBlock = true;
            // The stored start string is parsed back so the picker opens at that year, month, day,
            // hour and minute.
            var startTime = Convert.ToDateTime(DataModel.StartDateTime);
            _currentView.dsPicker.SetDateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute);
            DataModel.IsShowDateTime = true;
        }

        /// <summary>
        /// 结束时间点击
        /// </summary>
        private void SetEndDateTime()
        {
            // Marks that the end field is being edited, which sends Confirm down the path that
            // copies both dates.
            _currentView.dsPicker.IsFristTextBlock = false;
            var endTime = Convert.ToDateTime(DataModel.EndDateTime);
            _currentView.dsPicker.SetDateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute);
            DataModel.IsShowDateTime = true;
        }

        /// <summary>
        /// 时间取消
        /// </summary>
        public void Cancel()
        {
            // Only hides the picker; the dates and the list stay as they were.
            DataModel.IsShowDateTime = false;
        }

        /// <summary>
        /// 时间确认
        /// </summary>
        public void Confirm()
        {
            // When the picker flag is set, ConfirmCheck runs and the list is queried again from
            // page 1. Otherwise the picker's dates are copied as "yyyy-MM-dd HH:mm:ss" strings,
            // the picker is hidden and the list is queried again from page 1 with those dates.
            if (_currentView.dsPicker.IsFristTextBlock)
            {
                _currentView.dsPicker.ConfirmCheck();
                ComboxSelectionChanged();
            }
            else
            {
                DataModel.StartDateTime = _currentView.dsPicker.StartDate.ToString("yyyy-MM-dd HH:mm:ss");
                DataModel.EndDateTime = _currentView.dsPicker.EndDate.ToString("yyyy-MM-dd HH:mm:ss");
                DataModel.IsShowDateTime = false;
                ComboxSelectionChanged();

            }
        }

        /// <summary>
        ///下拉框选中查询
        /// </summary>
        public async void ComboxSelectionChanged()
        {
            // While _isInit is set, nothing happens; otherwise paging restarts at 1 so Query
            // replaces the list instead of appending.
            if (!_isInit)
            {
                _pageNum = 1;  // 赋初始值
                await Query();
            }
        }

        /// <summary>
        /// Returning true makes Prism reuse this instance, so each navigation runs OnNavigatedTo
        /// and Init again for the new product id.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }


        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Must be set before Init so its default selections do not query; Init is async void,
            // so this method returns before any data has arrived.
            _isInit = true;
            var productId = navigationContext.Parameters.GetValue<long>("productId");
            // Query reads ProductId from DataModel, so it has to be stored before Init starts the
            // first query.
            DataModel.ProductId = productId;
            Init();
                
        }
    }
}
