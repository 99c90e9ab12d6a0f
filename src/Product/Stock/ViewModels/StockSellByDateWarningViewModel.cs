/*
 * Edits one product's stock-quantity warning or shelf-life warning inside a navigation region.
 * OnNavigatedTo fills DataModel from the "jsondata" parameter, reading it as either a
 * ProductStockExtendDto or a ReplenishInfo depending on "singlewarn". QueryWarnInfo then loads the
 * product's saved settings and opens the stock or shelf-life tab according to
 * Global.InventoryCache. Ok builds an InvAuthoritySettingReq from the active tab, saves it through
 * SetSingleProductStock, and closes the MaskHost view on success. The view hands itself in through
 * LoadedCommand, and _currentView is later used for focusing and for reading the date picker, so
 * those steps depend on the view having loaded.
 */
using Cashier.Common.Global;
using Cashier.Common.Toast;
using Infrastructure.DTO.Product;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Product.Controls.Controls;
using Product.Core.Interfaces;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Stock.Model;
using Product.Stock.Views;
using Shared.Language.Strings;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Product.Stock.ViewModels;

public class StockSellByDateWarningViewModel : ProductBaseViewModel, INavigationAware
{
    private readonly IContainerProvider _containerProvider;
    private readonly IRegionManager _regionManager;
    private readonly IEventAggregator _eventAggregator;
    private readonly INavRegionManager _navRegionManager;
    private readonly IProductStockService _productStockService;

    private StockSellByDateWarningView _currentView;
    private InvAuthorityInfoModel _dataModel;
    /// <summary>
    /// Replacing the model also raises the command properties, so bindings fetch new command
    /// instances tied to the new model.
    /// </summary>
    public InvAuthorityInfoModel DataModel
    {
        get { return _dataModel; }
        set
        {
            if (Equals(_dataModel, value))
                return;
            _dataModel = value;
            this.RaisePropertyChanged(nameof(StockWarnCommand));
            this.RaisePropertyChanged(nameof(SellByDateWarnCommand));
            this.RaisePropertyChanged(nameof(SelectDateCommand));
            this.RaisePropertyChanged(nameof(CancelCommand));
            this.RaisePropertyChanged(nameof(ConfirmCommand));
            this.RaisePropertyChanged(nameof(DataModel));
        }
    }

    private bool isStockShelfLift;
    /// <summary>
    /// The value is copied into DataModel only when a model exists. Setting it to false moves focus
    /// to the safety-quantity box through SetTextFocus.
    /// </summary>
    public bool IsStockShelfLift
    {
        get => isStockShelfLift;
        set
        {
            if (isStockShelfLift == value)
                return;
            this.SetProperty(ref isStockShelfLift, value);
            if (DataModel != null)
            {
                DataModel.IsStockShelfLift = value;
                SetTextFocus();
            }
            this.RaisePropertyChanged(nameof(StockWarnCommand));
        }
    }

    /// <summary>
    /// The view passes itself as the command parameter; this is the only place _currentView is
    /// assigned.
    /// </summary>
    public DelegateCommand<StockSellByDateWarningView> LoadedCommand => new DelegateCommand<StockSellByDateWarningView>(LoadedMethod);

    public DelegateCommand CloseCommand => new DelegateCommand(Close);
    public DelegateCommand OkCommand => new DelegateCommand(Ok);

    public DelegateCommand StockWarnCommand => new DelegateCommand(StockWarn);

    public DelegateCommand SellByDateWarnCommand => new DelegateCommand(SellByDateWarn);

    public DelegateCommand SelectDateCommand => new DelegateCommand(SelectDateMethod);

    public DelegateCommand CancelCommand => new DelegateCommand(Cancel);

    public DelegateCommand ConfirmCommand => new DelegateCommand(Confirm);


    /// <summary>
    /// DataModel must exist before InitData runs, because InitData writes into its SellByDateList.
    /// </summary>
    public StockSellByDateWarningViewModel(IContainerProvider containerProvider, IRegionManager regionManager, IEventAggregator eventAggregator, INavRegionManager navRegionManager, IProductStockService productStockService)
    {
        _containerProvider = containerProvider;
        _regionManager = regionManager;
        _eventAggregator = eventAggregator;
        _navRegionManager = navRegionManager;
        _productStockService = productStockService;
        DataModel = new InvAuthorityInfoModel();
        InitData();
    }

    private void LoadedMethod(StockSellByDateWarningView currentView)
    {
        _currentView = currentView;
    }

    /// <summary>
    /// Ids 1, 2 and 3 stand for year, month and day. Ok sends the selected Id as ExpireType, and
    /// SellByDateWarn matches ExpireType back to these Ids. The year entry is the default
    /// selection.
    /// </summary>
    private void InitData()
    {
        DataModel.SellByDateList.Clear();
        DataModel.SellByDateList.Add(new LabelInfo { Id = 1, Name = Strings.年 });
        DataModel.SellByDateList.Add(new LabelInfo { Id = 2, Name = Strings.个月 });
        DataModel.SellByDateList.Add(new LabelInfo { Id = 3, Name = Strings.Day });

        DataModel.SelectSellByDate = DataModel.SellByDateList.FirstOrDefault();
    }


   


    /// <summary>
    /// Removes this view from the "MaskHost" region through the nav region manager.
    /// </summary>
    private void Close()
    {
        _navRegionManager.CloseNavMaskHostRegion("MaskHost", nameof(StockSellByDateWarningView));
    }

    /// <summary>
    /// The stock tab sends the safety quantity, with InventoryWarning "1" when shelf-lift is on and
    /// "2" otherwise. The shelf-life tab first asks for confirmation and then sends the shelf-life
    /// fields.
    /// </summary>
    private async void Ok()
    {
        InvAuthoritySettingReq req = new InvAuthoritySettingReq();
        if (DataModel.IsCheckStockWarnBtn)
        {
            req.CustomSafetyQuantity = DataModel.InvAuthorityInfo.CustomSafetyQuantity;
            req.InventoryWarning = DataModel.IsStockShelfLift ? "1" : "2";
        }
        else
        {
            var confirmDialog = new ShowMessageDialog
            {
                CustomTitle = Strings.ConfirmModify,
                CustomText = Strings.ShowMsgDialog2
            };
            bool? dialogResult = confirmDialog.ShowDialog();
            // A null result, from closing the dialog without choosing, counts as declined, and
            // nothing is sent.
            if (!(dialogResult ?? false))
            {
                return;
            }
            req.CustomShelfLife = DataModel.InvAuthorityInfo.CustomShelfLife;
            req.ExpireDays = DataModel.InvAuthorityInfo.ExpireDays;
            req.ExpireType = DataModel.SelectSellByDate.Id.ToString();
            req.ProductionDate = DataModel.ProductionDate;
            // ShelfLifeWarning codes "0", "1" and "2" match the codes SellByDateWarn reads back.
            // If none of the three flags is set, the field is left unset.
            if (DataModel.IsCloseExpire)
            {
                req.ShelfLifeWarning = "0";
            }
            else if (DataModel.IsExpireShelfLife)
            {
                req.ShelfLifeWarning = "1";
            }
            else if (DataModel.IsCustomExpire)
            {
                req.ShelfLifeWarning = "2";
            }
        }
        // The spec id is set on both paths and identifies which product the settings apply to.
        req.ProductSpecId = DataModel.SpecId;
        LoadingWindowHelper.ShowLoading("预警设置中");
        var result = await _productStockService.SetSingleProductStock(req);
        LoadingWindowHelper.CloseLoading();
        await Task.Delay(200);
        // On failure a toast appears only when the response carries a non-empty message; otherwise
        // the view stays open with no feedback.
        if (result != null && result.Success)
        {
            Toast.ShowTwo("商品预警设置成功");
            // 关闭对话框
            Close();
        }
        else if (!string.IsNullOrEmpty(result?.Message))
        {
            Toast.ShowTwo(result?.Message);
        }
    }

    #region 库存预警
    /// <summary>
    /// InventoryWarning "1" or "2" sets the shelf-lift toggle, while "0" or any other value leaves
    /// it unchanged. For products that are not weighed, the decimal part of the safety quantity is
    /// dropped, so "12.50" becomes "12".
    /// </summary>
    private void StockWarn()
    {
        DataModel.IsCheckStockWarnBtn = true;
        DataModel.IsCheckSellByDateWarnBtn = false;
        switch (DataModel.InvAuthorityInfo.InventoryWarning)
        {
            case "1":
                IsStockShelfLift = true;
                break;
            case "2":
                IsStockShelfLift = false;
                break;
            case "0":
                break;
        }
        if (!DataModel.IsWeighWay && !string.IsNullOrEmpty(DataModel.InvAuthorityInfo.CustomSafetyQuantity))
        {
            var index = DataModel.InvAuthorityInfo.CustomSafetyQuantity.IndexOf('.');
            if (index >= 0)
            {
                DataModel.InvAuthorityInfo.CustomSafetyQuantity =
                    DataModel.InvAuthorityInfo.CustomSafetyQuantity.Substring(0, index);
            }
        }
        // This reads _currentView, so the view must already have run LoadedCommand.
        SetTextFocus();
    }

    #endregion

    #region 保质期预警
    /// <summary>
    /// ExpireType is matched against the Ids 1 to 3 from InitData. When no entry matches, the day
    /// unit (Id 3) is used. Only the flag for the saved ShelfLifeWarning code is set true; the
    /// other two are not reset here.
    /// </summary>
    private void SellByDateWarn()
    {
        DataModel.IsCheckStockWarnBtn = false;
        DataModel.IsCheckSellByDateWarnBtn = true;
        DataModel.SelectSellByDate = DataModel.SellByDateList?.FirstOrDefault(f => f.Id == DataModel.InvAuthorityInfo.ExpireType.ToInt());
        if (DataModel.SelectSellByDate == null)
        {
            DataModel.SelectSellByDate = DataModel.SellByDateList?.FirstOrDefault(f => f.Id == 3);
        }
        switch (DataModel.InvAuthorityInfo.ShelfLifeWarning)
        {
            case "0":
                DataModel.IsCloseExpire = true;
                break;
            case "1":
                DataModel.IsExpireShelfLife = true;
                break;
            case "2":
                DataModel.IsCustomExpire = true;
                break;
        }
        if (!string.IsNullOrEmpty(DataModel.InvAuthorityInfo?.ProductionDate))
        {
            // If parsing fails, TryParse yields DateTime.MinValue, so the date shows as
            // "0001-01-01" with Year 1, Month 1 and Day 1.
            DateTime.TryParse(DataModel.InvAuthorityInfo.ProductionDate, out var dateTime);
            DataModel.ProductionDate = dateTime.ToString("yyyy-MM-dd");
            DataModel.Year = dateTime.Year;
            DataModel.Month = dateTime.Month;
            DataModel.Day = dateTime.Day;
        }
        else
        {
            DataModel.ProductionDate = string.Empty;
        }
    }


    #endregion

    #region 查询库存或保质期预警信息
    /// <summary>
    /// Tab buttons are hidden first, and Verify shows them again only when both warning types are
    /// enabled. For batch entry (IsShowStockWarn true), Verify is skipped and only the title is
    /// set.
    /// </summary>
    private async void QueryWarnInfo()
    {
        DataModel.IsVisTabBtn = false;
        if (!DataModel.IsShowStockWarn)
        {
            if (!Verify())
            {
                return;
            }
        }
        else
        {
            DataModel.TitleText = Strings.EarlyWarning;
        }
        InvAuthorityInfoReq req = new InvAuthorityInfoReq();

        req.productSpecId = DataModel.SpecId;
        var result = await _productStockService.GetSingleProductStock(req);
        // A null response or empty Data gives an empty result model, so the tab methods below
        // still have an InvAuthorityInfo to read.
        if (result != null && !string.IsNullOrEmpty(result.Data))
        {
            DataModel.InvAuthorityInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<InvAuthorityInfoResultModel>(result.Data);
        }
        else
        {
            DataModel.InvAuthorityInfo = new InvAuthorityInfoResultModel();
        }

        // Both clauses need a non-null cache with InventoryWarning on, so the stock tab opens in
        // exactly that case; otherwise the shelf-life tab opens.
        if ((Global.InventoryCache != null && Global.InventoryCache.InventoryWarning && Global.InventoryCache.WarningDaysType) ||
            (Global.InventoryCache != null && Global.InventoryCache.InventoryWarning))
        {
            StockWarn();
        }
        else
        {
            SellByDateWarn();
        }

    }

    /// <summary>
    /// With both warnings enabled the tab buttons are shown; with only one, that tab's title is
    /// set. With neither, the view closes, a toast appears, and false makes QueryWarnInfo stop
    /// before requesting anything.
    /// </summary>
    private bool Verify()
    {
        if (Global.InventoryCache != null && Global.InventoryCache.InventoryWarning && Global.InventoryCache.WarningDaysType)
        {
            DataModel.IsVisTabBtn = true;
        }
        else if (Global.InventoryCache != null && Global.InventoryCache.InventoryWarning)
        {
            DataModel.TitleText = Strings.Inventori;
        }
        else if (Global.InventoryCache != null && Global.InventoryCache.WarningDaysType)
        {
            DataModel.TitleText = Strings.InventorySettingsT6;
        }
        else
        {
            Close();
            Toast.ShowTwo("请先开启库存或保质期预警");
            return false;
        }
        return true;
    }

    #endregion

    #region 日期

    /// <summary>
    /// Opens the picker and preloads it with the current production date, if there is one.
    /// </summary>
    private void SelectDateMethod()
    {
        DataModel.IsShowDateTime = true;
        if (!string.IsNullOrEmpty(DataModel.ProductionDate))
        {
            DateTime.TryParse(DataModel.ProductionDate, out var dateTime);
            DataModel.SelectDate = DataModel.ProductionDate;
        }
    }
    private void SelectDateCallBack(DateTime dt)
    {
        DataModel.ProductionDate = dt.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Hides the picker and leaves ProductionDate unchanged.
    /// </summary>
    private void Cancel()
    {
        DataModel.IsShowDateTime = false;
    }

    /// <summary>
    /// Future dates are rejected and the picker stays open. The picked date parses to midnight, so
    /// today's date is never later than DateTime.Now and is accepted.
    /// </summary>
    private void Confirm()
    {
        _currentView.dsPicker.SetDateTime();
        DataModel.SelectDate = _currentView.dsPicker.SelectDate.ToString("yyyy-MM-dd");
        if (DataModel.SelectDate.ToDateTime() > DateTime.Now)
        {
            Toast.ShowTwo("生产日期不能大于当前时间");
            return;
        }
        DataModel.ProductionDate = DataModel.SelectDate;
        DataModel.IsShowDateTime = false;
    }

    #endregion

    /// <summary>
    /// Focus goes to the safety-quantity box only when shelf-lift is off, and its text is selected
    /// so typing replaces it.
    /// </summary>
    private void SetTextFocus()
    {
        if (!IsStockShelfLift)
        {
            _currentView.txtCustomSafeQuantity.Focus();
            _currentView.txtCustomSafeQuantity.SelectAll();
        }
    }
    /// <summary>
    /// Returning true lets the region reuse this existing instance for every navigation to the
    /// view.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        DataModel.IsShowStockWarn = false;
    }

    /// <summary>
    /// When "singlewarn" is true, the JSON is a ReplenishInfo: string ids go through ToLong and
    /// IsShowStockWarn is set true. Otherwise it is a ProductStockExtendDto, and pType 1 marks the
    /// product as weighed.
    /// </summary>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        bool isFromBatchPage = navigationContext.Parameters.GetValue<bool>("singlewarn");
        var json = navigationContext.Parameters.GetValue<string>("jsondata");
        if (!string.IsNullOrEmpty(json))
        {
            if (!isFromBatchPage)
            {
                var result = Newtonsoft.Json.JsonConvert.DeserializeObject<ProductStockExtendDto>(json);
                DataModel.ProductId = result.ProductId;
                DataModel.SpecId = result.SpecId;
                DataModel.PName = result.pName;
                DataModel.BarCode = result.BarCode;
                DataModel.CoverImageAddress = result.CoverImageAddress;
                DataModel.GoodsBitmapImage =
                    Cashier.Common.Util.ResourceUtil.BuildOssmapImageUrl(result.CoverImageAddress,
                        true);
                DataModel.BatchFlag = result.BatchFlag;
                DataModel.WeightWay = result.WeightWay;
                DataModel.PType = result.pType;
                DataModel.IsWeighWay = result.pType == 1;
                DataModel.IsShowStockWarn = false;
            }
            else
            {
                var result = Newtonsoft.Json.JsonConvert.DeserializeObject<ReplenishInfo>(json);
                DataModel.ProductId = result.ProductId.ToLong();
                DataModel.SpecId = result.ProductSpecId.ToLong();
                DataModel.PName = result.ProductName;
                DataModel.BarCode = result.ProductBarCode;
                DataModel.CoverImageAddress = result.CoverImageAddress;
                DataModel.GoodsBitmapImage = result.GoodsBitmapImage;
                DataModel.IsShowStockWarn = true;
            }
        }

        // The query runs even when no JSON arrived, using whatever SpecId DataModel already holds.
        QueryWarnInfo();
    }
}
