/*
 * Lists stock batches with their expiry status, fetched 20 at a time from the stock service and
 * filtered by a status picker and a search text. Changing either filter resets paging to page 1
 * and runs QueryExpireList, which maps each returned item into an ExpireInfo row with display
 * text; QueryNextPage appends further pages. A query requested while another is pending is
 * deferred through the _isQuary and _isQuaryAgain flags. UpdateWarnInfo opens the batch warning
 * editor in the MaskHost region, and the UpdateListSingleDataEvent that editor publishes after
 * saving patches the matching row in place.
 */
using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Global;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Newtonsoft.Json;
using Product.Detail.Model;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Infrastructure.Utils;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Stock.Model;
using Product.Stock.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Util;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace Product.Stock.ViewModels
{
    public class ExpireManagementViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly INavRegionManager _navRegionManager;
        private readonly IProductStockService _productStockService;

        /// <summary>
        /// _isInit stops search and status changes from starting a query. _isQuary holds back a query
        /// requested while another is still running; it runs once that one returns.
        /// </summary>
        private bool _isInit = false;
        private bool _isQuary = false;
        /// <summary>
        /// Set by a call that arrives while _isQuary is true, and checked once the pending request
        /// returns.
        /// </summary>
        private bool _isQuaryAgain = false;
        private ExpireManagementModel _dataModel;
        public ExpireManagementModel DataModel
        {
            get { return _dataModel; }
            set
            {
                if (Equals(_dataModel, value))
                {
                    return;
                }

                _dataModel = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(DataModel)));
            }
        }

        private string _searchText;
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if (string.Equals(_searchText, value, StringComparison.Ordinal))
                {
                    return;
                }

                // Each real change of the text restarts paging at 1 and queries at once. While
                // _isInit is set, the text is stored without a query.
                this.SetProperty(ref _searchText, value);
                if (!_isInit)
                {
                    _pageNum = 1;
                    this.QueryExpireList();
                }
            }
        }

        private ComboBoxInfo _selectedExpireStatus;
        public ComboBoxInfo SelectedExpireStatus
        {
            get { return _selectedExpireStatus; }
            set
            {
                if (Equals(_selectedExpireStatus, value))
                {
                    return;
                }

                // SetProperty stores the new choice before CommoboxChangedMethod runs, so the
                // query it starts already filters by that choice.
                this.SetProperty(ref _selectedExpireStatus, value);
                CommoboxChangedMethod();
            }
        }
        public DelegateCommand<ExpireManagementView> LoadedCommand
        {
            get
            {
                return new DelegateCommand<ExpireManagementView>(Loaded);
            }
        }
        public DelegateCommand ClearTextCommand
        {
            get
            {
                return new DelegateCommand(ClearText);
            }
        }
        public DelegateCommand<object> UpdateWarnInfoCommand
        {
            get
            {
                return new DelegateCommand<object>(UpdateWarnInfo);
            }
        }
        public IRegionManager TRegionManager
        {
            get { return _regionManager; }
        }
        private void Loaded(ExpireManagementView currentView)
        {

        }

        public ExpireManagementViewModel(IContainerProvider containerProvider, IRegionManager regionManager, IEventAggregator eventAggregator,
          INavRegionManager navRegionManager, IProductStockService productStockService)
        {
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _navRegionManager = navRegionManager;
            _productStockService = productStockService;
            // The subscription lasts for the view model's lifetime; BatchNoExpireWarnViewModel
            // publishes this event after a successful save.
            _eventAggregator.GetEvent<UpdateListSingleDataEvent>().Subscribe(UpdateListSingleData);
            DataModel = new ExpireManagementModel();
            Init();
        }
        private void Init()
        {
            DataModel.ExpireStatus.Clear();
            // An empty Id means no status filter, because QueryExpireList sets req.Status only for
            // a non-empty Id.
            DataModel.ExpireStatus.Add(new ComboBoxInfo() { Id = "", Name = "全部状态" });
            DataModel.ExpireStatus.Add(new ComboBoxInfo() { Id = "0", Name = "未过期" });
            DataModel.ExpireStatus.Add(new ComboBoxInfo() { Id = "1", Name = "即将过期" });
            DataModel.ExpireStatus.Add(new ComboBoxInfo() { Id = "2", Name = "已过期" });
            DataModel.ExpireStatus.Add(new ComboBoxInfo() { Id = "3", Name = "无生产日期" });
            // Because _isInit is still false, this assignment already starts a page-1 query, and
            // the Clear below runs while that query awaits.
            SelectedExpireStatus = DataModel.ExpireStatus.FirstOrDefault();
            DataModel.ExpirList.Clear();
        }
        /// <summary>
        /// Builds the number followed by the localized unit. The regex needs digits followed by at
        /// least one non-digit. So "30 days" gives 30 plus the localized "days", and "007d" gives 7
        /// plus the localized "d". "30", "--", "days 30" and numbers too large for int all give an
        /// empty string.
        /// </summary>
        public string ParseNumberAndUnit(string input)
        {
            // 检查输入是否为空
            if (string.IsNullOrWhiteSpace(input))
            {
                return string.Empty;
            }

            // 定义正则表达式，匹配数字和值之间的非数字部分
            Match match = Regex.Match(input.Trim(), @"^(\d+)(\D+)$");

            // 检查是否匹配成功
            if (match.Success && int.TryParse(match.Groups[1].Value, out int number))
            {
                // 提取单位
                string unitPart = match.Groups[2].Value.Trim();

                // 拼接数字和单位，返回结果
                return number.ToString() + Shared.Language.Helper.LocalizationHelper.GetString(unitPart);
            }

            // 如果输入格式不符合预期，返回空字符串
            return string.Empty;
        }
        //分页数量
        private int _pageSize = 20;
        /// <summary>
        /// _pageNum is shared by every query path: search, status change and navigation reset it to
        /// 1, and QueryNextPage increments it.
        /// </summary>
        private int _pageNum = 1;
        /// <summary>
        /// Page 1 replaces the list and later pages append to it. A call made while a request is
        /// pending makes that request's result be discarded and the query run again.
        /// </summary>
        public async void QueryExpireList()
        {
            if (_isQuary)
            {
                _isQuaryAgain = true;
                return;
            }
            _isQuary = true;
            ExpireListReq req = new ExpireListReq();
            req.PageNum = _pageNum;
            req.PageSize = _pageSize;
            if (!string.IsNullOrEmpty(SelectedExpireStatus.Id))
            {
                req.Status = SelectedExpireStatus.Id;
            }
            if (!string.IsNullOrEmpty(SearchText))
            {
                req.Input = SearchText;
            }
            var result = await _productStockService.GetExpireList(req);
            // The deferred rerun uses the current filters and _pageNum, and this response is
            // dropped without touching the list.
            if (_isQuaryAgain)
            {
                _isQuaryAgain = false;
                _isQuary = false;
                QueryExpireList();
                return;
            }
            // An empty or missing reply does not touch the list; on page 1 it also turns on the
            // no-data message.
            if (result != null && result.ExpireList != null && result.ExpireList.Any())
            {
                if (_pageNum <= 1)
                {
                    DataModel.ExpirList.Clear();
                    GCUtil.BigDataGC();
                }
                foreach (var item in result.ExpireList)
                {
                    ExpireInfo expireInfo = new ExpireInfo();
                    expireInfo.Id = item.Id;
                    expireInfo.BatchNo = item.BatchNo;
                    // Masks the batch number for display. From five characters on, the first three
                    // and the last five are kept: ABCDEFGH shows as ABC***DEFGH and ABCDE as
                    // ABC***ABCDE. Shorter or null numbers are shown unchanged.
                    expireInfo.BatchNoListShowText = item.BatchNo != null && item.BatchNo.Length >= 5 ? item.BatchNo.Substring(0, 3) + "***" + item.BatchNo.Substring(item.BatchNo.Length - 5) : item.BatchNo;
                    expireInfo.CoverImageAddress = item.CoverImageAddress;
                    expireInfo.GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(item.CoverImageAddress, true);

                    expireInfo.DataStatus = item.DataStatus;
                    // Status codes "0" to "4" get localized text; any other code shows "--".
                    switch (item.DataStatus)
                    {
                        case "0":
                            expireInfo.DataStatusText = Strings.未过期;
                            break;
                        case "1":
                            expireInfo.DataStatusText = Strings.即将过期;
                            break;
                        case "2":
                            expireInfo.DataStatusText = Strings.已过期;
                            break;
                        case "3":
                            expireInfo.DataStatusText = Strings.无生产日期;
                            break;
                        case "4":
                            expireInfo.DataStatusText = Strings.无保质期;
                            break;
                        default:
                            expireInfo.DataStatusText = "--";
                            break;
                    }
                    expireInfo.ExpireDays = !string.IsNullOrEmpty(item.ExpireDays) ? $"{item.ExpireDays}{Shared.Language.Strings.Strings.Day}" : "--";
                    expireInfo.ProductBarCode = item.ProductBarCode;
                    expireInfo.ProductName = item.ProductName;
                    // The "--" placeholder does not survive ParseNumberAndUnit, which returns an
                    // empty string for it, so a missing product shelf life ends up empty.
                    expireInfo.ProductExpireDays = !string.IsNullOrEmpty(item.ProductExpireDays) ? item.ProductExpireDays : "--";
                    expireInfo.ProductExpireDays = ParseNumberAndUnit(expireInfo.ProductExpireDays);
                    if (!string.IsNullOrEmpty(item.ProductProductionTime))
                    {
                        // A production time that fails to parse leaves dt at DateTime.MinValue,
                        // which is then formatted; an empty one shows "--".
                        DateTime.TryParse(item.ProductProductionTime, out DateTime dt);
                        expireInfo.ProductProductionTime = dt.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        expireInfo.ProductProductionTime = "--";
                    }
                    expireInfo.Ptype = item.Ptype;
                    expireInfo.ResidualNum = item.ResidualNum;
                    expireInfo.UnitName = LocalizationHelper.GetString(item.UnitName);
                    expireInfo.WeightWay = item.WeightWay;
                    DataModel.ExpirList.Add(expireInfo);
                }
                DataModel.IsShowMessage = false;
            }
            else
            {
                if (_pageNum <= 1)
                {
                    DataModel.IsShowMessage = true;
                }
            }
            _isQuary = false;
        }
        public void QueryNextPage()
        {
            // The call is skipped while a query is pending, so repeated calls during loading do
            // not skip pages.
            if (_isInit || _isQuary)
            {
                return;
            }
            _pageNum++;
            this.QueryExpireList();
        }
        public void CommoboxChangedMethod()
        {
            if (!_isInit)
            {
                _pageNum = 1;
                QueryExpireList();
            }
        }

        public void ClearText()
        {
            SearchText = string.Empty;
        }

        public void UpdateWarnInfo(object parameter)
        {
            // The checks run in order: permission on expireSetting, a non-null row, then the
            // inventory setting. A null InventoryCache makes the comparison false, so it does not
            // block.
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.expireSetting, true))
            {
                return;
            }
            if (parameter == null)
            {
                return;
            }
            if (Global.InventoryCache?.WarningDaysType == false)
            {
                Toast.ShowTwo("保质期管理未开启", MessageBoxImage.None);
                return;
            }
            // The row is sent as JSON under "jsondata", which
            // BatchNoExpireWarnViewModel.OnNavigatedTo parses back into an ExpireInfo.
            string str = JsonConvert.SerializeObject(parameter);
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("jsondata", str);
            navigationParameters.Add("warnType", "expire");
            navigationParameters.Add("isSingle", "true");
            _navRegionManager.NavProductRegion("MaskHost", "预警", "BatchNoExpireWarnView", "", "", navigationParameters);
        }

        public void UpdateListSingleData(InvBatchExpireResp info)
        {
            if (info != null)
            {
                // Patches the first row with the same BatchNo; a batch not in the currently loaded
                // list is ignored.
                var singleData = DataModel.ExpirList?.FirstOrDefault(f => f.BatchNo == info.BatchNo);
                if (singleData != null)
                {
                    // Values are copied as the reply sends them, without the day suffix or the
                    // ParseNumberAndUnit formatting applied when the list was loaded.
                    singleData.ExpireDays = info.ExpireDays;
                    singleData.ProductExpireDays = info.ProductExpireDays;
                    if (!string.IsNullOrEmpty(info.ProductionDate))
                    {
                        // Keeps the part before the first space, so yyyy-MM-dd HH:mm:ss becomes
                        // yyyy-MM-dd.
                        singleData.ProductProductionTime = info.ProductionDate.Split(' ')[0];
                    }
                }
            }
        }
        #region INavigationAware
        /// <summary>
        /// Returning true lets Prism reuse this instance, so the filters and search text persist
        /// across navigations while OnNavigatedTo reloads page 1.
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
            // Without an online connection, nothing is reset or queried and the previous list
            // stays.
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }
            // _isQuary is cleared so this query starts even if an earlier one is still awaiting.
            // _isInit is set only during the synchronous part of QueryExpireList, which ends at
            // its first await.
            _isQuary = false;
            _isInit = true;
            _pageNum = 1;
            DataModel.ExpirList.Clear();
            QueryExpireList();
            _isInit = false;
        }
        #endregion
    }
}
