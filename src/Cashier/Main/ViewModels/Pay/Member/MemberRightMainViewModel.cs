/*
 * Runs the member payment panel. On navigation it reads the cart's order-step discount, the
 * point-deduction amount and the amount still due, then splits what the member owes between points
 * and stored balance. The cashier can then toggle member pricing, adjust points or balance, and
 * pay. The property setters are chained: setting UsePoint or UseMemberBalance recomputes
 * NeedPayMoney, so the order in which ReceivableMoney, UsePoint and UseMemberBalance are assigned
 * matters. Member pricing is mirrored in MemberManager.Instance.IsUseMemberRight and recalculated
 * through ShoppingCartService. Payment passes Sure's checks, then goes to the MemberViewModel
 * under the shared PayConfig.Instance.IsPay flag.
 */
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Dtos.Order;
using Cashier.Main.Business;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.ViewModels.Share;
using Cashier.Main.Views.Promotion;
using Cashier.Model.Home;
using Cashier.Model.Promotion;
using Cashier.Model.ViewBindable;
using Cashier.Service.Singleton;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using HandyControl.Data;
using AppChannelType = Infrastructure.Enums.AppChannelType;
using DryIoc;
using LiveCharts.Defaults;
using Member.Share;
using Member.Share.Event;
using Member.Share.Models;
using Member.Share.Servers;
using Newtonsoft.Json;
using Order.Core;
using Order.Core.Interfaces;
using Printer.Core;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Util.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Printer.Core.Models;

namespace Cashier.Main.ViewModels.Pay.Member;

/// <summary>
/// Prism navigation target for the member-right region. IsNavigationTarget always returns false, so
/// Prism does not reuse an existing view here, and every arrival reloads state in OnNavigatedTo.
/// </summary>
public class MemberRightMainViewModel : MiveDorViewModelBase, INavigationAware
{
    private readonly IRegionManager _regionManager;
    private readonly IEventAggregator _eventAggregator;
    private readonly IDialogService _dialogService;
    private readonly IMemberService _memberService;
    private readonly IContainerProvider _containerProvider;
    private readonly PayCommandManager _payCommandManager;
    /// <summary>
    /// True only while OnNavigatedTo runs. The IsMemberDisMoney and IsSendSms setters check it so
    /// that loading values does not trigger cart recalculation or event publishing.
    /// </summary>
    private bool _init;
    private bool _isRollbackMemberRight;

    public MemberRightMainViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IDialogService dialogService
        , IMemberService memberService, IContainerProvider containerProvider, PayCommandManager payCommandManager, MemberViewModel memberViewModel) : base(null)
    {
        _regionManager = regionManager;
        _eventAggregator = eventAggregator;
        _dialogService = dialogService;
        _memberService = memberService;
        _containerProvider = containerProvider;
        _payCommandManager = payCommandManager;
        _memberViewModel = memberViewModel;

        // Commands are built here, before any navigation. All amounts and switches are loaded
        // later, in OnNavigatedTo.
        InitCommand();
    }

    public IRegionManager TRegionManager => _regionManager;
    public ICommand ChangeRightShowCmd { get; set; }
    public ICommand UseAllPointCmd { get; set; }
    public ICommand PayCmd { get; set; }
    public ICommand SureCmd { get; set; }
    public ICommand BuyCommand { get; set; }
    public ICommand PreCheckedCommand { get; set; }

    private bool _loginShowMemberRight;

    public bool LoginShowMemberRight
    {
        get => _loginShowMemberRight;
        set
        {
            if (_loginShowMemberRight == value)
                return;

            SetProperty(ref _loginShowMemberRight, value);
        }
    }

    private bool _isScoreUseLimit;

    public bool IsScoreUseLimit
    {
        get => _isScoreUseLimit;
        set
        {
            if (_isScoreUseLimit == value)
                return;

            SetProperty(ref _isScoreUseLimit, value);
        }
    }

    /// <summary>
    /// Starts as true. OnNavigatedTo overwrites it with the switch value saved in MemberManager.
    /// </summary>
    private bool _isMemberDisMoney = true;

    public bool IsMemberDisMoney
    {
        get => _isMemberDisMoney;
        set
        {
            if (_isMemberDisMoney == value) return;

            SetProperty(ref _isMemberDisMoney, value);

            // Outside navigation loading, a change is written to MemberManager and the cart is
            // refreshed.
            if (!_init)
            {
                // 取消是否启用会员权益开关状态，则本单应执行会员价与电子会员码汇总结果减去会员折扣（本单应执行促销不等于原单，相差的数值与“会员折扣”相同）。如果购物后勾选启用会员开关，则会员价减免不生效。
                MemberManager.Instance.IsUseMemberRight = _isMemberDisMoney;
                // Task.Run only schedules the work, so the setter returns before the cart is
                // refreshed. Dispatcher.Invoke then runs the refresh and the amount reload on the
                // UI thread, because they touch bound view-model state.
                Task.Run(() => {
                    Application.Current.Dispatcher.Invoke(async () =>
                    {
                        var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
                        shoppingCartService.RefreshShoppingCartItem(true);
                        // Passes false, so PreCalcAndLoadResult is not run again. Only the amounts
                        // are re-read after RefreshShoppingCartItem(true).
                        await ReloadAmountsFromCart(shoppingCartService, false);
                    });
                });
            }
        }
    }

    private MemberViewModel _memberViewModel;

    public MemberViewModel MemberContext => _memberViewModel;

    private string _usePoint;

    public string UsePoint
    {
        get => _usePoint;
        set
        {
            // An equal string is a no-op. While _usePoint is null, any value falls through to the
            // checks below.
            if (_usePoint?.Equals(value) == true)
            {
                return;
            }

            // Points above the member's score are ignored and leave the previous value in place.
            // The dependent amounts are recalculated only when SetProperty reports an actual
            // change.
            if (MemberContext.CurrentMember.score >= value.ToInt() && SetProperty(ref _usePoint, value))
            {
                // Converts the points to money using the member's PointRatio. The result is kept
                // in PointAmt for display.
                PointAmt = MemberManager.Instance.GetScoreAmt(_usePoint.ToInt(),
                    MemberContext.CurrentMember.PointRatio);

                // 积分修改
                var money = ReceivableMoney.ToDecimal() - PointAmt;
                UseMemberBalance = (money > MemberContext.CurrentMember.balance
                    ? MemberContext.CurrentMember.balance
                    : money).ToString();
                ChangeNeedPayMoney();
            }
        }
    }

    private decimal _pointAmt;

    public decimal PointAmt
    {
        get => _pointAmt;
        set
        {
            if (_pointAmt == value)
                return;

            SetProperty(ref _pointAmt, value);
        }
    }

    private string _useMemberBalance;

    public string UseMemberBalance
    {
        get => _useMemberBalance;
        set
        {
            if (_useMemberBalance?.Equals(value) == true)
            {
                return;
            }

            // A balance amount above the member's balance is ignored. In that case neither the
            // field nor NeedPayMoney changes.
            if (MemberContext.CurrentMember.balance >= value.ToDecimal() && SetProperty(ref _useMemberBalance, value))
            {
                ChangeNeedPayMoney();
            }
        }
    }

    private decimal? _memberDisMoney;

    public decimal? MemberDisMoney
    {
        get { return _memberDisMoney; }
        set
        {
            if (_memberDisMoney == value)
            {
                return;
            }

            SetProperty(ref _memberDisMoney, value);
        }
    }

    private decimal? _receivableMoney;

    // 订单应收
    public decimal? ReceivableMoney
    {
        get { return _receivableMoney; }
        set
        {
            if (_receivableMoney == value)
            {
                return;
            }

            SetProperty(ref _receivableMoney, value);
        }
    }

    private decimal? _needPayMoney;

    /// <summary>
    /// Amount still due after balance and points. ChangeNeedPayMoney can set it below zero, and
    /// Sure refuses to continue while it is negative.
    /// </summary>
    public decimal? NeedPayMoney
    {
        get { return _needPayMoney; }
        set
        {
            if (_needPayMoney == value)
            {
                return;
            }

            SetProperty(ref _needPayMoney, value);
        }
    }

    private bool _isSendSms;

    public bool IsSendSms
    {
        get => _isSendSms;
        set
        {
            if (_isSendSms == value)
                return;

            SetProperty(ref _isSendSms, value);

            // Publishes the SMS preference only for user changes. During navigation loading the
            // value is set silently.
            if (!_init)
            {
                OnIsSendSmsChange();
            }
        }
    }

    private Brush _smsNumForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"));

    public Brush SmsNumForeground
    {
        get => _smsNumForeground;
        set
        {
            if (Equals(_smsNumForeground, value)) return;
            SetProperty(ref _smsNumForeground, value);
        }
    }

    private int _smsCount;

    public int SmsCount
    {
        get => _smsCount;
        set
        {
            if (_smsCount == value)
                return;

            SetProperty(ref _smsCount, value);
            // GlobalData.IsShowSendUserText follows whether any SMS messages remain.
            GlobalData.IsShowSendUserText = SmsCount > 0;
        }
    }

    private string _productSpuCode;

    public string ProductSpuCode
    {
        get => _productSpuCode;
        set
        {
            if (_productSpuCode?.Equals(value) == true)
                return;

            SetProperty(ref _productSpuCode, value);
        }
    }

    private bool _buyFlag;

    public bool BuyFlag
    {
        get => _buyFlag;
        set
        {
            if (_buyFlag == value)
                return;

            SetProperty(ref _buyFlag, value);
        }
    }

    private bool _isSHowSms;

    public bool IsSHowSms
    {
        get => _isSHowSms;
        set
        {
            if (_isSHowSms == value)
                return;

            SetProperty(ref _isSHowSms, value);
        }
    }

    private bool _isQuickPay;

    public bool IsQuickPay
    {
        get => _isQuickPay;
        set
        {
            if (_isQuickPay == value)
                return;

            _isQuickPay = value;
            OnPropertyChanged(nameof(IsQuickPay));
        }
    }

    private bool _isAutoPay;

    public bool IsAutoPay
    {
        get => _isAutoPay;
        set
        {
            if (_isAutoPay == value)
                return;

            _isAutoPay = value;
            OnPropertyChanged(nameof(IsAutoPay));
        }
    }

    private bool _isPay = false;

    /// <summary>
    /// Activity ids that were joined before a member-right toggle.
    /// NotifyRemovedPromotionsAndMaybeRevertAsync compares them with the ids after recalculation.
    /// </summary>
    private List<string> _preToggleJoinedActIds;

    private void InitCommand()
    {
        ChangeRightShowCmd = new DelegateCommand(ChangeRightShowMethod);
        UseAllPointCmd = new DelegateCommand(UseAllPointMethod);
        PayCmd = new DelegateCommandAsync(PayMethod);
        SureCmd = new DelegateCommandAsync(SureMethod);
        BuyCommand = new DelegateCommand(Buy);
        PreCheckedCommand = new DelegateCommand<MouseButtonEventArgs>(PreChecked);
    }

    /// <summary>
    /// Finds the most points that can be used. These are the points worth the amount still due plus
    /// the balance already assigned, plus the points already applied. That total is capped at the
    /// member's score, and integer division rounds it down to a multiple of UseThreshold. Example:
    /// score 1,250, a computed maximum of 1,180 and threshold 100 gives 1,100.
    /// </summary>
    private void UseAllPointMethod()
    {
        var maxPoint = MemberManager.Instance.GetScore(NeedPayMoney.ToDecimal() + UseMemberBalance.ToDecimal(),
            MemberContext.CurrentMember.PointRatio) + UsePoint.ToInt();
        var usePoint = Math.Min(MemberContext.CurrentMember.score, maxPoint) / MemberContext.CurrentMember.UseThreshold
                       * MemberContext.CurrentMember.UseThreshold;
        UsePoint = usePoint.ToString();
        // The UsePoint setter sized the balance from the old state. This recalculation lets the
        // balance cover exactly what the new points leave.
        RecalculateMemberPayAmount();
    }

    // 支付按钮点击
    private async Task PayMethod()
    {
        // Sure with isPay true also checks the balance pay way, which may recalculate the cart. If
        // any check fails, nothing is paid.
        if (!await Sure(true))
            return;

        // When money is still due beyond balance and points, payment goes to
        // MemberContext.MemberPay with the balance amount, and this method ends. The path below is
        // taken only when balance and points settle the whole amount.
        if (NeedPayMoney > 0)
        {
            MemberContext.MemberPay(UseMemberBalance.ToDecimal());
            return;
        }

        // Re-checks the balance against the member held by MemberManager. The toast shows that
        // member's available balance.
        if (UseMemberBalance.ToDecimal() > MemberManager.Instance.GetMember().balance)
        {
            Toast.Show(string.Format(LocalizationHelper.GetString("MemberPayToast4"), MemberManager.Instance.GetMember().balance));
            return;
        }

        if (_isPay)
            return;

        // A false result from the voucher check stops the payment before any order is created.
        if (!await _payCommandManager.VoucherIsUse(null))
            return;

        _logger.Info("PayMethod-调用购物车商品转订单");
        // In quick pay the cart products are not added to the order here.
        if (!IsQuickPay)
        {
            _payCommandManager.AddOrUpdateProductToOrder();
        }

        MemberPay(UseMemberBalance.ToDecimal());
    }

    // 会员支付过程
    private async Task MemberPay(decimal amount)
    {
             //支付分流统一
                if (PayConfig.Instance.IsPay)
                {
                    _logger.Info("由于上笔订单流程未完结，忽略本次操作");
                    return;
                }
        try
        {
                PayConfig.Instance.IsPay = true;
                _logger.Info("会员支付-设置支付标志位： true");

            // The only caller passes UseMemberBalance, so both arguments carry the same figure.
            await MemberContext.MergePayByAggPay(amount, UseMemberBalance.ToDecimal());
        }
        catch (Exception e)
        {
            // Failures are logged and shown as a toast, not rethrown, so the caller sees a
            // completed task.
            _logger.Error(e, "会员余额支付异常");
            Toast.Show($"{Shared.Language.Helper.LocalizationHelper.GetString("会员支付失败")}：{e.Message}");
        }
        finally
        {
            PayConfig.Instance.IsPay = false;
            _logger.Info("会员支付-设置支付标志位： false");
        }
    }

    /// <summary>
    /// 查询短信剩余量
    /// </summary>
    public void QuerySmsCount()
    {
        // The HSTouchScreen channel does not show SMS information, so no query is made.
        if (GlobalData.Instance.CurAppType == AppChannelType.HSTouchScreen)
        {
            return;
        }
        var _memberService = _containerProvider.Resolve<IMemberService>();
        // The service call runs off the UI thread. Every property update is marshalled back
        // through the Dispatcher, because the setters raise bound change notifications.
        Task.Run(async () =>
            {
                try
                {
                    var res = await _memberService.QuerySmsCount();
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (res != null && res.Success && res.Data != null)
                        {
                            // res.Data holds a JSON string, deserialized into the count, SPU code
                            // and buy flag.
                            var smsModel = JsonConvert.DeserializeObject<QuerySmsCountResp>(res.Data);
                            if (smsModel != null)
                            {
                                SmsCount = smsModel.count;
                                // A count of 20 or less switches the count text to the #F33B04
                                // brush. Above 20 it uses the default #666666 brush.
                                if (SmsCount <= 20)
                                {
                                    SmsNumForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F33B04"));
                                }
                                else
                                {
                                    SmsNumForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"));
                                }
                                ProductSpuCode = smsModel.productSpuCode;
                                BuyFlag = smsModel.buyFlag == 1;
                            }
                        }
                        else
                        {
                            // A failed or empty response is shown as zero messages, and buying is
                            // disabled.
                            SmsNumForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F33B04"));
                            SmsCount = 0;
                            BuyFlag = false;
                        }
                    });
                }
                catch (Exception e)
                {
                    // An exception resets the brush and count, but leaves BuyFlag and
                    // ProductSpuCode as they were.
                    _logger.Error(e, "查询短信剩余量异常");
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        SmsNumForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F33B04"));
                        SmsCount = 0;
                    });
                }
            });
    }

    public void Buy()
    {
        // Opens BuyServiceView in PayResultRegion with the SPU code from the last SMS query.
        // CloseRegion and IsRefreshSmsCount are passed to that view as navigation parameters.
        var navigationParameters = new NavigationParameters();
        navigationParameters.Add("productSpuCode", ProductSpuCode);
        navigationParameters.Add("CloseRegion", "PayResultRegion");
        navigationParameters.Add("IsRefreshSmsCount", true);
        _regionManager.RequestNavigate("PayResultRegion", "BuyServiceView", navigationParameters);
    }

    // 是否短信提醒会员/更改发送短信状态  需求要求发送短信提醒会员
    private void OnIsSendSmsChange()
    {
        _eventAggregator.GetEvent<SaveIsSMSAlertEvent>().Publish(IsSendSms);
    }

    private void ChangeRightShowMethod()
    {
        DialogParameters parmars = new DialogParameters()
        {
            { "LoginShowMemberRight",LoginShowMemberRight}
        };
        // The dialog receives the current setting. Only an OK result flips LoginShowMemberRight
        // and publishes the new value to subscribers.
        _dialogService.ShowDialog("MR_LoginShowSwitchView", parmars, result =>
        {
            if (result.Result == ButtonResult.OK)
            {
                LoginShowMemberRight = !LoginShowMemberRight;
                _eventAggregator.GetEvent<MemberRightShowSwitchEvent>().Publish(LoginShowMemberRight);
            }
        });
    }

    /// <summary>
    /// Returns false only when a manual price change is active and the cashier cancels the prompt.
    /// On OK it runs ChangePriceCmd before the toggle continues. Exceptions are logged and treated
    /// as confirmation, so the toggle still proceeds.
    /// </summary>
    private bool ConfirmChangePriceBeforeToggle()
    {
        try
        {
            var payHomeVm = _containerProvider.Resolve<PayHomeViewModel>();
            if (payHomeVm != null && payHomeVm.OrderPreferentialVM?.UseChangePrice == true)
            {
                bool isConfirmed = CyMessageBox.Show(Strings.ChangePriceMsgTip4, Strings.RefundViewToast2,
                    CyMessageBoxButton.OKCancel, Strings.ChangePriceTip1, Strings.Hardware_ParallelPort);

                if (!isConfirmed)
                    return false;
                else
                {
                    payHomeVm.OrderPreferentialVM.ChangePriceCmd.Execute();
                }
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "切换会员权益改价校验出错");
        }

        return true;
    }

    private void ApplyMemberRightChanged()
    {
        MemberManager.Instance.IsUseMemberRight = IsMemberDisMoney;
        var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
        var shoppingCart = _containerProvider.Resolve<ShoppingCartViewModel>();
        _preToggleJoinedActIds = shoppingCart.ActivityContext.JoinedActivityItems.Select(x => x.ActivityId).ToList();
        shoppingCart.IsShowActivity = true;
        NotifyRemovedPromotionsAndMaybeRevertAsync(shoppingCartService);
    }

    /// <summary>
    /// Recomputes promotions under the current IsMemberDisMoney and finds activities that were
    /// joined before but not after. It lists them and asks whether to continue. On cancel, it flips
    /// the switch back, syncs MemberManager and recalculates the cart for the restored state.
    /// </summary>
    private async Task NotifyRemovedPromotionsAndMaybeRevertAsync(ShoppingCartService shoppingCartService)
    {
        try
        {
            // 先算出 presetIds -> postIds 在当前 isUse 下失效的活动
            var preIds = new HashSet<string>(_preToggleJoinedActIds ?? new List<string>());
            // Pre-calculates promotion activity first. ReloadAmountsFromCart then runs the full
            // pre-calculation and load again, so JoinedActivityItems reflects the new state.
            await shoppingCartService.PreCalcPromotionActive(IsMemberDisMoney);
            var shoppingCart = _containerProvider.Resolve<ShoppingCartViewModel>();

            await ReloadAmountsFromCart(shoppingCartService);

            var postIds = new HashSet<string>(shoppingCart.ActivityContext.JoinedActivityItems.Select(x => x.ActivityId));
            // Names come from ProductPromotionInfos, so only removed ids that have an entry there
            // are listed.
            var removedActs = shoppingCart.ActivityContext.ProductPromotionInfos
              .Where(x => preIds.Contains(x.ActivityId) && !postIds.Contains(x.ActivityId)).ToList();

            // If no activity was lost, or there is no application dispatcher, no prompt is shown.
            if (removedActs.Count == 0) return;
            var disp = Application.Current?.Dispatcher;
            if (disp == null) return;

            await disp.InvokeAsync(() =>
            {
                CyMessagePart[] parts =
                {
                    new CyMessagePart { Text = LocalizationHelper.GetStringByValue("使用会员价将", "zh-CN"), Color = CustomBrushes.Color333 },
                    new CyMessagePart { Text = LocalizationHelper.GetStringByValue("导致以下优惠失效", "zh-CN"), Color = CustomBrushes.ColorF33B04 },
                    new CyMessagePart { Text = "," + LocalizationHelper.GetStringByValue("是否继续", "zh-CN") + "?", Color = CustomBrushes.Color333 },
                };

                var removedActsMessages = removedActs.Select(act => new PromotionMsgContent { MainMsg = act.ActivityName }).ToList();

                bool ok = PromotionMessageBox.Show(
                    CyMessageBoxButton.OKCancel,
                    LocalizationHelper.GetStringByValue("继续操作", "zh-CN"),
                    LocalizationHelper.GetStringByValue("取消", "zh-CN"),
                    parts,
                    removedActsMessages);

                if (!ok)
                {
                    // 用户放弃继续：回滚开关并按回滚后的状态重算
                    _isRollbackMemberRight = true;
                    // Because _init is false, this assignment also triggers the setter's own cart
                    // refresh.
                    try { IsMemberDisMoney = !IsMemberDisMoney; }
                    finally { _isRollbackMemberRight = false; }
                    MemberManager.Instance.IsUseMemberRight = IsMemberDisMoney;
                    // The cart is recalculated off the UI thread. The amounts are then reloaded on
                    // the dispatcher, once the recalculation has been started.
                    Task.Run(() =>
                    {
                        shoppingCartService.PreCalcAndLoadResult(IsMemberDisMoney);
                        if (Application.Current != null && Application.Current.Dispatcher != null)
                        {
                            Application.Current.Dispatcher.InvokeAsync(async () =>
                            {
                                await ReloadAmountsFromCart(shoppingCartService);
                            });
                        }
                    });
                }
            });
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "会员权益切换后失效活动提醒出错");
        }
    }

    /// <summary>
    /// Handles the toggle's mouse event before the control changes state. Setting e.Handled stops
    /// further routing, so the toggle does not process that click itself.
    /// </summary>
    public async void PreChecked(MouseButtonEventArgs e)
    {
        // A declined price-change prompt blocks the toggle completely.
        if (!ConfirmChangePriceBeforeToggle())
        {
            e.Handled = true;
            return;
        }

        var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
        // Initializes the cart service before the cart is read or pre-calculated.
        shoppingCartService.Init();
        // Only turning member rights on is intercepted. When they are already on, the event is
        // left unhandled.
        if (!_isMemberDisMoney)
        {
            e.Handled = true;
            var shoppingCart = _containerProvider.Resolve<ShoppingCartViewModel>();

            var paramsDetail = new PromInParamsDetail();
            // Pre-calculates promotions with member rights on. The callback captures the input
            // list and selected item, so the same result can be loaded without computing it again.
            var res = await shoppingCartService.PreCalcPromotionActive(!_isMemberDisMoney, (input) =>
            {
                paramsDetail = input;
            });

            // Conflicts are the promotions that the member-price result would drop.
            var conflicts =  shoppingCartService.GetConflictPromotions(res);
            if (conflicts.IsNotNullAndEmpty())
            {
                CyMessagePart[] parts =
                {
                    new CyMessagePart { Text = LocalizationHelper.GetStringByValue("使用会员价将", "zh-CN"), Color = CustomBrushes.Color333 },
                    new CyMessagePart { Text = LocalizationHelper.GetStringByValue("导致以下优惠失效", "zh-CN"), Color = CustomBrushes.ColorF33B04 },
                    new CyMessagePart { Text = "," + LocalizationHelper.GetStringByValue("是否继续", "zh-CN") + "?", Color = CustomBrushes.Color333 },
                };

                var removedActsMessages = conflicts.Select(act => new PromotionMsgContent { MainMsg = act.ActivityName }).ToList();

                bool ok = PromotionMessageBox.Show(
                    CyMessageBoxButton.OKCancel,
                    LocalizationHelper.GetStringByValue("继续操作", "zh-CN"),
                    LocalizationHelper.GetStringByValue("取消", "zh-CN"),
                    parts,
                    removedActsMessages);

                // MemberManager follows the cashier's answer before the result is loaded.
                MemberManager.Instance.IsUseMemberRight = ok;

                if (ok)
                {
                    shoppingCartService.LoadCalResult(res, paramsDetail.Lst, paramsDetail.SelectItem);
                }

                // On OK, the setter's refresh runs because _init is false. On cancel, the value is
                // already false, so the setter returns early and nothing is recalculated.
                IsMemberDisMoney = ok;
            }
            else
            {
                // With no conflicts, member rights are switched on directly, and the setter
                // refreshes the cart.
                IsMemberDisMoney = true;
            }
        }
    }

    // 确定点击
    private async Task SureMethod()
    {
        // The tip event is published whatever Sure returns.
        await Sure();
        _eventAggregator.GetEvent<ShowMemberTiptextEvent>().Publish();
    }

    private async Task<bool> Sure(bool isPay = false)
    {
        // Checks run in order: amount due not negative, balance amount not negative, then the
        // point rules. The first failure shows a toast and returns false.
        if (NeedPayMoney < 0)
        {
            Toast.Show(LocalizationHelper.GetString("本单还需金额应大于等于0"), IconTypeEnum.Warning);
            return false;
        }

        if (UseMemberBalance.ToDecimal() < 0)
        {
            Toast.Show(LocalizationHelper.GetString("会员余额支付金额不能小于0"), IconTypeEnum.Warning);
            return false;
        }

        // The point rules apply only when points are used. With UseThreshold 100, 50 fails as too
        // low, 250 fails as not a multiple, and 300 passes.
        if (UsePoint.ToInt() > 0)
        {
            if (UsePoint.ToInt() < MemberContext.CurrentMember.UseThreshold)
            {
                Toast.Show(LocalizationHelper.GetString("积分小于最低抵扣积分"));
                return false;
            }

            if ((UsePoint.ToInt() % MemberContext.CurrentMember.UseThreshold) != 0)
            {
                Toast.Show(string.Format(LocalizationHelper.GetString("使用积分必须是 {0} 的倍数"), MemberContext.CurrentMember.UseThreshold));
                return false;
            }
        }

        ShoppingCartService _shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
        // Callback for CheckPayWay. When it reports a change, the panel amounts are reloaded from
        // the recalculated cart.
        Action<bool> noClearResult = async delegate (bool noticeResult)
        {
            if(noticeResult)
            {
               await ReloadAmountsFromCart(_shoppingCartService);
            }
        };

        // The pay-way check runs only on the payment path. The confirm button skips it.
        if (isPay && !await _shoppingCartService.CheckPayWay(PmSignType.BalanceCustomer,0L,noClearResult))
        {
            return false;
        }

        // Confirmation writes the current switch to MemberManager, whether or not member rights
        // were toggled.
        MemberManager.Instance.IsUseMemberRight = IsMemberDisMoney;

        _eventAggregator.GetEvent<CloseMaskEvent>().Publish("MaskHost");

        //支付的时候不需要启用会员权益 支付的时候要回填积分
        if (!IsAutoPay)
        {
            // The member-right state is published before the point amount, so subscribers see the
            // switch first.
            _eventAggregator.GetEvent<OnMemberProcEvent>().Publish(IsMemberDisMoney);
            _logger.Info("会员权益界面积分抵扣，Sure方法发送OnPointDeductEvent消息");
            _eventAggregator.GetEvent<OnPointDeductEvent>().Publish(UsePoint.ToInt());
        }

        return true;
    }

    /// <summary>
    /// Rebuilds the panel from the cart. It can re-run pre-calculation, sums OrderStep discounts
    /// into MemberDisMoney and converts MemberPoint preferential money back into points. It then
    /// sets NeedPayMoney and ReceivableMoney, so the receivable equals the amount still due plus
    /// the value of the points.
    /// </summary>
    private async Task ReloadAmountsFromCart(ShoppingCartService shoppingCartService, bool reloadShopcart = true)
    {
        if (shoppingCartService is not null)
        {
            if (reloadShopcart)
                await shoppingCartService.PreCalcAndLoadResult(IsMemberDisMoney);

            var orderPreferentialViewModel = _containerProvider.Resolve<OrderPreferentialViewModel>();
            //整单优惠金额
            var totalTicketDiscount = shoppingCartService.ShopCartOrder
                .ShoppingCartItems.Where(a => a.DiscountList != null)
                .SelectMany(a => a.DiscountList)
                .Where(d => d.ActivityType == (int)ServerActivityTypeEnum.OrderStep)
                .Sum(d => d.DiscAmt).Round2Money();

            MemberDisMoney = totalTicketDiscount;

            int point = MemberManager.Instance.GetScore(orderPreferentialViewModel.PreferentialItems
                .Where(a => a.ActivityType == ActivityType.MemberPoint).Sum(a => a.Money),
                MemberManager.Instance.GetMember().PointRatio);
            // The UsePoint setter recomputes balance and amount due from the old ReceivableMoney.
            // Those values are overwritten by the assignments and recalculation that follow.
            UsePoint = point.ToString();

            NeedPayMoney = shoppingCartService.ShopCartOrder.CurOrderStillNeedAmt;
            // Example: 80 still due and points worth 20 gives a receivable of 100.
            ReceivableMoney = NeedPayMoney + MemberManager.Instance.GetScoreAmt(UsePoint.ToInt(), MemberContext.CurrentMember.PointRatio);

            RecalculateMemberPayAmount();
        }
    }

    private void RecalculateMemberPayAmount()
    {
        if (MemberContext.CurrentMember is null) return;

        // Money left after points, floored at zero. Example: receivable 100 and points worth 120
        // gives 0.
        var moneyAmt = ReceivableMoney.ToDecimal() - MemberManager.Instance.GetScoreAmt(UsePoint.ToInt(), MemberContext.CurrentMember.PointRatio);
        if (moneyAmt < 0)
            moneyAmt = 0;


        var memberBalance = MemberContext.CurrentMember.balance;
        var newMemberAmt = moneyAmt > memberBalance ? memberBalance : moneyAmt;
        // RemoveLastZero trims trailing zeros from the string. If the result equals the current
        // value, the setter does nothing, so ChangeNeedPayMoney is called explicitly below.
        UseMemberBalance = newMemberAmt.ToString().RemoveLastZero();

        ChangeNeedPayMoney();
    }

    private void ChangeNeedPayMoney()
    {
        // Amount due is receivable minus balance minus the value of the points. Example: 100 − 50
        // − 20 = 30. The result can be negative, which Sure rejects.
        var funAmt = ReceivableMoney.ToDecimal() - UseMemberBalance.ToDecimal()
                                                 - MemberManager.Instance.GetScoreAmt(UsePoint.ToInt(), MemberContext.CurrentMember.PointRatio);
        NeedPayMoney = funAmt;
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return false;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // Pairs with the Subscribe in OnNavigatedTo, so repeated navigation does not stack
        // QuerySmsCount handlers.
        _eventAggregator.GetEvent<RefreshSmsCountEvent>().Unsubscribe(QuerySmsCount);
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Suppresses the setter side effects until loading finishes at the end of this method.
        _init = true;
        IsQuickPay = false;
        _eventAggregator.GetEvent<RefreshSmsCountEvent>().Subscribe(QuerySmsCount);
        LoginShowMemberRight = Global.LoginShowMemberRight;
        this.IsScoreUseLimit = MemberContext.CurrentMember.ScoreUseLimit == 1;
        var orderPreferentialViewModel = _containerProvider.Resolve<OrderPreferentialViewModel>();

        var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
        var shoppingCart = _containerProvider.Resolve<ShoppingCartViewModel>();
        shoppingCartService.Init();

        // The saved switch is restored after the order-step discount is read, with MemberManager
        // temporarily set to true.
        var savSwitch = MemberManager.Instance.IsUseMemberRight;

        //会员折扣默认true
        MemberManager.Instance.IsUseMemberRight = true;

        //整单优惠金额
        var totalTicketDiscount = shoppingCartService.ShopCartOrder
            .ShoppingCartItems.Where(a => a.DiscountList != null)
            .SelectMany(a => a.DiscountList)
            .Where(d => d.ActivityType == (int)ServerActivityTypeEnum.OrderStep)
            .Sum(d => d.DiscAmt).Round2Money();

        // With _init true, this setter only stores the value and does not refresh the cart.
        IsMemberDisMoney = savSwitch;
        MemberManager.Instance.IsUseMemberRight = IsMemberDisMoney;

        MemberDisMoney = totalTicketDiscount;

        //积分抵扣
        var sumPoint = MemberManager.Instance.GetScore(orderPreferentialViewModel.PreferentialItems
                .Where(a => a.ActivityType == ActivityType.MemberPoint).Sum(a => a.Money),
            MemberManager.Instance.GetMember().PointRatio);
        // The UsePoint setter works from the previous ReceivableMoney. The amounts are reset just
        // below and recalculated afterwards.
        UsePoint = sumPoint.ToString();

        NeedPayMoney = shoppingCartService.ShopCartOrder.CurOrderStillNeedAmt;
        ReceivableMoney = NeedPayMoney + MemberManager.Instance.GetScoreAmt(UsePoint.ToInt(), MemberContext.CurrentMember.PointRatio);

        RecalculateMemberPayAmount();

        //如果当前没有初始化订单就转为会员订单
        if (_containerProvider.Resolve<IAppOrderService>().IsEmptyOrder())
        {
            _logger.Info("会员右侧导航-调用购物车商品转订单");
            shoppingCartService.CreatOnceOrder();
        }

        IsSendSms = GlobalData.IsSendSmsMember; //记录短信状态

        //查询短信数量 副屏不需要调用
        if (GlobalData.Instance.CurAppType != AppChannelType.HSTouchScreen)
        {
            IsSHowSms = true;
            QuerySmsCount();
        }
        else
        {
            IsSHowSms = false;
        }

        // Auto pay starts a payment immediately. In quick pay, MemberAmount replaces the
        // receivable and the balance. The UseMemberBalance setter ignores it if it exceeds the
        // member's balance.
        if (navigationContext.Parameters.TryGetValue("IsAutoPay", out bool isAutoPay)
            && isAutoPay)
        {
            IsAutoPay = isAutoPay;
            if (navigationContext.Parameters.TryGetValue("IsQuickPay", out bool isQuickPay)
                && isQuickPay && navigationContext.Parameters.TryGetValue("MemberAmount", out decimal quickPayAmount))
            {
                // 补全应收余额信息
                ReceivableMoney = quickPayAmount;
                UseMemberBalance = quickPayAmount.ToString();
            }
            // Set after the amounts, so PayMethod skips adding cart products to the order when
            // quick pay is on.
            IsQuickPay = isQuickPay;
            // PayMethod is started while _init is still true. The flag clears once PayMethod first
            // yields at an await or returns.
            PayMethod();
        }
        _init = false;
    }
}
