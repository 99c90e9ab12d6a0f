/*
 * Handles the till's member actions: binding or registering a member, showing member details,
 * recharging, deducting points, logging out, and paying from a member's balance. The logged-in
 * member lives in the MemberManager.Instance singleton. CurrentMember copies it on the UI thread,
 * and the commands read that copy, so it must be set before the detail, recharge or points
 * commands run. Member change, logout, refresh, recharge-success and point-deduct events arrive
 * through the event aggregator. Their handlers copy the member into the cart order, re-run
 * promotion pre-calculation through MemberProc, and refresh the cart. MemberPay chooses between
 * full member payment and combined payment, and MergePayByAggPay saves the order before calling
 * aggregate pay.
 */
using Cashier.Business.Context;
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Dtos.Order;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Interfaces.GroupBuy;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business;
using Cashier.Main.Converters;
using Cashier.Main.Extens;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.FreshWeight;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.ViewModels.Share;
using Cashier.Main.Views.MemberView.New;
using Cashier.Main.Views.Promotion;
using Cashier.Model.Home;
using Cashier.Model.Promotion;
using Cashier.Model.ResponseParam;
using Cashier.Model.ViewBindable;
using Cashier.Service;
using Cashier.Service.Singleton;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using HandyControl.Controls;
using Infrastructure.Interfaces;
using Member.Share;
using Member.Share.Enums;
using Member.Share.Event;
using Member.Share.Models;
using Member.Share.Models.Dto;
using Member.Share.Servers;
using Newtonsoft.Json;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using ServiceMark.Share.Interfaces;
using Shared.Language.Helper;
using Shared.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Application = System.Windows.Application;

namespace Cashier.Main.ViewModels.Member;

/// <summary>
/// Many collaborators, such as PayHomeViewModel, PayCommandManager, ShoppingCartViewModel and
/// FW_MorePayViewModel, are resolved from the container at the moment they are needed instead of
/// being injected.
/// </summary>
public class MemberViewModel : BindableBase
{
    private readonly IContainerProvider _containerProvider;
    private readonly IRegionManager _regionManager;
    private readonly IEventAggregator _eventAggregator;
    private readonly ILsLogger _logger;
    private readonly ShoppingCartService _shoppingCartService;
    private readonly IMemberService _memberService;
    private readonly IOperationCheck _operationCheck;
    private readonly IAppOrderService _orderService;
    private readonly ICouponUsageChecker _couponUsageChecker;

    /// <summary>
    /// Backing field for CurrentMember. It is written from the event handlers on the dispatcher
    /// thread and read by every member command.
    /// </summary>
    private MemberDetail _currentMember;

    public MemberDetail CurrentMember
    {
        get => _currentMember;
        set
        {
            // The equality check means the three command notifications below are raised only when
            // the member really changes.
            if (Equals(_currentMember, value)) return;
            SetProperty(ref _currentMember, value);
            // Raising change notifications for the command properties makes bindings read them
            // again. The getters return the same cached command instances.
            RaisePropertyChanged(nameof(ShowMemberBasicInfoCmd));
            RaisePropertyChanged(nameof(MemberRechargeCmd));
            RaisePropertyChanged(nameof(MemberPointsDeductionCmd));
        }
    }
    private bool isMemberPointPopup;
    /// <summary>
    /// Upper bound for ShowMemberPoint. OnMemberChange raises the points popup only while
    /// ShowMemberPoint is below this. With the starting value 1, the popup opens at most once per
    /// view model instance, because nothing shown here resets the counter.
    /// </summary>
    public int ShowMemberPointLime = 1;
    private int showMemberPoint;

    /// <summary>
    /// Bound flag for the member-points popup. OnMemberChange sets it to the current login state
    /// when the limit allows.
    /// </summary>
    public bool IsMemberPointPopup
    {
        get { return isMemberPointPopup; }
        set
        {
            if (isMemberPointPopup == value) return;
            isMemberPointPopup = value;
            RaisePropertyChanged(nameof(IsMemberPointPopup));
        }
    }
    /// <summary>
    /// Counts how many times the points popup has been raised. OnMemberChange increments it.
    /// </summary>
    public int ShowMemberPoint
    {
        get { return showMemberPoint; }
        set
        {
            if (showMemberPoint == value) return;
            showMemberPoint = value;
            RaisePropertyChanged(nameof(ShowMemberPoint));
        }
    }
    private bool _isShowRecharge;
    public bool IsShowRecharge
    {
        get => _isShowRecharge;
        set
        {
            if (_isShowRecharge == value) return;
            SetProperty(ref _isShowRecharge, value);
        }
    }
    private bool _isLoginInMember;
    /// <summary>
    /// MemberProc sets this to true for a login and false for a logout. OnMemberChange reads it
    /// afterwards to decide on the points popup.
    /// </summary>
    public bool IsLoginInMember
    {
        get { return _isLoginInMember; }
        set
        {
            if (_isLoginInMember == value) return;
            _isLoginInMember = value;
            RaisePropertyChanged(nameof(IsLoginInMember));
        }
    }
    /// <summary>
    /// Commands are created lazily on first read and cached in the private fields. The async ones
    /// wrap Task-returning handlers.
    /// </summary>
    public ICommand MemberLoginCmd
    {
        get { return _memberLoginCmd ?? (_memberLoginCmd = new DelegateCommandAsync(OnMemberLogin)); }
    }
    public ICommand MemberRegisterCmd
    {
        get { return _memberRegisterCmd ?? (_memberRegisterCmd = new DelegateCommand(OnMemberRegister)); }
    }
    private readonly NavManager _navManager;
    private DelegateCommandAsync _memberLoginCmd;

    public ICommand ShowMemberLoginResultCmd
    {
        get { return _showMemberLoginResultCmd ?? (_showMemberLoginResultCmd = new DelegateCommand(OnShowMemberLoginResult)); }
    }

    public ICommand ShowMemberBasicInfoCmd
    {
        get { return _showMemberBasicInfoCmd ?? (_showMemberBasicInfoCmd = new DelegateCommand(OnShowMemberBasicInfo)); }
    }
    public ICommand MemberLogOutCmd
    {
        get { return _memberLogOutCmd ?? (_memberLogOutCmd = new DelegateCommandAsync(OnMemberLogOut)); }
    }
    public ICommand CloseCmd
    {
        get { return _closeCmd ?? (_closeCmd = new DelegateCommand(OnCloseChanged)); }
    }

    public ICommand ExitMemberLoginCommand
    {
        get => _exitMemberLoginCommand ?? (_exitMemberLoginCommand = new DelegateCommand(OnExitMemberLoginMethod));
    }

    public ICommand MemberRechargeCmd
    {
        get => _memberRechargeCmd ?? (_memberRechargeCmd = new DelegateCommand(OnMemberRechargeMethod));
    }

    /// <summary>
    /// 会员权益页面
    /// </summary>
    public DelegateCommand requestMemberRightViewCmd;
    public ICommand RequestMemberRightViewCmd
    {
        get { return requestMemberRightViewCmd ?? (requestMemberRightViewCmd = new DelegateCommand(OnToMemberRightView)); }
    }

    public DelegateCommand memberPointsDeductionCmd;
    public ICommand MemberPointsDeductionCmd
    {
        get { return memberPointsDeductionCmd ?? (memberPointsDeductionCmd = new DelegateCommand(MemberPointsDeduction)); }
    }
    private DelegateCommand _memberRegisterCmd;
    private DelegateCommand _showMemberLoginResultCmd;
    private DelegateCommand _showMemberBasicInfoCmd;
    private DelegateCommandAsync _memberLogOutCmd;
    private DelegateCommand _closeCmd;
    private DelegateCommand _exitMemberLoginCommand;
    private DelegateCommand _memberRechargeCmd;

    /// <summary>
    /// Subscribes the handlers during construction, so the events have effect only once this view
    /// model has been resolved. Both the refresh event and the recharge-success event map to
    /// OnRefresMember, so a successful recharge reloads the member's balance.
    /// </summary>
    public MemberViewModel(NavManager navManager,
        IEventAggregator eventAggregator,
        IRegionManager regionManager,
        IContainerProvider containerProvider,
        ILsLogger lsLogger,
        ShoppingCartService shoppingCartService,
        IMemberService memberService, IOperationCheck operationCheck,
        IAppOrderService orderService,
        ICouponUsageChecker couponUsageChecker)
    {
        _navManager = navManager;
        _eventAggregator = eventAggregator;
        _regionManager = regionManager;
        _containerProvider = containerProvider;
        _logger = lsLogger;
        _shoppingCartService = shoppingCartService;
        _memberService = memberService;
        _operationCheck = operationCheck;
        _orderService = orderService;
        _couponUsageChecker = couponUsageChecker;
        //注册事件
        _eventAggregator.GetEvent<OnMemberChangeEvent>().Subscribe(OnMemberChange);
        // The logout event goes through the MemberLogout wrapper, so it runs the same confirmation
        // and cart refresh as the logout command.
        _eventAggregator.GetEvent<OnMemberLogOutEvent>().Subscribe(MemberLogout);
        _eventAggregator.GetEvent<OnRefresMemberEvent>().Subscribe(OnRefresMember);
        _eventAggregator.GetEvent<OnMemberRechargeSuccessEvent>().Subscribe(OnRefresMember);
        _eventAggregator.GetEvent<OnPointDeductEvent>().Subscribe(PointDeduct);
    }

    /// <summary>
    /// 会员支付-聚合支付
    /// </summary>
    public async Task MergePayByAggPay(decimal amount, decimal useMemberBalance)
    {
        // Does nothing when no member is logged in.
        if (CurrentMember != null)
        {
            // Snapshot of the member's number, point ratio, score and balance taken before paying.
            // The balance and score written back after a successful payment are computed from
            // these values, not re-read.
            var memberNo = CurrentMember.member_no;
            var memberPointRatio = CurrentMember.PointRatio;//会员积分兑换比例
            var curMemberPoint = CurrentMember.score;
            var curMemberBlance = CurrentMember.balance;

            // This trace number identifies the saved business order and the result record. A
            // second trace, orderNo, is built after the save for the balance request and
            // pay_trace.
            var channelOrderNo = OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Sale);
            var curTime = DateTime.Now.FormatyyyyMMddHHmmss();
            //(1)保存业务单据
            var payParamter = new ISaveOrderCmd.PayParamter(PmSignType.Member, MiveDorSaleOrderType.Sale, amount, useMemberBalance, 0.00M, channelOrderNo, curTime);
            var curModule = _containerProvider.Resolve<ISaveOrderCmd>();
            if (!curModule.ExecuteSaveOrder(payParamter))
            {
                _logger.Warn("[会员支付]订单保存失败！");
                Toast.Show("订单保存失败感叹号", IconTypeEnum.Info);
                return;
            }

            var orderNo = OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Sale);
            var orderEndTime = DateTime.Now.FormatyyyyMMddHHmmss();

            var appOrderService = _containerProvider.Resolve<IAppOrderService>();
            var req = new ReqBalancePay();
            // With a positive point ratio, the member-point discounts already on the order are
            // added back into TotalFee, and Score holds the points for that discount. Example:
            // amount 90 with 10 of point discount gives TotalFee "100" and Score = GetScore(10,
            // ratio). With ratio 0, TotalFee is the amount and no points are used.
            if (memberPointRatio > 0)
            {
                decimal totalDiscAmt = appOrderService.OrderDiscounts.Where(a => a.GetActivityTypeEnum() == ActivityType.MemberPoint)
                                                 .Sum(a => a.DiscAmt);
                req.TotalFee = (amount + totalDiscAmt).ToString();//实付金额 p_ti
                req.Score = MemberManager.Instance.GetScore(totalDiscAmt, memberPointRatio);
            }
            else
            {
                req.TotalFee = amount.ToString();
                req.Score = 0;
            }
            req.MemberNo = memberNo;
            req.TerminalTime = orderEndTime;
            req.TerminalTrace = orderNo;
            req.OtherOrderNo = appOrderService.OrderInfo.OrderNo;

            // The aggregate-payment block runs only when the command manager resolves to a
            // non-null instance.
            var jmsCommandProvider = _containerProvider.Resolve<PayCommandManager>();
            if (jmsCommandProvider != null)
            {
                #region 新增聚合支付

                try
                {
                    _logger.Info($"会员支付-聚合支付开始");
                    // The aggregate request model comes from the command manager.
                    var aggregatePayReq = jmsCommandProvider.GetAggregateRequestModel();

                    var aggResp = await jmsCommandProvider.GetMergePayByAggPayRespAsync(aggregatePayReq);
                    if (aggResp != null)
                    {
                        //更新业务发生数
                        Cashier.Dtos.Pay.PayResultDataDto rData = new Cashier.Dtos.Pay.PayResultDataDto();
                        rData.terminal_trace = channelOrderNo;
                        rData.ResponseData = new Cashier.Dtos.Pay.ResponsePayDto();
                        rData.ResponseData.cy_terminal_trace = channelOrderNo;
                        rData.ResponseData.end_time = orderEndTime;
                        rData.ResponseData.total_fee = (amount * 100).ToInt().ToString();
                        rData.ResponseData.pay_trace = orderNo;
                        rData.ResponseData.pay_type = PayTypeConverter.PayType(CacheDataProvider.GetCurPayMode(payParamter.PayType).PmSign).ToString();
                        // A payResult of 1 records success. A payResult of 0 records failure and
                        // returns. Any other value, or a null response, falls through to the
                        // status query without recording anything.
                        if (aggResp.payResult == 1)
                        {
                            //支付成功
                            rData.ResponseData.out_trade_no = string.IsNullOrEmpty(aggResp.outTradeNo) ? aggResp.memberOutTradeNo : aggResp.outTradeNo;
                            rData.ResponseData.channel_order_no = aggResp.channelOrderNo;

                            // New balance = snapshot balance − balance used. New score = snapshot
                            // score + points earned − points spent. Example: balance 200 and use
                            // 50 gives 150; score 1000, earned 12, spent 300 gives 712.
                            var balance = curMemberBlance - useMemberBalance;
                            var score = curMemberPoint + aggResp.score - req.Score;
                            appOrderService.SetMobilePaySuccess(rData);
                            appOrderService.UpadteMemberInfo(appOrderService.OrderInfo.OrderNo, balance, score, req.Score, aggResp.score, aggResp.experience);
                        }
                        else if (aggResp.payResult == 0)//支付失败
                        {
                            appOrderService.SetMobilePayFail(rData);
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "会员支付-聚合支付异常：" + ex.Message);
                }

                #endregion
            }

            // The success result is shown only when the order reports itself fully paid.
            var queryResult = appOrderService.QueryResult();
            if (queryResult == Common.Enums.PayEnums.PaymentStatus.FullyPaid)
            {
                jmsCommandProvider.ShowResult(true);
            }
        }
    }

    /// <summary>
    /// 合并支付会员支付
    /// </summary>
    /// <param name="memberBlance"></param>
    public void MemberPay(decimal memberBlance)
    {
        // If the balance covers the receivable amount, the member payment command runs directly.
        // Otherwise the payment becomes a combined payment that depends on the business version.
        var model = _containerProvider.Resolve<PayHomeViewModel>();
        var cmd = _containerProvider.Resolve<PayCommandManager>();

        if (memberBlance >= model.ReceivableMoney)
        {
            cmd.MemberCmd.Execute(null);
        }
        else
        {
            // A partial member payment is refused when the cart has joined an activity, and the
            // insufficient-balance toast is shown instead.
            if (_shoppingCartService.CartShopJoinedAct())
            {
                Toast.Show(LocalizationHelper.GetString("会员余额不足"), IconTypeEnum.Info);
                return;
            }
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Fresh)
            {
                var FW_MorePayVM = _containerProvider.Resolve<FW_MorePayViewModel>();
                // The flag ends up true before the payment options are adjusted.
                FW_MorePayVM.IsMergePayMent = false;
                if (!FW_MorePayVM.IsMergePayMent)
                {
                    FW_MorePayVM.IsMergePayMent = true;
                }

                if (FW_MorePayVM.PaymentOptions != null)
                {
                    // Deferred to ContextIdle so the options are changed after pending UI work. It
                    // selects the member option with the full balance as its amount and also ticks
                    // the cash option.
                    Application.Current.Dispatcher.BeginInvoke(() =>
                    {
                        var pay = FW_MorePayVM.PaymentOptions.FirstOrDefault(o => o.PmSign.PmsignToPaymentType() == Common.Enums.PmSignType.Member);
                        pay.PayAmt = memberBlance;
                        pay.IsChecked = true;
                        var Cash = FW_MorePayVM.PaymentOptions.FirstOrDefault(o => o.PmSign.PmsignToPaymentType() == Common.Enums.PmSignType.Cash);
                        Cash.IsChecked = true;
                    }, DispatcherPriority.ContextIdle);
                }
            }
            else if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail)
            {
                // Retail passes the balance as the input amount and then runs the
                // combination-payment command.
                cmd.InputMoney = memberBlance;
                cmd.CombinationCmd.Execute(null);
            }
        }
    }

    /// <summary>
    /// 点击会员登入后，展示弹出框，点击确定按钮回到主界面
    /// </summary>
    private void OnShowMemberLoginResult()
    {
        // The offline-function check runs before the result view opens in MaskHost.
        _operationCheck.OfflineFuncCheck();
        _navManager.RequestNavigate<MemberLoginResultView>("MaskHost");
    }
    /// <summary>
    /// Uses the same navigation as binding, with the register flag set.
    /// </summary>
    private void OnMemberRegister()
    {
        NavMemberView(true);
    }

    /// <summary>
    /// 会员绑定
    /// </summary>
    private async Task OnMemberLogin()
    {
        // Without the registration permission the command silently does nothing.
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.MemberRegistrationAddedView))
            return;
        //验证离线功能校验
        _operationCheck.OfflineFuncCheck();
        // The offline, operation and coupon checks run in this order, and the coupon check
        // completes before navigation starts.
        var curVm = _containerProvider.Resolve<PayHomeViewModel>();
        _operationCheck.OperationCheck(curVm);
        //优惠券限制提示框
        await _operationCheck.PayVoucherCouponCheck();
        NavMemberView();
    }

    /// <summary>
    /// 导航到会员绑定界面，或者会员注册界面
    /// </summary>
    /// <param name="isRegister">true:会员注册 false:会员绑定</param>
    /// <returns></returns>
    private async Task NavMemberView(bool isRegister = false)
    {
        // Runs the access check with argument 2 only when access is not already Success.
        if (ShareData.AccessStatus != AccessStatus.Success)
            await _operationCheck.AccessCheck(2);
        // When the member switch is off, the service-mark member purchase view opens instead, and
        // no member view is shown.
        if (!Global.MemberOpenSwitch)
        {
            var _region = _containerProvider.Resolve<ISmNavRegionManager>();
            _region.NavToServiceMarkMemberBuyView();
            return;
        }
        // The confirm-button label is always passed. Type=InsertMember is added only for
        // registration, which tells the tab view to open in register mode.
        var navPara = new NavigationParameters
        {
            { "ConfirmButtonContent", LocalizationHelper.GetString("Common_Confirm") }
        };
        if (isRegister) navPara.Add("Type", "InsertMember");

        var exitsProduct = false;
        // The cart service is initialised before its order is inspected.
        _shoppingCartService.Init();
        // The flag is true only when a cart order exists and holds at least one item. A null
        // order, null items or an empty list all give false.
        if (_shoppingCartService?.ShopCartOrder == null || (_shoppingCartService.ShopCartOrder?.ShoppingCartItems == null || !_shoppingCartService.ShopCartOrder.ShoppingCartItems.Any()))
        {
            exitsProduct = false;
        }
        else
        {
            exitsProduct = true;
        }
        navPara.Add("shopcartExistsProduct", exitsProduct);
        _navManager.RequestNavigate("MaskHost", "RegisterMemberTabView", navPara);
    }


    /// <summary>
    /// 会员明细
    /// </summary>
    private void OnShowMemberBasicInfo()
    {
        // Requires the cashier-view permission. It reads CurrentMember's Id and number, so a
        // member must already be set.
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.cashierView))
            return;
        var memberParameters = new NavigationParameters
        {
            { "Id", CurrentMember.Id },
            { "MemberNo", CurrentMember.member_no }
        };
        // Opens the details in the overlay region, then publishes a close for MaskHost so the
        // member popup goes away.
        _regionManager.RequestNavigate("OverlayRegion", "MemberBasicInfoView", memberParameters);
        _eventAggregator.GetEvent<CloseMaskEvent>().Publish("MaskHost");
    }

    /// <summary>
    /// 登入登出消息处理
    /// </summary>
    /// <param name="isLoginIn">true:登入 false:登出</param>
    /// <returns></returns>
    private async Task<string> MemberProc(bool isLoginIn)
    {
        // IsRefreshOrder stays true for the whole refresh, and the finally block clears it even
        // when an exception is thrown.
        try
        {
            _logger.Info($"接收到登入登出消息,isLoginIn:{isLoginIn}");
            PayConfig.Instance.IsRefreshOrder = true;
            // Set before pre-calculation so that later readers, such as OnMemberChange, see the
            // new login state.
            IsLoginInMember = isLoginIn;

            //로그인인 경우 혜택우선 체크
            if (isLoginIn)
            {
                var paramsDetail = new PromInParamsDetail();

                //(1)优惠试算-预先试算
                var result = await _shoppingCartService.PreCalcPromotionActive(true, input =>
                {
                    paramsDetail = input;
                });
                // Finds promotions that member pricing would cancel. If there are any, a Yes/No
                // box lists them by activity name and the answer is stored as IsUseMemberRight. If
                // there are none, that flag is left unchanged.
                List<PromotionActivityItem> conflictPromotions = _shoppingCartService.GetConflictPromotions(result);
                if (conflictPromotions.IsNotNullAndEmpty())
                {
                    CyMessagePart[] messageParts = new CyMessagePart[3]
                    {
                        new CyMessagePart()
                        {
                            Text = LocalizationHelper.GetStringByValue("使用会员价将", "zh-CN"),
                            Color = CustomBrushes.Color333
                        },
                        new CyMessagePart()
                        {
                            Text = LocalizationHelper.GetStringByValue("导致以下优惠失效", "zh-CN"),
                            Color = CustomBrushes.ColorF33B04
                        },
                        new CyMessagePart()
                        {
                            Text = "," + LocalizationHelper.GetStringByValue("继续使用吗", "zh-CN") + "?",
                            Color = CustomBrushes.Color333
                        }
                    };
                    List<PromotionMsgContent> contents = conflictPromotions.Select((PromotionActivityItem act) => new PromotionMsgContent
                    {
                        MainMsg = act.ActivityName
                    }).ToList();
                    bool keepMemberRights = PromotionMessageBox.Show(CyMessageBoxButton.YesNo, LocalizationHelper.GetStringByValue("继续操作", "zh-CN"), LocalizationHelper.GetStringByValue("取消", "zh-CN"), messageParts, contents);
                    MemberManager.Instance.IsUseMemberRight = keepMemberRights;

                }
            }
            // The cart items are re-priced only when the cart view model has items.
            if (!_containerProvider.Resolve<ShoppingCartViewModel>().ShoppingCartItems.IsNullOrEmpty())
            {
                await _shoppingCartService.RefreshShoppingCartItemAsync();
            }

            // An empty string is returned on both the normal path and the error path.
            return "";
        }
        catch (Exception e)
        {
            _logger.Error(e, "会员刷新购物车出错");
        }
        finally
        {
            PayConfig.Instance.IsRefreshOrder = false;
        }

        return "";
    }

    /// <summary>
    /// Acts only while a member is logged in.
    /// </summary>
    private void OnRefresMember()
    {
        if (MemberManager.Instance.GetMember() != null)
        {
            // The continuation runs whether or not the refresh succeeded. It uses a synchronous
            // Invoke to set CurrentMember on the UI thread, which also raises the command
            // notifications.
            MemberManager.Instance.RefresMemberAsync().ContinueWith(task =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    CurrentMember = MemberManager.Instance.GetMember();
                });
            });
        }
    }
    /// <summary>
    /// Handler for the logout event. It starts the same flow as the logout command.
    /// </summary>
    private void MemberLogout()
    {
        OnMemberLogOut();
    }
    /// <summary>
    /// 会员退出
    /// </summary>
    private async Task OnMemberLogOut()
    {
        // If the cashier does not confirm that member promotions will become invalid, nothing
        // changes.
        var _shoppingCartViewModel = _containerProvider.Resolve<ShoppingCartViewModel>();
        if (!_shoppingCartViewModel.ConfirmLogoutMemberPromotionInvalid()) return;
        var curVm = _containerProvider.Resolve<PayHomeViewModel>();
        _operationCheck.OperationCheck(curVm);

        // After logout, CurrentMember is re-read from the manager and copied into the cart order
        // before MemberProc(false) re-prices the cart. Then the mask closes and a Member message
        // is published.
        MemberManager.Instance.LogOutMember();
        CurrentMember = MemberManager.Instance.GetMember();
        _shoppingCartViewModel.ShopCartOrder.CurMemberInfo = CurrentMember;
        //刷新购物车数据   
        await MemberProc(false);

        _eventAggregator.GetEvent<CloseMaskEvent>().Publish("MaskHost");
        _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.Member));
    }

    private void OnMemberChange()
    {
        // The member is read once. The secondary screen is told whether a member is now present.
        var member = MemberManager.Instance.GetMember();
        if (member != null)
        {
            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.AddMemberInfo, true, null));
        }
        else
        {
            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.AddMemberInfo, false, null));
        }
        // The rest runs on the UI thread at ContextIdle, in this order: set CurrentMember, copy it
        // into the cart, refresh member promotion use, then MemberProc(true). MemberProc runs even
        // when the member is null.
        Application.Current.Dispatcher.InvokeAsync(async () =>
        {
            CurrentMember = member;
            var _shoppingCart = _containerProvider.Resolve<ShoppingCartViewModel>();
            _shoppingCart.ShopCartOrder.CurMemberInfo = CurrentMember;
            //刷新购物车数据
            await _shoppingCart.RefreshMemberPromotionUseAsync();
            await MemberProc(true);
            // Shows the points popup only while the counter is below the limit and the login state
            // is true.
            if (ShowMemberPoint < ShowMemberPointLime && IsLoginInMember)
            {
                IsMemberPointPopup = IsLoginInMember;
                ++ShowMemberPoint;
            }
            //会员登录时是否直接弹出会员支付
            if (GlobalData.IsOpenVipLoginAndPay)
            {
                var jmsCommandProvider = _containerProvider.Resolve<PayCommandManager>();
                if (jmsCommandProvider != null)
                {
                    jmsCommandProvider.MemberCmd.Execute(null);
                    return;
                }
            }
            // Publishes the Member message instead of opening the rights view when rights-on-login
            // is off or the cart's original amount is zero or less.
            if (!Global.LoginShowMemberRight || _shoppingCart!.ShopCartOrder.CurOrderOriAmount <= 0)//配置控制是否直接弹出会员权益
            {
                _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.Member));
            } else
            {
                var _orderPreferential = _containerProvider.Resolve<FW_MorePayViewModel>();

                // When a merged payment is in progress, its right-hand panel is closed and every
                // payment option is unticked before the rights view opens.
                if (_orderPreferential.IsMergePayMent)
                {
                    // CurrentMember was just set from the member read at the start, so the card
                    // numbers differ only if the manager's member changed in the meantime. In that
                    // case the merged-payment flag is cleared.
                    if (CurrentMember?.member_card_no != MemberManager.Instance.GetMember()?.member_card_no)
                    {
                        _orderPreferential.IsMergePayMent = false;
                    }
                    // The panel name depends on the business version: the Retail panel for Retail,
                    // otherwise the FreshWeight panel.
                    _navManager.CloseMask(GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail ? "Retail_MorePay_Right" : "FreshWeight_MorePay_Right");
                    if (_orderPreferential.PaymentOptions != null)
                    {
                        // 获取所有支付方式
                        foreach (var payTypeModel in _orderPreferential.PaymentOptions)
                            payTypeModel.IsChecked = false;
                    }
                }

                _navManager.RequestNavigate("MaskHost", "MemberRightMainView");
            }

        }, DispatcherPriority.ContextIdle);
    }
    private void OnCloseChanged()
    {
        OnCloseMethod();
    }

    /// <summary>
    /// Closes whatever is shown in MaskHost.
    /// </summary>
    private void OnCloseMethod()
    {
        _navManager.CloseMask("MaskHost");
    }

    /// <summary>
    /// The mask closes first, then the logout flow starts, including its confirmation prompt.
    /// </summary>
    private void OnExitMemberLoginMethod()
    {
        OnCloseMethod();
        OnMemberLogOut();
    }

    private void OnMemberRechargeMethod()
    {
        // Requires the recharge permission. A disabled member is refused, comparing the numeric
        // status.
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(Common.Enums.Permissions.ResourceAuthKey.memberRecharge))
            return;
        if (CurrentMember.member_status == (MemberStatus.Disabled).ToInt())
        {
            Toast.Show("用户已停用无法充值", IconTypeEnum.Warning);
            return;
        }

        // MaskHost closes before the recharge view opens in MaskHost_NoClose, keyed by the
        // member's phone.
        OnCloseMethod();
        var para = new NavigationParameters();
        para.Add("MemberPhone", CurrentMember.phone);
        _regionManager.RequestNavigate("MaskHost_NoClose", "MemberRechargeView", para);

    }

    private void OnToMemberRightView()
    {
        // Resolves the cart service from the container and initialises it before checking for
        // items. An empty or missing cart stops with a toast.
        var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
        shoppingCartService.Init();
        if (shoppingCartService?.ShopCartOrder == null || (shoppingCartService.ShopCartOrder?.ShoppingCartItems == null || !shoppingCartService.ShopCartOrder.ShoppingCartItems.Any()))
        {
            Toast.Show("请选购商品", IconTypeEnum.Info);
            return;
        }

        // The rights view is blocked when the voucher full-pay button is showing or a group-buy
        // coupon has been used.
        if (GlobalData.IsShowVoucherFullPayBtn || _couponUsageChecker.UsedGroupBuyCoupon())
        {
            Toast.Show("团购券已支付，请直接点击【确认结账】", IconTypeEnum.Info);
            return;
        }

        _navManager.RequestNavigate("MaskHost", "MemberRightMainView");
    }
    private void MemberPointsDeduction()
    {
        // Creates the order before checking the cart. Both an empty cart and a disabled member
        // stop with a toast.
        var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
        shoppingCartService.CreatOnceOrder();
        if (shoppingCartService?.ShopCartOrder == null || (shoppingCartService.ShopCartOrder?.ShoppingCartItems == null || !shoppingCartService.ShopCartOrder.ShoppingCartItems.Any()))
        {
            Toast.Show("请选购商品", IconTypeEnum.Info);
            return;
        }
        if (CurrentMember.member_status == (MemberStatus.Disabled).ToInt())
        {
            Toast.Show("用户已停用,无法积分抵扣", IconTypeEnum.Warning);
            return;
        }
        // The points view calls this callback with the chosen point count, which is passed into
        // PointDeduct.
        Action<int> Action = UsePoint =>
        {
            PointDeduct(UsePoint);
        };
        var amountCalculator = _containerProvider.Resolve<IAmountCalculator>();
        var para = new NavigationParameters();
        para.Add("MemberDetail", CurrentMember);
        // The amount still pending is passed to the points view as ReceivableMoney.
        para.Add("ReceivableMoney", amountCalculator.GetPendingAmount());
        para.Add("Action", Action);
        _memberService.RequestMemberPointsDeductionView("MaskHost", para);
    }

    /// <summary>
    /// Also the handler for OnPointDeductEvent, so it runs both from the points view callback and
    /// from the event.
    /// </summary>
    private void PointDeduct(int UsePoint)
    {
        //会员积分抵扣
        var model = _containerProvider.Resolve<PayHomeViewModel>();

        // In the Fresh version, aggregate payments already made are cancelled first. The more-pay
        // view opens only if it is not already open and the cart has items.
        if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Fresh)
        {
            // 删除已支付的聚合支付方式
            var freshWeightModel = _containerProvider.Resolve<ShoppingCartViewModel>();
            var FW_MorePayVM = _containerProvider.Resolve<FW_MorePayViewModel>();
            FW_MorePayVM.OnFreshCancelPay();

            if (!freshWeightModel.IsMore && freshWeightModel.ShoppingCartItems.Any())
            {
                freshWeightModel.MorePayCmd.Execute();
            }
        }
        // The member-point command always runs. With UsePoint 0 nothing more happens and no
        // discount is added.
        var prefer = _containerProvider.Resolve<OrderPreferentialViewModel>();
        prefer.MemberPointCmd.Execute();
        if (UsePoint > 0)
        {
            // The point value comes from GetScoreAmt with the member's ratio. The order discount
            // uses that value after Round2Money, while the displayed item uses the unrounded
            // decimal.
            var pointAmt = MemberManager.Instance.GetScoreAmt(UsePoint, CurrentMember.PointRatio);
            _orderService.AddDiscount(DiscountObject.Head, DiscountMode.Price, (int)ActivityType.MemberPoint, pointAmt.ToDecimal().Round2Money(), discountRatio: CurrentMember.PointRatio);
            //前端集计數據添加積分抵扣項目
            var item = new Model.Home.PreferentialItem();
            item.Title = "积分抵扣";
            item.Money = pointAmt.ToDecimal();
            item.HasCoupon = false;
            item.IsWholeSale = false;
            item.ActivityType = ActivityType.MemberPoint;
            model.OnUpdateDistiny(item);
        }
    }
}
