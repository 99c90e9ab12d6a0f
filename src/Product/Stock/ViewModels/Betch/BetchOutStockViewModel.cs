/*
 * Drives a batch stock-out screen. Rows come from a product picker, barcode scans, scale barcodes,
 * quick product creation or a restored hung order. Each selected row's quantity, batch and
 * purchase price feed running totals. Confirming checks permission and stock, shows a summary
 * dialog, posts the selected rows to the stock service, writes the new local quantities and can
 * print a ticket. Rows can also be hung as a serialized order and restored later. Most list
 * changes end in RefshSelectState then CaleType, which keep the select-all flag, counts, totals
 * and the hang/retrieve button mode in step with the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Interface;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using HardwareDevice.Model;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Mapster;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Data.Helper;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Utils;
using Product.Main.Behavior;
using Product.Main.ViewModel;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Model.SelectProduct;
using Product.Model.Stock;
using Product.Print;
using Product.Stock.Business;
using Product.Stock.Model;
using Product.Stock.ViewModels.Common;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Util;
using Prism.Mvvm;

namespace Product.Stock.ViewModels.Betch;

/// <summary>
///     批量出库 
/// </summary>
public class BetchOutStockViewModel : ProductBaseViewModel, INavigationAware, IHangOrder
{
     private readonly IProductStockService _productStockService;
    private readonly IContainerProvider _containerProvider;
    private readonly IDialogService _dialogService;
    private readonly INavRegionManager _navRegionManager;
    private readonly IEventAggregator _eventAggregator;
    private readonly ILsLogger _logger;
    private readonly ILeftNavigation _leftNavigation;
    private readonly IProductAdd _productAddService;
    private readonly global::Infrastructure.Product.IProductService _productService;
    private readonly IProductStockList _productStockList;
    private readonly IProductOrderService _productOrderService;
    /// <summary>
    /// Reason text entered in the type selection view for an 'other' outbound type. It is sent as
    /// the remark on confirm. Once it is set, InTypeSelectChanged no longer reverts the type
    /// choice.
    /// </summary>
    protected string ortherReson;

    private readonly Printer.Core.Interface.IPrinterModulsService _printerModulsService;

    public BetchOutStockViewModel(IProductStockService productStockService, IContainerProvider containerProvider,
        IDialogService dialogService, INavRegionManager navRegionManager,
        IEventAggregator eventAggregator, ILsLogger logger, ILeftNavigation leftNavigation,
        IProductAdd productAddService, global::Infrastructure.Product.IProductService productService,
        IProductStockList productStockList, IProductOrderService productOrderService, Printer.Core.Interface.IPrinterModulsService printerModulsService)
    {
        _productStockService = productStockService;
        _containerProvider = containerProvider;
        _printerModulsService = printerModulsService;
        _dialogService = dialogService;
        // InitCommand only binds methods, so it can run before the services below are assigned;
        // the commands use those services only when executed.
        InitCommand();
        _navRegionManager = navRegionManager;
        _eventAggregator = eventAggregator;
        _logger = logger;
        _leftNavigation = leftNavigation;
        _productAddService = productAddService;
        _productService = productService;
        _productStockList = productStockList;
        _productOrderService = productOrderService;
        // Logging out empties the working list so rows do not carry over to the next login.
        _eventAggregator.GetEvent<LoginOutEvent>().Subscribe(OnLoginOut);
    }

    private void OnLoginOut()
    {
        BetchInOrOutStockInfos.Clear();
    }

    private void InitCommand()
    {
        SelectedProductCommand = new DelegateCommand(SelectedProductMethod);
        AllCheckedCommand = new DelegateCommand(AllChecked);
        DelectedCommand = new DelegateCommand<object>(DelectedMethod);
        ConfirmCommand = new DelegateCommand(ConfirmMethod);
        BatchSelectedClickCmd = new DelegateCommand<BetchInOrOutStockInfo>(BatchSelectedClickMethod);
        KeyBoradCommand = new DelegateCommand<object>(KeyBoradMethod);
    }

    private void KeyBoradMethod(object sender)
    {
        NumberKeyBoardBehavior.ShowNumKeyBoardWithOutFocus(sender);
    }

    /// <summary>
    /// 选择商品
    /// </summary>
    private void SelectedProductMethod()
    {
        DialogParameters param = new DialogParameters();
        // Passes the spec ids already listed to the picker dialog; OnCallback handles its result.
        param.Add("SpecIds", BetchInOrOutStockInfos.Select(t => t.SpcId).ToList());
        _dialogService.ShowDialog("SelectProductView", param, OnCallback);
    }

    private void OnCallback(IDialogResult result)
    {
        // Cancelling the picker leaves the list unchanged.
        if (result.Result != ButtonResult.OK)
        {
            return;
        }

        var product = result.Parameters.GetValue<List<SelectProductModel>>("result");
        // An OK with a null or empty selection empties the list and resets totals.
        if (product == null || !product.Any())
        {
            BetchInOrOutStockInfos.Clear();
            RefshSelectState();
            CaleType();
            return;
        }

        // The picker's result is treated as the full selection. Rows whose spec id is missing from
        // it are dropped first, so kept rows retain their edited quantities and batches.
        BetchInOrOutStockInfos.RemoveAll(t => product.All(z => z.SpecId != t.SpcId));
        LoadingWindowHelper.ShowLoading("");
        // New rows are added at ContextIdle, after the loading overlay can render. The action
        // catches its own errors, so Completed still runs and refreshes totals and closes the
        // overlay in both cases.
        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
        {
            try
            {
                foreach (var item in product)
                {
                    // Skips specs already present, so a re-picked product keeps its existing row.
                    if (BetchInOrOutStockInfos.FirstOrDefault(t => t.SpcId == item.SpecId) == null)
                    {
                        AddBatchInfo(item);
                    }
                }

                RefshSelectState();
                CaleType();
            }
            catch (Exception e)
            {
                LoadingWindowHelper.CloseLoading();
                _logger.Error($"批量入库选商品异常：{e}");
            }
        })).Completed += (sender, e) =>
        {
            RefshSelectState();
            CaleType();
            LoadingWindowHelper.CloseLoading();
        };
    }

    /// <summary>
    /// Builds a row with quantity "1", IsSelected on and the default-batch marker whose residual is
    /// the whole current stock. With first set it goes to the top of the list (used by quick
    /// creation); otherwise it is appended.
    /// </summary>
    private void AddBatchInfo(SelectProductModel item, bool first = false)
    {
        var info = new BetchInOrOutStockInfo
        {
            Id = item.Id,
            ProductName = item.pName,
            SpcId = item.SpecId,
            CurrentStock = item.invQuantity,
            InStockNumber = "1",
            Price = item.SalePrice,
            AvgPurchasePrice = item.AvgPurchasePrice,
            LastPurchasePrice = item.LastPurchasePrice,
            UnitName = item.puName,
            CoverImageAddress = item.CoverImageAddress,
            BarCode = item.BarCode,
            IsSelected = true,
            WeightWay = (int)item.WeightWay,
            AllPriceCallBack = AllPrice
        };
        info.Batch = new QueryBatchList_InventoryBatch
        {
            batchNo = Consts.BatchSelectedDefult,
            residualNum = item.invQuantity
        };
        // SalePriceMode 1 prices rows at the last purchase price; any other mode, or no cache,
        // uses the average one. The price always has four decimals, e.g. 2.5 becomes "2.5000".
        if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1)
        {
            info.PurPrice = info.LastPurchasePrice.ToString("0.0000");
        }
        else
        {
            info.PurPrice = info.AvgPurchasePrice.ToString("0.0000");
        }

        if (first)
        {
            BetchInOrOutStockInfos.Insert(0, info);
            return;
        }

        BetchInOrOutStockInfos.Add(info);
    }


    /// <summary>
    /// 批量添加
    /// </summary>
    #region 批量添加

    private ObservableCollection<BetchInOrOutStockInfo> _betchInOrOutStockInfos = new();

    public DelegateCommand SelectedProductCommand
    {
        get => _selectedProcuctCommand;
        set
        {
            if (object.Equals(_selectedProcuctCommand, value))
            {
                return;
            }

            _selectedProcuctCommand = value;
            OnPropertyChanged(nameof(SelectedProductCommand));
        }
    }

    public DelegateCommand AllCheckedCommand
    {
        get => _allCheckedCommand;
        set
        {
            if (object.Equals(_allCheckedCommand, value))
            {
                return;
            }

            _allCheckedCommand = value;
            OnPropertyChanged(nameof(AllCheckedCommand));
        }
    }


    public ICommand DelectedCommand
    {
        get => _delectedCommand;

        private set
        {
            if (object.Equals(_delectedCommand, value))
            {
                return;
            }

            _delectedCommand = value;
            OnPropertyChanged(nameof(DelectedCommand));
        }
    }


    public ICommand ConfirmCommand
    {
        get => _confirmCommand;

        private set
        {
            if (object.Equals(_confirmCommand, value))
            {
                return;
            }

            _confirmCommand = value;
            OnPropertyChanged(nameof(ConfirmCommand));
        }
    }

    public ICommand BatchSelectedClickCmd
    {
        get => _batchSelectedClickCmd;

        set
        {
            if (object.Equals(_batchSelectedClickCmd, value))
            {
                return;
            }

            _batchSelectedClickCmd = value;
            OnPropertyChanged(nameof(BatchSelectedClickCmd));
        }
    }
    public ICommand KeyBoradCommand
    {
        get => _keyBoradCommand;

        set
        {
            if (object.Equals(_keyBoradCommand, value))
            {
                return;
            }
            _keyBoradCommand = value;
            OnPropertyChanged(nameof(KeyBoradCommand));
        }
    }


    public ObservableCollection<BetchInOrOutStockInfo> BetchInOrOutStockInfos
    {
        get => _betchInOrOutStockInfos;
        set
        {
            // Replacing the collection also re-raises the command properties, which build new
            // command instances on each read.
            if (Equals(_betchInOrOutStockInfos, value))
            {
                return;
            }

            _betchInOrOutStockInfos = value;
            OnPropertyChanged(nameof(CheckCommand));

            OnPropertyChanged(nameof(CheckRollCommand));
            OnPropertyChanged(nameof(OrderCommand));
            OnPropertyChanged(nameof(BetchInOrOutStockInfos));
        }
    }

    /// <summary>
    /// Number of selected rows, set by CaleType.
    /// </summary>
    private int _inInventory;

    public int InInventory
    {
        get => _inInventory;
        set
        {
            if (_inInventory == value)
            {
                return;
            }

            _inInventory = value;
            OnPropertyChanged(nameof(InInventory));
        }
    }

    /// <summary>
    /// Sum of the selected rows' quantities, set by AllPrice.
    /// </summary>
    private decimal _inInvertoryNumber;

    public decimal InInvertoryNumber
    {
        get => _inInvertoryNumber;
        set
        {
            if (decimal.Equals(_inInvertoryNumber, value))
            {
                return;
            }

            _inInvertoryNumber = value;
            OnPropertyChanged(nameof(OrderCommand));
            OnPropertyChanged(nameof(InInvertoryNumber));
        }
    }

    /// <summary>
    /// Currency-formatted sum of the selected rows' purchase subtotals, set by AllPrice.
    /// </summary>
    private string _totalPrice = "0.0000";

    public string TotalPrice
    {
        get => _totalPrice;
        set
        {
            if (String.Equals(_totalPrice, value, StringComparison.Ordinal))
            {
                return;
            }

            _totalPrice = value;
            OnPropertyChanged(nameof(OrderCommand));
            OnPropertyChanged(nameof(TotalPrice));
        }
    }

    /// <summary>
    /// True only while the list is non-empty and every row is selected (see RefshSelectState);
    /// AllChecked copies it onto every row.
    /// </summary>
    private bool _selectedAll;

    public bool SelectedAll
    {
        get => _selectedAll;
        set
        {
            if (_selectedAll == value)
            {
                return;
            }

            _selectedAll = value;
            OnPropertyChanged(nameof(SelectedAll));
        }
    }

    /// <summary>
    /// Outbound types loaded by FillComBox; also passed to the type selection view.
    /// </summary>
    private ObservableCollection<ComboxItemModel>? _inTypeList;
    private DelegateCommand _selectedProcuctCommand;
    private ICommand _delectedCommand;
    private ICommand _confirmCommand;
    private ICommand _batchSelectedClickCmd;
    private ICommand _keyBoradCommand;
    private DelegateCommand _allCheckedCommand;

    public ObservableCollection<ComboxItemModel>? InTypeList
    {
        get => _inTypeList;
        set
        {
            if (Equals(_inTypeList, value))
            {
                return;
            }

            _inTypeList = value;
            OnPropertyChanged(nameof(InTypeList));
        }
    }

    /// <summary>
    /// 选择的类型
    /// </summary>
     private ComboxItemModel _selectedItem;

    public ComboxItemModel SelectedItem
    {
        get => _selectedItem;
        set
        {
            if (Equals(_selectedItem, value))
            {
                return;
            }

            // Runs with the new and the old value before the field changes, so InTypeSelectChanged
            // can schedule a revert to the old type.
            InTypeSelectChanged(value, _selectedItem);

            SetProperty(ref _selectedItem, value);
        }
    }

    private void FillComBox()
    {
        // Loads the outbound types off the UI thread. The list is replaced at once, items are
        // added on the dispatcher, and the first type becomes the selection through the
        // SelectedItem setter. If the call returns no items, the list stays empty and SelectedItem
        // is left as it was.
        Task.Run(async () =>
        {
            InTypeList = new ObservableCollection<ComboxItemModel>();
            var stockList =
                await _productStockService.GetOperateDict(new InvOperateDictReq()
                    { InvFlag = 1, BusinessMode = 2 });
            if (stockList is { DataList.Count: > 0 })
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    foreach (InvOperateDictResultModel item in stockList.DataList!)
                    {
                        InTypeList.Add(new ComboxItemModel
                        {
                            Id = !string.IsNullOrEmpty(item.OperateType) ? item.OperateType : item.BusinessType?.ToString(),
                            Name = LocalizationHelper.GetString(item.OperateName)
                        });
                    }

                    SelectedItem = InTypeList[0];
                });
            }
        });
    }

    #endregion


    /// <summary>
    /// 快速添加
    /// </summary>
     private Action<SelectProductModel> _fastAction;

    /// <summary>
    /// Callback handed to the quick-creation view; OnNavigatedTo sets it to FastCallBack.
    /// </summary>
    private Action<SelectProductModel> FastAction
    {
        get => _fastAction;
        set
        {
            if (object.Equals(_fastAction, value))
            {
                return;
            }

            _fastAction = value;
            OnPropertyChanged(nameof(FastAction));
        }
    }

    /// <summary>
    /// Returns true when no type is chosen, or when the chosen type is an 'other' type (after
    /// opening the reason view). Returns false for any other type.
    /// </summary>
    public bool OrtherViewCheck()
    {
        if (SelectedItem == null)
        {
            return true;
        }

        if (BusinessHelper.OrtherType(SelectedItem.Id))
        {
            ShowOrtherView();
            return true;
        }

        return false;
    }


    private void ShowOrtherView()
    {
        // Opens the type selection view over MaskHost with all types and the current reason. Its
        // result comes back through the static TypeSelectedViewModel.CallBack, which is pointed at
        // TypeSelectCallBack here.
        NavigationParameters param = new NavigationParameters();
        var selectPara = new TypeSelectedPara();
        selectPara.Items = InTypeList.ToList();
        selectPara.Reason = ortherReson;
        selectPara.Placeholder = Strings.TypeSelectTip7;
        selectPara.Title = Strings.TypeSelectTip8;
        param.Add("para", selectPara);
        TypeSelectedViewModel.CallBack = TypeSelectCallBack;
        _navRegionManager.NavProductRegion("MaskHost", "", "TypeSelectedView", "", "", param);
    }

    private void InTypeSelectChanged(ComboxItemModel newComboxItem, ComboxItemModel oldComboxItem)
    {
        if (newComboxItem == null)
        {
            return;
        }

        // An 'other' type needs a reason. If none has been entered yet, the old type is restored
        // at ContextIdle, after the setter has stored the new one. Either way the reason view is
        // shown, so an existing reason can be edited while the new type stays.
        if (BusinessHelper.OrtherType(newComboxItem.Id))
        {
            if (string.IsNullOrEmpty(ortherReson))
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                {
                    Task.Delay(5).Wait();
                    SelectedItem = oldComboxItem;
                }));
            }

            ShowOrtherView();
        }
    }

    private void TypeSelectCallBack(ComboxItemModel comboxItem, string reason)
    {
        // For an 'other' type, the reason is stored and the field is set directly through
        // SetProperty. This skips InTypeSelectChanged so the view does not reopen. The instance is
        // taken from InTypeList by Id, so the combo box gets one of its own items.
        if (BusinessHelper.OrtherType(comboxItem.Id))
        {
            ortherReson = reason;

            SetProperty(ref _selectedItem, InTypeList.Where((x, i) => x.Id == comboxItem.Id)
                .FirstOrDefault(), nameof(SelectedItem));
        }
        else
            SelectedItem = comboxItem;
    }


    #region 扫码监听

    /// <summary>
    /// Does not change the row; it only recomputes select-all and totals after the row's own check
    /// state changed.
    /// </summary>
    private void CheckSingleProduct(object item)
    {
        RefshSelectState();
        CaleType();
    }

    private void CheckRollProduct(object item)
    {
        var data = item as BetchInOrOutStockInfo;
        if (data == null)
        {
            return;
        }

        // Toggles the row's selection, then recomputes select-all and totals.
        data.IsSelected = !data.IsSelected;
        RefshSelectState();
        CaleType();
    }

    private void AllChecked()
    {
        // An empty list is left alone; otherwise every row takes the current SelectedAll, and only
        // totals are recomputed.
        if (!BetchInOrOutStockInfos.Any())
        {
            return;
        }

        foreach (var infostock in BetchInOrOutStockInfos)
        {
            infostock.IsSelected = SelectedAll;
        }

        CaleType();
    }

    /// <summary>
    /// 刷新盘点全选状态
    /// </summary>
    private void RefshSelectState()
    {
        if (BetchInOrOutStockInfos.Any())
        {
            if (BetchInOrOutStockInfos.All(o => o.IsSelected))
            {
                SelectedAll = true;
                return;
            }
        }

        SelectedAll = false;
    }

    /// <summary>
    /// These command properties create a new command on each read.
    /// </summary>
    public DelegateCommand<object> CheckCommand => new DelegateCommand<object>(CheckSingleProduct);

    public DelegateCommand<object> CheckRollCommand => new DelegateCommand<object>(CheckRollProduct);
    public DelegateCommand OutStockCommand => new DelegateCommand(OutStockRecord);

    #endregion

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Always reuses this instance for navigation.
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // Stops scan handling while the view is away; OnNavigatedTo subscribes again.
        _eventAggregator.GetEvent<ScanBarCodeEvent>().Unsubscribe(OnScanBarCode);
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Without an online connection the page stays as it was: no scan subscription, no reset
        // and no reload.
        if (!OnlineValidUtil.RequireOnline())
        {
            return;
        }

        _eventAggregator.GetEvent<ScanBarCodeEvent>().Subscribe(OnScanBarCode);
        // Each visit starts with an empty list and reloads types and hung orders.
        BetchInOrOutStockInfos.Clear();
        Init();
        InitOrder();
        // These static callbacks on ProductGetOrderViewModel route the retrieve view's choices
        // back to this instance.
        ProductGetOrderViewModel.ResultCallback = OnGetOrder;
        ProductGetOrderViewModel.DelectCallback = OnDelectOrder;
        ProductGetOrderViewModel.DelectAll = OnDelectAllOrder;
        FastAction = FastCallBack;
    }

    private void Init()
    {
        // Resets to retrieve mode. CaleType then recomputes from the current list, and FillComBox
        // reloads the types asynchronously.
        SelectedAll = false;

        OrderName = 1;

        CaleType();
        FillComBox();
    }


    private void OnScanBarCode(string barcode)
    {
        // Scans stop adding rows once the list holds 500 of them.
        if (BetchInOrOutStockInfos.Count == 500)
        {
            Toast.ShowTwo("最多支持500条商品得批量操作");
            return;
        }

        // Scans apply only while the inventory menu is selected.
        if (_leftNavigation.GetSelectMenu() != MenuType.Inventory)
        {
            return;
        }

        try
        {
            if (string.IsNullOrEmpty(barcode))
            {
                return;
            }

            // Lookup order: a barcode known locally is added at the top, or raises the quantity of
            // its existing row. Otherwise it is tried as a scale barcode. Failing that, with quick
            // record on, a 13-character code opens the quick-creation view and other lengths are
            // ignored; with quick record off, a not-found toast is shown.
            if (_productAddService.ExistBarCode(barcode))
            {
                ///快速建档
                AddFastProduct(barcode, true);
            }
            else
            {
                var scaleProduct = ProductBarCodeHelper.GetBarCodeScaleProduct(barcode);
                if (scaleProduct != null)
                {
                    AddBarCodeScaleProduct(scaleProduct);
                }
                else
                {
                    if (ProductSetting.IsFastRecord)
                    {
                        if (barcode.Length != 13)
                        {
                            return;
                        }

                        AddProduct(barcode);
                    }
                    else
                        Toast.ShowTwo("不存在商品");
                }
            }
        }
        catch (Exception e)
        {
            _logger.Error("搜索商品列表", e);
        }

        // Logged only when the try block runs to its end or throws; the returns inside it skip
        // this line.
        _logger.Info($"商品盘点收到条码：{barcode}");
    }

    /// <summary>
    /// 添加商品
    /// </summary>
    /// <param name="barCode"></param>
    public void AddProduct(string barCode)
    {
        // Opens the quick-creation view with the scanned code and FastAction, so the created
        // product comes back through FastCallBack.
        NavigationParameters param = new NavigationParameters();
        param.Add(Consts.ProductBarCode, barCode);
        param.Add("Action", FastAction);
        _navRegionManager.NavProductRegion("MaskHost", "快速建档", "FastAddProductView", "", "", param);
    }

    private void FastCallBack(SelectProductModel item)
    {
        // A product already listed is neither added again nor has its quantity changed here.
        if (BetchInOrOutStockInfos.FirstOrDefault(t => t.SpcId == item.SpecId) != null)
        {
            return;
        }

        AddBatchInfo(item, true);
        RefshSelectState();
        CaleType();
    }


    /// <summary>
    /// 添加快速建档里的商品
    /// </summary>
    /// <param name="barcode"></param>
    private void AddFastProduct(string barcode, bool first = false)
    {
        // Queries by the barcode text and keeps only an exact BarCode match; a null result is
        // ignored by AddProductToList.
        var products = _productService.QueryProductByName(barcode);
        SelectProductModelDto item = products.FirstOrDefault(t => t.BarCode == barcode);
        AddProductToList(item, first);
    }

    /// <summary>
    /// 添加商品
    /// </summary>
    /// <param name="item"></param>
    private void AddProductToList(SelectProductModelDto item, bool first = false)
    {
        if (item != null)
        {
            // Re-adding an existing spec raises its quantity instead of adding a row. WeightWay 0
            // or 2 counts whole units ("2" becomes "3"); other ways add the scale weight ("1.2"
            // plus 0.35 gives "1.55").
            var model = BetchInOrOutStockInfos.FirstOrDefault(t => t.SpcId == item.SpecId);
            if (model != null)
            {
                if (model.WeightWay == 0 || model.WeightWay == 2)
                {
                    int.TryParse(model.InStockNumber, out var quantity);
                    model.InStockNumber = (quantity + 1).ToString();
                }
                else
                {
                    model.InStockNumber = (model.InStockNumber.ToDecimal() + item.ScaleWeight).ToString();
                }
            }
            else
            {
                // A new row starts on the first-in-first-out batch with quantity "1". Its PurPrice
                // from the item is overwritten just below by the price-mode rule.
                var info = new BetchInOrOutStockInfo
                {
                    Id = item.Id,
                    ProductName = item.pName,
                    SpcId = item.SpecId,
                    Batch = new QueryBatchList_InventoryBatch()
                    {
                        batchNo = LocalizationHelper.GetStringByValue("先进先出"),
                    },
                    CurrentStock = item.invQuantity,
                    InStockNumber = "1",
                    Price = item.SalePrice,
                    AvgPurchasePrice = item.AvgPurchasePrice,
                    LastPurchasePrice = item.LastPurchasePrice,

                    PurPrice = item.PurPrice.ToString("F4"),
                    UnitName = item.puName,
                    CoverImageAddress = item.CoverImageAddress,
                    BarCode = item.BarCode,
                    IsSelected = true,
                    AllPriceCallBack = AllPrice,
                    WeightWay = (int)item.WeightWay,
                    FirstInOut = Consts.BatchSelectedDefult
                };
                if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1)
                {
                    info.PurPrice = info.LastPurchasePrice.ToString("0.0000");
                }
                else
                {
                    info.PurPrice = info.AvgPurchasePrice.ToString("0.0000");
                }

                // A weighed item uses its weight as the quantity, e.g. "0.35" instead of "1".
                if (item.ScaleWeight > 0)
                    info.InStockNumber = item.ScaleWeight.ToString();
                if (first)
                {
                    BetchInOrOutStockInfos.Insert(0, info);
                }
                else
                    BetchInOrOutStockInfos.Add(info);
            }


            RefshSelectState();
            CaleType();
        }
    }

    public void AddBarCodeScaleProduct(BarCodeProductItem barCodeProductItem)
    {
        if (barCodeProductItem is null)
            return;
        // The scale code derived from the scanned barcode is matched against ScaleBarCode, and
        // unmatched codes are dropped. Otherwise the weight computed from the barcode becomes
        // ScaleWeight and the product is appended.
        var match = ProductBarCodeHelper.GetScaleBarCode(barCodeProductItem);
        var products = _productService.QueryProductByName(match);
        var item = products.FirstOrDefault(t => t.ScaleBarCode == match);
        if (item is null)
            return;
        var weight = ProductBarCodeHelper.GetScaleBarCodeProduct(item.Adapt<SelectProductModel>(), barCodeProductItem);
        item.ScaleWeight = weight;
        AddProductToList(item);
    }


    private void DelectedMethod(object item)
    {
        // A non-row argument removes nothing, but select-all and totals are still refreshed.
        if (item is BetchInOrOutStockInfo info)
        {
            BetchInOrOutStockInfos.Remove(info);
        }

        RefshSelectState();
        CaleType();
    }

    #region 计算内容


    /// <summary>
    /// Recomputes the selected count and totals and shows the hung-order badge when any hung order
    /// exists. The order button is set to hang (0) when the list has rows and to retrieve (1) when
    /// it is empty.
    /// </summary>
    private void CaleType()
    {
        var result = BetchInOrOutStockInfos.Where(t => t.IsSelected);
        InInventory = result.Count();
        AllPrice();

        if (AllOrder.Count > 0)
        {
            IsShowNumb = true;
        }
        else
        {
            IsShowNumb = false;
        }

        if (BetchInOrOutStockInfos.Count == 0)
        {
            OrderName = 1;
        }
        else
        {
            OrderName = 0;
        }
    }

    /// <summary>
    /// Sums only selected rows, with an empty quantity counting as 0: "2", "" and "1.5" give 3.5.
    /// This method is also handed to each row as AllPriceCallBack.
    /// </summary>
    public void AllPrice()
    {
        var result = BetchInOrOutStockInfos.Where(t => t.IsSelected);
        InInvertoryNumber =
            result.Sum(t => !string.IsNullOrEmpty(t.InStockNumber) ? decimal.Parse(t.InStockNumber) : 0);
        TotalPrice = result.Sum(t => t.PurPriceSubtotal).FormatCurrency();
    }

    #endregion

    #region 挂单取单

    public DelegateCommand OrderCommand => new DelegateCommand(OrderMethod);

    private int _orderName = 1; //0:挂单 1:取单

    public int OrderName
    {
        get => _orderName;
        set
        {
            if (_orderName == value)
            {
                return;
            }

            _orderName = value;
            OnPropertyChanged(nameof(OrderCommand));
            OnPropertyChanged(nameof(OrderName));
        }
    }

    private string _orderNumb;

    public string OrderNumb
    {
        get => _orderNumb;
        set
        {
            if (String.Equals(_orderNumb, value, StringComparison.Ordinal))
            {
                return;
            }

            _orderNumb = value;
            OnPropertyChanged(nameof(OrderNumb));
        }
    }

    private bool _isShowNumb;

    public bool IsShowNumb
    {
        get => _isShowNumb;
        set
        {
            if (_isShowNumb == value)
            {
                return;
            }

            _isShowNumb = value;
            OnPropertyChanged(nameof(IsShowNumb));
        }
    }

    /// <summary>
    /// Hung stock-out orders, rebuilt from the order service by InitOrder.
    /// </summary>
    private List<BatchOrderBase<List<BetchInOrOutStockInfo>>> _allOrder = new List<BatchOrderBase<List<BetchInOrOutStockInfo>>>();

    public List<BatchOrderBase<List<BetchInOrOutStockInfo>>> AllOrder
    {
        get => _allOrder;
        set
        {
            if (Equals(_allOrder, value))
            {
                return;
            }

            _allOrder = value;
            OnPropertyChanged(nameof(CheckCommand));
            OnPropertyChanged(nameof(CheckRollCommand));
            OnPropertyChanged(nameof(OrderCommand));
            OnPropertyChanged(nameof(AllOrder));
        }
    }

    private void InitOrder()
    {
        // Mutates the list in place, so the AllOrder setter and its notifications do not run.
        AllOrder.Clear();
        var result = _productOrderService.GetAllOrder(OrderEnum.StockOut);
        if (result != null && result.Count > 0)
        {
            OrderNumb = result.Count().ToString(CultureInfo.InvariantCulture);
            IsShowNumb = true;

            foreach (var item in result)
            {
                // Each stored value is the JSON written by OrderMethod. The store record's Id is
                // copied in because OnGetOrder and the chooser look orders up by it.
                var data = JsonConvert.DeserializeObject<BatchOrderBase<List<BetchInOrOutStockInfo>>>(item.Value);
                data.Id = item.Id;
                AllOrder.Add(data);
            }
        }
        else
        {
            IsShowNumb = false;
        }
    }

    private void OrderMethod()
    {
        // Hang branch: snapshots all rows, selected or not, with totals, user and time as JSON,
        // then clears the list. CaleType flips the button to retrieve, and InitOrder reloads the
        // badge count.
        if (OrderName == 0)
        {
            ///挂单
            var result = new BatchOrderBase<List<BetchInOrOutStockInfo>>();
            result.CreateUserName = Global.UserInfo.merchantName;
            result.Numb = InInvertoryNumber;
            result.TotalPrice = TotalPrice;
            result.Data = BetchInOrOutStockInfos.ToList();
            result.CreateDateTime = DateTime.Now;
            _productOrderService.Registration(OrderEnum.StockOut, JsonConvert.SerializeObject(result));
            BetchInOrOutStockInfos.Clear();

            CaleType();
            
            InitOrder();
        }
        else
        {
            //取单
            if (AllOrder.Count <= 0)
            {
                Toast.ShowTwo("暂无可取单");
                return;
            }

            // A single hung order is restored directly, without the chooser.
            if (AllOrder.Count == 1)
            {
                OnGetOrder(AllOrder[0].Id);
                return;
            }

            var allList = new List<ShowPosOrderItem>();
            foreach (var item in AllOrder)
            {
                var showPosOrder = new ShowPosOrderItem();
                showPosOrder.Id = item.Id;
                showPosOrder.Date = item.CreateDateTime.ToString();
                showPosOrder.Person = item.CreateUserName;
                showPosOrder.TotalCount = item.Numb;
                showPosOrder.TotalPrice = item.TotalPrice;
                showPosOrder.OrderItems = new List<OrderItem>();
                // The preview lists at most four entries: the first three rows by name and
                // quantity, then "..." when there are four or more rows. For example, six rows
                // show three names and an ellipsis.
                var count = item.Data.Select(t => t.IsSelected).Count();
                count = Math.Min(count, 4);
                for (int i = 0; i < count; i++)
                {
                    var bc = item.Data[i];
                    if (i < 3)
                    {
                        showPosOrder.OrderItems.Add(new OrderItem()
                        {
                            Name = bc.ProductName, Count = bc.InStockNumber,
                            EllipsisVisibility = Visibility.Collapsed
                        });
                    }
                    else
                    {
                        showPosOrder.OrderItems.Add(new OrderItem
                            { Name = "...", EllipsisVisibility = Visibility.Visible });
                    }
                }

                // With a single preview entry, the total line is hidden.
                if (showPosOrder.OrderItems.Count == 1)
                {
                    showPosOrder.TotalVisibility = Visibility.Collapsed;
                }

                allList.Add(showPosOrder);
            }

            // The chooser reports back through the static callbacks set in OnNavigatedTo.
            NavigationParameters param = new NavigationParameters();
            param.Add("Orders", allList);
            _navRegionManager.NavProductRegion("MaskHost", "取单", "ProductGetOrderView", "", "",
                param);
        }
    }

    private void OnDelectOrder(long orderId)
    {
        // Discards an order chosen in the chooser via PickUpOrder, the same call used after
        // restoring, then reloads.
        _productOrderService.PickUpOrder(orderId);
        InitOrder();
    }

    private void OnGetOrder(long orderId)
    {
        // Switches to hang mode first; CaleType in Completed sets it again from the rebuilt list.
        OrderName = 0;
        var order = AllOrder.FirstOrDefault(t => t.Id == orderId);
        // Products are re-queried by spec id so stock and prices are current, while batch,
        // quantity and selection come from the hung snapshot. Specs the query no longer returns
        // are dropped.
        var products = _productService.QueryProductByIds(order.Data.Select(t => t.SpcId));
        LoadingWindowHelper.ShowLoading("");
        try
        {
            // Rows are added later, at ContextIdle, while PickUpOrder and InitOrder below run
            // first. The order is held in a local before InitOrder rebuilds AllOrder. The catch
            // covers the scheduling and the order-service calls, not the queued action.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                foreach (var item in products)
                {
                    var productbase = order.Data.FirstOrDefault(t => t.SpcId == item.SpecId);
                    var info = new BetchInOrOutStockInfo
                    {
                        Id = item.Id,
                        ProductName = item.pName,
                        SpcId = item.SpecId,
                        Batch = productbase.Batch,
                        CurrentStock = item.invQuantity,
                        Price = item.SalePrice,
                        AvgPurchasePrice = item.AvgPurchasePrice,
                        LastPurchasePrice = item.LastPurchasePrice,
                        UnitName = item.puName,
                        CoverImageAddress = item.CoverImageAddress,
                        BarCode = item.BarCode,
                        WeightWay = (int)item.WeightWay,
                        IsSelected = productbase.IsSelected,
                        AllPriceCallBack = AllPrice
                    };
                    info.InStockNumber = productbase.InStockNumber;
                    if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1)
                    {
                        info.PurPrice = info.LastPurchasePrice.ToString("0.0000");
                    }
                    else
                    {
                        info.PurPrice = info.AvgPurchasePrice.ToString("0.0000");
                    }

                    BetchInOrOutStockInfos.Add(info);
                }
            })).Completed += (((sender, e) =>
            {
                RefshSelectState();
                CaleType();
                LoadingWindowHelper.CloseLoading();
            }));

            _productOrderService.PickUpOrder(orderId);
            InitOrder();
        }
        catch (System.Exception e)
        {
            LoadingWindowHelper.CloseLoading();
            _logger.Error($"批量出库取单异常：{e}");
        }
    }

    private void OnDelectAllOrder()
    {
        // Clears every hung stock-out order, then reloads.
        _productOrderService.ClearUpOrder(OrderEnum.StockOut);
        InitOrder();
    }

    /// <summary>
    /// 出库记录
    /// </summary>
    public void OutStockRecord()
    {
        NavigationParameters param = new NavigationParameters();
        // Opens the records view with the outbound operation type.
        param.Add("opType", BusinessTypeEnum.OutStock);
        _navRegionManager.NavProductRegion("MainSecondRegion", Strings.OutboundRecords, "RecordsView", "", "", param);
    }

    /// <summary>
    /// IHangOrder members. A hang is needed whenever rows exist. HangOrder relies on CaleType
    /// having set OrderName to 0 for a non-empty list, so OrderMethod takes the hang branch.
    /// </summary>
    public bool NeedHangOrder()
    {
        return BetchInOrOutStockInfos.Count > 0;
    }

    public void HangOrder()
    {
        OrderMethod();
    }

    #endregion

    #region 确认

    /// <summary>
    /// Checks the outbound permission, then Validation, then shows BatchInfoView with the type,
    /// selected count and total. The submit itself happens in OnBatchInfoViewCallback.
    /// </summary>
    private void ConfirmMethod()
    {
        //验证
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.outbound, true))
            return;
        if (!Validation())
        {
            return;
        }

        DialogParameters param = new DialogParameters();
        param.Add("StoreOpType", FenverelStoreOpType.BatchOut);
        param.Add("Type", SelectedItem);
        param.Add("InInventory", InInventory);
        param.Add("TotalPrice", TotalPrice);
        _dialogService.ShowDialog("BatchInfoView", param, OnBatchInfoViewCallback);
    }

    /// <summary>
    /// This is async void, so the steps that can fail are kept inside the try below; the steps
    /// before it only build the request.
    /// </summary>
    private async void OnBatchInfoViewCallback(IDialogResult dialogResult)
    {
        if (dialogResult.Result != ButtonResult.OK)
        {
            return;
        }

        bool isPrint = dialogResult.Parameters.GetValue<bool>("IsPrint");

        BatchWarehouseOutPara para = new BatchWarehouseOutPara();
        // The type id is sent as a number, and the reason is sent as remark only for an 'other'
        // type.
        para.businessType = SelectedItem.Id.ToInt();
        if (BusinessHelper.OrtherType(SelectedItem.Id))
        {
            para.remark = ortherReson;
        }

        para.outboundList = new List<OutboundVo>();
        // select is a deferred query over the live list. It is enumerated again after success,
        // before RemoveAll, so it still yields the rows that were sent.
        var select = BetchInOrOutStockInfos.Where(t => t.IsSelected);
        foreach (BetchInOrOutStockInfo info in select)
        {
            if (info.IsSelected)
            {
                var per = new OutboundVo();
                per.outboundQuantity = info.InStockNumber;
                // The default-batch marker is sent as an empty batch number; any chosen batch
                // number is sent as is.
                per.invBatchNo = info.Batch?.batchNo == Consts.BatchSelectedDefult ? "" : info.Batch?.batchNo;
                per.productId = info.Id;
                per.productSpecId = info.SpcId;
                para.outboundList.Add(per);
            }
        }

        LoadingWindowHelper.ShowLoading("");

        try
        {
            var result = await _productStockList.BatchWarehouseOut(para);
            if (result is { Success: true })
            {
                List<InventoryInfoReq> products = new List<InventoryInfoReq>();
                foreach (var item in select)
                {
                    InventoryInfoReq req = new InventoryInfoReq();

                    req.AvgPurchasePrice = item.PurPrice;
                    req.LastPurchasePrice = item.LastPurchasePrice.ToString();
                    // Local stock is written as current minus outbound, e.g. 10 and "3" give "7".
                    // The purchase price written is the row's PurPrice.
                    req.InvQuantity = (item.CurrentStock - item.InStockNumber.ToDecimal()).ToString();
                    req.ProductId = item.Id;
                    req.ProductSpecId = item.SpcId;
                    req.StoreId = Global.UserInfo.user_info.storeId;
                    req.TenantId = Global.UserInfo.user_info.tenantId;
                    products.Add(req);
                }

                _productStockService.UpdateCoverBatchSync(products);
                GCUtil.BigDataGC();

                LoadingWindowHelper.CloseLoading();
                // Printing comes before the removal because PrintTicket reads the selected rows
                // from the list; a print error is only logged.
                if (isPrint)
                {
                    try
                    {
                        PrintTicket(result);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"批量出库打印异常：{ex}");
                    }
                }

                // Only the rows just sent are removed; unselected rows stay for a later batch.
                BetchInOrOutStockInfos.RemoveAll(item => item.IsSelected);

                InventorySingleton.Instance.IsChangeInventory = true;
                Toast.Success("商品出库成功");
                // Init resets select-all and the button mode and reloads the types.
                Init();
            }
            else
            {
                LoadingWindowHelper.CloseLoading();
                Toast.Show(Strings.出库失败 + "：" + result.Message);
            }
        }
        catch (Exception e)
        {
            _logger.Error($"批量出库异常：{e}");
            Toast.Show(Strings.出库失败 + "：" + e.Message);
        }
        finally
        {
            // Closing again here covers the exception path; the success and failure branches have
            // already closed the overlay.
            LoadingWindowHelper.CloseLoading();
        }
    }

    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="batchWarehouseOutResponse"></param>
    private void PrintTicket(BatchWarehouseOutResponse batchWarehouseOutResponse)
    {
        // Builds ticket data from the server's outbound response and the still-selected rows, then
        // maps it to StockPrint for the printer service.
        var data = new InStockDetailModel();
        var ticket = new InvOutTicket(IntToTypeString.GetTypeByString(batchWarehouseOutResponse.OutboundResponse.businessTypeConvert)); //单据票据
        ticket.TicketType = PrintTicketEnum.InvOutTicket;
        ticket.IsReprinting = false; //是否是重打印
        ticket.StoreName = Global.UserInfo?.user_info?.storeName;
        ticket.Remark = batchWarehouseOutResponse.OutboundResponse.remark;
        data.CreateTime = batchWarehouseOutResponse.OutboundResponse.createTime;
        data.ReceiptNo = batchWarehouseOutResponse.OutboundResponse.receiptNo;
        data.Remark = batchWarehouseOutResponse.OutboundResponse.remark;
        data.BusinessTypeConvert =
            IntToTypeString.GetAllTypeByString(batchWarehouseOutResponse.OutboundResponse.businessTypeConvert);
        data.CreateUser = batchWarehouseOutResponse.OutboundResponse.createUser;
        //合计
        data.ProductCategoryNum = batchWarehouseOutResponse.OutboundResponse.productTotal.ToString(); //合计种类数
        // Minus signs are stripped from the totals, so "-5" prints as "5".
        data.Total =
            batchWarehouseOutResponse.OutboundResponse.outboundQuantity.Replace("-", ""); //合计数量
        data.TotalPrice =
            batchWarehouseOutResponse.OutboundResponse.outboundTotalPrice.Replace("-", ""); //合计金额
        // The business number is printed only for type codes "7" and "3".
        if (batchWarehouseOutResponse.OutboundResponse.businessTypeConvert == "7" ||
            batchWarehouseOutResponse.OutboundResponse.businessTypeConvert == "3")
        {
            data.BusinessNo = batchWarehouseOutResponse.OutboundResponse.businessNo; //业务表单号
        }

        // Purchase prices are hidden unless the purchase-price permission is "1".
        data.HidPurchasePrice = Global.CurBusinessPermission.PurchasePriceInquiry != "1";

        data.ReceiptList = new ObservableCollection<InvReceiptDetailInfo>();
        // Only selected rows are printed, each with its quantity and purchase subtotal.
        foreach (var item in BetchInOrOutStockInfos)
        {
            if (!item.IsSelected)
                continue;
            var rdetail = new InvReceiptDetailInfo();
            rdetail.ProductName = item.ProductName;
            rdetail.ActualInvNum = item.InStockNumber;
            rdetail.UnitName = item.UnitName; //单位
            rdetail.ProductTotalPrice = item.PurPriceSubtotal;
            data.ReceiptList.Add(rdetail);
        }

        ticket.Model = data;

        var stockPrint = data.Adapt<Printer.Core.Models.StockPrint>();
        stockPrint.TypeName = IntToTypeString.GetTypeByString(data.BusinessType);
        _printerModulsService.PrintInOrOutStock(stockPrint, true);
    }

    private bool Validation()
    {
        // Checks run in order: at least one selected row, then stock, then type.
        if (BetchInOrOutStockInfos.All(t => !t.IsSelected))
        {
            Toast.ShowTwo("请选择商品");
            return false;
        }

        if (Global.InventoryCache != null)
        {
            // When negative stock is not allowed, any listed row whose quantity exceeds its
            // current stock blocks the submit, e.g. stock 2 with quantity "3".
            if (!Global.InventoryCache.Negative)
            {
                if (BetchInOrOutStockInfos.Any(t => t.CurrentStock < t.InStockNumber.ToDecimal()))
                {
                    Toast.ShowTwo("库存数量不足");
                    return false;
                }
            }
        }


        if (SelectedItem == null || string.IsNullOrEmpty(SelectedItem?.Id))
        {
            Toast.Show("请选择出库类型", MessageBoxImage.None);
            return false;
        }

        return true;
    }

    #endregion

    #region 批次选择

    private void BatchSelectedClickMethod(BetchInOrOutStockInfo info)
    {
        if (info == null)
        {
            return;
        }

        // Opens the batch picker with the row's spec id, current batch, quantity and stock;
        // OnBatchCallback matches the result back by SpecId.
        DialogParameters param = new DialogParameters();
        param.Add("SpecId", info.SpcId);
        param.Add("Batch", info.Batch);
        param.Add("Num", info.InStockNumber);
        param.Add("Total", info.CurrentStock);
        _dialogService.ShowDialog("BatchSelectedView", param, OnBatchCallback);
    }

    private void OnBatchCallback(IDialogResult result)
    {
        if (result == null || result.Result != ButtonResult.OK)
        {
            return;
        }

        var batch = result.Parameters.GetValue<QueryBatchList_InventoryBatch>("Batch");
        if (batch != null)
        {
            var specId = result.Parameters.GetValue<long>("SpecId");
            var model = BetchInOrOutStockInfos.Where(x => x.SpcId == specId).FirstOrDefault();
            if (model == null)
            {
                return;
            }

            model.Batch = batch;
            // Picking the default batch restores the whole-stock residual and the price-mode
            // purchase price; a concrete batch uses its own purchase price text.
            if (model.Batch.batchNo == Consts.BatchSelectedDefult)
            {
                model.Batch.residualNum = model.CurrentStock;
                if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1)
                {
                    model.PurPrice = model.LastPurchasePrice.ToString("0.0000");
                }
                else
                {
                    model.PurPrice = model.AvgPurchasePrice.ToString("0.0000");
                }
            }
            else
            {
                model.PurPrice = batch.productPurchasePrice;
            }
        }
    }

    #endregion
}
