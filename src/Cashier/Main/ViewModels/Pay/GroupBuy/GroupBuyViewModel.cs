/*
 * Drives the group-buy coupon entry overlay: it shows the accepted coupon channels and logos,
 * takes a coupon number typed, scanned or pasted by the cashier, queries it through the coupon
 * service and, on success, opens the voucher check page in the "MaskHost" region. Focus is moved
 * between the default and manual input boxes by bumping integer token properties, and AnimationKey
 * selects the slide-in or slide-out storyboard; the slide-completed commands then clear the input
 * and move focus. On navigation it resets its state, evaluates the batch-verify expiry reminder
 * and tells the secondary screen to show or hide the group-buy display.
 */
using Cashier.ApplicationLayer.Models.Coupon.Response;
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Main.Mask;
using Cashier.Model.Pay.Coupon;
using Cashier.Model.ViewBindable;
using Cashier.Service.Pay.Coupon;
using Cashier.UI;
using Cashier.UIPro.Prompt;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Strings;
using Shared.Model;
using Shared.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.Main.ViewModels.Pay.GroupBuy
{
    public partial class GroupBuyViewModel : MiveDorViewModelBase, INavigationAware
    {
        NavManager _navManager;
        private readonly CouponService _couponService;
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;

        private const string START_STORY = "SlideInStoryboard";
        private const string END_STORY = "SlideOutStoryboard";
        private const string DOUYIN_URL_PREFIX = "https://v.douyin";
        private const string SEPARATOR = "、";

        /// <summary>
        /// Holds either START_STORY or END_STORY; the view reads it to choose which slide
        /// storyboard to run.
        /// </summary>
        private string _animationKey;
        public string AnimationKey
        {
            get => _animationKey;
            set
            {
                if (string.Equals(_animationKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref _animationKey, value);
            }
        }

        /// <summary>
        /// The focus tokens are counters whose value never matters, only the change: each += 1
        /// yields a new value, so the setter always raises a notification.
        /// </summary>
        private int defaultFocusToken;

        /// <summary>
        /// 新版客显默认交易输入框获取Focus的触发因子 true
        /// </summary>
        public int DefaultFocusToken
        {
            get => defaultFocusToken;
            set
            {
                if (defaultFocusToken == value)
                {
                    return;
                }
                SetProperty(ref defaultFocusToken, value);
                // Also re-notifies the two command properties, so any binding on them re-reads the
                // same lazily created command whenever the token moves.
                RaisePropertyChanged(nameof(SlideOutCompletedCommand));
                RaisePropertyChanged(nameof(CloseStoryboardCmd));
            }
        }

        private int manualFocusToken;

        /// <summary>
        /// 新版客显手动输入框获取Focus的触发因子
        /// </summary>
        public int ManualFocusToken
        {
            get => manualFocusToken;
            set
            {
                if (manualFocusToken == value)
                {
                    return;
                }
                SetProperty(ref manualFocusToken, value);
                // Re-notifies the slide-in command each time manual focus is requested.
                RaisePropertyChanged(nameof(SlideInCompletedCommand));
            }
        }

        private string titleText = Strings.团购核销;
        public string TitleText
        {
            get => titleText;
            set
            {
                if (string.Equals(titleText, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref titleText, value);
            }
        }

        private string _couponNo;
        public string CouponNo
        {
            get => _couponNo;
            set
            {
                if (string.Equals(_couponNo, value, StringComparison.Ordinal)) return;

                // Auto-query happens only when the box is exactly "" (as set on navigation and
                // after slides) and the whole new text contains the URL prefix. Example: a scanned
                // link arrives in one update and is queried at once; typed input starting with "h"
                // doesn't match, the box becomes non-empty, and later keystrokes never trigger it,
                // so typed numbers need Enter.
                if (_couponNo == "" && value.ToLower().Contains(DOUYIN_URL_PREFIX))
                {
                    _couponNo = value;
                    RaisePropertyChanged(nameof(InputEnterCmd));
                    RaisePropertyChanged(nameof(CouponNo));
                    // The returned task is not awaited, so the setter finishes while the query is
                    // still running.
                    CheckCouponMethod();
                    return;
                }

                _couponNo = value;
                RaisePropertyChanged(nameof(InputEnterCmd));
                RaisePropertyChanged(nameof(CouponNo));
            }
        }

        /// <summary>
        /// 团购券公司Logo图片
        /// </summary>
        private ObservableCollection<ImageSource> _couponIconSources;
        public ObservableCollection<ImageSource> CouponIconSources
        {
            get => _couponIconSources;
            set
            {
                if (Equals(_couponIconSources, value))
                {
                    return;
                }
                _couponIconSources = value;
                RaisePropertyChanged(nameof(CouponIconSources));
            }
        }

        /// <summary>
        /// 团购渠道，逻辑处理后不限于团购渠道
        /// </summary>
        private string _couponChannel;
        public string CouponChannel
        {
            get => _couponChannel;
            set
            {
                if (string.Equals(_couponChannel, value, StringComparison.Ordinal))
                {
                    return;
                }
                _couponChannel = value;
                RaisePropertyChanged(nameof(CouponChannel));
            }
        }

        private bool _isNotSupportedVoucher;
        public bool IsNotSupportedVoucher
        {
            get => _isNotSupportedVoucher;
            set
            {
                if (_isNotSupportedVoucher == value)
                {
                    return;
                }

                _isNotSupportedVoucher = value;
                RaisePropertyChanged(nameof(IsNotSupportedVoucher));
            }
        }

        private bool isShowRemind;
        public bool IsShowRemind
        {
            get => isShowRemind;
            set
            {
                if (isShowRemind == value)
                {
                    return;
                }
                SetProperty(ref isShowRemind, value);
            }
        }

        private bool isShowRemindBtn;
        public bool IsShowRemindBtn
        {
            get => isShowRemindBtn;
            set
            {
                if (isShowRemindBtn == value)
                {
                    return;
                }
                SetProperty(ref isShowRemindBtn, value);
            }
        }

        /// <summary>
        /// 剩余天数
        /// </summary>
        private string _remainingDays;
        public string RemainingDays
        {
            get => _remainingDays;
            set
            {
                if (string.Equals(_remainingDays, value, StringComparison.Ordinal))
                {
                    return;
                }
                _remainingDays = value;
                RaisePropertyChanged(nameof(RemainingDays));
            }
        }

        private bool _hasError;
        public bool HasError
        {
            get => _hasError;
            set
            {
                if (_hasError == value)
                {
                    return;
                }

                _hasError = value; RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Defaults to GroupBuy on each navigation and is forwarded unchanged to the voucher check
        /// page.
        /// </summary>
        private PaySource _paySource;
        /// <summary>
        /// 支付方式
        /// </summary>
        public PaySource paySource
        {
            get => _paySource;
            set
            {
                if (_paySource == value) return;
                _paySource = value;
                RaisePropertyChanged(nameof(paySource));
            }
        }

        #region 命令

        public ICommand CloseCmd
        {
            // Each command is created on first read and the same instance is returned afterwards.
            get => _closeCmd ?? (_closeCmd = new DelegateCommand(PerformCloseCmd));
        }

        private DelegateCommand _closeCmd;
        public ICommand BuyCommand
        {
            get => _buyCommand ?? (_buyCommand = new DelegateCommand(PerformBuyCmd));
        }

        private DelegateCommand _buyCommand;
        public ICommand CloseShowPayAuthCmd => _closeShowPayAuthCmd ?? (_closeShowPayAuthCmd = new DelegateCommand(PerformCloseShowPayAuthCmd));

        private DelegateCommand _closeShowPayAuthCmd;
        public ICommand CheckCouponCommand => _checkCouponCommand ?? (_checkCouponCommand = new DelegateCommandAsync(CheckCouponMethod));

        private DelegateCommandAsync _checkCouponCommand;
        public ICommand InputEnterCmd => _inputEnterCmd ?? (_inputEnterCmd = new DelegateCommand(PerformInputEnterCmd));

        private DelegateCommand _inputEnterCmd;
        public ICommand ManualInputCmd => _manualInputCmd ?? (_manualInputCmd = new DelegateCommand(PerformManualInputCmd));

        private DelegateCommand _manualInputCmd;
        public ICommand SlideInCompletedCommand => slideInCompletedCommand ?? (slideInCompletedCommand = new DelegateCommand(OnSlideInCompleted));

        private DelegateCommand slideInCompletedCommand;
        public ICommand SlideOutCompletedCommand => slideOutCompletedCommand ?? (slideOutCompletedCommand = new DelegateCommand(OnSlideOutCompleted));

        private DelegateCommand slideOutCompletedCommand;

        #endregion

        public GroupBuyViewModel(
            IRegionManager regionManager,
            NavManager navManager,
            CouponService couponService,
            IContainerProvider containerProvider,
            IEventAggregator eventAggregator) : base(regionManager)
        {
            _navManager = navManager;
            _couponService = couponService;
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// After the input slides in, the box is emptied and the manual input box takes focus.
        /// </summary>
        private void OnSlideInCompleted()
        {
            CouponNo = string.Empty;
            ManualFocusToken += 1;
        }

        private void OnSlideOutCompleted()
        {
            CouponNo = string.Empty;
            // 触发因子 +1 使用默认交易输入框获取Focus
            DefaultFocusToken += 1;
        }

        /// <summary>
        /// 打开输入域，手动输入
        /// </summary>
        private void PerformManualInputCmd()
        {
            CouponNo = string.Empty;
            _logger.Info("点击手动输入");
            AnimationKey = START_STORY;
        }

        private void PerformInputEnterCmd()
        {
            this.ExecuteEnter(CouponNo);
        }

        private void ExecuteEnter(string payCode)
        {
            // Enter goes through CheckCouponCommand so it and the command binding share one query
            // path.
            CheckCouponCommand.Execute(null);
        }

        /// <summary>
        /// 查询团购券，查到后进入验券页
        /// </summary>
        private async Task CheckCouponMethod()
        {
            // Blank or whitespace-only input returns silently, with no query and no toast.
            if (string.IsNullOrWhiteSpace(CouponNo))
            {
                return;
            }
            // Only the trimmed copy is sent and forwarded; CouponNo itself keeps the raw text
            // until it is cleared.
            var couponNo = CouponNo.Trim();
            var res = await _couponService.QueryCoupon(new QueryCouponRequest { couponNo = couponNo });
            if (res == null || !res.Success || res.ActualData == null)
            {
                // A null response falls back to the fixed message. Clearing the box to "" also
                // re-arms the URL auto-query in the CouponNo setter.
                Toast.Show(res?.Message ?? "系统异常", IconTypeEnum.Error);
                CouponNo = string.Empty;
                return;
            }
            // The voucher check page receives the query data, the trimmed number and the current
            // paySource under these keys.
            var parameters = new NavigationParameters
            {
                { "data", res.ActualData },
                { "couponno", couponNo },
                { "paySource", paySource },
            };
            _navManager.RequestNavigate<Views.Pay.GroupBuy.CheckGroupVoucherView>("MaskHost", parameters);
        }

        /// <summary>
        /// 关闭显示授权码方式说明
        /// </summary>
        private void PerformCloseShowPayAuthCmd()
        {
            IsShowRemind = false;
        }

        private void PerformBuyCmd()
        {
            // The mask is closed before the main second region is sent to the service mark page
            // with its title.
            _navManager.CloseMask("MaskHost");
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("Title", Strings.SM_ServiceMark);
            _navManager.IRegionManager.RequestNavigate("MainSecondRegion", "ServiceMarkMainView", navigationParameters);
        }

        private void PerformCloseCmd()
        {
            _navManager.CloseMask("MaskHost");
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this instance on every navigation, which is why
            // OnNavigatedTo resets each field itself.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Slides the input out and tells the secondary screen to hide the group-buy display.
            AnimationKey = END_STORY;
            // 关闭当前团购券显示
            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.GroupBuy, false));
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Defaults are set before reading parameters so values from an earlier visit do not
            // carry over when a key is absent.
            IsNotSupportedVoucher = false;
            if (navigationContext.Parameters.ContainsKey("IsNotSupportedVoucher"))
            {
                IsNotSupportedVoucher = (bool)navigationContext.Parameters["IsNotSupportedVoucher"];
            }
            paySource = PaySource.GroupBuy;
            if (navigationContext.Parameters.ContainsKey("paySource"))
            {
                paySource = navigationContext.Parameters.GetValue<PaySource>("paySource");
            }
            // Set to "" rather than null so the URL auto-query in the CouponNo setter can fire on
            // the next input.
            CouponNo = "";
            // A fresh collection each time; e.g. two companies "A" and "B" give CouponChannel
            // "A、B" and two logos, and an empty or null list gives an empty channel string and no
            // logos.
            CouponIconSources = new ObservableCollection<ImageSource>();
            if (LocalCouponInfo.CouponCompanyInfos != null && LocalCouponInfo.CouponCompanyInfos.Count > 0)
            {
                var channels = LocalCouponInfo.CouponCompanyInfos.Select(item => item.CompanyName).ToList();
                CouponChannel = string.Join(SEPARATOR, channels);
                foreach (var item in LocalCouponInfo.CouponCompanyInfos)
                {
                    CouponIconSources.Add(item.Logo);
                }
            }
            else
            {
                CouponChannel = "";
            }

            // 是否显示提醒
            CheckRemind();
            // ContextIdle runs the focus bump only after higher-priority dispatcher work such as
            // layout and rendering, so the view is loaded when focus is requested.
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                DefaultFocusToken += 1; // 触发因子 +1 使用默认交易输入框获取Focus
            }, System.Windows.Threading.DispatcherPriority.ContextIdle);
            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.GroupBuy, true));
        }

        /// <summary>
        /// 是否显示提醒
        /// </summary>
        private void CheckRemind()
        {
            try
            {
                // Both flags are cleared first, so a missing function code entry or an exception
                // leaves the reminder hidden.
                IsShowRemind = false;
                IsShowRemindBtn = false;
                if (GlobalData.FunctionCodeInfoList != null && GlobalData.FunctionCodeInfoList.Any())
                {
                    var datemode = GlobalData.FunctionCodeInfoList.FirstOrDefault(f => f.functionCode == FunctionCodeType.GroupBatchVerify.ToString());
                    if (datemode != null)
                    {
                        // RemainingDays is only updated when the entry exists; otherwise it keeps
                        // its previous value.
                        var (status, day) = DateTimeUtilsHelper.GetActivationStatusDay(datemode.expirationTime);
                        RemainingDays = day;
                        // IsReminded shows the reminder with its button, IsGracePeriod shows the
                        // reminder without the button, and any other status shows neither.
                        if (status == ActivationStatus.IsReminded)
                        {
                            IsShowRemind = true;
                            IsShowRemindBtn = true;
                        }
                        else if (status == ActivationStatus.IsGracePeriod)
                        {
                            IsShowRemind = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the reminder stays hidden.
                _logger.Error(ex, $"团购是否显示提醒失败，错误原因:{ex.Message}");
            }
        }


        /// <summary>
        /// 关闭Storyboard动画
        /// </summary>
        public ICommand CloseStoryboardCmd => closeStoryboardCmd ?? (closeStoryboardCmd = new DelegateCommand(PerformCloseStoryboardCmd));
        private DelegateCommand closeStoryboardCmd;

        private void PerformCloseStoryboardCmd()
        {
            // Starts the slide-out and returns focus to the default input box in the same step.
            AnimationKey = END_STORY;
            // 触发因子 +1 使用默认交易输入框获取Focus
            DefaultFocusToken += 1;
        }
    }
}
