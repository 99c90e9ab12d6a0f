/*
 * Drives a paged history screen for the four BusinessTypeEnum kinds the switches handle: InStock,
 * OutStock, Stocktaking and Discard. OnNavigatedTo stores the kind and title, then Init loads the
 * operation-type filter list from IProductStockService, navigates the detail region to the
 * matching view and runs the first query. ContionChangeQuery picks one of three list loaders by
 * kind. The loaders share the page counter, the _query guard and DataModel.RecordsList.
 * ContionChangeQuery then publishes an event naming the record the detail view should show. Filter
 * changes, search text, date dialog results and record clicks all lead back into
 * ContionChangeQuery or QueryDetailInfo.
 */
using Cashier.Common.Toast;
using HandyControl.Tools;
using Mapster;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Infrastructure.Enums;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Model.Stock;
using Product.Stock.Model;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Mapster;
using System.Data;
using Product.Infrastructure;
using Product.Core.Enums;

namespace Product.Stock.ViewModels.Common
{
    /// <summary>
    /// Implements INavigationAware so Prism calls OnNavigatedTo with the navigation parameters each
    /// time this view is navigated to.
    /// </summary>
    public class RecordsViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly INavRegionManager _navRegionManager;
        private readonly IProductStockService _productStockService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// True while Init or OperatorTypeSelectChanged is running. The SelectedOperatorType setter
        /// checks it so the selection Init makes does not start an extra query. CheckListNextPage
        /// ignores page requests while it is set.
        /// </summary>
        private bool _init = false;
        /// <summary>
        /// Re-entrancy guard shared by the three list loaders. It is set before the service call
        /// and cleared when the call returns, so a second load started meanwhile returns at once
        /// without querying or touching the list.
        /// </summary>
        private bool _query = false;
        private RecordsModel _dataModel;

        /// <summary>
        /// Besides DataModel itself, the setter raises change notifications for four of the command
        /// properties. Each command getter builds a new DelegateCommand, so bindings that re-read
        /// them get fresh instances.
        /// </summary>
        public RecordsModel DataModel
        {
            get { return _dataModel; }
            set
            {
                if (Equals(_dataModel, value))
                {
                    return;
                }
                _dataModel = value;
                OnPropertyChanged(nameof(ClearTextCommand));
                OnPropertyChanged(nameof(StartDateTimeCommand));
                OnPropertyChanged(nameof(EndDateTimeCommand));
                OnPropertyChanged(nameof(RecordsSelectCommand));
                OnPropertyChanged(nameof(DataModel));
            }
        }

        /// <summary>
        /// One-based page counter. A value of 1 means a fresh query that clears the list; larger
        /// values append and send the last loaded record's Id as the paging cursor.
        /// </summary>
        private int _listPageNum = 1;

        /// <summary>
        /// Page size sent with every list request.
        /// </summary>
        private int _pageSize = 10;

        private string _title;

        public string Title
        {
            get { return _title; }
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        private ComboxItemModel selectedOperatorType;

        /// <summary>
        /// Setting a different item stores it through SetProperty and then calls
        /// OperatorTypeSelectChanged, which restarts the query from page 1 unless _init is set.
        /// Setting the same item does nothing.
        /// </summary>
        public ComboxItemModel SelectedOperatorType
        {
            get { return selectedOperatorType; }
            set
            {
                if (Equals(selectedOperatorType, value))
                {
                    return;
                }
                SetProperty(ref selectedOperatorType, value);
                OperatorTypeSelectChanged();
            }
        }

        /// <summary>
        /// Every read of these command properties creates a new DelegateCommand around the handler,
        /// so no command instance is kept between reads.
        /// </summary>
        public DelegateCommand EnterClickCommand => new DelegateCommand(SearchTextQuery);

        public DelegateCommand ClearTextCommand => new DelegateCommand(ClearText);

        public DelegateCommand StartDateTimeCommand => new DelegateCommand(SetStartDateTime);

        public DelegateCommand EndDateTimeCommand => new DelegateCommand(SetEndDateTime);

        public DelegateCommand<object> RecordsSelectCommand => new DelegateCommand<object>(RecordsSelect);

        public DelegateCommand CancelCommand => new DelegateCommand(CancelMethod);

        public IRegionManager TRegionManager => _regionManager;

        public RecordsViewModel(IContainerProvider containerProvider,
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            INavRegionManager navRegionManager,
            IProductStockService productStockService,
            IDialogService dialogService)
        {
            _regionManager = regionManager;
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _navRegionManager = navRegionManager;
            _productStockService = productStockService;
            _dialogService = dialogService;
            // DataModel exists from construction so OnNavigatedTo can write CurrentType and
            // CheckNo into it before Init runs.
            DataModel = new RecordsModel();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private async void Init()
        {
            // _init is set first so the SelectedOperatorType assignment below skips
            // OperatorTypeSelectChanged's query; the switch at the end starts the one query for
            // this load. The page counter and _query are reset so every navigation starts from a
            // fresh first page.
            _init = true;
            _listPageNum = 1;
            _query = false;
            // Default range runs from one month before today up to today, as yyyy-MM-dd strings.
            // The loaders later append 00:00:00 and 23:59:59 so both whole days are covered.
            DataModel.StartTimes = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            DataModel.EndTimes = DateTime.Now.ToString("yyyy-MM-dd");
            // The list always starts with one entry whose Id is empty, meaning no filter. Its
            // label comes from Strings and depends on whether CurrentType is Discard.
            DataModel.OperatorTypeList = new ObservableCollection<ComboxItemModel>()
            {
                new ComboxItemModel(){Id="", Name = DataModel.CurrentType == BusinessTypeEnum.Discard?""+Strings.全部原因:""+Strings.全部类型}
            };
            LoadingWindowHelper.ShowLoading("查询中...");
            var req = new InvOperateDictReq();
            // The dictionary request is filled per record kind before the awaited call.
            GetBusinessType(req);
            var resData = await _productStockService.GetOperateDict(req);
            // The loading indicator is closed as soon as the dictionary call returns, before any
            // list query runs.
            LoadingWindowHelper.CloseLoading();
            // A null or empty response leaves only the no-filter entry in the list.
            if (resData != null && resData.DataList != null && resData.DataList.Any())
            {
                foreach (InvOperateDictResultModel item in resData.DataList)
                {
                    // The entry Id is OperateType when present, otherwise BusinessType as text,
                    // which is null when BusinessType is null. The display name is looked up
                    // through LocalizationHelper.
                    DataModel.OperatorTypeList.Add(new ComboxItemModel()
                    {
                        Id = !string.IsNullOrEmpty(item.OperateType) ? item.OperateType : item.BusinessType?.ToString(),
                        Name = LocalizationHelper.GetString(item.OperateName)
                    });
                }
            }
            // Selects the no-filter entry; _init is still true here, so this assignment does not
            // query.
            SelectedOperatorType = DataModel.OperatorTypeList.FirstOrDefault();
            switch (DataModel.CurrentType)
            {
                // InStock and OutStock share this branch. CurrentType chooses the placeholder and
                // OperType, both kinds navigate the detail region to InStockDetailView, and
                // DetailViewChangeTextEvent carries the current type to its subscribers.
                case BusinessTypeEnum.InStock:
                case BusinessTypeEnum.OutStock:
                    DataModel.SeachTextPlaceholder = DataModel.CurrentType == BusinessTypeEnum.InStock ? Strings.RecordTip1 : Strings.RecordTip2;
                    DataModel.OperType = DataModel.CurrentType == BusinessTypeEnum.InStock ? Strings.Inbound : Strings.Outbound;
                    _navRegionManager.NavProductRegion("RecordsDetail", Strings.Inbound, "InStockDetailView");
                    _eventAggregator.GetEvent<DetailViewChangeTextEvent>().Publish(DataModel.CurrentType);
                    ContionChangeQuery();
                    break;
                case BusinessTypeEnum.Stocktaking:
                    DataModel.SeachTextPlaceholder = Strings.InvCheckDetail3;
                    DataModel.OperType = Strings.Stocktaking;
                    _navRegionManager.NavProductRegion("RecordsDetail", Strings.Stocktaking, "InvCheckDetailView");
                    ContionChangeQuery();
                    break;
                case BusinessTypeEnum.Discard:
                    DataModel.SeachTextPlaceholder = Strings.InvWasteDetail2;
                    DataModel.OperType = Strings.Discard;
                    _navRegionManager.NavProductRegion("RecordsDetail", Strings.废弃损耗, "InvWasteDetailView");
                    ContionChangeQuery();
                    break;
                // Any other kind gets no detail view and no query.
                default:
                    break;
            }
            _init = false;
        }

        /// <summary>
        /// 查询条件
        /// </summary>
        private void GetBusinessType(InvOperateDictReq model)
        {
            // InStock and OutStock differ only in InvFlag (2 versus 1) and both use BusinessMode
            // 1. Stocktaking and Discard set BusinessType instead. Any other kind leaves the
            // request as constructed.
            switch (DataModel.CurrentType)
            {
                case BusinessTypeEnum.InStock:
                    model.InvFlag = 2;
                    model.BusinessMode = 1;
                    break;
                case BusinessTypeEnum.OutStock:
                    model.InvFlag = 1;
                    model.BusinessMode = 1;
                    break;
                case BusinessTypeEnum.Stocktaking:
                    model.BusinessType = 7;
                    break;
                case BusinessTypeEnum.Discard:
                    model.BusinessType = 15;
                    break;
                default:
                    break;
            }
        }

        private void SearchTextQuery()
        {
            // Going back to page 1 makes the loader clear the list instead of appending to it.
            _listPageNum = 1;
            ContionChangeQuery();
        }

        private void ClearText()
        {
            // Clearing CheckNo and re-querying shows the first page without a number filter.
            DataModel.CheckNo = string.Empty;
            SearchTextQuery();
        }

        private void OperatorTypeSelectChanged()
        {
            // The same _init flag is raised during the reload, so CheckListNextPage does nothing
            // while it is set. A selection made while Init runs is skipped here.
            if (!_init)
            {
                _init = true;
                _listPageNum = 1;
                ContionChangeQuery();
                _init = false;
            }
        }

        /// <summary>
        /// 获取盘点记录列表
        /// </summary>
        public async Task GetInvCheckList()
        {
            // Returns without any request while another list load is still awaiting the service.
            if (_query)
            {
                return;
            }
            _query = true;
            LoadingWindowHelper.ShowLoading("数据加载中...");
            InvCheckListReq req = new InvCheckListReq();
            req.pageNum = _listPageNum;
            req.pageSize = _pageSize;
            // The date strings become full-day bounds: a StartTimes of D is sent as "D 00:00:00"
            // and an EndTimes of E as "E 23:59:59".
            req.startTime = $"{DataModel.StartTimes} 00:00:00";
            req.endTime = $"{DataModel.EndTimes} 23:59:59";
            // Unlike the other two loaders, checkType is sent even when the no-filter entry with
            // an empty Id is selected.
            req.checkType = SelectedOperatorType?.Id;
            req.checkNo = DataModel.CheckNo;
            // Page 1 clears the list. Later pages keep it and send the Id of the last loaded
            // record as lastId, so the server continues after that record.
            if (_listPageNum <= 1)
            {
                DataModel.RecordsList.Clear();
            }
            else if (DataModel.RecordsList.Any())
            {
                req.lastId = DataModel.RecordsList.LastOrDefault()?.Id?.ToString();
            }
            var queryTask = _productStockService.GetInventoryCheckList(req);
            var resData = await queryTask;
            // _query is cleared as soon as the call returns, so the list rebuild below runs
            // outside the guard.
            _query = false;
            LoadingWindowHelper.CloseLoading();
            if (resData != null && resData.Success)
            {
                if (resData.ListDatas != null && resData.ListDatas.Any())
                {
                    foreach (var item in resData.ListDatas)
                    {
                        InvCheckRecord invCheckRecord = new InvCheckRecord();
                        invCheckRecord.Id = item.Id;
                        invCheckRecord.CheckNo = item.CheckNo;
                        invCheckRecord.CheckTypeConvert = LocalizationHelper.GetString(item.CheckTypeConvert);
                        invCheckRecord.CreateUser = item.CreateUser;
                        invCheckRecord.OperateTime = item.OperateTime;
                        invCheckRecord.Total = item.Total;
                        // Total price is converted with ToDecimal(0) and rounded to four decimals
                        // away from zero; for example, 12.34565 becomes 12.3457.
                        invCheckRecord.TotalPrice = Math.Round(item.TotalPrice.ToDecimal(0), 4, MidpointRounding.AwayFromZero).ToString();
                        // Builds at most four preview rows. After each add, if there are exactly
                        // three rows and Total exceeds 3, an ellipsis row is added as the fourth
                        // and the loop stops. So Total 5 shows three products plus "…", and Total
                        // 3 shows three products. When Total is 3 or less but CheckList has more
                        // lines, up to four products are shown.
                        if (item.CheckList != null && item.CheckList.Any())
                        {
                            invCheckRecord.InvCheckItemList.Clear();
                            foreach (var checklist in item.CheckList)
                            {
                                if (invCheckRecord.InvCheckItemList.Count < 4)
                                {
                                    invCheckRecord.InvCheckItemList.Add(new InvCheckItem
                                    {
                                        ProductName = checklist.ProductName,
                                        CheckAfterQuantity = $"x{checklist.CheckAfterQuantity}"
                                    });
                                }

                                if (invCheckRecord.InvCheckItemList.Count == 3 && item.Total.ToDecimal(0) > 3)
                                {
                                    invCheckRecord.InvCheckItemList.Add(new InvCheckItem
                                    {
                                        ProductName = "…",
                                        CheckAfterQuantity = ""
                                    });
                                    break;
                                }
                            }
                        }
                        // The total-count display is enabled only when the record has more than
                        // one preview row.
                        invCheckRecord.IsShowTotalNum = invCheckRecord.InvCheckItemList.Count > 1;
                        DataModel.RecordsList.Add(invCheckRecord);
                    }
                    // Marks the first record of the whole list as selected, not the first record
                    // of this page.
                    DataModel.RecordsList.FirstOrDefault().IsCheck = true;
                    DataModel.IsShowRecordsListData = true;
                }
                else
                {
                    // An empty page resets the view only when the list is also empty, as on page 1
                    // where it was just cleared. An empty later page leaves the loaded records as
                    // they are.
                    if (!DataModel.RecordsList.Any())
                    {
                        DataModel.IsShowRecordsListData = false;
                        DataModel.DetailInfo = new InvCheckDetailModel();
                        DataModel.IsShowDetailInfoListData = false;
                    }
                }
            }
            else
            {
                // On a null or unsuccessful response the list is hidden and a toast shows the
                // server message, or a fixed fallback text when that message is empty.
                DataModel.IsShowRecordsListData = false;
                Toast.ShowTwo(string.IsNullOrEmpty(resData?.Message) ? "盘点列表查询超时" : resData?.Message);
            }
        }

        /// <summary>
        /// 下一页
        /// </summary>
        public void CheckListNextPage()
        {
            // Ignored while _init is set. Passing false makes ContionChangeQuery append the next
            // page without publishing a detail event, so the current detail stays shown.
            if (!_init)
            {
                _listPageNum++;
                ContionChangeQuery(false);
            }
        }

        /// <summary>
        /// 获取入出库列表
        /// </summary>
        public async Task GetInOutStockList()
        {
            // Same guard, paging and preview rules as GetInvCheckList. Only the filters and the
            // way totals are read differ.
            if (_query)
            {
                return;
            }
            _query = true;
            ReceiptListReq req = new ReceiptListReq();
            // The operation filter and receipt number are sent only when non-empty, so the
            // no-filter entry and a blank search send neither.
            if (!string.IsNullOrEmpty(SelectedOperatorType?.Id))
            {
                req.BusinessType = SelectedOperatorType?.Id;
            }
            req.PageNum = _listPageNum;
            req.PageSize = _pageSize;
            req.StartTime = $"{DataModel.StartTimes} 00:00:00";
            req.EndTime = $"{DataModel.EndTimes} 23:59:59";
            // InvType is 1 for OutStock and 2 for every other kind.
            if (DataModel.CurrentType == BusinessTypeEnum.OutStock)
            {
                req.InvType = 1;
            }
            else
            {
                req.InvType = 2;
            }
            if (!string.IsNullOrEmpty(DataModel.CheckNo))
            {
                req.ReceiptNo = DataModel.CheckNo;
            }
            if (_listPageNum <= 1)
            {
                DataModel.RecordsList.Clear();
            }
            else if (DataModel.RecordsList.Any())
            {
                req.LastId = DataModel.RecordsList.LastOrDefault()?.Id?.ToString();
            }
            var queryTask = _productStockService.GetInventoryReceiptList(req);
            var resData = await queryTask;
            _query = false;
            if (resData != null && resData.Success)
            {
                if (resData.ListDatas != null && resData.ListDatas.Any())
                {
                    foreach (var item in resData.ListDatas)
                    {
                        InvCheckRecord invCheckRecord = new InvCheckRecord();
                        invCheckRecord.Id = item.Id;
                        invCheckRecord.CheckNo = item.ReceiptNo;
                        invCheckRecord.CheckTypeConvert = LocalizationHelper.GetString(item.BusinessTypeConvert);
                        invCheckRecord.CreateUser = item.CreateUser;
                        invCheckRecord.OperateTime = item.CreateTime;
                        invCheckRecord.Total = item.Total;
                        // TotalPrice is parsed with NumberStyles.Currency and then rounded to four
                        // decimals away from zero.
                        invCheckRecord.TotalPrice = Math.Round(item.TotalPrice.ToDecimal(0, System.Globalization.NumberStyles.Currency), 4, MidpointRounding.AwayFromZero).ToString();
                        invCheckRecord.ProductCategoryNum = item.ProductCategoryNum;
                        // For InStock and OutStock the summary count is the number of product
                        // categories; only other kinds use the item total. ContionChangeQuery
                        // calls this loader only for InStock and OutStock.
                        if (DataModel.CurrentType == BusinessTypeEnum.InStock || DataModel.CurrentType == BusinessTypeEnum.OutStock)
                        {
                            invCheckRecord.SumTotal = item.ProductCategoryNum;
                        }
                        else
                        {
                            invCheckRecord.SumTotal = item.Total;
                        }
                        if (item.ReceiptList != null && item.ReceiptList.Any())
                        {
                            invCheckRecord.InvCheckItemList.Clear();
                            foreach (var checklist in item.ReceiptList)
                            {
                                if (invCheckRecord.InvCheckItemList.Count < 4)
                                {
                                    // Quantities are parsed with NumberStyles.Currency and
                                    // formatted with "0.####", so 2.5000 shows as "x2.5" and 3
                                    // shows as "x3".
                                    invCheckRecord.InvCheckItemList.Add(new InvCheckItem
                                    {
                                        ProductName = checklist.ProductName,
                                        CheckAfterQuantity = $"x{checklist.ActualInvNum.ToDecimal(0, System.Globalization.NumberStyles.Currency).ToString("0.####")}"
                                    });
                                }

                                // The ellipsis rule here uses ProductCategoryNum, read with
                                // ToInt(0), instead of Total. With 5 categories the preview is
                                // three products plus "…".
                                if (invCheckRecord.InvCheckItemList.Count == 3 && item.ProductCategoryNum.ToInt(0) > 3)
                                {
                                    invCheckRecord.InvCheckItemList.Add(new InvCheckItem
                                    {
                                        ProductName = "…",
                                        CheckAfterQuantity = ""
                                    });
                                    break;
                                }
                            }
                        }
                        invCheckRecord.IsShowTotalNum = invCheckRecord.InvCheckItemList.Count > 1;
                        DataModel.RecordsList.Add(invCheckRecord);
                    }
                    DataModel.RecordsList.FirstOrDefault().IsCheck = true;
                    DataModel.IsShowRecordsListData = true;
                }
                else
                {
                    if (!DataModel.RecordsList.Any())
                    {
                        DataModel.IsShowRecordsListData = false;
                        DataModel.DetailInfo = new InvCheckDetailModel();
                        DataModel.IsShowDetailInfoListData = false;
                    }
                }
            }
            else
            {
                DataModel.IsShowRecordsListData = false;
                Toast.ShowTwo(string.IsNullOrEmpty(resData?.Message) ? "盘点列表查询超时" : resData?.Message);
            }
        }

        /// <summary>
        /// Copies the record's Id, counts and price, together with CurrentType, into a new
        /// InOutStockTotalInfo on DataModel. ContionChangeQuery and QueryDetailInfo then publish
        /// that object with QueryInStockRecordsDetailEvent.
        /// </summary>
        private void SetInOutStockTotalInfo(InvCheckRecord item)
        {
            InOutStockTotalInfo inOutStockTotalInfo = new InOutStockTotalInfo();
            inOutStockTotalInfo.Id = item.Id.ToString();
            inOutStockTotalInfo.businessTypeEnum = DataModel.CurrentType;
            inOutStockTotalInfo.ProductCategoryNum = item.ProductCategoryNum;
            inOutStockTotalInfo.Total = item.Total;
            inOutStockTotalInfo.TotalPrice = item.TotalPrice;
            DataModel.InOutStockTotalInfo = inOutStockTotalInfo;
        }

        /// <summary>
        /// 获取废弃损耗记录列表
        /// </summary>
        public async Task GetInvWasteList()
        {
            // Same structure as GetInOutStockList, filtering on WasteType and WasteNo instead.
            if (_query)
            {
                return;
            }
            _query = true;
            InvWasteListReq req = new InvWasteListReq();
            if (!string.IsNullOrEmpty(SelectedOperatorType?.Id))
            {
                req.WasteType = SelectedOperatorType?.Id;
            }
            req.PageNum = _listPageNum;
            req.PageSize = _pageSize;
            req.StartTime = $"{DataModel.StartTimes} 00:00:00";
            req.EndTime = $"{DataModel.EndTimes} 23:59:59";
            if (!string.IsNullOrEmpty(DataModel.CheckNo))
            {
                req.WasteNo = DataModel.CheckNo;
            }
            if (_listPageNum <= 1)
            {
                DataModel.RecordsList.Clear();
            }
            else if (DataModel.RecordsList.Any())
            {
                req.LastId = DataModel.RecordsList.LastOrDefault()?.Id?.ToString();
            }
            var queryTask = _productStockService.GetInventoryWasteList(req);
            var resData = await queryTask;
            _query = false;
            if (resData != null && resData.Success)
            {
                if (resData.ListDatas != null && resData.ListDatas.Any())
                {
                    foreach (var item in resData.ListDatas)
                    {
                        InvCheckRecord invCheckRecord = new InvCheckRecord();
                        invCheckRecord.Id = item.Id;
                        invCheckRecord.CheckNo = item.WasteNo;
                        invCheckRecord.CheckTypeConvert = LocalizationHelper.GetString(item.WasteTypeConvert);
                        invCheckRecord.CreateUser = item.CreateUser;
                        invCheckRecord.OperateTime = item.WasteTime;
                        invCheckRecord.Total = item.Total;
                        // TotalPrice is copied unchanged here, without the four-decimal rounding
                        // the other loaders apply.
                        invCheckRecord.TotalPrice = item.TotalPrice;
                        // Both the summary count and the ellipsis rule below use WasteSpecies.
                        invCheckRecord.SumTotal = item.WasteSpecies.ToString();
                        if (item.WasteList != null && item.WasteList.Any())
                        {
                            invCheckRecord.InvCheckItemList.Clear();
                            foreach (var checklist in item.WasteList)
                            {
                                if (invCheckRecord.InvCheckItemList.Count < 4)
                                {
                                    invCheckRecord.InvCheckItemList.Add(new InvCheckItem
                                    {
                                        ProductName = checklist.ProductName,
                                        CheckAfterQuantity = $"x{checklist.WasteQuantity.ToDecimal(0, System.Globalization.NumberStyles.Currency).ToString("0.####")}"
                                    });
                                }
                                if (invCheckRecord.InvCheckItemList.Count == 3 && item.WasteSpecies > 3)
                                {
                                    invCheckRecord.InvCheckItemList.Add(new InvCheckItem
                                    {
                                        ProductName = "…",
                                        CheckAfterQuantity = ""
                                    });
                                    break;
                                }
                            }
                        }
                        invCheckRecord.IsShowTotalNum = invCheckRecord.InvCheckItemList.Count > 1;
                        DataModel.RecordsList.Add(invCheckRecord);
                    }
                    DataModel.RecordsList.FirstOrDefault().IsCheck = true;
                    DataModel.IsShowRecordsListData = true;
                }
                else
                {
                    if (!DataModel.RecordsList.Any())
                    {
                        DataModel.IsShowRecordsListData = false;
                        DataModel.DetailInfo = new InvCheckDetailModel();
                        DataModel.IsShowDetailInfoListData = false;
                    }
                }
            }
            else
            {
                DataModel.IsShowRecordsListData = false;
                Toast.ShowTwo(string.IsNullOrEmpty(resData?.Message) ? "盘点列表查询超时" : resData?.Message);
            }
        }

        /// <summary>
        /// Handles a click on a list record by moving the selection to it and requesting its
        /// detail.
        /// </summary>
        public void RecordsSelect(object parameter)
        {
            if (parameter == null)
            {
                return;
            }
            InvCheckRecord currInvCheckRecord = parameter as InvCheckRecord;
            // The previous selection is cleared first. Clicking the record that is already
            // selected therefore finds it unchecked below and requests its detail again.
            var checkedItem = DataModel.RecordsList.FirstOrDefault(f => f.IsCheck);
            if (checkedItem != null)
            {
                checkedItem.IsCheck = false;
            }
            // The clicked record is found by Id in RecordsList. When nothing matches, no record
            // stays checked and no detail is requested.
            var Item = DataModel.RecordsList.FirstOrDefault(f => f.Id == currInvCheckRecord?.Id);
            if (Item != null && !Item.IsCheck)
            {
                Item.IsCheck = true;
                // DetailInfo is replaced with an empty model before the detail event, so the
                // previous detail no longer remains in DataModel.
                DataModel.DetailInfo = new InvCheckDetailModel();
                QueryDetailInfo(Item.Id);
            }
        }

        /// <summary>
        /// Closes RecordsView in MainSecondRegion through INavRegionManager.
        /// </summary>
        public void CancelMethod()
        {
            _navRegionManager.CloseNavMaskHostRegion("MainSecondRegion", "RecordsView");
        }

        /// <summary>
        /// 根据日期奦查询改变查询界面
        /// </summary>
        private async void ContionChangeQuery(bool IsQueryDetail = true)
        {
            // Dispatches on CurrentType to the matching loader and awaits it before reading
            // RecordsList. With IsQueryDetail true, the first record's detail is published; when
            // the list is empty, an empty InOutStockTotalInfo or null is published instead. With
            // false, as on next page, no detail event is sent. A kind not listed does nothing.
            switch (DataModel.CurrentType)
            {
                case BusinessTypeEnum.InStock:
                case BusinessTypeEnum.OutStock:
                    await GetInOutStockList();
                    // The & evaluates both operands; for these two bools the result is the same as
                    // &&.
                    if (DataModel.RecordsList.Any() & IsQueryDetail)
                    {
                        var item = DataModel.RecordsList.FirstOrDefault();
                        SetInOutStockTotalInfo(item);
                        _eventAggregator.GetEvent<QueryInStockRecordsDetailEvent>().Publish(DataModel.InOutStockTotalInfo);
                    }
                    else if (IsQueryDetail)
                    {
                        DataModel.InOutStockTotalInfo = new InOutStockTotalInfo();
                        _eventAggregator.GetEvent<QueryInStockRecordsDetailEvent>().Publish(DataModel.InOutStockTotalInfo);
                    }
                    break;
                case BusinessTypeEnum.Stocktaking:
                    await GetInvCheckList();
                    if (DataModel.RecordsList.Any() & IsQueryDetail)
                    {
                        // DetailInfo is reset before the first stocktaking record's Id is
                        // published as text.
                        DataModel.DetailInfo = new InvCheckDetailModel();
                        var Id = DataModel.RecordsList.FirstOrDefault().Id;
                        _eventAggregator.GetEvent<QueryInCheckRecordsDetailEvent>().Publish(Id.ToString());
                    }
                    else if (IsQueryDetail)
                    {
                        _eventAggregator.GetEvent<QueryInCheckRecordsDetailEvent>().Publish(null);
                    }
                    break;
                case BusinessTypeEnum.Discard:
                    await GetInvWasteList();
                    if (DataModel.RecordsList.Any() & IsQueryDetail)
                    {
                        var Id = DataModel.RecordsList.FirstOrDefault().Id;
                        _eventAggregator.GetEvent<QueryWasteRecordsDetailEvent>().Publish(Id.ToString());
                    }
                    else if (IsQueryDetail)
                    {
                        _eventAggregator.GetEvent<QueryWasteRecordsDetailEvent>().Publish(null);
                    }
                    break;
            }
        }

        /// <summary>
        /// 根据点击列表查询对应详情
        /// </summary>
        private void QueryDetailInfo(long? Id)
        {
            // Nullable<long>.ToString gives an empty string when Id has no value, so a missing Id
            // is published as "".
            string queryId = Id.ToString();
            switch (DataModel.CurrentType)
            {
                case BusinessTypeEnum.InStock:
                case BusinessTypeEnum.OutStock:
                    // Inbound and outbound details are published as a full InOutStockTotalInfo
                    // snapshot; stocktaking and discard publish only the Id text.
                    var item = DataModel.RecordsList.FirstOrDefault(f => f.Id == Id);
                    SetInOutStockTotalInfo(item);
                    _eventAggregator.GetEvent<QueryInStockRecordsDetailEvent>().Publish(DataModel.InOutStockTotalInfo);
                    break;
                case BusinessTypeEnum.Stocktaking:
                    _eventAggregator.GetEvent<QueryInCheckRecordsDetailEvent>().Publish(queryId.ToString());
                    break;

                case BusinessTypeEnum.Discard:
                    _eventAggregator.GetEvent<QueryWasteRecordsDetailEvent>().Publish(queryId.ToString());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置开始日期时间
        /// </summary>
        private void SetStartDateTime()
        {
            // Both date commands open the same dialog with the current start and end, so either
            // command can change both bounds.
            SetDateTime();
        }

        /// <summary>
        /// 设置结束日期时间
        /// </summary>
        private void SetEndDateTime()
        {
            SetDateTime();
        }

        private void SetDateTime()
        {
            IDialogParameters param = new DialogParameters();
            param.Add("start", DataModel.StartTimes);
            param.Add("end", DataModel.EndTimes);
            // OnCallback receives the dialog result when the dialog closes.
            _dialogService.ShowDialog("SelectDateTimeView", param, OnCallback);
        }

        private void OnCallback(IDialogResult result)
        {
            // Any result other than OK leaves the dates and the list unchanged.
            if (result.Result != ButtonResult.OK)
            {
                return;
            }
            // The dialog returns both dates as a Tuple under "result". Item1 becomes the start and
            // Item2 the end, and the list restarts at page 1 with a detail refresh.
            var dateTime = result.Parameters.GetValue<Tuple<string, string>>("result");
            DataModel.StartTimes = dateTime.Item1;
            DataModel.EndTimes = dateTime.Item2;
            _listPageNum = 1;
            ContionChangeQuery();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this existing instance whenever the region navigates
            // to this view, so OnNavigatedTo runs Init again on the same object.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // opType must be set before Init, which uses CurrentType to choose the dictionary
            // request, filter label, detail view and loader. The search number is cleared so a new
            // navigation does not keep the old filter.
            DataModel.CurrentType = (BusinessTypeEnum)navigationContext.Parameters.GetValue<BusinessTypeEnum>("opType");
            DataModel.CheckNo = string.Empty;
            Title = navigationContext.Parameters.GetValue<string>("Title");
            Init();
        }
    }
}
