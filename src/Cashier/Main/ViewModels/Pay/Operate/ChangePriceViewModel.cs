/*
 * Backs the checkout dialog that changes a whole order's payable amount in one of three modes,
 * keyed by the strings "1" (enter a new total), "2" (subtract an amount) and "3" (apply a
 * percentage). On navigation in, the current receivable amount from PayHomeViewModel is captured
 * as the base, and each input setter checks its text against that base and recomputes
 * DiscountAmount for display. The Enter command passes the mode string to InputEnter, which
 * validates the input against the order price and the business permission limits, then clears
 * coupons and rounding, records the discount with the order service and publishes a
 * PreferentialItem. Return then clears all three inputs, leaves the page and asks the main screen
 * to recalculate. In the tab business version each mode has its own view, otherwise one page swaps
 * its texts by mode.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Pay.Home;
using Cashier.Main.Views.Pay.Operate;
using Cashier.Model.Home;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Strings;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Cashier.Main.ViewModels.Pay.Operate;

/// <summary>
/// IsNavigationTarget returns true, so one instance serves every visit, and fields such as
/// ChangePriceType and the mode flags keep their values between visits.
/// </summary>
public class ChangePriceViewModel : MiveDorViewModelBase, INavigationAware
{
    private string title = "改价";

    private string placeholder = "请输入改价后金额";

    private string postTipContent = "整单减免"; // 前置提示文案(如整单减免)

    private string prefixTipContent = Strings.LocalCurrencySymbol; // 后置提示文案(如￥)

    /// <summary>
    /// Holds the current mode string, "1", "2" or "3", the same values that InputEnter and
    /// SetPageTextInfo switch on.
    /// </summary>
    public string changePriceType = "1";

    #region 属性和命令    

    /// <summary>
    /// Captured in OnNavigatedTo; the input setters and the reduction and discount handlers measure
    /// against it, so it stays zero until the page has been navigated to.
    /// </summary>
    decimal _originReceivableMoney;


    // 使用改价
    private bool isWholeOrderChangePrice;

    // 是否整单减免
    private bool isLumpSumRemission;

    // 是否整单折扣
    private bool isWholeOrderDiscounted;

    // 改价金额
    private string alterPrice;

    // 减免金额
    private string reducePrice;

    // 差额金额
    private decimal discountAmount;

    // 折扣金额
    private string discount;

    // 回车命令
    private DelegateCommand<string> inputEnterCommand;

    // 返回按钮
    private DelegateCommand returnCommand;

    // 折扣命令
    private DelegateCommand<string> inputDiscountCommand;

    // 关闭
    private DelegateCommand closeCommand;
    private PayHomeViewModel _payHomeViewModel;

    /// <summary>
    /// 导航管理
    /// </summary>
    private readonly NavManager _navManager;

    /// <summary>
    /// 支付计算器
    /// </summary>
    private readonly IAmountCalculator _amountCalculator;


    private IEventAggregator _eventAggregator;

    private readonly IContainerProvider _containerProvider;
    private readonly IAppOrderService _orderService;
    private decimal _currentRecMoney;

    public bool IsWholeOrderChangePrice
    {
        get => isWholeOrderChangePrice;
        set
        {
            if (isWholeOrderChangePrice == value) return;
            // Turning a mode on clears that mode's input first, so a value left from an earlier
            // visit is not reused; turning it off only stores the flag.
            if (value)
            {
                // 清空
                AlterPrice = string.Empty;
                if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.VersionTab)
                {
                    SwitchPage<WholeOrderChangePriceView>();
                }
                else
                {
                    SetPageTextInfo("1");
                }
            }
            SetProperty(ref isWholeOrderChangePrice, value);
            // Runs whether the flag was turned on or off, so DiscountAmount is reset whenever no
            // percentage text is pending.
            SetDiscountAmount();
        }
    }

    public bool IsLumpSumRemission
    {
        get => isLumpSumRemission;
        set
        {
            if (isLumpSumRemission == value) return;
            // Same pattern as IsWholeOrderChangePrice, with the reduction input and mode "2".
            if (value)
            {
                // 清空
                ReducePrice = string.Empty;
                if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.VersionTab)
                {
                    SwitchPage<LumpSumRemissionView>();
                }
                else
                {
                    SetPageTextInfo("2");
                }
            }
            SetProperty(ref isLumpSumRemission, value);
            SetDiscountAmount();
        }
    }

    public bool IsWholeOrderDiscounted
    {
        get => isWholeOrderDiscounted;
        set
        {
            if (isWholeOrderDiscounted == value) return;
            // Same pattern, with the percentage input and mode "3".
            if (value)
            {
                // 清空
                Discount = string.Empty;
                if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.VersionTab)
                {
                    SwitchPage<WholeOrderDiscountedView>();
                }
                else
                {
                    SetPageTextInfo("3");
                }
            }
            SetProperty(ref isWholeOrderDiscounted, value);
            SetDiscountAmount();
        }
    }

    public string AlterPrice
    {
        get => alterPrice;
        set
        {
            if (string.Equals(alterPrice, value)) return;
            var inputAmount = value.ToDecimal();
            // Amounts above the captured base are not stored: the field and DiscountAmount keep
            // their old values.
            if (inputAmount > _originReceivableMoney)
            {               
            }
            else
            {
                // DiscountAmount becomes the amount taken off, e.g. base 100 and input "80" give
                // 20; a zero amount shows the whole base.
                DiscountAmount = inputAmount > 0 ? _originReceivableMoney - value.ToDecimal() : _originReceivableMoney;
                SetProperty(ref alterPrice, value);
            }
            // Raised in both branches so bindings on the Enter command refresh even when the input
            // was refused.
            this.OnPropertyChanged(nameof(InputEnterCommand));
        }
    }



    public string ReducePrice
    {
        get => reducePrice;
        set
        {
            if (string.Equals(reducePrice, value)) return;
            var inputAmount = value.ToDecimal();
            if (inputAmount > _originReceivableMoney)
            {
            }
            else
            {
                // In this mode DiscountAmount holds what is left to pay, not the reduction: base
                // 100 and input "30" give 70, which ReductionAmount later turns back into 30.
                DiscountAmount = inputAmount > 0 ? _originReceivableMoney - inputAmount : _originReceivableMoney;
                SetProperty(ref reducePrice, value);
            }
            this.OnPropertyChanged(nameof(InputEnterCommand));
        }
    }

    public decimal DiscountAmount
    {
        get => discountAmount;
        set
        {
            if (decimal.Equals(discountAmount, value)) return;
            SetProperty(ref discountAmount, value);
            this.OnPropertyChanged(nameof(InputEnterCommand));
        }
    }

    public string Discount
    {
        get => discount;
        set
        {
            if (string.Equals(discount, value)) return;
            var inputAmount = value.ToDecimal();
            // Only percentages from 0 up to, but not including, 100 are accepted; anything else
            // leaves the field unchanged.
            if (inputAmount < 0 || inputAmount >= 100)
            {
            }
            else
            {
                // DiscountAmount becomes the amount to pay after the discount, rounded to cents,
                // e.g. base 88.00 at "85" gives 74.80.
                DiscountAmount = inputAmount >= 0 ? Math.Round((_originReceivableMoney * inputAmount)/100 , 2) : _payHomeViewModel.ReceivableMoney;
                SetProperty(ref discount, value);
            }
            this.OnPropertyChanged(nameof(InputEnterCommand));
        }
    }

    /// <summary>
    /// 标题文本
    /// </summary>
    public string Title
    {
        get => title;
        set
        {
            if (string.Equals(title, value)) return;
            title = value;
            this.OnPropertyChanged(nameof(Title));
        }
    }

    /// <summary>
    /// 文本框预览文案
    /// </summary>
    public string Placeholder
    {
        get => placeholder;
        set
        {
            if (string.Equals(placeholder, value)) return;
            SetProperty(ref placeholder, value);
        }
    }

    /// <summary>
    /// 前置提示文案(如整单减免)
    /// </summary>
    public string PostTipContent
    {
        get => postTipContent;
        set
        {
            if (string.Equals(postTipContent, value)) return;
            SetProperty(ref postTipContent, value);
        }
    }

    /// <summary>
    /// 后置提示文案(如￥)
    /// </summary>
    public string PrefixTipContent
    {
        get => prefixTipContent;
        set
        {
            if (string.Equals(prefixTipContent, value)) return;
            SetProperty(ref prefixTipContent, value);
        }
    }

    public string ChangePriceType
    {
        get => changePriceType;
        set
        {
            if (string.Equals(changePriceType, value)) return;
            SetProperty(ref changePriceType, value);
        }
    }

    /// <summary>
    /// 回车键
    /// </summary>
    public ICommand InputEnterCommand => inputEnterCommand ?? (inputEnterCommand = new DelegateCommand<string>(InputEnter));

    /// <summary>
    /// 返回
    /// </summary>
    public ICommand ReturnCommand => returnCommand ?? (returnCommand = new DelegateCommand(Return));

    /// <summary>
    /// 折扣
    /// </summary>
    public ICommand InputDiscountCommand => inputDiscountCommand ?? (inputDiscountCommand = new DelegateCommand<string>((s) =>
    {
        // Trailing percent signs are stripped, so "85%" reaches the Discount setter as "85".
        Discount = s.TrimEnd('%');
    }));

    public ICommand CloseCommand => closeCommand ?? (closeCommand = new DelegateCommand(Close));

    #endregion



    public ChangePriceViewModel(NavManager navManager,
        PayHomeViewModel payHomeViewModel,
        IEventAggregator eventAggregator,
        IAmountCalculator amountCalculator,
        IAppOrderService orderService,
        IContainerProvider containerProvider) : base(null)
    {
        _containerProvider = containerProvider;
        _navManager = navManager;
        _payHomeViewModel = payHomeViewModel;
        _eventAggregator = eventAggregator;
        _amountCalculator = amountCalculator;
        _orderService = orderService;
        // Seeds the new-price input from the current receivable amount; the setter compares it
        // with _originReceivableMoney, which is only set in OnNavigatedTo.
        AlterPrice = payHomeViewModel.ReceivableMoney.ToString();
    }

    /// <summary>
    /// 切换到指定页面
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public void SwitchPage<T>() where T : class
    {
        // Checks the business version again, so a call outside the tab version does nothing.
        if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.VersionTab)
        {
            _navManager.RequestNavigate<T>("TabHome");
        }
    }

    private void SetPageTextInfo(string type)
    {
        // Stored before the switch, so an unknown type is still kept in ChangePriceType even
        // though it gets the mode "1" texts.
        ChangePriceType = type;
        switch (type)
        {
            case "1":
                Placeholder = Strings.ChangePriceSentence1;
                PostTipContent = Strings.整单减免;
                PrefixTipContent = Strings.LocalCurrencySymbol;
                break;
            case "2":
                Placeholder = Strings.ChangePriceSentence2;
                PostTipContent = Strings.ChangePrice4;
                // The reduction mode shows a minus sign before the currency symbol, and the
                // discount mode shows a percent sign.
                PrefixTipContent = "-" + Strings.LocalCurrencySymbol;
                break;
            case "3":
                Placeholder = Strings.ChangePriceSentence3;
                PostTipContent = Strings.ChangePrice4;
                PrefixTipContent = "%";
                break;
            default:
                Placeholder = Strings.ChangePriceSentence1;
                PostTipContent = Strings.整单减免;
                PrefixTipContent = Strings.LocalCurrencySymbol;
                break;
        }
        // Published after the texts change so listeners recalculate amounts for the newly chosen
        // mode.
        GlobalContainer.Resolve<IEventAggregator>().GetEvent<Cashier.Core.Event.FreshChangePriceMessageEvent>()
             .Publish(new MessageBase(MessageOpType.OpCalcAmount));
    }

    private void InputEnter(string type)
    {
        // The type is the command parameter; an empty one returns without doing anything.
        if (type.IsNullOrEmpty()) return;
        _currentRecMoney = _payHomeViewModel.ReceivableMoney;
        // Each mode removes the coupon only once its input has passed validation, so a refused
        // input or an unrecognised type leaves the order's coupons as they were.
        switch (type)
        {
            case "1":
                WholeOrderPriceDdjustment();
                break;
            case "2":
                ReductionAmount();
                break;
            case "3":
                WholeOrderDiscount();
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// 设置差额金额
    /// </summary>
    private void SetDiscountAmount()
    {
        // 无值...避免再次算一遍
        if (string.IsNullOrWhiteSpace(Discount))
        {
            // Runs only when no percentage is entered, otherwise the value computed by the
            // Discount setter stays. In reduction mode the full base is shown, because
            // DiscountAmount there means the amount left to pay.
            if (IsLumpSumRemission)
            {
                // 如果是减免要显示给顶应收金额
                DiscountAmount = _originReceivableMoney;
            }
            else
            {
                DiscountAmount = 0;

            }
        }
    }

    /// <summary>
    /// 返回
    /// </summary>
    private void Return()
    {
        // Clearing goes through the setters, so DiscountAmount and the command notifications
        // update as well.
        AlterPrice = string.Empty;
        ReducePrice = string.Empty;
        Discount = string.Empty;
        // The tab version goes back to the payment-type view in the PayHome region; other versions
        // close the mask dialog instead.
        if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.VersionTab)
        {
            _navManager.RequestNavigate<PayTypeTabView>("PayHome");
        }
        else
        {
            Close();
        }
        // Sent on both paths so the main screen recalculates amounts after the dialog is left.
        GlobalContainer.Resolve<IEventAggregator>().GetEvent<Cashier.Common.Event.MainMessageEvent>()
            .Publish(new MessageBase(MessageOpType.OpCalcAmount));
    }

    /// <summary>
    /// 改价
    /// </summary>
    private void WholeOrderPriceDdjustment()
    {
        // 参数为空时提示
        if (AlterPrice.IsNullOrEmpty())
        {
            ShowToast($"请先输入改价金额");
            return;
        }
        // 参数转换失败时提示
        if (!decimal.TryParse(AlterPrice, out decimal weholeReducedePriceValue))
        {
            ShowToast($"整单改价值输入有误!");
            return;
        }
        // 输入的数字小于0时提示
        if (weholeReducedePriceValue < 0)
        {
            ShowToast($"整单改价值不能为负!");
            return;
        }
        // Compared with the calculator's original price rather than the base captured on
        // navigation.
        if (weholeReducedePriceValue > _amountCalculator.GetOriginPrice())
        {
            ShowToast($"金额不能大于应收金额");
            return;
        }

        // 调价范围校验
        decimal receivableMoney = _amountCalculator.GetOriginPrice();

        // The range check runs only when a limit is configured; an empty FullAdjustUpLimit allows
        // any new price up to the original price.
        if (!string.IsNullOrEmpty(Global.CurBusinessPermission.FullAdjustUpLimit) && !AmountHelper.ValidatePriceAdjustment(Global.CurBusinessPermission.FullAdjustUpLimit.ToDecimal(), receivableMoney, weholeReducedePriceValue))
        {
            ShowToast($"调价金额范围超过{ Global.CurBusinessPermission.FullAdjustUpLimit}元");
            return;
        }

        _payHomeViewModel.DeleteCoupon();

        // 如果有抹零，先撤销抹零优惠
        CancelRound();

        // Computed after coupons and rounding were removed, from the receivable amount at that
        // moment; e.g. receivable 100 and new price 80 record a reduction of 20.
        DiscountAmount = _payHomeViewModel.ReceivableMoney - AlterPrice.ToDecimal();

        // 改变金额的优惠要在转成人民币之后，照成优惠单之前
        _orderService.AddDiscount(DiscountObject.WholeDiscount, DiscountMode.ReduceAmount, 3, DiscountAmount.Round2Money(), null, null, null, "", "", null);

        // Marks the order as using a price change, then publishes the same amount as a whole-order
        // preferential entry.
        _payHomeViewModel.OrderPreferentialVM.UseChangePrice = true;
        PreferentialItem preferentialItem = new PreferentialItem();
        preferentialItem.Title = "改价优惠";
        preferentialItem.Money = DiscountAmount.ToDecimal();
        preferentialItem.HasCoupon = false;
        preferentialItem.IsWholeSale = true;
        preferentialItem.ActivityType = ActivityType.WholeBargain;
        _eventAggregator.GetEvent<Cashier.Core.Event.UpdateDistinyEvent>().Publish(preferentialItem);
        // Inputs are cleared and the page is left only after the discount has been recorded and
        // published.
        Return();
    }

    /// <summary>
    /// 整单减免
    /// </summary>
    private void ReductionAmount()
    {
        // 参数为空时提示
        if (ReducePrice.IsNullOrEmpty())
        {
            ShowToast($"请先输入减免金额");
            return;
        }
        // 参数转换失败时提示
        if (!decimal.TryParse(ReducePrice, out decimal weholeReducedValue))
        {
            ShowToast($"整单减免输入有误!");
            return;
        }
        // 输入的数字小于0时提示
        if (weholeReducedValue < 0)
        {
            ShowToast($"整单减免输入不能为负!");
            return;
        }
        if (weholeReducedValue > _amountCalculator.GetOriginPrice())
        {
            ShowToast($"减免金额不能大于应收金额");
            return;
        }

        _amountCalculator.GetOriginPrice();

        // 调价范围校验
        if (!string.IsNullOrEmpty(Global.CurBusinessPermission.FullReliefUpLimit) && !AmountHelper.ValidateWholeOrderReduction(Global.CurBusinessPermission.FullReliefUpLimit.ToDecimal(), weholeReducedValue))
        {
           ShowToast($"调价金额范围超过{Global.CurBusinessPermission.FullReliefUpLimit}元");
            return;
        }




        _payHomeViewModel.DeleteCoupon();

        // 如果有抹零，先撤销抹零优惠
        CancelRound();

        // Recovers the reduction as the base minus the remaining amount kept in DiscountAmount;
        // base 100 and remaining 70 write "30" back, and that is the amount recorded.
        ReducePrice = (_originReceivableMoney - DiscountAmount).ToString();

        _orderService.AddDiscount(DiscountObject.WholeDiscount, DiscountMode.ReduceAmount, 4, ReducePrice.ToDecimal().Round2Money(), null, null, null, "", "", null);

        _payHomeViewModel.OrderPreferentialVM.UseChangePrice = true;
        PreferentialItem preferentialItem = new PreferentialItem();
        preferentialItem.Title = "改价优惠";
        preferentialItem.Money = ReducePrice.ToDecimal();
        preferentialItem.HasCoupon = false;
        preferentialItem.IsWholeSale = true;
        preferentialItem.ActivityType = ActivityType.WholeReduction;
        _eventAggregator.GetEvent<Cashier.Core.Event.UpdateDistinyEvent>().Publish(preferentialItem);
        Return();
    }

    /// <summary>
    /// 整单折扣
    /// </summary>
    private void WholeOrderDiscount()
    {
        // 参数为空时提示
        if (Discount.IsNullOrEmpty())
        {
            ShowToast($"请先输入折扣");
            return;
        }

        if (!string.IsNullOrEmpty(Global.CurBusinessPermission.FullDiscountUpLimit) && !AmountHelper.ValidateWholeOrderDiscount(Global.CurBusinessPermission.FullDiscountUpLimit.ToDecimal(), Discount.ToDecimal()))
        {
            ShowToast($"整单折扣范围要超过{Global.CurBusinessPermission.FullDiscountUpLimit}%");
            return;
        }

        _payHomeViewModel.DeleteCoupon();

        // 如果有抹零，先撤销抹零优惠
        CancelRound();

        // The amount taken off is the base minus the discounted amount the setter stored, e.g.
        // 88.00 − 74.80 = 13.20, and it is recorded together with the percentage.
        var dv = _originReceivableMoney - DiscountAmount;
        
        _orderService.AddDiscount(DiscountObject.WholeDiscount, DiscountMode.OffAmount, 5, dv, null, Discount.ToDecimal(), null, "", "", null);


        _payHomeViewModel.OrderPreferentialVM.UseChangePrice = true;
        PreferentialItem preferentialItem = new PreferentialItem();
        preferentialItem.Title = "改价优惠";
        preferentialItem.Money = dv;
        preferentialItem.HasCoupon = false;
        preferentialItem.IsWholeSale = true;
        preferentialItem.ActivityType = ActivityType.WholeDiscount;
        _eventAggregator.GetEvent<Cashier.Core.Event.UpdateDistinyEvent>().Publish(preferentialItem);
        Return();
    }

    /// <summary>
    /// 如果有抹零，先撤销抹零优惠
    /// </summary>
    private void CancelRound()
    {
        // Only the first RoundFen entry is removed, both from the preferential list and from the
        // cart's active promotions.
        var roundPreferential = _payHomeViewModel.OrderPreferentialVM.PreferentialItems.Where(x => x.ActivityType == ActivityType.RoundFen).FirstOrDefault();
        if (roundPreferential != null)
        {
            _payHomeViewModel.DeleteCoupon(roundPreferential);
            _containerProvider.Resolve<ShoppingCartService>().CancelCartActive(roundPreferential);
        }

        // Each rounding command runs only while its flag is set, for the fen flag and the jiao
        // flag separately.
        if (_payHomeViewModel.OrderPreferentialVM.UseRoundFen)
        {
            _payHomeViewModel.OrderPreferentialVM.RoundFenCmd.Execute();
        }

        if (_payHomeViewModel.OrderPreferentialVM.UseRoundJiao)
        {
            _payHomeViewModel.OrderPreferentialVM.RoundJiaoCmd.Execute();
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void Close()
    {
        // Closes the dialog hosted in the MaskHost region.
        _navManager.CloseMask("MaskHost");
    }

    /// <summary>
    /// Returning true makes Prism reuse this instance for every navigation to the view.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext) => true;

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // 进入页面记录原应收金额并置改价标识
        _payHomeViewModel.IsChangePrice = true;
        // Captured before any input is handled; the setters and handlers measure every later
        // difference from this value.
        _originReceivableMoney = _payHomeViewModel.ReceivableMoney;
        // When the caller passes the ChangePriceIni flag, the texts for the current mode are
        // applied again and a recalculation event is sent.
        if (navigationContext.Parameters.GetValue<bool>(Cashier.Common.Share.Consts.ChangePriceIni))
        {
            SetPageTextInfo(ChangePriceType);
        }
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // 离开页面重置标识
        _payHomeViewModel.IsChangePrice = false;
        // Only the change-price flag and the displayed amount are reset here; the mode flags keep
        // their values for the next visit.
        DiscountAmount = 0;
        
    }
}
