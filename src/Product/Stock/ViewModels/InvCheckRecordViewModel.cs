/*
 * Drives a stock-count record screen that lists count documents on one side and the selected
 * document's product lines on the other. Navigating in stores the incoming check number and runs
 * Init, which loads the reason dictionary into the filter list and then queries the first page of
 * records. On that first page the first record is checked and its detail is fetched. Filter
 * changes, the search box, the date dialog and scrolling all lead into ContionChangeQuery or
 * GetInventoryCheckDetail, which page with lastId and a page size of 500. The flags _init,
 * _detailInit, _query and _detailQuery keep these async paths from overlapping, replacing
 * DataModel.DetailInfo makes late detail responses be dropped, and printing publishes the shown
 * detail as an event.
 */
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Toast;
using Infrastructure.Interfaces;
using Mapster;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Model.Stock;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Stock.Model;
using Product.Stock.Views;
using Shared.Language.Helper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Cashier.Common.Global;
using Cashier.Common;
using Product.Print;

namespace Product.Stock.ViewModels
{
    public class InvCheckRecordViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly INavRegionManager _navRegionManager;
        /// <summary>
        /// Source of the reason dictionary, the record list and the check details used by every
        /// query below.
        /// </summary>
        private readonly IProductStockService _productStockService;
        private readonly IDialogService _dialogService;
        private readonly ILsLogger _logger;
        /// <summary>
        /// Set while Init or a reason-filter change is running; it stops OperatorTypeSelectChanged
        /// from querying a second time and blocks CheckListNextPage from paging.
        /// </summary>
        private bool _init = false;
        /// <summary>
        /// Set only while InitDetail runs, so InvCheckDetailListNextPage does not advance the
        /// detail page during a reset.
        /// </summary>
        private bool _detailInit = false;
        /// <summary>
        /// True while a record list request is in flight; GetInvCheckList returns at once when it
        /// is set.
        /// </summary>
        private bool _query = false;
        /// <summary>
        /// True while a detail request is in flight; InitDetail clears it so a newly selected
        /// record can start its own request.
        /// </summary>
        private bool _detailQuery = false;
        private InvCheckRecordModel _dataModel;
        private ComboxItemModel _selectedOperatorType;
        public InvCheckRecordModel DataModel
        {
            get { return _dataModel; }
            set
            {
                if (object.Equals(this._dataModel, value))
                    return;
                this._dataModel = value;
                // Raising change for the command properties makes bindings read their getters
                // again, and each getter builds a new DelegateCommand.
                OnPropertyChanged("ClearTextCommand");
                OnPropertyChanged("StartDateTimeCommand");
                OnPropertyChanged("EndDateTimeCommand");
                OnPropertyChanged("RecordsSelectCommand");
                OnPropertyChanged("PrintInCheckCommand");
                OnPropertyChanged("DataModel");
            }
        }

        public ComboxItemModel SelectedOperatorType
        {
            get { return _selectedOperatorType; }
            set
            {
                if (object.Equals(this._selectedOperatorType, value))
                    return;
                // Setting this while _init is false reloads the list from page one and the first
                // record's detail; Init sets it with _init true, so there it only selects the
                // default entry.
                SetProperty<ComboxItemModel>(ref this._selectedOperatorType, value, "SelectedOperatorType");
                OperatorTypeSelectChanged();
            }
        }
        public DelegateCommand CancelCommand
        {
            get
            {
                // A new command object is created on every read of this property, as with the
                // other command properties.
                return new DelegateCommand(this.CancelMethod);
            }
        }

        public DelegateCommand EnterClickCommand
        {
            get
            {
                return new DelegateCommand(this.SearchTextQuery);
            }
        }
        public DelegateCommand ClearTextCommand
        {
            get
            {
                return new DelegateCommand(this.ClearText);
            }
        }
        public DelegateCommand StartDateTimeCommand
        {
            get
            {
                return new DelegateCommand(this.SetStartDateTime);
            }
        }
        public DelegateCommand EndDateTimeCommand
        {
            get
            {
                return new DelegateCommand(this.SetEndDateTime);
            }
        }
        public DelegateCommand<object> RecordsSelectCommand
        {
            get
            {
                return new DelegateCommand<object>(this.RecordsSelect);
            }
        }
        public DelegateCommand PrintInCheckCommand
        {
            get
            {
                return new DelegateCommand(this.PrintInCheck);
            }
        }

        /// <summary>
        /// Page of the record list; 1 means a fresh query that clears the list, higher values
        /// append after the last loaded record.
        /// </summary>
        private int _listPageNum = 1;
        /// <summary>
        /// Page of the detail product list, handled the same way by GetInventoryCheckDetail.
        /// </summary>
        private int _pageNum = 1;
        /// <summary>
        /// Page size sent in both the record list request and the detail request.
        /// </summary>
        private const int _pageSize = 500;
        /// <summary>
        /// Exposes the injected region manager.
        /// </summary>
        public IRegionManager TRegionManager => _regionManager;
        public InvCheckRecordViewModel(
            IContainerProvider containerProvider,
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            INavRegionManager navRegionManager,
            IProductStockService productStockService,
            IDialogService dialogService,
            ILsLogger logger)
        {
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _navRegionManager = navRegionManager;
            _productStockService = productStockService;
            _dialogService = dialogService;
            _logger = logger;
            // DataModel is created once here; Init and navigation change its members rather than
            // replacing it.
            DataModel = new InvCheckRecordModel();
        }
        private async void Init()
        {
            // _init stays true while the reason filter is filled, so selecting the default entry
            // below does not start a second query.
            _init = true;
            // Counters and request guards are reset so a return visit starts fresh at page one.
            _listPageNum = 1;
            _pageNum = 1;
            _query = false;
            _detailQuery = false;
            // The default range runs from one month before today to today; GetInvCheckList appends
            // 00:00:00 and 23:59:59, so both end days are included in full.
            DataModel.StartTimes = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            DataModel.EndTimes = DateTime.Now.ToString("yyyy-MM-dd");
            // The filter list is rebuilt on every Init, and its leading entry, added before the
            // dictionary entries, is the one selected by default below.
            DataModel.OperatorTypeList = new ObservableCollection<ComboxItemModel>
            {
                 new ComboxItemModel
                 {
                     Id="",
                     Name = "全部原因"
                 }
            };
            LoadingWindowHelper.ShowLoading("查询中...");
            var operateDictReq = new InvOperateDictReq();
            operateDictReq.BusinessType = 7;
            // The dictionary request runs under a loading overlay; if it returns no entries, the
            // filter holds only the leading entry.
            var rs = await _productStockService.GetOperateDict(operateDictReq);
            LoadingWindowHelper.CloseLoading();
            if (rs != null && rs.DataList != null && rs.DataList.Any())
            {
                foreach (var item in rs.DataList)
                {
                    // Each entry's Id is the operate type, or the business type as text when the
                    // operate type is null or empty; this Id is later sent as checkType in the
                    // list request.
                    DataModel.OperatorTypeList.Add(new ComboxItemModel
                    {
                        Id = !string.IsNullOrEmpty(item.OperateType) ? item.OperateType : item.BusinessType?.ToString(),
                        Name = item.OperateName
                    });
                }
            }
            // Because _init is still true, this assignment does not trigger the query in
            // OperatorTypeSelectChanged.
            SelectedOperatorType = DataModel.OperatorTypeList.FirstOrDefault();
            //初始化列表数据
            ContionChangeQuery(true);
            // ContionChangeQuery is async void and not awaited, so _init is cleared once the list
            // query reaches its first await, not when it finishes.
            _init = false;
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void CancelMethod()
        {
            this._navRegionManager.CloseNavMaskHostRegion("MaskHost", nameof(InvCheckRecordView), true);
        }
        /// <summary>
        /// 搜索
        /// </summary>
        private void SearchTextQuery()
        {
            // A new search restarts from page one so GetInvCheckList clears the old records
            // instead of appending.
            _listPageNum = 1;
            ContionChangeQuery(true);
        }
        /// <summary>
        /// 清空搜索条件，重新筛选
        /// </summary>
        private void ClearText()
        {
            // Only the check number is cleared; the dates and the reason filter stay as they are.
            DataModel.CheckNo = string.Empty;
            SearchTextQuery();
        }
        /// <summary>
        /// 原因类型变化执行筛选
        /// </summary>
        private void OperatorTypeSelectChanged()
        {
            if (!_init)
            {
                // _init is held for the synchronous part of the query, so a selection made during
                // Init does nothing and list paging is blocked meanwhile.
                _init = true;
                _listPageNum = 1;
                ContionChangeQuery(true);
                _init = false;
            }
        }


        /// <summary>
        /// 查询
        /// </summary>
        private async void ContionChangeQuery(bool IsQueryDetail = true)
        {
            // IsQueryDetail is false only when paging, so scrolling appends records without
            // reloading the detail panel. If GetInvCheckList returns at once because a request is
            // in flight, the checks below run against the records already shown.
            await GetInvCheckList();
            if (DataModel.RecordsList.Any() & IsQueryDetail)
            {
                // A new DetailInfo is created before the detail query, so any detail response
                // still pending for an earlier record fails the DetailInfo check and is dropped.
                DataModel.DetailInfo = new InvCheckDetailModel();
                // The first record is the one GetInvCheckList marks as checked on page one.
                var id = DataModel.RecordsList.FirstOrDefault().Id;
                QueryDetailInfo(id);
            }
            else if (IsQueryDetail)
            {
                // An empty list on a full query hides the detail panel; GetInvCheckList also
                // resets DetailInfo when the first page comes back empty.
                DataModel.IsShowDetailInfoListData = false;
            }
        }
        /// <summary>
        /// 盘点单据列表查询
        /// </summary>
        public async Task GetInvCheckList()
        {
            // Only one list request runs at a time; a second call returns at once without queuing.
            if (_query) return;
            try
            {
                _query = true;
                LoadingWindowHelper.ShowLoading("数据加载中...");
                var managereq = new InvCheckListReq();
                managereq.pageNum = _listPageNum;
                managereq.pageSize = _pageSize;
                // Dates are held as day strings, so the range covers the start day from midnight
                // to the last second of the end day.
                managereq.startTime = $"{DataModel.StartTimes} 00:00:00";
                managereq.endTime = $"{DataModel.EndTimes} 23:59:59";
                // The selected reason's Id is sent as checkType, or null when nothing is selected.
                managereq.checkType = SelectedOperatorType?.Id;
                managereq.checkNo = DataModel.CheckNo;
                //清除已查询数据
                if (_listPageNum <= 1)
                {
                    // Page one replaces the list, so records are cleared before the request is
                    // sent.
                    DataModel.RecordsList.Clear();
                }
                else if (DataModel.RecordsList.Any())
                {
                    // Later pages are keyed by the Id of the last record held, so the server
                    // continues after it; with an empty list no lastId is sent.
                    managereq.lastId = DataModel.RecordsList.LastOrDefault()?.Id?.ToString();
                }
                InvCheckListResultModel res = await _productStockService.GetInventoryCheckList(managereq);
                // The guard and overlay are released as soon as the call returns, before the
                // response is processed.
                _query = false;
                LoadingWindowHelper.CloseLoading();
                if (res != null && res.Success)
                {
                    if (res.ListDatas != null && res.ListDatas.Any())
                    {
                        foreach (var item in res.ListDatas)
                        {
                            var model = new InvCheckRecord()
                            {
                                Id = item.Id,
                                CheckNo = item.CheckNo,
                                CheckTypeConvert = LocalizationHelper.GetString(item.CheckTypeConvert),
                                CreateUser = item.CreateUser,
                                OperateTime = item.OperateTime,
                                Total = item.Total,
                                TotalPrice = item.TotalPrice,
                            };
                            // The card shows at most three product previews plus an ellipsis row.
                            // With Total 5 and five lines, after the third row Count is 3 and 5 >
                            // 3, so the ellipsis is added and the loop breaks at four rows. With
                            // Total 3 no ellipsis is added, and a fourth line would still fit
                            // because the check allows Count below 4.
                            if (item.CheckList != null && item.CheckList.Any())
                            {
                                model.InvCheckItemList.Clear();
                                foreach (var checkItem in item.CheckList)
                                {
                                    if (model.InvCheckItemList.Count < 4)
                                    {
                                        // Quantities are shown as x followed by up to two
                                        // decimals, so 2.50 becomes x2.5 and 3 becomes x3.
                                        model.InvCheckItemList.Add(new InvCheckItem
                                        {
                                            ProductName = checkItem.ProductName,
                                            CheckAfterQuantity = $"x{checkItem.CheckAfterQuantity.ToDecimal().ToString("0.##")}"
                                        });
                                    }
                                    //显示省略号
                                    if (model.InvCheckItemList.Count == 3 && item.Total.ToDecimal() > 3)
                                    {
                                        model.InvCheckItemList.Add(new InvCheckItem
                                        {
                                            ProductName = "…",
                                            CheckAfterQuantity = ""
                                        });
                                        break;
                                    }

                                }
                            }
                            // The total count is shown only when the card holds more than one row,
                            // ellipsis included.
                            model.IsShowTotalNum = model.InvCheckItemList.Count > 1;
                            DataModel.RecordsList.Add(model);
                        }
                        // Only the first page marks the first record checked and makes its Id
                        // SelectListId; an appended page keeps the record the user selected.
                        if (managereq.pageNum <= 1)
                        {
                            DataModel.RecordsList.FirstOrDefault().IsCheck = true;
                            DataModel.SelectListId = DataModel.RecordsList.FirstOrDefault().Id;
                        }
                        // Set whenever the response carries records, later pages included.
                        DataModel.IsShowRecordsListData = true;
                    }
                    else if (!DataModel.RecordsList.Any())
                    {
                        // The screen falls back to its empty state only when nothing came back and
                        // no earlier page is held; an empty later page leaves everything as it
                        // was.
                        DataModel.IsShowRecordsListData = false;
                        DataModel.DetailInfo = new InvCheckDetailModel();
                        DataModel.IsShowDetailInfoListData = false;
                    }
                }
                else
                {
                    // A failed or null response hides the list but leaves RecordsList and
                    // DetailInfo untouched; the server message is shown when present, otherwise a
                    // fixed timeout text.
                    DataModel.IsShowRecordsListData = false;
                    Toast.ShowTwo(string.IsNullOrEmpty(res?.Message) ? "盘点列表查询超时" : res?.Message, MessageBoxImage.None);
                }
            }
            catch (Exception ex)
            {
                // The guard and overlay are released here as well, because the exception can come
                // from the service call before they were reset.
                _query = false;
                LoadingWindowHelper.CloseLoading();
                _logger.Error($"查询盘点记录列表异常,{ex}");
                Toast.ShowTwo("盘点列表查询超时", MessageBoxImage.None);
            }
        }
        /// <summary>
        /// 右侧列表滚动加载
        /// </summary>
        public void CheckListNextPage()
        {
            // Paging is skipped while Init or a filter change is reloading page one.
            if (!_init)
            {
                // The page number is advanced before the query, and ContionChangeQuery(false)
                // appends that page while keeping the current detail.
                _listPageNum++;
                ContionChangeQuery(false);
            }
        }
        public void RecordsSelect(object parameter)
        {
            if (parameter == null)
                return;
            var RecordsInfo = parameter as InvCheckRecord;
            // The previous selection is cleared first. If the clicked row was already checked, it
            // is checked again and its detail is reloaded. If parameter is not an InvCheckRecord, or is
            // not in the list, no row stays checked.
            var selectModel = DataModel.RecordsList.FirstOrDefault(f => f.IsCheck);
            if (selectModel != null)
                selectModel.IsCheck = false;
            var record = DataModel.RecordsList.FirstOrDefault(f => f.Id == RecordsInfo?.Id);
            if (record != null && !record.IsCheck)
            {
                DataModel.RecordsList.FirstOrDefault(f => f.Id == RecordsInfo.Id).IsCheck = true;
                // As in ContionChangeQuery, replacing DetailInfo first makes a pending response
                // for the previously selected record be dropped.
                DataModel.DetailInfo = new InvCheckDetailModel();
                QueryDetailInfo(record.Id);
            }
        }
        /// <summary>
        /// 打开选择时间弹窗
        /// </summary>
        private void SetStartDateTime()
        {
            // Both date commands open the same dialog, seeded with the current start and end
            // dates.
            SetDateTime();
        }
        /// <summary>
        /// 打开选择时间弹窗
        /// </summary>
        private void SetEndDateTime()
        {
            SetDateTime();
        }
        /// <summary>
        /// 设置时间弹框
        /// </summary>
        private void SetDateTime()
        {
            IDialogParameters dialogParameters = new DialogParameters();
            dialogParameters.Add("start", DataModel.StartTimes);
            dialogParameters.Add("end", DataModel.EndTimes);
            // The chosen range comes back through OnCallback.
            _dialogService.ShowDialog("SelectDateTimeView", dialogParameters, (result) => OnCallback(result));
        }
        private void OnCallback(IDialogResult result)
        {
            // Any result other than OK leaves the dates and the list unchanged.
            if (result.Result != ButtonResult.OK)
            {
                return;
            }
            // The dialog returns the range as a pair of strings, start in Item1 and end in Item2,
            // which GetInvCheckList later extends with the day's first and last second.
            Tuple<string, string> rs = result.Parameters.GetValue<Tuple<string, string>>("result");
            DataModel.StartTimes = rs.Item1;
            DataModel.EndTimes = rs.Item2;
            // On OK a new range restarts the list from page one and reloads the first record's
            // detail.
            _listPageNum = 1;
            ContionChangeQuery(true);
        }

        private void QueryDetailInfo(long? Id)
        {
            // A null Id becomes an empty string, which InitDetail treats as no record and hides
            // the detail panel.
            var id = Id.ToString();
            InitDetail(id);
        }

        /// <summary>
        /// 初始化右侧详情
        /// </summary>
        private void InitDetail(string id)
        {
            // _detailInit blocks detail paging during the reset, and _detailQuery is cleared so
            // the new record's request is not refused by one still pending for the previous
            // record.
            _detailInit = true;
            _pageNum = 1;
            _detailQuery = false;
            if (!string.IsNullOrEmpty(id))
            {
                GetInventoryCheckDetail(id);
            }
            else
            {
                DataModel.IsShowDetailInfoListData = false;
            }
            // GetInventoryCheckDetail is async void and not awaited, so _detailInit is cleared
            // once its request has been sent.
            _detailInit = false;
        }
        /// <summary>
        /// 盘点详情
        /// </summary>
        public async void GetInventoryCheckDetail(string id)
        {
            // A null or empty id, as from InvCheckDetailListNextPage with no checked record,
            // returns before anything changes.
            if (_detailQuery || string.IsNullOrEmpty(id))
                return;
            try
            {
                _detailQuery = true;
                // The current DetailInfo instance is captured so the response can be matched
                // against whichever DetailInfo is current when it arrives.
                var detailInfo = DataModel.DetailInfo;
                // On the first page the old product rows are cleared before the request, so a
                // failed request leaves the product list empty.
                if (_pageNum <= 1)
                    DataModel.DetailInfo.CheckList.Clear();
                LoadingWindowHelper.ShowLoading("数据加载中...");
                var managereq = new InvDetailReq();
                managereq.id = id;
                managereq.pageSize = _pageSize;
                // Later pages send the Id of the last loaded row as lastId, so the server
                // continues after it instead of returning the first page again.
                if (_pageNum > 1 && DataModel.DetailInfo.CheckList.Any())
                    managereq.lastId = DataModel.DetailInfo.CheckList.LastOrDefault().Id.ToString();
                var res = await _productStockService.GetInventoryCheckDetail(managereq);
                _detailQuery = false;
                LoadingWindowHelper.CloseLoading();
                // DetailInfo was replaced meanwhile (another record was selected, the list reloaded
                // or the page left), so this response belongs to the old record and is dropped.
                if (detailInfo != DataModel.DetailInfo)
                    return;
                if (res != null && res.Success)
                {
                    // SelectListId follows the detail actually loaded.
                    DataModel.SelectListId = res.Id;
                    DataModel.DetailInfo.CheckNo = res.CheckNo;
                    DataModel.DetailInfo.CheckTypeConvert = LocalizationHelper.GetString(res.CheckTypeConvert);
                    DataModel.DetailInfo.CreateUser = res.CreateUser;
                    DataModel.DetailInfo.OperateTime = res.OperateTime;
                    DataModel.DetailInfo.Reason = res.Reason;
                    // Total keeps up to two decimals and TotalPrice exactly four: 3.50 becomes 3.5
                    // and 12.5 becomes 12.5000.
                    DataModel.DetailInfo.Total = res.Total.ToDecimal().ToString("0.##");
                    DataModel.DetailInfo.TotalPrice = res.TotalPrice.ToDecimal().ToString("F4");
                    if (res.CheckList != null && res.CheckList.Any())
                    {
                        // Rows are appended, so later pages extend the list that was cleared on
                        // page one.
                        foreach (var model in res.CheckList)
                        {
                            // Prices and quantities keep up to four decimals without trailing
                            // zeros: 1.23456 becomes 1.2346 and 2.5000 becomes 2.5.
                            var record = new InvCheckProductDetailInfo
                            {
                                Id = model.Id,
                                ProductName = model.ProductName,
                                ProductBarCode = model.ProductBarCode,
                                CoverImageAddress = model.CoverImageAddress,
                                UnitName = model.UnitName,
                                AvgPurchasePrice = model.AvgPurchasePrice.ToDecimal().ToString("0.####"),
                                AvgPurchasePriceAfter = model.AvgPurchasePriceAfter.ToDecimal().ToString("0.####"),
                                CheckAfterQuantity = model.CheckAfterQuantity.ToDecimal().ToString("0.####"),
                                CheckQuantity = model.CheckQuantity.ToDecimal().ToString("0.####"),
                                CheckUpAmount = model.CheckUpAmount.ToDecimal().ToString("0.####"),
                                CheckUpNum = model.CheckUpNum.ToDecimal().ToString("0.####"),
                            };
                            DataModel.DetailInfo.CheckList.Add(record);
                        }
                        // The product list is shown only when rows arrived; a response without
                        // rows leaves the flag as it was.
                        DataModel.IsShowDetailInfoListData = true;
                    }
                }
                else
                {
                    // Failure hides the product list, while header fields keep any values already
                    // set on this DetailInfo.
                    DataModel.IsShowDetailInfoListData = false;
                    Toast.ShowTwo(string.IsNullOrEmpty(res?.Message) ? "盘点列表查询超时" : res?.Message, MessageBoxImage.None);
                }
            }
            catch (Exception ex)
            {
                LoadingWindowHelper.CloseLoading();
                _detailQuery = false;
                _logger.Error($"查询盘点记录详情异常,{ex}");
                // The full exception is logged just above, and a message is shown to the user.
                Toast.ShowTwo("盘点列表查询超时", MessageBoxImage.None);
            }
        }
        /// <summary>
        /// 右侧列表滚动加载
        /// </summary>
        public void InvCheckDetailListNextPage()
        {
            // Skipped while InitDetail is resetting; otherwise the next page is requested for the
            // checked record.
            if (!_detailInit)
            {
                _pageNum++;
                // The id comes from the checked record in the list, not from SelectListId.
                var id = DataModel.RecordsList.FirstOrDefault(f => f.IsCheck)?.Id.ToString();
                GetInventoryCheckDetail(id);
            }
        }
        #region 打印
        /// <summary>
        /// 打印
        /// </summary>
        public void PrintInCheck()
        {
            // Printing stops here unless the current user holds the checkInvPrint resource.
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.checkInvPrint, true))
            {
                return;
            }
            #region 打印模式
            // The print model is built from the detail panel as shown, so it carries the already
            // formatted totals and product rows of the checked record.
            var model = new InvCheckListResp()
            {
                CheckNo = DataModel.DetailInfo.CheckNo,
                CheckTypeConvert = LocalizationHelper.GetString(DataModel.DetailInfo.CheckTypeConvert),
                CreateUser = DataModel.DetailInfo.CreateUser,
                OperateTime = DataModel.DetailInfo.OperateTime,
                Reason = DataModel.DetailInfo.Reason,
                Total = DataModel.DetailInfo.Total,
                TotalPrice = DataModel.DetailInfo.TotalPrice,
            };
            // Mapster copies each detail row into an InvCheckListVo by matching member names.
            model.CheckList = DataModel.DetailInfo.CheckList.Adapt<List<Product.Model.Stock.InvCheckListVo>>();
            // Purchase prices are hidden on the printout unless the business permission
            // PurchasePriceInquiry equals "1".
            model.HidPurchasePrice = Global.CurBusinessPermission.PurchasePriceInquiry != "1";
            #endregion

            // Printing is handed off through StockCheckPrintEvent; this method does not wait for
            // or see the print result.
            this._eventAggregator.GetEvent<StockCheckPrintEvent>().Publish(model);
        }
        #endregion
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance for each navigation to the view, so
            // OnNavigatedTo and Init run again on the same object.
            return true;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // DetailInfo is emptied, not set to null, so printing after a failed list query on
            // return finds an empty record instead of throwing.
            DataModel.RecordsList.Clear();
            // A fresh DetailInfo also makes any detail response still pending after leaving be
            // dropped.
            DataModel.DetailInfo = new InvCheckDetailModel();
        }
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The check number passed by the navigating view fills the search box before Init
            // loads the list with it as a filter.
            string checkNumber = navigationContext.Parameters.GetValue<string>("checkNo");
            DataModel.CheckNo = checkNumber;
            //初始化
            this.Init();
        }
    }

}
