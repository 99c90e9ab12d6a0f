/*
 * Shows one stock-waste record and its product lines, loading them in pages of 500 from the
 * product stock service. A QueryWasteRecordsDetailEvent carrying a record id drives Init, which
 * resets paging and starts GetInventoryWasteDetail. InvWasteDetailListNextPage then fetches later
 * pages into the same DataModel.WasteList. The fields _init and _detailQuery are shared by these
 * methods, so a next-page request cannot start while a reset or a query is under way. The print
 * command hands the loaded DataModel to BatchCancelStockViewModel for ticket printing.
 */
using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Toast;
using Infrastructure.Interfaces;
using Mapster;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Stock.Model;
using Product.Stock.ViewModels.Batch;
using Shared.Language.Helper;
using System;
using System.Linq;
using System.Windows;

namespace Product.Stock.ViewModels;

public class InvWasteDetailViewModel : ProductBaseViewModel, INavigationAware
{
    private readonly IContainerProvider _containerProvider;
    private readonly IEventAggregator _eventAggregator;
    private readonly IProductStockService _productStockService;
    private readonly ILsLogger _logger;
    /// <summary>
    /// True only while Init runs; the next-page method does nothing while it is set.
    /// </summary>
    private bool _init = false;
    private int _pageNum = 1;
    private int _pageSize = 500;
    /// <summary>
    /// Set from the start of a request until its response or exception is handled, so a second
    /// detail request or a next-page call is ignored while one is pending.
    /// </summary>
    private bool _detailQuery = false; //详情防重复

    private InvWasteDetailModel _dataModel;
    /// <summary>
    /// Keeps the record id from the last Init so next-page loads query the same record; while it is
    /// empty, page requests return without calling the service.
    /// </summary>
    private string _id = string.Empty;

    public InvWasteDetailModel DataModel
    {
        get => _dataModel;
        set
        {
            if (Equals(_dataModel, value)) return;
            _dataModel = value;
            // PrintInStockCommand builds a new DelegateCommand on every read, so bindings are told
            // to re-read it along with DataModel.
            OnPropertyChanged(nameof(PrintInStockCommand));
            OnPropertyChanged(nameof(DataModel));
        }
    }

    public DelegateCommand PrintInStockCommand => new(PrintInvWaste);

    public InvWasteDetailViewModel(
        IContainerProvider containerProvider,
        IEventAggregator eventAggregator,
        IProductStockService productStockService,
        ILsLogger logger
    )
    {
        _containerProvider = containerProvider;
        _eventAggregator = eventAggregator;
        _productStockService = productStockService;
        _logger = logger;
        // Records are opened through this event rather than through navigation parameters;
        // OnNavigatedTo does nothing.
        _eventAggregator.GetEvent<QueryWasteRecordsDetailEvent>().Subscribe(Init);
        DataModel = new InvWasteDetailModel();
    }

    private void Init(string id)
    {
        _init = true;
        _pageNum = 1;
        _detailQuery = false;
        _id = string.Empty;
        if (!string.IsNullOrEmpty(id))
        {
            _id = id;
            // Lines of a previously shown record are cleared so the new record's first page does
            // not append to them.
            DataModel.WasteList.Clear();
            GetInventoryWasteDetail(id);
        }
        else
        {
            // An empty id hides the list but leaves the header fields and any earlier lines in
            // DataModel untouched.
            DataModel.IsShowDetailInfoListData = false;
        }

        _init = false;
    }

    /// <summary>
    /// 获取详情
    /// </summary>
    /// <param name="id"></param>
    public async void GetInventoryWasteDetail(string id)
    {
        // Returns without any request if one is already pending or the id is empty.
        if (!_detailQuery && !string.IsNullOrEmpty(id))
        {
            try
            {
                _detailQuery = true;
                LoadingWindowHelper.ShowLoading();
                InvDetailReq invDetailReq = new InvDetailReq();
                invDetailReq.id = id;
                invDetailReq.pageSize = _pageSize;
                // Later pages send the Id of the last loaded line as lastId, so the server
                // continues after it instead of returning the first page again.
                if (_pageNum > 1 && DataModel.WasteList.Any())
                {
                    invDetailReq.lastId = DataModel.WasteList.LastOrDefault().Id.ToString();
                }
                var result = await _productStockService.GeInventoryWasteDetail(invDetailReq);
                // The flag and loading window are cleared before results are applied, so a
                // next-page request can start as soon as this response arrives.
                _detailQuery = false;
                LoadingWindowHelper.CloseLoading();
                if (result != null && result.Success)
                {
                    // Header fields are overwritten on every page, so each later page refreshes
                    // them with the server's values.
                    DataModel.Id = result.Id;
                    DataModel.WasteNo = result.WasteNo;
                    DataModel.WasteTypeConvert =
                        LocalizationHelper.GetString(result.WasteTypeConvert);
                    DataModel.CreateUser = result.CreateUser;
                    DataModel.WasteTime = result.WasteTime;
                    DataModel.WasteReason = result.WasteReason;
                    DataModel.WasteSpecies = result.WasteSpecies;
                    DataModel.Total = result.Total.ToDecimal();
                    DataModel.TotalPrice = result.TotalPrice.ToDecimal();
                    // A successful page with no lines changes neither the list nor its visibility
                    // flag.
                    if (result.WasteList != null && result.WasteList.Any())
                    {
                        foreach (var item in result.WasteList)
                        {
                            InvWasteDetailInfo info = new InvWasteDetailInfo();
                            info.Id = item.Id;
                            info.ProductName = item.ProductName;
                            info.ProductBarCode = item.ProductBarCode;
                            info.CoverImageAddress = item.CoverImageAddress;
                            info.UnitName = item.UnitName;
                            info.BatchNo = item.BatchNo;
                            // Batch numbers of five or more characters are masked to the first
                            // three and last five: "ABCDEFGHIJ" becomes "ABC***FGHIJ", and exactly
                            // five characters "AB123" becomes "AB1***AB123". Shorter numbers are
                            // shown as they are, and null as empty.
                            info.BatchNoText = item.BatchNo?.Length >= 5
                                ? $"{item.BatchNo.Substring(0, 3)}***{item.BatchNo.Substring(item.BatchNo.Length - 5)}"
                                : item.BatchNo ?? string.Empty;
                            // A non-empty production date is reformatted to year-month-day; an
                            // empty one is shown as "--".
                            if (!string.IsNullOrEmpty(item.ProductionDate))
                            {
                                DateTime.TryParse(item.ProductionDate, out DateTime pDate);
                                info.ProductionDate = pDate.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                info.ProductionDate = "--";
                            }

                            // "0.####" keeps at most four decimals and drops trailing zeros, so
                            // 2.5000 shows as "2.5" and 3 as "3".
                            info.WastePrice = item.WastePrice.ToDecimal().ToString("0.####");
                            info.WasteQuantity = item.WasteQuantity.ToDecimal().ToString("0.####");
                            info.WasteTotalPrice = item.WasteTotalPrice.ToDecimal();
                            DataModel.WasteList.Add(info);
                        }

                        DataModel.IsShowDetailInfoListData = true;
                    }
                }
                else
                {
                    // A null or failed result hides the list; the server message is shown if
                    // present, otherwise the localized timeout text.
                    DataModel.IsShowDetailInfoListData = false;
                    Toast.ShowTwo(string.IsNullOrEmpty(result?.Message) ? Shared.Language.Strings.Strings.InventoryRelevancyQueryTimeOut1 : result?.Message);
                }
            }
            catch (Exception ex)
            {
                // Clears the loading window and the pending flag so later queries are not blocked.
                // The full exception is logged, and a message is shown to the user.
                LoadingWindowHelper.CloseLoading();
                _detailQuery = false;
                _logger.Error($"查询废弃记录详情异常,{ex}");
                Toast.ShowTwo(Shared.Language.Strings.Strings.InventoryRelevancyQueryTimeOut1);
            }
        }
    }

    /// <summary>
    /// 加载下一页
    /// </summary>
    public void InvWasteDetailListNextPage()
    {
        // Skipped during Init or while a query is pending; otherwise the page counter is raised
        // first, so the request sends the last loaded line's Id as lastId.
        if (!_init && !_detailQuery)
        {
            _pageNum += 1;
            GetInventoryWasteDetail(_id);
        }
    }

    /// <summary>
    /// 打印废弃商品记录
    /// </summary>
    private void PrintInvWaste()
    {
        // Without the waste-print permission the method returns without any message.
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(
                ResourceAuthKey.wasteInvPrint))
        {
            return;
        }

        if (!DataModel.WasteList.Any())
        {
            Toast.ShowTwo("当前无数据");
            return;
        }

        // Printing reuses BatchCancelStockViewModel resolved from the container, passing null as
        // its first argument and this record's model as the data.
        var vm = _containerProvider.Resolve<BatchCancelStockViewModel>();
        // HidPurchasePrice is true unless the business permission PurchasePriceInquiry is exactly
        // "1"; the model carries this flag into PrintTicket.
        DataModel.HidPurchasePrice = Global.CurBusinessPermission.PurchasePriceInquiry != "1";
        vm.PrintTicket(null!, DataModel);
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning true makes Prism reuse this instance when navigating to its view instead of
        // creating another.
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
    }
}
