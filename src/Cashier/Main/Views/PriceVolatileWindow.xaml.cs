/*
 * A dialog for entering a time-based sale price, plus a weight or quantity, for one product. Init
 * must run first with the product: it fills in the price, prefills the weight from a stable scale
 * reading in the shopping cart view model, and sets up the weight or quantity box by product type
 * and weighing way. ConfirmVolatilePrice is reached from the Enter key handlers and from the
 * keypad's Enter command. It validates the input, stores VolatileSalePrice and VolatileQuantity,
 * records a changed price and passes the view to Action. Closing passes null instead.
 */
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Service.SaleOrder.PlaceOrder;
using HardwareDevice.Enums;
using Infrastructure.DTO.Product;
using Prism.Commands;
using PropertyChanged;
using System;
using System.Windows;
using System.Windows.Input;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using RoutedEventArgs = System.Windows.RoutedEventArgs;
using Cashier.Main.Extens;
using Cashier.Main.ViewModels.Goods;
using Cashier.UIPro.Prompt;
using LogManager = NLog.LogManager;
using Strings = Shared.Language.Strings.Strings;
using HardwareDevice.Common.Enums;

namespace Cashier.Main.Views;

/// <summary>
/// PriceVolatileWindow.xaml 的交互逻辑
/// </summary>
[AddINotifyPropertyChangedInterface]
public partial class PriceVolatileView
{
    /// <summary>
    /// Set only by Init, and read by every later handler, so confirming before Init has no product
    /// to use.
    /// </summary>
    public PosProductModelDto _product;

    /// <summary>
    /// 比价后台单位小于实际要显示单位的时候需要把重量转换后显示
    /// </summary>
    private bool needConvertUnit;

    private static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Callback that receives this view after a valid confirm, or null on close; the caller reads
    /// the Volatile properties from the view it receives.
    /// </summary>
    public Action<PriceVolatileView> Action;

    private readonly VolatilePricer _volatilePricer = new VolatilePricer();
    private ShoppingCartViewModel _shoppingCartVM;

    public PriceVolatileView(ShoppingCartViewModel shoppingCartViewModel)
    {
        _shoppingCartVM = shoppingCartViewModel;
        InitializeComponent();
    }

    public decimal VolatileSalePrice { get; private set; }
    public decimal VolatileVipPrice { get; private set; }

    public decimal VolatileQuantity { get; private set; }

    public bool CanDecimal { get; set; }


    public decimal QuantityMax { get; set; }

    public string Placeholder { get; set; }

    public string RealWeight { get; set; }

    public string RealUnit { get; set; }

    public Visibility RealWeightVisibility { get; set; }

    public void Init(PosProductModelDto product)
    {
        _product = product;
        RealUnit = _product.puName;
        // True only for scale-weighed products (weightWay 1) whose unit name differs from the
        // configured scale unit; UnitConvert then shows the weight in the product's own unit.
        needConvertUnit = product.weightWay == 1 && GlobalObject.SaleConfig.WeighUnitTypeNew != RealUnit;
        RealWeightVisibility = Visibility.Collapsed;

        // Uses the pricer's price for this store and spec, or the product's list salePrice when
        // the pricer returns null.
        decimal salePrice = _volatilePricer.GetSalePrice(((LoginConfirmResultData)Global.UserInfo).user_info.storeId, product.specId) ?? product.salePrice;
        this.volatitlePriceTxt.Text = salePrice.ToString();
        // Prefills only for weightWay 1 with a stable, positive scale reading; otherwise the box
        // is cleared so the weight must be typed.
        if (this._shoppingCartVM.weightStatus == WeightStatusNew.Stable && this._shoppingCartVM.NetWeight > 0 && product.weightWay == 1)
        {
            this.txtWeight.Text = this._shoppingCartVM.NetWeight.ToString("0.###");
        }
        else
        {
            this.txtWeight.Text = null;
        }

        this.txtTitle.Text = product.name;
        // Type 2 products use the box only when IsWeight is true. Otherwise weightWay 0 hides it,
        // 1 asks for a weight and any other value asks for a quantity.
        if (product.ptype == 2)
        {
            if (product.IsWeight())
            {
                this.gridWeight.Visibility = Visibility.Visible;
                this.txtNumTitle.Text = Strings.ProductWeight;
                this.btnReWeigh.Visibility = Visibility.Visible;

                this.QuantityMax = ShareData.WeightMax;
                this.CanDecimal = ShareData.WeightCanDecimal;
                txtUnitName.Text = GlobalObject.SaleConfig.WeighUnitTypeNew;
                this.Placeholder = Strings.请输入商品重量;
            }
            else
            {
                this.gridWeight.Visibility = Visibility.Collapsed;
            }
        }
        else if (product.weightWay == 0)
        {
            this.gridWeight.Visibility = Visibility.Collapsed;
        }
        else
        {
            this.gridWeight.Visibility = Visibility.Visible;
            if (product.weightWay == 1)
            {
                this.txtNumTitle.Text = Strings.ProductWeight;
                this.btnReWeigh.Visibility = Visibility.Visible;
                this.QuantityMax = ShareData.WeightMax;
                this.CanDecimal = ShareData.WeightCanDecimal;
                txtUnitName.Text = GlobalObject.SaleConfig.WeighUnitTypeNew;
                this.Placeholder = Strings.请输入商品重量;
            }
            else
            {
                this.txtNumTitle.Text = Strings.ProductQuantity;
                this.btnReWeigh.Visibility = Visibility.Collapsed;
                this.QuantityMax = ShareData.QuantityDecimalMax;
                // Quantity entry always allows decimals and is capped by QuantityDecimalMax
                // instead of the weight limits.
                this.CanDecimal = true;
                txtUnitName.Text = product.puName;
                this.Placeholder = Strings.ProductWinTip1;
            }
        }

        this.volatitlePriceTxt.TextChanged += VolatitlePriceTxt_TextChanged;

        // The on-screen keypad's Enter runs the same confirm path as pressing Enter in the text
        // boxes.
        keyBoard.EnterCommand = new DelegateCommand(ConfirmVolatilePrice);
        // Focus is deferred to Render priority so it happens after layout; selecting all lets the
        // first typed digit replace the prefilled price.
        Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new Action(() =>
        {
            volatitlePriceTxt.Focus();
            volatitlePriceTxt.SelectAll();
        }));
        volatitlePriceTxt.OverMaxAction = () =>
        {
            // The toast quotes ShareData.PriceMax as the price limit.
            Toast.Show($"{Strings.单价最大支持}【{ShareData.PriceMax}】");
        };
        txtWeight.OverMaxAction = () =>
        {
            // The toast quotes QuantityMax, which Init set to the weight or quantity limit.
            Toast.Show($"{Strings.PriceVolatileTip2}【{QuantityMax}】");
        };
    }

    private void VolatitleVipPriceTxt_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
    }

    private void VolatitleVipPriceTxt_GotFocus(object sender, RoutedEventArgs e)
    {
        // Marking the focus event handled keeps it from bubbling to parent elements.
        e.Handled = true;
    }

    private void VolatitlePriceTxt_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        SyncMemberVolatilePriceOnDemaind();
    }

    /// <summary>
    /// Failed checks throw ServiceException with a message, so no properties are set and Action is
    /// not called.
    /// </summary>
    private void ConfirmVolatilePrice()
    {
        if (string.IsNullOrWhiteSpace(this.volatitlePriceTxt.Text))
        {
            throw new ServiceException("请输入时价");
        }

        // The weight box counts when weightWay is non-zero, or for type 2 products whose
        // slaveProductType is "11"; the same flag decides how the quantity is read below.
        bool usesWeightBox = this._product.weightWay != 0 || (this._product.ptype == 2 && this._product.slaveProductType == "11");
        if (usesWeightBox)
        {
            // Empty or non-positive weight is rejected; the message says weight for weightWay 1
            // and quantity otherwise.
            if (string.IsNullOrWhiteSpace(this.txtWeight.Text) || decimal.Parse(this.txtWeight.Text) <= 0)
            {
                if (this._product.weightWay == 1)
                {
                    throw new ServiceException("请输入重量");
                }
                else
                {
                    throw new ServiceException("请输入数量");
                }
            }
        }

        // TryParse leaves 0 when the text does not parse.
        decimal.TryParse(this.volatitlePriceTxt.Text, out decimal salePrice);
        VolatileSalePrice = salePrice;

        if (usesWeightBox)
        {
            decimal.TryParse(this.txtWeight.Text, out decimal quantity);
            VolatileQuantity = quantity;
        }
        else
        {
            // Products without the weight box are counted as one unit.
            VolatileQuantity = 1;
        }

        // A price is recorded only when it differs from the list price; for example list 10 and
        // entered 12 records 12, while entering 10 records nothing.
        if (this._product.salePrice != salePrice)
        {
            _volatilePricer.RecordSalePrice(_product.specId, salePrice);
        }

        this.Action?.Invoke(this);
    }

    private void volatitlePriceTxt_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            ConfirmVolatilePrice();
            e.Handled = true;
        }
    }

    private void volatitleVipPriceTxt_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            ConfirmVolatilePrice();
            e.Handled = true;
        }
    }

    private void SyncMemberVolatilePriceOnDemaind()
    {
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        // The re-weigh button copies the current net weight only when the scale is stable and
        // positive; otherwise it shows a toast.
        if (this._shoppingCartVM.weightStatus == WeightStatusNew.Stable && this._shoppingCartVM.NetWeight > 0)
        {
            this.txtWeight.Text = this._shoppingCartVM.NetWeight.ToString("0.###");
        }
        else
        {
            Toast.Show("重量不稳定");
        }
    }

    private void btnClose_Click(object sender, RoutedEventArgs e)
    {
        // Null tells the caller the dialog was closed without a price.
        Action?.Invoke(null);
    }

    private void txtWeight_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        UnitConvert();
    }

    /// <summary>
    /// Multiplies the typed weight by the ratio from the scale unit to the product's unit and
    /// formats with up to three decimals, so "1.50" with a ratio of 2 shows "3". Text that does not
    /// parse gives 0, and empty text hides the converted weight.
    /// </summary>
    private void UnitConvert()
    {
        if (!needConvertUnit)
        {
            return;
        }

        if (!string.IsNullOrEmpty(this.txtWeight.Text))
        {
            decimal.TryParse(this.txtWeight.Text, out decimal result);
            result *= GlobalObject.SaleConfig.WeighUnitTypeNew.GetRatio(RealUnit);
            RealWeight = $"{result.ToString("0.###")}";
            RealWeightVisibility = Visibility.Visible;
        }
        else
        {
            RealWeightVisibility = Visibility.Collapsed;
        }
    }

    private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Grid clicks are marked handled so they don't reach elements behind the dialog.
        e.Handled = true;
    }
}
