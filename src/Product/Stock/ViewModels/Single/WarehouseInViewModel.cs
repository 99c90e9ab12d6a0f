/*
 * Drives a single-product stock-in screen. When Init gets a product, it clears the supplier and
 * produce date and starts a delayed lookup of the product's last supplier. If permission allows,
 * it seeds the purchase price from the last or average price, then sets the quantity to 1. The
 * price is held both as text (PurPrice) and as a parsed value (PurPriceValue), and each setter
 * keeps the other in step; price or quantity changes recompute total, unit profit and margin.
 * WarehouseInMethod validates, submits a one-product batch request, and on success resets the
 * inputs, publishes a message and print event, and prints the bill.
 */
using Cashier.Common;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Toast;
using Infrastructure.DTO.Product;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Infrastructure.Enums;
using Product.Model;
using Product.Model.Response;
using Product.Model.Stock;
using Product.Stock.Business;
using Product.Stock.Model;
using Product.Stock.ViewModels.Common;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Shared.Language;

namespace Product.Stock.ViewModels.Single;

public class WarehouseInViewModel : StockSingleBaseViewModel
{
    /// <summary>
    /// Cancels the previous last-supplier lookup; Init replaces it on every call, so a slow lookup
    /// for an earlier product cannot overwrite the supplier of the current one.
    /// </summary>
    private CancellationTokenSource _cts = new CancellationTokenSource();
    private decimal? _purPriceValue;
    private string? _purPrice;
    /// <summary>
    /// Last focus state passed to UpdatePurPriceDisplay; the PurPriceValue setter reuses it to pick
    /// the raw or formatted text.
    /// </summary>
    private bool _isPurPriceFocused;
    private ComboxItemModel _supplier;
    private string _storeInNum;
    private string _totalMoney;
    private string _profit;
    private string _profitRate;
    private Visibility _profitVisibility;
    private string _produceDate;
    private ICommand _selectDateCommand;
    private ICommand _warehouseInCmd;
    private ICommand _supplierSelectedClickCmd;
    /// <summary>
    /// Blocks ComputeProfit from being entered again while it runs; it is reset on both exit paths
    /// that follow the guard.
    /// </summary>
    private bool isComputing;
    private readonly StockLanguage _lauguage = new StockLanguage();
    private readonly ProductStockPrintService _productStockPrintService;

    public ComboxItemModel Supplier
    {
        get => _supplier;
        set
        {
            if (object.Equals(_supplier, value))
                return;
            SetProperty(ref _supplier, value);
        }
    }

    public string StoreInNum
    {
        get => _storeInNum;
        set
        {
            if (string.Equals(_storeInNum, value, StringComparison.Ordinal))
                return;
            SetProperty(ref _storeInNum, value);
            // Quantity changes, including weighed values from GetWeightBack, immediately refresh
            // total and profit.
            ComputeProfit();
        }
    }

    public string TotalMoney
    {
        get => _totalMoney;
        set
        {
            if (string.Equals(_totalMoney, value, StringComparison.Ordinal))
                return;
            SetProperty(ref _totalMoney, value);
        }
    }

    public string Profit
    {
        get => _profit;
        set
        {
            if (string.Equals(_profit, value, StringComparison.Ordinal))
                return;
            SetProperty(ref _profit, value);
        }
    }

    public string ProfitRate
    {
        get => _profitRate;
        set
        {
            if (string.Equals(_profitRate, value, StringComparison.Ordinal))
                return;
            SetProperty(ref _profitRate, value);
        }
    }

    public Visibility ProfitVisibility
    {
        get => _profitVisibility;
        set
        {
            if (_profitVisibility == value)
                return;
            SetProperty(ref _profitVisibility, value);
        }
    }

    public string ProduceDate
    {
        get => _produceDate;
        set
        {
            if (string.Equals(_produceDate, value, StringComparison.Ordinal))
                return;
            SetProperty(ref _produceDate, value);
        }
    }

    public string PurPrice
    {
        get => _purPrice;
        set
        {
            if (_purPrice == value)
            {
                return;
            }

            _purPrice = value;
            RaisePropertyChanged(nameof(PurPrice));
            // Parsing uses the invariant culture: "12.5" sets the value to 12.5. Blank text clears
            // the value. Non-blank text that fails to parse, such as "abc", leaves the previous
            // value in place, so validation may still pass on the old price.
            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue))
            {
                if (_purPriceValue != parsedValue)
                {
                    _purPriceValue = parsedValue;
                    RaisePropertyChanged(nameof(PurPriceValue));
                }
            }
            else if (string.IsNullOrWhiteSpace(value) && _purPriceValue.HasValue)
            {
                _purPriceValue = null;
                RaisePropertyChanged(nameof(PurPriceValue));
            }
            // Recomputes even when the parsed value is unchanged, since the text setter does not
            // reformat what the user typed.
            ComputeProfit();
        }
    }

    public decimal? PurPriceValue
    {
        get => _purPriceValue;
        set
        {
            if (Nullable.Equals(_purPriceValue, value))
            {
                return;
            }
            // Unlike the text setter, a value change also rewrites the text through
            // UpdatePurPriceDisplay, using the last known focus state.
            if (SetProperty(ref _purPriceValue, value))
            {
                ComputeProfit();
                UpdatePurPriceDisplay(_isPurPriceFocused);
            }
        }
    }

    public ICommand SelectDateCommand
    {
        get => _selectDateCommand;
        private set
        {
            if (object.Equals(_selectDateCommand, value))
                return;
            _selectDateCommand = value;
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(SelectDateCommand)));
        }
    }

    public ICommand WarehouseInCmd
    {
        get => _warehouseInCmd;
        private set
        {
            if (object.Equals(_warehouseInCmd, value))
                return;
            _warehouseInCmd = value;
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(WarehouseInCmd)));
        }
    }

    public ICommand SupplierSelectedClickCmd
    {
        get => _supplierSelectedClickCmd;
        private set
        {
            if (object.Equals(_supplierSelectedClickCmd, value))
                return;
            _supplierSelectedClickCmd = value;
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(SupplierSelectedClickCmd)));
        }
    }

    public WarehouseInViewModel(IEventAggregator eventAggregator, IProductStockService productStockService,
        INavRegionManager navRegionManager, IProductStockList productStockList,
        Printer.Core.Interface.IPrinterModulsService printerModulsService) : base(eventAggregator,
        productStockService, navRegionManager, productStockList)
    {
        _productStockPrintService = new ProductStockPrintService(productStockService, printerModulsService);
        InitCommand();
        // InitData runs after the commands exist; its StoreInNum and PurPrice assignments call
        // ComputeProfit, which returns at once while StockInfo is null.
        InitData();
    }

    public override WarehouseBussnissType GetBussnissType()
    {
        return WarehouseBussnissType.WAREHOUSE_IN;
    }

    public override void GetWeightBack(string str)
    {
        StoreInNum = str;
    }

    private void InitCommand()
    {
        WarehouseInCmd = new DelegateCommand(WarehouseInMethod);
        SelectDateCommand = new DelegateCommand(SelectDateMethod);
        SupplierSelectedClickCmd = new DelegateCommand(SupplierSelectedClickMethod);
    }

    public override void Init(ProductStockExtendDto product, bool isLastPrice)
    {
        // Hides the low-margin warning up front; a null product only reaches base.Init and leaves
        // supplier, date and price untouched.
        ProfitVisibility = Visibility.Collapsed;
        if (product == null)
        {
            base.Init(product, isLastPrice);
            return;
        }

        Supplier = null;
        ProduceDate = null;
        // Starts the supplier lookup before base.Init; the lookup itself waits 500 ms before
        // querying.
        QueryLastSupplier(product);

        base.Init(product, isLastPrice);
        // Both price fields are converted with a zero fallback under currency number style, and a
        // null product also yields zero.
        decimal purchasePrice = isLastPrice
            ? product?.LastPurchasePrice.ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency) ??
              decimal.Zero
            : product?.AvgPurchasePrice.ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency) ??
              decimal.Zero;
        // Only when PurchasePriceInquiry is "1" is the stored price shown; otherwise the empty
        // text clears the value and the user must enter one.
        if (Global.CurBusinessPermission.PurchasePriceInquiry == "1")
        {
            PurPriceValue = purchasePrice;
        }
        else
        {
            PurPrice = "";
        }

        StoreInNum = "1";
    }

    private void QueryLastSupplier(ProductStockExtendDto product)
    {
        // Cancelling here makes any earlier pending lookup either throw out of its delay or drop
        // its result.
        _cts?.Cancel();
        _cts = new CancellationTokenSource();
        var token = _cts.Token;
        Task.Run(async () =>
        {
            await Task.Delay(500, token);
            token.ThrowIfCancellationRequested();
            // The lookup runs on the UI dispatcher so that Supplier is set on the UI thread.
            // Invoke returns at the first await inside the async lambda, not when the lookup
            // finishes.
            Application.Current.Dispatcher.Invoke((Action)(async () =>
            {
                try
                {
                    var supplier = await GetLastSupplier(product);
                    // Checked again after the await, because Init may have been called for another
                    // product while the request was in flight.
                    if (!token.IsCancellationRequested)
                    {
                        Supplier = supplier;
                    }
                }
                catch (Exception)
                {
                    // The supplier stays empty when the lookup fails; the user can still pick one.
                }
            }));
        }, token);
    }


    /// <summary>
    /// Returns null for a null product, a null response or a response without a supplier id;
    /// otherwise builds a combo item whose Id is the id's string form.
    /// </summary>
    protected async Task<ComboxItemModel> GetLastSupplier(ProductStockExtendDto product)
    {
        if (product == null)
        {
            return null;
        }

        var response = await _productStockList.GetLastSupplier(product.ProductId, product.SpecId);

        if (response != null && response.SupplierId != null)
        {
            return new ComboxItemModel()
            {
                Id = response.SupplierId.ToString(),
                Name = response.SupplierName
            };
        }

        return null;
    }

    /// <summary>
    /// Example: price 8, quantity 3, sale price 10 gives TotalMoney 24.0000, Profit 2.0000 and
    /// ProfitRate 20.00%. Because 20 is not above 20, the warning is shown. Profit is per unit and
    /// is not multiplied by quantity.
    /// </summary>
    private void ComputeProfit()
    {
        if (isComputing || StockInfo == null)
        {
            return;
        }

        isComputing = true;
        // Results first fall back to "-", so a missing price, an empty quantity or an unparsable
        // quantity leaves dashes and a hidden warning.
        TotalMoney = "-";
        Profit = "-";
        ProfitRate = "-";
        ProfitVisibility = Visibility.Collapsed;

        if (!_purPriceValue.HasValue ||
            string.IsNullOrEmpty(StoreInNum) ||
            !decimal.TryParse(StoreInNum, NumberStyles.Any, CultureInfo.InvariantCulture, out var qty))
        {
            isComputing = false;
            return;
        }

        decimal purchasePrice = _purPriceValue.Value;
        decimal totalMoney = purchasePrice * qty;
        TotalMoney = totalMoney.ToString("0.0000");

        decimal profit = StockInfo.SalePrice - purchasePrice;
        Profit = profit.ToString("0.0000");

        // With a sale price of zero or less, the rate stays "-" and the warning stays hidden,
        // which avoids dividing by zero.
        if (StockInfo.SalePrice > 0)
        {
            decimal profitRate = (StockInfo.SalePrice - purchasePrice) / StockInfo.SalePrice * 100;
            ProfitRate = $"{profitRate:0.00}%";
            ProfitVisibility = profitRate > 20 ? Visibility.Collapsed : Visibility.Visible;
        }

        isComputing = false;
    }

    /// <summary>
    /// Writes the backing text field directly rather than through PurPrice, so the change neither
    /// re-parses nor recomputes, then raises the change by hand. On focus, empty text is filled
    /// with the raw invariant value for editing. On blur, the text is formatted by AmountHelper, or
    /// emptied when there is no value.
    /// </summary>
    public void UpdatePurPriceDisplay(bool isFocused)
    {
        _isPurPriceFocused = isFocused;
        if (isFocused)
        {
            if (string.IsNullOrEmpty(_purPrice) && _purPriceValue.HasValue)
            {
                _purPrice = _purPriceValue.Value.ToString(CultureInfo.InvariantCulture);
            }
        }
        else
        {
            if (!_purPriceValue.HasValue)
            {
                _purPrice = string.Empty;
            }
            else
            {
                _purPrice = AmountHelper.FormatPurPriceDisplayValue(_purPriceValue.Value.ToDecimal());
            }
        }

        RaisePropertyChanged(nameof(PurPrice));
    }

    private void SupplierSelectedClickMethod()
    {
        NavigationParameters navigationParameters = new NavigationParameters()
        {
            {
                "Supplier", Supplier
            }
        };
        // The supplier dialog reports back through a static callback, so it must be set before
        // navigating; the current supplier is passed so the dialog can preselect it.
        SupplierSelectedViewModel.CallBack = new Action<ComboxItemModel>(SelectSupplierCallBack);
        _navRegionManager.NavProductRegion("MaskHost", "供应商选择", "SupplierSelectedView", "", "",
            navigationParameters);
    }

    private void SelectSupplierCallBack(ComboxItemModel item)
    {
        Supplier = item;
    }

    private void SelectDateMethod()
    {
        NavigationParameters navigationParameters = new NavigationParameters()
        {
            {
                "Date", ProduceDate.ToDateTime()
            }
        };
        // Same callback pattern as supplier selection. The current date text is converted with
        // ToDateTime before being passed.
        DateSelectedViewModel.CallBack = new Action<DateTime>(SelectDateCallBack);
        _navRegionManager.NavProductRegion("MaskHost", "日期选择", "DateSelectedView", "", "", navigationParameters);
    }

    private void SelectDateCallBack(DateTime dt)
    {
        // Stores the chosen date as yyyy-MM-dd text, which is sent unchanged in the stock-in
        // request.
        ProduceDate = dt.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Checks run in a fixed order, and only the first failure is shown as a toast. Quantity is
    /// parsed with a zero fallback, so empty or unparsable text counts as zero and is rejected.
    /// </summary>
    private bool VerifyPara()
    {
        if (Supplier == null)
        {
            Toast.ShowTwo("请选择供应商");
            return false;
        }

        if (SelectedItem == null)
        {
            Toast.ShowTwo("请选择入库类型");
            return false;
        }

        if (StoreInNum.ToDecimal(0.ToDecimal(), System.Globalization.NumberStyles.Currency) <= 0.ToDecimal())
        {
            Toast.ShowTwo("请输入入库数量");
            return false;
        }

        if (!_purPriceValue.HasValue)
        {
            Toast.ShowTwo("请输入有效的进货单价");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Resets the inputs after a successful stock-in as well as at construction. Supplier is not
    /// cleared here, so it carries over to the next entry.
    /// </summary>
    private void InitData()
    {
        ProduceDate = "";
        // Selects the first in-type only when the list is non-empty; otherwise SelectedItem is
        // left unchanged.
        if (InTypeList.IsNotNullAndEmpty())
        {
            SelectedItem = InTypeList[0];
        }

        ortherReson = "";
        StoreInNum = "";
        PurPrice = "";
        _purPriceValue = null;
    }

    private async void WarehouseInMethod()
    {
        if (!VerifyPara())
        {
            return;
        }

        // The request carries the current StockInfo as its only product and an empty DocNo. The
        // price comes from the parsed value, which VerifyPara guarantees is present.
        var result = await _productStockService.BatchWarehouseIn(new BatchWarehouseInRequest()
        {
            StoreInNum = StoreInNum,
            DocNo = "",
            SelectedItem = SelectedItem.Id,
            ortherReson = ortherReson,
            ProduceDate = ProduceDate,
            purPrice = _purPriceValue.Value,
            Supplier = Supplier,
            Products = new List<ProductStockExtendDto>()
            {
                StockInfo
            }
        });

        // "00" is the success code checked here; any other code shows the server message as a
        // toast and keeps the inputs for another try.
        if (result.Code == "00")
        {
            {
                InitData();
                // The message publish and printing run on the UI dispatcher. The bill is printed
                // by the stock-in id returned in the result.
                Application.Current.Dispatcher.Invoke((Action)(async () =>
                {
                    _eventAggregator.GetEvent<CashierOutputMessageEvent>().Publish(_lauguage.Tips + result.Msg);
                    EventManager.Current.Publish(BusEventType.PrintEvent);
                    _productStockPrintService.PrintSingBillPageInitializeData(result.Data.InvStockin.Id.ToString());
                    _productStockPrintService.PrintWindowSingStock();
                }));
            }
        }
        else
        {
            Toast.ShowTwo(result.Msg);
        }
    }
}
