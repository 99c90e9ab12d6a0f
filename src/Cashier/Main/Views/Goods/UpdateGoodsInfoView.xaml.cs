/*
 * Edits one shopping cart line: quantity or weight, unit price, discount and total. Init must run
 * first; it fills the controls and state from a ShoppingCartItem while a loading flag holds back
 * recalculation. After that, the setters for quantity, price and discount recompute the receivable
 * amount. Weight can come from scale events, the re-weigh button or typing, but continuous
 * weighing makes the quantity box read-only. Confirm checks permission, a non-zero quantity and
 * the adjustment limits, may ask before promotions are dropped, then hides the view and raises the
 * bubbling NotifyParent event for the parent to read the edited values.
 */
using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Core.Event;
using Cashier.Dtos.Order;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Main.Extens;
using Cashier.Main.Pages.Product;
using Cashier.Main.ViewModels;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.Views.Promotion;
using Cashier.Model.Enums;
using Cashier.Model.ViewBindable;
using Cashier.UI.Controls;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale;
using HardwareDevice.Enums;
using NLog;
using Prism.Events;
using Shared.Language.Helper;
using Shared.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Cashier.Main.Views.Goods;

public partial class UpdateGoodsInfoView : XWindow, INotifyPropertyChanged
{
    /// <summary>
    /// Bubbling routed event raised only after a confirmed edit, once the view is already hidden.
    /// </summary>
    public static readonly RoutedEvent NotifyParentEvent = EventManager.RegisterRoutedEvent("NotifyParent",
        RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UpdateGoodsInfoView));

    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Dependency property so the item image path can be bound; the ImgPath wrapper also raises
    /// PropertyChanged.
    /// </summary>
    public static readonly DependencyProperty ImgPathProperty = DependencyProperty.Register(nameof(ImgPath),
        typeof(string), typeof(UpdateGoodsInfoView), new PropertyMetadata(null));

    private ShoppingCartViewModel _cartVm;
    /// <summary>
    /// Set by UnitConvert when a weighed item's unit differs from the configured weighing unit.
    /// </summary>
    private bool needConvertUnit = false;

    /// <summary>
    /// Quantity or weight exactly as typed, in the configured weighing unit for weighed items;
    /// Quantity holds the parsed and converted value.
    /// </summary>
    private string _showQuantity;
    private decimal _quantity;
    private string _price;
    private string _discount;
    private string _receivableamount;
    private bool _isSyncEditSalePrice;
    private bool _isShowEditPrice;
    private bool _isChangePriceViewPermission;
    private bool _canDecimal;
    /// <summary>
    /// Upper bound for the quantity box: integer limit by default, weight limit when Weightway is
    /// 1, decimal-quantity limit when Weightway is 2.
    /// </summary>
    private decimal _quantityMax;
    /// <summary>
    /// Init sets 1 for weighed items and copies the item's WeightWay otherwise; 2 allows decimal
    /// quantities, and any other value keeps whole-number entry.
    /// </summary>
    private int _weightway;
    private string _placeholder;
    private ShoppingCartItem _posOrderItem;
    private string _type;
    private string _realWeight;
    private Visibility _realWeightVisibility;
    /// <summary>
    /// Unit price and subtotal captured in Init as the baselines that Confirm_Click checks
    /// adjustment limits against.
    /// </summary>
    private decimal _defaultPrice;
    private decimal _defaultTotal;

    public event PropertyChangedEventHandler PropertyChanged;

    public event RoutedEventHandler NotifyParent
    {
        add => AddHandler(NotifyParentEvent, value);
        remove => RemoveHandler(NotifyParentEvent, value);
    }

    public string ShowQuantity
    {
        get => _showQuantity;
        // The ordinal equality check returns before any notification or recalculation when the
        // text is unchanged. Otherwise it refreshes the real-weight hint and then the total.
        set
        {
            if (string.Equals(_showQuantity, value, StringComparison.Ordinal))
                return;

            _showQuantity = value;
            OnPropertyChanged();
            UnitConvert();
            ComputeTotalMoney();
        }
    }

    public decimal Quantity
    {
        get => _quantity;
        // Holds the converted quantity that ComputeTotalMoney writes. Assigning it does not
        // recompute anything, so this setter cannot loop back into the calculation.
        set
        {
            if (decimal.Equals(_quantity, value))
                return;

            _quantity = value;
            OnPropertyChanged();
        }
    }

    public string Price
    {
        get => _price;
        // Each real change recomputes the receivable amount unless Init is still loading.
        set
        {
            if (string.Equals(_price, value, StringComparison.Ordinal))
                return;

            _price = value;
            OnPropertyChanged();
            ComputeTotalMoney();
        }
    }

    public string Discount
    {
        get => _discount;
        // A tenths-style rate: "8" multiplies the total by 0.8. An empty or unparsable value is
        // read as 0, which means no discount.
        set
        {
            if (string.Equals(_discount, value, StringComparison.Ordinal))
                return;

            _discount = value;
            OnPropertyChanged();
            ComputeTotalMoney();
        }
    }

    public string Receivableamount
    {
        get => _receivableamount;
        // Written by ComputeTotalMoney and by the rounding-down handlers. Setting it does not
        // trigger any recalculation.
        set
        {
            if (string.Equals(_receivableamount, value, StringComparison.Ordinal))
                return;

            _receivableamount = value;
            OnPropertyChanged();
        }
    }

    public bool IsSyncEditSalePrice
    {
        get => _isSyncEditSalePrice;
        // When this turns on, the total box is disabled so only price and quantity drive the
        // amount.
        set
        {
            if (_isSyncEditSalePrice == value)
                return;

            _isSyncEditSalePrice = value;
            OnPropertyChanged();
            IsEnabledTotalTxt();
        }
    }

    public bool IsShowEditPrice
    {
        get => _isShowEditPrice;
        set
        {
            if (_isShowEditPrice == value)
                return;

            _isShowEditPrice = value;
            OnPropertyChanged();
        }
    }

    public bool IsChangePriceViewPermission
    {
        get => _isChangePriceViewPermission;
        set
        {
            if (_isChangePriceViewPermission == value)
                return;

            _isChangePriceViewPermission = value;
            OnPropertyChanged();
        }
    }

    public bool CanDecimal
    {
        get => _canDecimal;
        set
        {
            if (_canDecimal == value)
                return;

            _canDecimal = value;
            OnPropertyChanged();
        }
    }

    public decimal QuantityMax
    {
        get => _quantityMax;
        set
        {
            if (decimal.Equals(_quantityMax, value))
                return;

            _quantityMax = value;
            OnPropertyChanged();
        }
    }

    public int Weightway
    {
        get => _weightway;
        set
        {
            if (_weightway == value)
                return;

            _weightway = value;
            OnPropertyChanged();
        }
    }

    public string Placeholder
    {
        get => _placeholder;
        set
        {
            if (string.Equals(_placeholder, value, StringComparison.Ordinal))
                return;

            _placeholder = value;
            OnPropertyChanged();
        }
    }

    private ShoppingCartItem PosOrderItem
    {
        get => _posOrderItem;
        set
        {
            if (Equals(_posOrderItem, value))
                return;

            _posOrderItem = value;
            OnPropertyChanged();
        }
    }

    private string Type
    {
        get => _type;
        set
        {
            if (string.Equals(_type, value, StringComparison.Ordinal))
                return;

            _type = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The typed weight converted into the item's own unit, shown only when the two units differ.
    /// </summary>
    public string RealWeight
    {
        get => _realWeight;
        set
        {
            if (string.Equals(_realWeight, value, StringComparison.Ordinal))
                return;

            _realWeight = value;
            OnPropertyChanged();
        }
    }

    public Visibility RealWeightVisibility
    {
        get => _realWeightVisibility;
        set
        {
            if (_realWeightVisibility == value)
                return;

            _realWeightVisibility = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Subscribes to scale weight broadcasts; OnWeighMessage filters out what does not apply to the
    /// current item.
    /// </summary>
    public UpdateGoodsInfoView()
    {
        InitializeComponent();

        // 注册订阅称重数据信息
        var eventAggregator = GlobalContainer.Resolve<IEventAggregator>();
        eventAggregator.GetEvent<ScaleWeightDataEvent>().Subscribe(OnWeighMessage);
    }

    public string ImgPath
    {
        get => (string)GetValue(ImgPathProperty);
        set
        {
            if (string.Equals(ImgPath, value, StringComparison.Ordinal))
                return;

            SetValue(ImgPathProperty, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// True only while Init runs, so ComputeTotalMoney skips work as the setters fire during
    /// initialisation.
    /// </summary>
    private bool loading = false;

    private decimal DefaultPrice
    {
        get => _defaultPrice;
        set
        {
            if (decimal.Equals(_defaultPrice, value))
                return;

            _defaultPrice = value;
            OnPropertyChanged();
        }
    }

    private decimal DefaultTotal
    {
        get => _defaultTotal;
        set
        {
            if (decimal.Equals(_defaultTotal, value))
                return;

            _defaultTotal = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Resets every piece of state for a new cart line, so one hidden instance can be reused. The
    /// order matters: PosOrderItem is assigned before ShowQuantity, because the setter's
    /// UnitConvert reads it. UnitConvert runs again at the end, after Weightway is known.
    /// </summary>
    public void Init(ShoppingCartItem posOrderItem, string type)
    {
        IsChangePriceViewPermission =
            PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.ChangePriceView, false);

        hasElectronicScale = false;

        loading = true;
        Discount = string.Empty;
        _cartVm = GlobalContainer.Resolve<ShoppingCartViewModel>();
        PosOrderItem = posOrderItem;
        Type = type;

        // The "0.###" format keeps up to three decimals and drops trailing zeros, so 1.500 shows
        // as "1.5".
        ShowQuantity = posOrderItem.ShowQuantity.ToString("0.###");
        Quantity = posOrderItem.SaleQuantity;

        if (posOrderItem.IsWeight())
        {
            Weightway = 1;
        }
        else
        {
            Weightway = posOrderItem.WeightWay;
        }

        IsSyncEditSalePrice = false;

        // Price editing is hidden for these two fixed barcodes and shown for every other item.
        if (posOrderItem.BarCode == "999999" || posOrderItem.BarCode == "999998")
        {
            IsShowEditPrice = false;
        }
        else
        {
            IsShowEditPrice = true;
        }

        // Price boxes show two decimals in the current culture's number format; the original price
        // and total stay as separate baselines.
        txtPrice.Text = posOrderItem.FinalPrice.ToString("N2");
        DefaultPrice = posOrderItem.ProdUnitAmt;
        txtOriPrice.Text = posOrderItem.ProdUnitAmt.ToString("N2");
        txtTotal.Text = posOrderItem.ProdSubtotalAmt.ToString("N2");
        DefaultTotal = posOrderItem.OriginalSubtotalAmt;
        txtUnit.Text = posOrderItem.UnitName;
        txtPriceUnit.Text = Shared.Language.Strings.Strings.CurrencyYuan + "/" + posOrderItem.UnitName;
        txt.Text = posOrderItem.BarCode;
        ImgPath = posOrderItem.LoaclImageUrl;
        txtName.Text = posOrderItem.ProductName;
        QuantityMax = (decimal)ShareData.QuantityMax;
        Placeholder = Shared.Language.Strings.Strings.PleaseEnterNum;
        lblNum.Text = Shared.Language.Strings.Strings.Quantity;

        btnReWeight.Visibility = Visibility.Collapsed;

        txtNum.IsReadOnly = false;
        CanDecimal = false;

        // A weighed line switches the label, unit, maximum and decimal rule to weight. Under
        // continuous weighing the box is read-only, because weight then comes only from the scale.
        if (Weightway == 1)
        {
            QuantityMax = ShareData.WeightMax;
            txtUnit.Text = GlobalObject.SaleConfig.WeighUnitTypeNew.ToString();
            btnReWeight.Visibility = Visibility.Visible;
            CanDecimal = ShareData.WeightCanDecimal;
            lblNum.Text = Shared.Language.Strings.Strings.Weight;
            Placeholder = Shared.Language.Strings.Strings.ProductWinTip2;

            if (ContinuousWeightIsValid())
            {
                txtNum.IsReadOnly = true;
            }
        }
        else if (Weightway == 2)
        {
            CanDecimal = true;
            QuantityMax = ShareData.QuantityDecimalMax;
        }

        ShowOriPrice();

        // The messages shown when a box exceeds its maximum; the quantity message reuses the
        // current label, so it says weight or quantity.
        txtPrice.OverMaxAction = () => Toast.Show($"单价调价范围超过【{ShareData.PriceMax}】");
        txtTotal.OverMaxAction = () => Toast.Show($"总价调价范围超过【{ShareData.PriceMax}】");
        txtNum.OverMaxAction = () => Toast.Show($"{lblNum.Text}最大支持【{QuantityMax}】");

        SetType();
        UnitConvert();
        // Cleared last, so later edits recompute the total.
        loading = false;
    }

    /// <summary>
    /// The total box is enabled exactly when synchronised sale-price editing is off.
    /// </summary>
    private void IsEnabledTotalTxt()
    {
        if (IsSyncEditSalePrice)
        {
            txtTotal.IsEnabled = false;
            return;
        }

        txtTotal.IsEnabled = true;
    }

    /// <summary>
    /// Shows the struck original price when no price is entered or the entered price differs from
    /// the item's unit amount; it is hidden only when they are equal.
    /// </summary>
    private void ShowOriPrice()
    {
        if (string.IsNullOrEmpty(_price) || decimal.Parse(_price) != PosOrderItem.ProdUnitAmt)
        {
            txtOriPrice.Visibility = Visibility.Visible;
            return;
        }

        txtOriPrice.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Parse failures on any of the three strings become 0. A zero quantity or price short-circuits
    /// to a total of "0". Example: quantity "2", price "3.5" and no discount give "7"; with
    /// discount "8" the result is 2 × 3.5 × 8 / 10 = "5.6".
    /// </summary>
    private void ComputeTotalMoney()
    {
        if (loading)
            return;

        ShowOriPrice();

        decimal.TryParse(_showQuantity, out decimal quantity);
        decimal.TryParse(_price, out decimal price);
        decimal.TryParse(_discount, out decimal discount);

        // A weighed quantity is typed in the configured weighing unit and scaled by GetRatio into
        // the item's unit before pricing.
        if (Weightway == 1)
        {
            Quantity = quantity *
                       GlobalObject.SaleConfig.WeighUnitTypeNew.GetRatio(PosOrderItem.UnitName);
        }
        else
        {
            Quantity = quantity;
        }

        if (_quantity == decimal.Zero || price == decimal.Zero)
        {
            Receivableamount = "0";
            return;
        }

        // The plain product is computed first; a positive discount then overwrites it with the
        // discounted amount.
        Receivableamount = (_quantity * price).Round2Money().ToString("0.##");

        if (discount > 0)
        {
            Receivableamount = (_quantity * price * discount / 10).Round2Money().ToString("0.##");
        }
    }

    /// <summary>
    /// Runs at Loaded priority and waits 30 ms, so focus and selection are applied after the
    /// controls are ready. Type "0" to "3" picks the quantity, price, total or discount field, and
    /// any other value focuses nothing.
    /// </summary>
    private void SetType()
    {
        txt.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(async () =>
        {
            await Task.Delay(30);
            switch (Type)
            {
                case "0":
                    txtNum.Focus();
                    txtNum.SelectAll();
                    break;
                case "1":
                    txtPrice.Focus();
                    txtPrice.SelectAll();
                    break;
                case "2":
                    txtTotal.Focus();
                    txtTotal.SelectAll();
                    break;
                case "3":
                    txtDiscount.Focus();
                    break;
            }
        }));
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }

    /// <summary>
    /// The checks run in a fixed order, and the first failure shows a toast and keeps the view
    /// open. Without the price permission, only an unchanged unit price is accepted.
    /// </summary>
    private void Confirm_Click(object sender, RoutedEventArgs e)
    {
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.ChangePriceView)
            && PosOrderItem.FinalPrice != Price.ToDecimal())
        {
            Toast.Show(LocalizationHelper.GetString("NoPermissionToModifyItemPrice"));
            return;
        }

        if (Quantity == 0)
        {
            Toast.Show("数量不能为0");
            return;
        }

        // The unit price and the receivable total are each checked against the business adjustment
        // limit, relative to the baselines captured in Init.
        if (!AmountHelper.ValidatePriceAdjustment(
                Global.CurBusinessPermission.AdjustLimit.ToDecimal(),
                DefaultPrice, Price.ToDecimal()))
        {
            Toast.Show($"单价调价范围超过【{Global.CurBusinessPermission.AdjustLimit}】");
            return;
        }

        if (!AmountHelper.ValidatePriceAdjustment(
                Global.CurBusinessPermission.AdjustLimit.ToDecimal(),
                DefaultTotal, Receivableamount.ToDecimal()))
        {
            Toast.Show($"总价调价范围超过【{Global.CurBusinessPermission.AdjustLimit}】");
            return;
        }

        // Submission is held until the cart's weight status reports Stable.
        if (hasElectronicScale)
        {
            if (_cartVm.weightStatus != WeightStatusNew.Stable)
            {
                //强制要求等稳定后释放重量后才能提交
                Toast.Show("请等待电子秤稳定");
                return;
            }
        }

        _logger.Info(
            $"更新商品价格：商品ID：{PosOrderItem.ProductId},规格ID：{PosOrderItem.SpecId}，商品条码：{txt.Text}，商品名称：{txtName.Text}，数量：{ShowQuantity}，单价：{Price}，折扣：{Discount}，总价：{Receivableamount}");

        //修改价格，修改了金额，促销询问
        if (!IsSyncEditSalePrice)
        {
            if (PosOrderItem.FirstActivityType.IsPromotionActivity()
                && (PosOrderItem.FinalPrice * Quantity).Round2Money() != Receivableamount.ToDecimal()
                && (PosOrderItem.ProdUnitAmt * Quantity).Round2Money() != Receivableamount.ToDecimal())
            {
                var messageParts = new CyMessagePart[]
                {
                    new()
                    {
                        Text = LocalizationHelper.GetString("该操作将"),
                        Color = CustomBrushes.Color333,
                    },
                    new()
                    {
                        Text = LocalizationHelper.GetString("导致该商品以下优惠失效"),
                        Color = CustomBrushes.ColorF33B04,
                    },
                    new()
                    {
                        Text = "," + LocalizationHelper.GetStringByValue("是否继续", "zh-CN") + "?",
                        Color = CustomBrushes.Color333,
                    }
                };

                var contents = new List<PromotionMsgContent>();
                // Lists the name of each discount on the line that is a promotion activity, for
                // display in the confirmation box.
                if (PosOrderItem.DiscountList.IsNotNullAndEmpty())
                {
                    foreach (var p in PosOrderItem.DiscountList)
                    {
                        if (p.GetActivityTypeEnum().IsPromotionActivity())
                        {
                            contents.Add(new PromotionMsgContent
                            {
                                MainMsg = p.ActivityName,
                            });
                        }
                    }
                }

                var copyBtn = PromotionMessageBox.Show(CyMessageBoxButton.OKCancel,
                    LocalizationHelper.GetString("继续操作"),
                    LocalizationHelper.GetString("Common_Cancel"),
                    messageParts, contents);

                // Cancelling leaves the view open with the edits intact.
                if (!copyBtn)
                {
                    return;
                }
            }
        }

        // The view is hidden first, then NotifyParent is raised so the parent can read the edited
        // values.
        Close();
        RaiseEvent(new RoutedEventArgs(NotifyParentEvent));
    }

    private void txtNum_GotFocus(object sender, RoutedEventArgs e)
    {
        Dispatcher.BeginInvoke(new Action(() =>
        {
            txtNum.SelectAll();
            // Highlights the quantity border with the theme brush, or a fixed colour when the
            // resource is missing; LostFocus restores the neutral border.
            bdNum.BorderBrush = TryFindResource("LsMainBrush") as Brush ?? new SolidColorBrush(Color.FromRgb(21, 124, 246));
        }), Array.Empty<object>());
    }

    private void txtNum_LostFocus(object sender, RoutedEventArgs e)
    {
        Dispatcher.BeginInvoke(new Action(() =>
        {
            bdNum.BorderBrush = new SolidColorBrush(Color.FromRgb(208, 217, 232));
        }), Array.Empty<object>());
    }

    /// <summary>
    /// 折扣菜单
    /// </summary>
    private void DiscountClick(object sender, MouseButtonEventArgs e)
    {
        if (sender is FrameworkElement btn)
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.ChangePriceView))
            {
                Toast.Show(LocalizationHelper.GetString("NoPermissionToModifyItemPrice"));
                return;
            }

            // The clicked element's Tag holds the discount rate. Assigning it recomputes the total
            // through the Discount setter.
            Discount = btn.Tag?.ToString();
        }
    }

    /// <summary>
    /// An unparsable quantity counts as 0 before the step. Example: "2.5" becomes "3.5". A step
    /// that would pass QuantityMax shows a toast and leaves the value unchanged.
    /// </summary>
    private void NumAddClick(object sender, MouseButtonEventArgs e)
    {
        decimal.TryParse(_showQuantity, out decimal quantity);
        quantity += 1;

        if (quantity > QuantityMax)
        {
            Toast.Show($"数量最大支持【{QuantityMax}】");
            return;
        }

        ShowQuantity = quantity.ToString();
        CursorToEnd();
    }

    private void NumDeleteClick(object sender, MouseButtonEventArgs e)
    {
        decimal.TryParse(_showQuantity, out decimal quantity);
        quantity -= 1;
        // Stepping down stops at zero, so "0.4" becomes "0", not a negative value.
        quantity = quantity < decimal.Zero ? decimal.Zero : quantity;
        ShowQuantity = quantity.ToString();
        CursorToEnd();
    }

    /// <summary>
    /// Moves focus to the quantity box and puts the caret after the last character, so typing
    /// continues from the end.
    /// </summary>
    private void CursorToEnd()
    {
        if (txtNum != null)
        {
            txtNum.Focus();
            txtNum.SelectionStart = txtNum.Text.Length;
        }
    }

    /// <summary>
    /// Live scale readings fill the box only for weighed items and only when continuous weighing is
    /// off. The update is queued on the view's dispatcher with three decimals.
    /// </summary>
    private void OnWeighMessage(ScaleWeight obj)
    {
        if (!PosOrderItem.IsWeight())
            return;

        if (ScaleManager.Instance.IsContinuousWeight)
            return;

        Dispatcher.BeginInvoke(new Action(() =>
        {
            txtNum.Text = obj.NetWeight.ToString("0.000");
        }), Array.Empty<object>());
    }

    /// <summary>
    /// Re-weigh button: under continuous weighing the weight is read from the scale for this item;
    /// otherwise the cart's last stable reading is used.
    /// </summary>
    private async void Button_Click(object sender, RoutedEventArgs e)
    {
        if (ScaleManager.Instance.IsContinuousWeight)
        {
            await ContinuousWeightHandler();
        }
        else
        {
            NoContinuousWeightHandler();
        }
    }

    /// <summary>
    /// 连续称重打开时的称重处理
    /// </summary>
    private async Task ContinuousWeightHandler()
    {
        try
        {
            // The line's current quantity is converted to kilograms and passed in with the scale's
            // net reading, so the scale manager can derive this product's own weight. The result
            // is converted from kilograms to the configured weighing unit for display.
            var result = await ScaleManager.Instance.GetWeightAsync();
            decimal fillQuantity = PosOrderItem.SaleQuantity;
            fillQuantity *= PosOrderItem.UnitName.GetRatio(ScaleUnit.kg.GetDescription());
            decimal netWeight = ScaleManager.Instance.GetCurrentProductWeight(result.NetWeight, fillQuantity);
            _logger.Info("连续称重取重：" + netWeight.ToString("0.###"));

            // A weight of zero or less is rejected, and any exception from the scale ends in the
            // same toast; the box then keeps its previous value.
            if (netWeight <= decimal.Zero)
            {
                Toast.Show("电子秤取重数据异常");
                return;
            }

            var ratio = ScaleUnit.kg.GetDescription().GetRatio(GlobalObject.SaleConfig.WeighUnitTypeNew);
            decimal newWeight = netWeight * ratio;
            txtNum.Text = newWeight.ToString("0.###");
            _logger.Info("已开启连续称重，当前重新取重：" + netWeight.ToString("0.###"));
        }
        catch (Exception)
        {
            Toast.Show("电子秤取重数据异常");
        }
    }


    /// <summary>
    /// 未开启连续称重时的称重处理
    /// </summary>
    private void NoContinuousWeightHandler()
    {
        // Only a stable, positive cart reading is used; in any other case the button does nothing.
        if (_cartVm.weightStatus == WeightStatusNew.Stable && _cartVm.NetWeight > decimal.Zero)
        {
            txtNum.Text = _cartVm.NetWeight.ToString("0.###");
            _logger.Info("重新取重：" + _cartVm.NetWeight.ToString("0.###"));
        }
    }

    private void MojiaoClick(object sender, MouseButtonEventArgs e)
    {
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.ChangePriceView))
        {
            Toast.Show(LocalizationHelper.GetString("NoPermissionToModifyItemPrice"));
            return;
        }

        // Rounds the total down to a whole amount: "12.37" becomes "12". An unparsable total
        // becomes "0".
        decimal.TryParse(Receivableamount, out decimal amount);
        Receivableamount =
            Math.Floor(amount).ToString("0.##");
    }

    private void MofenClick(object sender, MouseButtonEventArgs e)
    {
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.ChangePriceView))
        {
            Toast.Show(LocalizationHelper.GetString("NoPermissionToModifyItemPrice"));
            return;
        }

        // Rounds the total down to one decimal: 12.37 × 10 = 123.7, floored to 123, then divided
        // by 10 gives "12.3".
        decimal.TryParse(Receivableamount, out decimal amount);
        Receivableamount =
            (Math.Floor(amount * 10) / 10).ToString("0.##");
    }

    private void txt_GotFocus(object sender, RoutedEventArgs e)
    {
        // The select-all is delayed for the same reason as in SetType, so the selection sticks
        // after focus handling finishes.
        if (sender is TextBox txt) txt.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(async () =>
        {
            await Task.Delay(30);
            txt.SelectAll();
        }));
    }

    /// <summary>
    /// Shows the real-weight hint only for a weighed item whose unit name differs from the
    /// configured weighing unit and whose quantity is not empty. The hint converts the typed value
    /// with the same ratio ComputeTotalMoney uses.
    /// </summary>
    private void UnitConvert()
    {
        needConvertUnit = Weightway == 1 &&
                          GlobalObject.SaleConfig.WeighUnitTypeNew != PosOrderItem.UnitName;

        if (needConvertUnit && !string.IsNullOrEmpty(ShowQuantity))
        {
            unitConvertTip.Unit = PosOrderItem.UnitName;

            decimal.TryParse(ShowQuantity, out decimal value);
            value *= GlobalObject.SaleConfig.WeighUnitTypeNew
                .GetRatio(PosOrderItem.UnitName);
            RealWeight = value.ToString("0.###");
            RealWeightVisibility = Visibility.Visible;
        }
        else
        {
            RealWeightVisibility = Visibility.Collapsed;
        }
    }

    private void btnClose_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Hides the view instead of closing the window, so the instance stays alive and the next Init
    /// call reinitialises it.
    /// </summary>
    private void Close()
    {
        Visibility = Visibility.Collapsed;
    }

    private bool hasElectronicScale = false;

    /// <summary>
    /// True only when the scale is in continuous mode and the current line is weighed.
    /// </summary>
    private bool ContinuousWeightIsValid()
    {
        return ScaleManager.Instance.IsContinuousWeight && Weightway == 1;
    }

    /// <summary>
    /// Explains on click why the box is read-only, since typing is locked under continuous
    /// weighing.
    /// </summary>
    private void txtNum_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (ContinuousWeightIsValid())
        {
            Toast.Show("已开启电子秤连续称重，不允许手动输入重量");
        }
    }

    /// <summary>
    /// Fills in the calling property's name automatically, so each setter can raise its own change
    /// notification.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    protected virtual void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
    {
        PropertyChanged?.Invoke(this, eventArgs);
    }
}
