/*
 * View model for a single-product stock count dialog, where the user enters a counted quantity, a
 * new weighted purchase price and an operation type. OnNavigatedTo fills the product fields from a
 * JSON ProductDetailInfo, loads the operation types and formats the price text. Edits to the
 * quantity or price recompute the displayed change in quantity and money. Picking an "other" type
 * opens a TypeSelectedView that returns a reason through SelectTypeCallBack. Ok validates the
 * input and sends one InvCheckVo through IProductStockList. On success it updates the local stock
 * list, publishes a refresh event and closes; Close resets the fields first, since
 * IsNavigationTarget returns true and Prism reuses this instance.
 */
using Cashier.Common;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Mapster;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Infrastructure;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Model.Stock;
using Product.Main.Views;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;

namespace Product.Main.ViewModel;

public class MakeAnInventoryViewModel : ProductBaseViewModel, INavigationAware
{
    private readonly IContainerProvider _containerProvider;
    private readonly IRegionManager _regionManager;
    private readonly IEventAggregator _eventAggregator;
    private readonly INavRegionManager _navRegionManager;
    private readonly IProductStockService _productStockService;
    private readonly IProductStockList _productStockList;

    /// <summary>
    /// View captured by Loaded; it stays null until the view's loaded command has run, and
    /// SetTextFocus skips its work while it is null.
    /// </summary>
    private MakeAnInventoryView _currentView;

    #region 字段

    private long productId;
    private long specId;
    private string? pName;
    private string? barCode;
    private string? goodsBitmapImage;
    private decimal unitId;
    private string? puName;
    private decimal avgPurchasePrice;
    private decimal lastPurchasePrice;
    private decimal invQuantity;
    /// <summary>
    /// Kept as text because it is bound to an input box; ComputeTotalMoney parses it with the
    /// invariant culture.
    /// </summary>
    private string? afterInvQuantity;
    private decimal? _afterAvgPurchasePrice;
    private bool _isAfterAvgPurchasePriceFocused;
    /// <summary>
    /// Text bound to the price input; it is kept separate from the numeric _afterAvgPurchasePrice
    /// so partial or formatted input can be shown.
    /// </summary>
    private string _afterAvgPurchasePriceDisplay;
    private ObservableCollection<ComboxItemModel> inTypeList = new ObservableCollection<ComboxItemModel>();
    private ComboxItemModel selectedInvTypeItem;
    public string ortherReson;
    private string? _checkChangeNum;
    private string? _checkChangeMoney;
    private bool _isWeigh;
    private bool _showPurchasePriceInquiry;
    #endregion 字段

    #region 属性

    /// <summary>
    /// 商品id
    /// </summary>
    public long ProductId
    {
        get => productId;

        set
        {
            if (productId == value)
            {
                return;
            }

            SetProperty(ref productId, value);
        }
    }

    /// <summary>
    /// 规格id
    /// </summary>
    public long SpecId
    {
        get => specId;

        set
        {
            if (specId == value)
            {
                return;
            }

            SetProperty(ref specId, value);
        }
    }

    /// <summary>
    /// 商品名称（中文）
    /// </summary>
    public string? PName
    {
        get => pName;

        set
        {
            if (string.Equals(pName, value))
            {
                return;
            }

            SetProperty(ref pName, value);
        }
    }

    /// <summary>
    /// 条码
    /// </summary>
    public string? BarCode
    {
        get => barCode;

        set
        {
            if (string.Equals(barCode, value))
            {
                return;
            }

            SetProperty(ref barCode, value);
        }
    }

    /// <summary>
    /// 商品图片显示
    /// </summary>
    public string? GoodsBitmapImage
    {
        get => goodsBitmapImage;

        set
        {
            if (string.Equals(goodsBitmapImage, value))
            {
                return;
            }

            SetProperty(ref goodsBitmapImage, value);
        }
    }

    /// <summary>
    /// 商品单位id
    /// </summary>
    public decimal UnitId
    {
        get => unitId;

        set
        {
            if (decimal.Equals(unitId, value))
            {
                return;
            }

            SetProperty(ref unitId, value);
        }
    }

    /// <summary>
    /// 库存单位
    /// </summary>
    public string? PuName
    {
        get => puName;

        set
        {
            if (string.Equals(puName, value))
            {
                return;
            }

            SetProperty(ref puName, value);
        }
    }

    /// <summary>
    /// 原加权进价
    /// </summary>
    public decimal AvgPurchasePrice
    {
        get => avgPurchasePrice;

        set
        {
            if (decimal.Equals(avgPurchasePrice, value))
            {
                return;
            }

            SetProperty(ref avgPurchasePrice, value);

            RaisePropertyChanged(nameof(AvgPurchasePrice));
        }
    }

    /// <summary>
    /// 上次进价
    /// </summary>
    public decimal LastPurchasePrice
    {
        get => lastPurchasePrice;

        set
        {
            if (decimal.Equals(lastPurchasePrice, value))
            {
                return;
            }

            SetProperty(ref lastPurchasePrice, value);
        }
    }

    /// <summary>
    /// 原库存数量
    /// </summary>
    public decimal InvQuantity
    {
        get => invQuantity;

        set
        {
            if (decimal.Equals(invQuantity, value))
            {
                return;
            }

            SetProperty(ref invQuantity, value);
        }
    }

    /// <summary>
    /// 调整后数量
    /// </summary>
    public string? AfterInvQuantity
    {
        get => afterInvQuantity;

        set
        {
            if (string.Equals(afterInvQuantity, value))
            {
                return;
            }

            SetProperty(ref afterInvQuantity, value);

            // Each change of the counted quantity refreshes CheckChangeNum and CheckChangeMoney.
            ComputeTotalMoney();
        }
    }

    /// <summary>
    /// 默认调整后加权进价，对应 t_product_spec.check_amount
    /// </summary>
    public decimal? AfterAvgPurchasePrice
    {
        get => _afterAvgPurchasePrice;
        set
        {
            if (Nullable.Equals(_afterAvgPurchasePrice, value))
                return;

            // ComputeTotalMoney runs only when SetProperty reports an actual change.
            if (SetProperty(ref _afterAvgPurchasePrice, value))
            {
                ComputeTotalMoney();
            }
        }
    }

    public string AfterAvgPurchasePriceDisplay
    {
        get
        {
            return _afterAvgPurchasePriceDisplay;
        }
        set
        {
            if (_afterAvgPurchasePriceDisplay != value)
            {
                _afterAvgPurchasePriceDisplay = value;

                OnPropertyChanged(nameof(CloseCommand));
                RaisePropertyChanged(nameof(AfterAvgPurchasePriceDisplay));

                // Input with more than four decimals is cut back: "1.234567" has its dot at index
                // 1 and six digits after it, so it becomes "1.2345". The early return skips
                // parsing, so the numeric price keeps its previous value for that keystroke.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    int dotIndex = value.IndexOf('.');
                    if (dotIndex != -1 && (value.Length - dotIndex - 1) > 4)
                    {
                        _afterAvgPurchasePriceDisplay = value.Substring(0, dotIndex + 5);

                        OnPropertyChanged(nameof(CloseCommand));
                        RaisePropertyChanged(nameof(AfterAvgPurchasePriceDisplay));
                        return;
                    }
                }

                // The backing field is written directly rather than through AfterAvgPurchasePrice,
                // so the totals are recomputed once at the end instead of twice.
                if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal newValue))
                {
                    if (_afterAvgPurchasePrice != newValue)
                    {
                        _afterAvgPurchasePrice = newValue;

                        RaisePropertyChanged(nameof(AfterAvgPurchasePrice));
                    }
                }
                else
                {
                    // Blank text clears the price to null. Text that is not blank and cannot be
                    // parsed leaves the previous numeric value in place.
                    if (string.IsNullOrWhiteSpace(value) && _afterAvgPurchasePrice != null)
                    {
                        _afterAvgPurchasePrice = null;

                        RaisePropertyChanged(nameof(AfterAvgPurchasePrice));
                    }
                }

                ComputeTotalMoney();
            }
        }
    }

    /// <summary>
    /// While the box has focus, an empty display is filled with the raw invariant value so it can
    /// be edited. When focus leaves, the display is rebuilt from the numeric value through
    /// AmountHelper, or emptied if there is none.
    /// </summary>
    public void UpdateAfterAvgPurchasePriceDisplay(bool isFocused)
    {
        _isAfterAvgPurchasePriceFocused = isFocused;
        if (isFocused)
        {
            if (string.IsNullOrEmpty(_afterAvgPurchasePriceDisplay) && _afterAvgPurchasePrice.HasValue)
            {
                _afterAvgPurchasePriceDisplay = _afterAvgPurchasePrice.Value.ToString(CultureInfo.InvariantCulture);
            }
        }
        else
        {
            if (!_afterAvgPurchasePrice.HasValue)
            {
                _afterAvgPurchasePriceDisplay = string.Empty;
            }
            else
            {
                _afterAvgPurchasePriceDisplay = AmountHelper.FormatPurPriceDisplayValue(_afterAvgPurchasePrice.Value.ToDecimal());
            }
        }

        RaisePropertyChanged(nameof(AfterAvgPurchasePriceDisplay));
    }

    /// <summary>
    /// 库存操作类型
    /// </summary>
    public ObservableCollection<ComboxItemModel> InTypeList
    {
        get => inTypeList;
        set
        {
            if (Equals(inTypeList, value))
                return;
            SetProperty(ref inTypeList, value);
        }
    }

    /// <summary>
    /// 当前选中的选项
    /// </summary>
    public ComboxItemModel SelectedInvTypeItem
    {
        get => selectedInvTypeItem;
        set
        {
            if (Equals(selectedInvTypeItem, value))
                return;
            SetProperty(ref selectedInvTypeItem, value);
            // Every real selection change, including a change to null, runs InTypeSelectChanged,
            // which returns at once for null.
            InTypeSelectChanged();
        }
    }

    /// <summary>
    /// 其它原因
    /// </summary>
    public string? OrtherReson
    {
        get => ortherReson;

        set
        {
            if (string.Equals(ortherReson, value))
            {
                return;
            }

            SetProperty(ref ortherReson, value);
        }
    }

    /// <summary>
    /// 盘点变动数量
    /// </summary>
    public string? CheckChangeNum
    {
        get => _checkChangeNum;

        set
        {
            if (string.Equals(_checkChangeNum, value))
            {
                return;
            }

            SetProperty(ref _checkChangeNum, value);
        }
    }

    /// <summary>
    /// 盘点变动金额
    /// </summary>
    public string? CheckChangeMoney
    {
        get => _checkChangeMoney;

        set
        {
            if (string.Equals(_checkChangeMoney, value))
            {
                return;
            }

            SetProperty(ref _checkChangeMoney, value);
        }
    }

    /// <summary>
    /// 是否是称重商品
    /// </summary>
    public bool IsWeigh
    {
        get => _isWeigh;

        set
        {
            if (_isWeigh == value)
            {
                return;
            }

            SetProperty(ref _isWeigh, value);
        }
    }
    public bool ShowPurchasePriceInquiry
    {
        get => _showPurchasePriceInquiry;

        set
        {
            if (_showPurchasePriceInquiry == value)
            {
                return;
            }

            SetProperty(ref _showPurchasePriceInquiry, value);
        }
    }

    #endregion 属性

    #region ICommand

    /// <summary>
    /// 初始化命令
    /// </summary>
    public DelegateCommand<MakeAnInventoryView> LoadedCommand
    {
        get
        {
            // A new DelegateCommand is created on each read of this property; the same applies to
            // OkCommand and CloseCommand.
            return new DelegateCommand<MakeAnInventoryView>(Loaded);
        }
    }

    /// <summary>
    /// 确认命令
    /// </summary>
    public DelegateCommand OkCommand
    {
        get
        {
            return new DelegateCommand(Ok);
        }
    }

    /// <summary>
    /// 关闭命令
    /// </summary>
    public DelegateCommand CloseCommand
    {
        get
        {
            return new DelegateCommand(Close);
        }
    }

    #endregion ICommand

    #region

    public MakeAnInventoryViewModel(
        IContainerProvider containerProvider,
        IRegionManager regionManager,
        IEventAggregator eventAggregator,
        INavRegionManager navRegionManager,
        IProductStockService productStockService,
        IProductStockList productStockList
        )
    {
        _containerProvider = containerProvider;
        _regionManager = regionManager;
        _eventAggregator = eventAggregator;
        _navRegionManager = navRegionManager;
        _productStockService = productStockService;
        _productStockList = productStockList;
    }
    #endregion

    #region 方法

    /// <summary>
    /// Stores the view so SetTextFocus can reach txtAfterInvQuantity, then focuses it. Focusing
    /// from OnNavigatedTo has no effect on the first open, because the view is not known yet.
    /// </summary>
    private void Loaded(MakeAnInventoryView currentView)
    {
        this._currentView = currentView;
        SetTextFocus();
    }

    /// <summary>
    /// 初始化商品库存操作类型
    /// </summary>
    private async void Init()
    {
        // Clearing first stops repeated navigations to this reused instance from adding duplicate
        // entries.
        InTypeList.Clear();

        InvOperateDictReq req = new InvOperateDictReq
        {
            BusinessType = 7 // 库存操作类型
        };

        var res = await _productStockService.GetOperateDict(req);
        if (res != null && res.DataList != null && res.DataList.Any())
        {
            foreach (var item in res.DataList)
            {
                InTypeList.Add(new ComboxItemModel
                {
                    Id = !string.IsNullOrEmpty(item.OperateType) ? item.OperateType : item.BusinessType?.ToString(),
                    Name = LocalizationHelper.GetString(item.OperateName)
                });
            }
            // Assigning through the property runs InTypeSelectChanged, so a first entry of the
            // "other" kind immediately opens the type selection view.
            SelectedInvTypeItem = InTypeList.FirstOrDefault();
        }
    }

    /// <summary>
    /// 商品库存操作类型选择改变时触发
    /// </summary>
    private void InTypeSelectChanged()
    {
        if (SelectedInvTypeItem == null)
            return;

        // Only "other" types need a reason, so only they open TypeSelectedView; the other types
        // are simply kept as selected.
        if (OrtherType(SelectedInvTypeItem.Id))
        {
            if (string.IsNullOrEmpty(OrtherReson))
            {
                // 操作类型是其他需要手动输入其他原因，嵌套显示的时候下拉框又会嫁到第一个选项。
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new System.Action(() =>
                {
                    // This is queued on the dispatcher, so the selection is cleared only after the
                    // current setter and binding update have finished.
                    System.Threading.Tasks.Task.Delay(30).Wait();
                    SelectedInvTypeItem = null;
                }));
            }

            NavigationParameters navigationParameters = new NavigationParameters();
            TypeSelectedPara selectedPara = new TypeSelectedPara();
            selectedPara.Items = InTypeList.ToList();
            // The current reason is passed on so the selection view can prefill it when the type
            // is chosen again.
            selectedPara.Reason = ortherReson;

            selectedPara.Placeholder = Strings.TypeSelectTip1;
            selectedPara.Title = Strings.TypeSelectTip2;

            navigationParameters.Add("para", selectedPara);
            navigationParameters.Add("closeRegion", true);
            // The chosen item and the typed reason come back through SelectTypeCallBack.
            navigationParameters.Add("callBack", new Action<ComboxItemModel, string>(SelectTypeCallBack));

            // payresultregion
            _navRegionManager.NavProductRegion("PayResultRegion", "", "TypeSelectedView", "", "", navigationParameters);
        }
    }

    /// <summary>
    /// 选择类型后返回回调函数
    /// </summary>
    /// <param name="comboxItem"></param>
    private void SelectTypeCallBack(ComboxItemModel comboxItem, string reason)
    {
        if (OrtherType(comboxItem.Id))
        {
            ortherReson = reason;
            // The reason is written to the field, which raises no change notification. The
            // selection is then set to the entry in InTypeList with the same Id, not to the
            // instance the callback passed in.
            SelectedInvTypeItem = InTypeList.Where(x => x.Id == comboxItem.Id)?.FirstOrDefault();
        }
        else
        {
            SelectedInvTypeItem = comboxItem;
        }
    }

    /// <summary>
    /// 计算预计变动数量
    /// </summary>
    private void ComputeTotalMoney()
    {
        // "-" is shown whenever the quantity is empty or unparsable; the money also stays "-"
        // while no price is set.
        CheckChangeNum = "-";
        CheckChangeMoney = "-";

        decimal afterQuantity = 0;
        if (!string.IsNullOrEmpty(AfterInvQuantity) && decimal.TryParse(AfterInvQuantity, NumberStyles.Any, CultureInfo.InvariantCulture, out afterQuantity))
        {
            // Worked example: InvQuantity 10 and AfterInvQuantity "12.5" give "2.5". The "0.###"
            // format keeps at most three decimals and drops trailing zeros.
            CheckChangeNum = (afterQuantity - InvQuantity).ToString("0.###", CultureInfo.CurrentCulture);

            if (AfterAvgPurchasePrice != null)
            {
                // Money change is the new value minus the old value. With AfterAvgPurchasePrice 3
                // and AvgPurchasePrice 2, that is 12.5 × 3 − 10 × 2 = 17.5, shown as "17.5000"
                // under an en-US culture.
                CheckChangeMoney = (afterQuantity * AfterAvgPurchasePrice.Value - (InvQuantity * AvgPurchasePrice)).ToString("N4", CultureInfo.CurrentCulture);
            }
        }
    }

    /// <summary>
    /// 确认
    /// </summary>
    private async void Ok()
    {
        // The checks run in a fixed order (quantity, type, price), and only the first failing one
        // is reported.
        if (string.IsNullOrEmpty(AfterInvQuantity))
        {
            Toast.Show(Strings.StockCheckTip5);
            return;
        }

        if (SelectedInvTypeItem == null)
        {
            Toast.Show(Strings.StockCheckTip3);
            return;
        }

        if (AfterAvgPurchasePrice == null)
        {
            Toast.Show(Strings.StockCheckTip7);
            return;
        }

        // 执行批量盘点
        BatchWarehouseCheckPara para = new BatchWarehouseCheckPara();
        para.checkType = SelectedInvTypeItem.Id;

        // The memo is sent only for "other" types; for the others invCheckMemo is left unset.
        if (OrtherType(SelectedInvTypeItem.Id))
        {
            para.invCheckMemo = ortherReson;
        }
        para.invCheckList = new List<InvCheckVo>();

        InvCheckVo invCheck = new InvCheckVo
        {
            productId = ProductId,
            productSpecId = SpecId,
            checkAmount = AfterAvgPurchasePrice.ToString(),
            checkQuantity = AfterInvQuantity,
            lossAmount = CheckChangeMoney.ToDecimal(),
            lossNumber = CheckChangeNum.ToDecimal()
        };
        para.invCheckList.Add(invCheck);

        LoadingWindowHelper.ShowLoading("");
        // The loading overlay is shown for the length of the server call and closed as soon as it
        // returns, before the result is checked.
        StockCheckResponse response = await _productStockList.BatchWarehouseCheck(para);
        LoadingWindowHelper.CloseLoading();

        if (response != null && response.Success)
        {
            Toast.Success(Strings.StockCheckSuccess);

            // 跟新
            _productStockList.UpdateInventory(SpecId, ProductId, AfterInvQuantity.ToDecimal(),
                AfterAvgPurchasePrice.ToString(), AfterAvgPurchasePrice.ToString());

            var sb = new StringBuilder();
            // The payload is "price,quantity", for example "3.5,12". The price is read from the
            // nullable through !.Value, which the earlier null check permits.
            sb.Append($"{AfterAvgPurchasePrice!.Value},");
            sb.Append($"{AfterInvQuantity}");
            _eventAggregator.GetEvent<ProductDetailInfoRefreshEvent>().Publish(sb.ToString());

            Close();
        }
        else
        {
            // The server message is appended to the failure text when there is one; otherwise a
            // generic failure text is shown.
            if (!string.IsNullOrEmpty(response?.Message))
            {
                Toast.Show($"{Strings.StockCheckFail1}{response?.Message}");
            }
            else
            {
                Toast.Show(Strings.StockCheckFail);
            }
        }
    }

    /// <summary>
    /// 关闭当前界面
    /// </summary>
    private void Close()
    {
        // The fields are reset before closing because IsNavigationTarget returns true, so Prism
        // shows this same instance on the next open.
        Clear();
        _navRegionManager.CloseNavMaskHostRegion("MaskHost", "MakeAnInventoryView", false);
    }

    /// <summary>
    /// 判断是否是其他类型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool OrtherType(string id)
    {
        // Worked example: the ids "9" and "XQTYY" both count as "other", while "1" does not.
        return id == "9" || id.Contains("QTYY");
    }

    /// <summary>
    /// 聚焦
    /// </summary>
    private void SetTextFocus()
    {
        if (_currentView != null)
        {
            _currentView.txtAfterInvQuantity.Focus();
            _currentView.txtAfterInvQuantity.SelectAll();
        }
    }

    /// <summary>
    /// 清除
    /// </summary>
    private void Clear()
    {
        AfterAvgPurchasePrice = null;
        UpdateAfterAvgPurchasePriceDisplay(false);
        // Setting the quantity runs ComputeTotalMoney, which writes "-". The two clears below must
        // come after it so the fields end up empty.
        AfterInvQuantity = string.Empty;
        CheckChangeMoney = string.Empty;
        CheckChangeNum = string.Empty;
        ortherReson = string.Empty;
        // Clearing the selection runs InTypeSelectChanged, which returns at once for null.
        SelectedInvTypeItem = null;
    }

    #endregion 方法

    #region 页面导航

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning true lets Prism reuse this instance, so state left from a previous product
        // stays until Close clears it.
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {

    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        var jsondata = navigationContext.Parameters.GetValue<string>("jsondata");
        if (!string.IsNullOrEmpty(jsondata))
        {
            var model = JsonConvert.DeserializeObject<ProductDetailInfo>(jsondata);
            this.ProductId = model.Id;
            this.SpecId = model.SpecId;
            this.PName = model.PName;
            this.BarCode = model.BarCode;
            this.PuName = model.PuName;
            this.UnitId = model.PuId;
            this.GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(model.CoverImageAddress, true);
            // The stored original price goes through the display formatter and back to decimal,
            // while AfterAvgPurchasePrice below takes the unformatted value.
            this.AvgPurchasePrice = AmountHelper.FormatPurPriceDisplayValue(model.AvgPurchasePrice.ToDecimal()).ToDecimal();
            this.LastPurchasePrice = model.LastPurchasePrice.ToDecimal();
            this.InvQuantity = model.InvQuantity.ToDecimal();
            // The counted quantity starts equal to the current stock, so the change first shows as
            // 0.
            this.AfterInvQuantity = model.InvQuantity;
            this.AfterAvgPurchasePrice = model.AvgPurchasePrice.ToDecimal();
            this.IsWeigh = model.WeightWay == 1;
        }

        // Init is async void and is not awaited, so the type list fills after this method returns.
        Init();

        ShowPurchasePriceInquiry = Global.CurBusinessPermission.PurchasePriceInquiry == "1";
        SetTextFocus();

        // The price text is formatted as if unfocused, so it shows the display form of the newly
        // loaded price.
        UpdateAfterAvgPurchasePriceDisplay(false);
    }

    #endregion 页面导航
}
