/*
 * Runs the scan-to-pay mask page. On navigation in, it reads a pay context, and optionally a
 * split-payment context, from the navigation parameters and sets the amount due. It then starts
 * NFC reading, subscribes to shopcart refresh, loads WeChat and Alipay verification status, and
 * queues focus and a voice prompt. A payment code arrives either from the manual input box through
 * InputEnterCmd or from the NFC callback, and ExecuteEnter validates it and moves the MaskHost
 * region to a pending or failure view. On navigation away the page unsubscribes, ends the
 * sub-screen split display, stops NFC and clears codes; IsOpen is shared with the NFC callback to
 * gate late reads.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Core.Event;
using Cashier.Infrastructure.Global;
using Cashier.Interfaces;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Pay.Scan;
using Cashier.Model;
using Cashier.Model.Context;
using Cashier.Model.Pay;
using Cashier.Model.Pay.New;
using Cashier.Model.RequestParam.Pay;
using Cashier.Model.ScanModel;
using Cashier.Service.NFC;
using Cashier.Service.Singleton;
using Cashier.Service.Sys.Setting;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Infrastructure.Enums;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Strings;
using Shared.Services.Service.Speech;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Cashier.Model.Pay.Item;

namespace Cashier.Main.ViewModels.Pay.Scan;

public class ScanMainViewModel : MiveDorViewModelBase, INavigationAware
{
    /// <summary>导航参数中支付上下文的键</summary>
    public const string ScanPayContextKey = "ScanPayContext";
    /// <summary>
    /// Set true in OnNavigatedTo and false in OnNavigatedFrom; the NFC callback checks it so that a
    /// code read after the page has been left is dropped instead of starting a payment.
    /// </summary>
    private bool IsOpen;
    private readonly IEventAggregator _eventAggregator;
    private readonly IContainerProvider _containerProvider;
    private readonly IDialogService _dialogService;
    private readonly IOperationCheck _operationCheck;
    private readonly NavManager _navManager;
    /// <summary>
    /// Storyboard keys written into AnimationKey: START_STORY when manual input opens, END_STORY
    /// when it closes or the page is left.
    /// </summary>
    private const string START_STORY = "SlideInStoryboard";
    private const string END_STORY = "SlideOutStoryboard";
    private string? _animationKey;
    public string? AnimationKey
    {
        get { return _animationKey; }
        set
        {
            // Ordinal equality makes a repeated key a no-op, so setting END_STORY in
            // OnNavigatedFrom after PerformCloseStoryboardCmd already set it raises no second
            // change.
            if (string.Equals(_animationKey, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref _animationKey, value);
        }
    }
    /// <summary>
    /// The focus tokens carry no meaning as numbers; each increment changes the bound value so the
    /// view can move focus, the default token to the scan input and the manual token to the manual
    /// box.
    /// </summary>
    int defaultFocusToken;
    private int manualFocusToken;

    public int DefaultFocusToken
    {
        get { return defaultFocusToken; }
        set
        {
            if (defaultFocusToken == value)
            {
                return;
            }
            SetProperty(ref defaultFocusToken, value);
            RaisePropertyChanged(nameof(CloseStoryboardCmd));
        }
    }

    public int ManualFocusToken
    {
        get { return manualFocusToken; }
        set
        {
            if (manualFocusToken == value)
            {
                return;
            }
            SetProperty(ref manualFocusToken, value);
        }
    }
    private bool exg;
    public bool IsVisCheckAuth
    {
        get { return exg; }
        set
        {
            if (exg == value)
            {
                return;
            }
            exg = value;
            RaisePropertyChanged(nameof(IsVisCheckAuth));
        }
    }

    /// <summary>
    /// JSON of the last WeChat auth result, built in PayAuth and cleared in OnNavigatedFrom; it
    /// persists between PayAuth calls, so a later call still passes the old JSON if WX_PayInfo has
    /// since become null.
    /// </summary>
    string wxpayAuth_json;

    string alipayAuth_json;

    public ICommand SlideInCompletedCommand { get; }

    public ICommand SlideOutCompletedCommand { get; }

    /// <summary>
    /// Takes "wx" or "ali" from the view; PayAuth applies guards per channel based on this value.
    /// </summary>
    public DelegateCommand<string> PayAuthCommand { get; }

    private ObservableCollection<PayResultItem> _payItems;
    /// <summary>
    /// Replaced in OnNavigatedTo with an empty collection, or with a copy of the split context's
    /// items, and sent to the sub-screen in split mode.
    /// </summary>
    public ObservableCollection<PayResultItem> PayItems
    {
        get { return _payItems; }
        set
        {
            if (object.Equals(_payItems, value))
            {
                return;
            }
            SetProperty(ref _payItems, value);
        }
    }

    private string titleText = Strings.扫码支付;
    public string TitleText
    {
        get { return titleText; }
        set
        {
            if (string.Equals(titleText, value, StringComparison.Ordinal))
            {
                return;
            }
            SetProperty(ref titleText, value);
        }
    }
    private string? _payCode;
    public string? PayCode
    {
        get { return _payCode; }
        set
        {
            if (string.Equals(_payCode, value, StringComparison.Ordinal))
            {
                return;
            }
            SetProperty(ref _payCode, value);
            RaisePropertyChanged(nameof(InputEnterCmd));
        }
    }


    private bool _isMergePayToScan;
    /// <summary>
    /// True only when the navigation carried a "MergePayContext" parameter; it switches the title
    /// to the split title and triggers the sub-screen messages on enter and leave.
    /// </summary>
    public bool IsMergePayToScan
    {
        get { return _isMergePayToScan; }
        set
        {
            if (_isMergePayToScan == value)
            {
                return;
            }
            SetProperty(ref _isMergePayToScan, value);
        }
    }


    #region 微信 读取授权
    private string? wx_BtnText;
    public string? WX_BtnText
    {
        get { return wx_BtnText; }
        set
        {
            if (string.Equals(wx_BtnText, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref wx_BtnText, value);
        }
    }

    private string? wx_AuthStatus;
    public string? WX_AuthStatus
    {
        get { return wx_AuthStatus; }
        set
        {
            if (string.Equals(wx_AuthStatus, value, StringComparison.Ordinal))
            {
                return;
            }
            // The status code drives the WeChat texts. Null hides the section. For any other
            // value, the icon and button are first reset to their defaults so an earlier "5" does
            // not stick. "0" clears the state text. "1" sets VerificationStatus1, and "2" to "4"
            // set VerificationStatus2. "5" clears the text and swaps the button and icon. "6" sets
            // the failure text. Unlisted values keep the previous state text. For example, "3"
            // yields VerificationStatus2 with the default button. The early return means texts are
            // recomputed only when the code changes.
            SetProperty(ref wx_AuthStatus, value);

            IsShowWXPayAuth = wx_AuthStatus != null;
            if (IsShowWXPayAuth)
            {
                WX_IconText = "\uE608";
                WX_BtnText = Strings.WeChatVerification;
                switch (wx_AuthStatus)
                {
                    case "0":
                        WX_AuthStateText = "";
                        break;
                    case "1":
                        WX_AuthStateText = Strings.VerificationStatus1;
                        break;
                    case "2":
                    case "3":
                    case "4":
                        WX_AuthStateText = Strings.VerificationStatus2;
                        break;
                    case "5":
                        WX_AuthStateText = "";
                        WX_BtnText = Strings.WeChatVerification1;
                        WX_IconText = Strings.ZZRW_WeChatPay;
                        break;
                    case "6":
                        WX_AuthStateText = Strings.审核失败;
                        break;
                    default:
                        break;
                }
            }


        }
    }

    private string? wx_AuthStateText;
    public string? WX_AuthStateText
    {
        get { return wx_AuthStateText; }
        set
        {
            if (string.Equals(wx_AuthStateText, value, StringComparison.Ordinal))
            {
                return;
            }
            SetProperty(ref wx_AuthStateText, value);
        }
    }
    #endregion

    #region 支付宝 读取授权
    private string? zfb_BtnText;
    public string? ZFB_BtnText
    {
        get { return zfb_BtnText; }
        set
        {
            if (string.Equals(zfb_BtnText, value, StringComparison.Ordinal))
            {
                return;
            }
            SetProperty(ref zfb_BtnText, value);
        }
    }

    private string zfb_AuthStatus;
    public string ZFB_AuthStatus
    {
        get { return zfb_AuthStatus; }
        set
        {
            if (string.Equals(zfb_AuthStatus, value, StringComparison.Ordinal))
            {
                return;
            }
            // Mirrors the WeChat setter for Alipay: null hides the section, defaults are restored,
            // then codes "0" to "6" pick the state text, and "5" also swaps the button and icon.
            SetProperty(ref zfb_AuthStatus, value);
            IsShowAliPayAuth = zfb_AuthStatus != null;
            if (IsShowAliPayAuth)
            {
                ZFB_IconText = "\uE608";
                ZFB_BtnText = Strings.AlipayVerification;
                switch (zfb_AuthStatus)
                {
                    case "0":
                        ZFB_AuthStateText = "";
                        break;
                    case "1":
                        ZFB_AuthStateText = Strings.VerificationStatus1;
                        break;
                    case "2":
                    case "3":
                    case "4":
                        ZFB_AuthStateText = Strings.VerificationStatus2;
                        break;
                    case "5":
                        ZFB_AuthStateText = "";
                        ZFB_BtnText = Strings.AlipayVerification1;
                        ZFB_IconText = Strings.ZZRW_Alipay;
                        break;
                    case "6":
                        ZFB_AuthStateText = Strings.审核失败;
                        break;
                    default:
                        break;
                }
            }

        }
    }

    private string? zfb_AuthStateText;
    public string? ZFB_AuthStateText
    {
        get { return zfb_AuthStateText; }
        set
        {
            if (string.Equals(zfb_AuthStateText, value, StringComparison.Ordinal))
            {
                return;
            }
            SetProperty(ref zfb_AuthStateText, value);
        }
    }



    private bool isShowPayAuth;
    /// <summary>
    /// Visibility of the whole verification area, written only by LoadAuth, sometimes from its
    /// background task.
    /// </summary>
    public bool IsShowPayAuth
    {
        get { return isShowPayAuth; }
        set
        {
            if (isShowPayAuth == value)
            {
                return;
            }
            SetProperty(ref isShowPayAuth, value);
        }
    }
    private bool isShowWXPayAuth;
    public bool IsShowWXPayAuth
    {
        get { return isShowWXPayAuth; }
        set
        {
            if (isShowWXPayAuth == value)
            {
                return;
            }
            SetProperty(ref isShowWXPayAuth, value);
        }
    }
    private bool isShowAliPayAuth;
    public bool IsShowAliPayAuth
    {
        get { return isShowAliPayAuth; }
        set
        {
            if (isShowAliPayAuth == value)
            {
                return;
            }
            SetProperty(ref isShowAliPayAuth, value);
        }
    }
    private MobilePayAuthResult _wx_PayInfo;
    /// <summary>
    /// Raw WeChat result of CheckPayAuth("wx"), assigned on a background task in LoadAuth and
    /// serialized by PayAuth for the dialog.
    /// </summary>
    public MobilePayAuthResult WX_PayInfo
    {
        get { return _wx_PayInfo; }
        set
        {
            if (object.Equals(_wx_PayInfo, value))
            {
                return;
            }
            SetProperty(ref _wx_PayInfo, value);
        }
    }

    private MobilePayAuthResult _zfb_PayInfo;
    public MobilePayAuthResult ZFB_PayInfo
    {
        get { return _zfb_PayInfo; }
        set
        {
            if (object.Equals(_zfb_PayInfo, value))
            {
                return;
            }
            SetProperty(ref _zfb_PayInfo, value);
        }
    }
    string wx_iconText;

    public string WX_IconText
    {
        get { return wx_iconText; }
        set
        {
            if (string.Equals(wx_iconText, value, StringComparison.Ordinal))
            {
                return;
            }
            SetProperty(ref wx_iconText, value);
        }
    }

    string zfb_iconText;

    public string ZFB_IconText
    {
        get { return zfb_iconText; }
        set
        {
            if (string.Equals(zfb_iconText, value, StringComparison.Ordinal))
            {
                return;
            }
            SetProperty(ref zfb_iconText, value);
        }
    }
    #endregion

    /// <summary>
    /// Non-null only in split-payment mode; ExecuteEnter uses it to choose IsPrePayFail and whether
    /// to forward the split context and overwrite the amount.
    /// </summary>
    private MergePayContext _mergePayContext;

    /// <summary>
    /// Turns a normalized code into a PayCodeModel whose IsOk decides between the failure and
    /// pending views.
    /// </summary>
    private readonly PayCodeValidator _payCodeValidator = new PayCodeValidator();

    private readonly PosSettingService _posSettingService;
    /// <summary>
    /// Only the three commands bound to animation completion and verification are built here; the
    /// other commands are created lazily on first access through ??=.
    /// </summary>
    public ScanMainViewModel(IEventAggregator eventAggregator, IRegionManager regionManager, IDialogService dialogService, PosSettingService posSettingService, IContainerProvider containerProvider, IOperationCheck operationCheck, NavManager navManager) : base(regionManager)
    {
        _eventAggregator = eventAggregator;
        _navManager = navManager;
        _dialogService = dialogService;
        _posSettingService = posSettingService;
        _containerProvider = containerProvider;
        _operationCheck = operationCheck;

        SlideInCompletedCommand = new DelegateCommand(OnSlideInCompleted);
        SlideOutCompletedCommand = new DelegateCommand(OnSlideOutCompleted);
        PayAuthCommand = new DelegateCommand<string>(PayAuth);
    }
    /// <summary>
    /// Taken from the "ScanPayContext" parameter; ExecuteEnter writes auth_no, and in split mode
    /// Amount, into this object before passing it to PayPendingView.
    /// </summary>
    private PaysContext _payContext;
    private DelegateCommand closeStoryboardCmd;

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning true lets Prism reuse this instance on every navigation to the view, which is
        // why OnNavigatedTo resets title, items and split state each time.
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // Cleared first so that an NFC read arriving during teardown is ignored.
        IsOpen = false;

        // Paired with the Subscribe in OnNavigatedTo; without it a later shopcart refresh would
        // call Close while another page is showing.
        _eventAggregator.GetEvent<RefreshingShopcartEvent>().Unsubscribe(Closeing);

        if (IsMergePayToScan)
        {
            // The flag false with null items and amount ends the split display on the sub-screen
            // that OnNavigatedTo started.
            _eventAggregator.GetEvent<ViceScreenMessageEvent>()
                .Publish(new MessageBase(MessageOpType.MergePay, (object[])[false, null, null]));
        }

        // Tells NFC to pop with amount "0"; the callback is empty, so any read reported for this
        // call does nothing.
        if (GlobalObject.SaleConfig.IsNFC)
            _containerProvider.Resolve<NfcCasher>().NfcCasherPay("0", OperateType.Pop, GlobalObject.SaleConfig.NFCType == NFCType.CashierMode, (result, barCode, codeType, errorMsg) =>
            {
            });
        PayCode = string.Empty;
        this.wxpayAuth_json = string.Empty;
        this.alipayAuth_json = string.Empty;
        AnimationKey = END_STORY;
    }

    /// <summary>
    /// Handler for RefreshingShopcartEvent while the page is open: it logs and closes the mask so
    /// the scan page does not outlive a changed cart.
    /// </summary>
    void Closeing()
    {
        _logger.Info("购物车刷新关闭【扫码支付】");
        Close();
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        IsOpen = true;
        TitleText = Strings.扫码支付;
        // Reset before the split check so that a single payment starts with an empty list on a
        // reused instance.
        PayItems = new ObservableCollection<PayResultItem>();
        if (navigationContext.Parameters.ContainsKey("ScanPayContext"))
        {
            // The key literal equals ScanPayContextKey. If the key is present but the value is
            // null, an empty PaysContext is used and the amount comes from its PayParamter.
            _payContext = navigationContext.Parameters.GetValue<PaysContext>("ScanPayContext") ?? new PaysContext();

            ReceivableMoney = _payContext.PayParamter.Amount;
        }

        // Reset each time because the instance is reused; it becomes true again only inside the
        // split branch.
        IsMergePayToScan = false;
        if (navigationContext.Parameters.ContainsKey("MergePayContext"))
        {
            _mergePayContext = navigationContext.Parameters["MergePayContext"] as MergePayContext;
            if (_mergePayContext != null && _mergePayContext.PayItems is not null)
            {
                PayItems = new ObservableCollection<PayResultItem>(_mergePayContext.PayItems);
            }
            // In a split payment, the amount comes from the first pay mode whose sign maps to
            // PmSignType.Scan or to -999. This overrides the single-payment amount set above.
            ReceivableMoney = _mergePayContext.PosPayModes.FirstOrDefault(b => b.PmSign.PmsignToPaymentType() == PmSignType.Scan || (int)b.PmSign.PmsignToPaymentType() == -999).ReceivableMoney;
            IsMergePayToScan = true;
            TitleText = Strings.组合支付;
        }
        else
        {
            // Cleared so that a split context from an earlier visit cannot reach ExecuteEnter
            // during a single payment.
            _mergePayContext = null;
        }
        // NFC is shown with the amount due. The callback acts only on a successful read of type
        // GlobalNfc.NFCcashier while IsOpen is true, and runs ExecuteEnter on the UI dispatcher so
        // property and navigation changes happen on the UI thread.
        if (GlobalObject.SaleConfig.IsNFC)
            _containerProvider.Resolve<NfcCasher>().NfcCasherPay(ReceivableMoney.ToString(), OperateType.Show, GlobalObject.SaleConfig.NFCType == NFCType.CashierMode, (result, barCode, codeType, errorMsg) =>
            {
                if (result && this.IsOpen == true && codeType == GlobalNfc.NFCcashier)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        ExecuteEnter(barCode);
                    });
                }
            });

        // Subscribed on every entry and removed on every exit, so at most one handler from this
        // page is expected to be live per visit.
        _eventAggregator.GetEvent<RefreshingShopcartEvent>().Subscribe(Closeing);

        LoadAuth();
        // ContextIdle priority defers the token bump until pending layout and input work is done,
        // so the view's input exists when focus moves; for example, the token goes from 3 to 4 and
        // the view reacts to that change.
        Application.Current.Dispatcher.BeginInvoke(() =>
        {
            DefaultFocusToken++;
        }, System.Windows.Threading.DispatcherPriority.ContextIdle);

        if (IsMergePayToScan)
        {
            // Sends true with the current items and amount so the sub-screen shows the split
            // breakdown; this happens after ReceivableMoney has taken its split value.
            _eventAggregator.GetEvent<ViceScreenMessageEvent>()
                .Publish(new MessageBase(MessageOpType.MergePay, (object[])[true, PayItems, ReceivableMoney]));
        }

        // The voice prompt and group-buy toast run only when something remains to collect; the
        // prompt plays on the thread pool so navigation is not held up by audio.
        if (ReceivableMoney > 0)
        {
            Task.Run(async () =>
            {
                _logger.Info("扫码支付页面播报：请扫码或出示付款码");
                await SoundUtil.Play("请扫码或出示付款码", -1).ConfigureAwait(false);
            });

            if (_payContext.IsContionsGroupBuy)
            {
                // Shows the group-buy deduction from GroupBuyPayAmount together with the remaining
                // ReceivableMoney.
                Toast.Show(title: $"团购券已抵扣{Strings.LocalCurrencySymbol}{_payContext.GroupBuyPayAmount},剩余{ReceivableMoney}待收款");
            }
        }
    }

    public ICommand CloseStoryboardCmd => closeStoryboardCmd ??= new DelegateCommand(PerformCloseStoryboardCmd);

    /// <summary>
    /// Slides the manual panel out and moves focus back to the default scan input at once, without
    /// waiting for the animation.
    /// </summary>
    void PerformCloseStoryboardCmd()
    {
        AnimationKey = END_STORY;
        DefaultFocusToken++;
    }

    private DelegateCommand closeCommand;
    public ICommand CloseCommand => closeCommand ??= new DelegateCommand(Close);

    /// <summary>
    /// Closes the MaskHost mask; CloseCommand and the shopcart refresh handler Closeing both end
    /// here, and the teardown then runs in OnNavigatedFrom.
    /// </summary>
    void Close()
    {
        _navManager.CloseMask("MaskHost");
    }

    private DelegateCommand manualInputCmd;
    public ICommand ManualInputCmd => manualInputCmd ??= new DelegateCommand(PerformManualInputCmd);

    /// <summary>
    /// Clears any partial code, then starts the slide-in; focus reaches the manual box only in
    /// OnSlideInCompleted.
    /// </summary>
    void PerformManualInputCmd()
    {
        PayCode = string.Empty;
        _logger.Info("点击手动输入");
        AnimationKey = START_STORY;

    }
    /// <summary>
    /// Runs when the slide-in ends: it clears the code again so characters typed during the
    /// animation are dropped, then moves focus to the manual box.
    /// </summary>
    void OnSlideInCompleted()
    {
        PayCode = string.Empty;
        ManualFocusToken++;
    }

    /// <summary>
    /// Runs when the slide-out ends: it clears the code and returns focus to the default input.
    /// </summary>
    void OnSlideOutCompleted()
    {
        PayCode = string.Empty;
        DefaultFocusToken++;
    }

    /// <summary>
    /// Guards run in order: an empty type is ignored, status "5" for that channel stops silently,
    /// and status "0" shows a message box and stops. Otherwise both channels' current infos are
    /// serialized and passed. "jsondata" is added only for the chosen channel when its JSON is
    /// non-empty. For example, type "ali" with ZFB status "1" and a non-null ZFB_PayInfo sends the
    /// Alipay JSON as "jsondata". Any other type string passes the guards and opens the dialog
    /// without "jsondata".
    /// </summary>
    void PayAuth(string type)
    {
        if (string.IsNullOrEmpty(type))
        {
            return;
        }
        if (type == "wx" && WX_AuthStatus == "5")
        {
            return;
        }
        if (type == "ali" && ZFB_AuthStatus == "5")
        {
            return;
        }
        if (type == "wx" && WX_AuthStatus == "0")
        {
            CyMessageBox.Show(Strings.PayFailSentence2, Strings.PayFailSentence3, CyMessageBoxButton.OKCANCLE, Strings.Common_GotIt);
            return;
        }
        if (type == "ali" && ZFB_AuthStatus == "0")
        {
            CyMessageBox.Show(Strings.PayFailSentence2, Strings.PayFailSentence3, CyMessageBoxButton.OKCANCLE, Strings.Common_GotIt);
            return;
        }
        if (WX_PayInfo != null)
        {
            this.wxpayAuth_json = Newtonsoft.Json.JsonConvert.SerializeObject(WX_PayInfo);
        }
        if (ZFB_PayInfo != null)
        {
            this.alipayAuth_json = Newtonsoft.Json.JsonConvert.SerializeObject(ZFB_PayInfo);
        }
        DialogParameters parameters = new DialogParameters
        {
            { "AuthType", type },
            { "wxpayAuth_json", wxpayAuth_json },
            { "alipayAuth_json", alipayAuth_json }
        };
        if (type == "wx" && !string.IsNullOrEmpty(this.wxpayAuth_json))
        {
            parameters.Add("jsondata", wxpayAuth_json);
        }
        else if (type == "ali" && !string.IsNullOrEmpty(this.alipayAuth_json))
        {
            parameters.Add("jsondata", alipayAuth_json);
        }
        _dialogService.ShowDialog("AuthorizationVerificationView", parameters, dr =>
        {
            // Only an OK result reloads the statuses; any other result leaves the displayed status
            // unchanged.
            if (dr.Result == ButtonResult.OK)
            {
                LoadAuth();
            }
        });
    }

    /// <summary>
    /// Skipped entirely for the offline channel. Otherwise the area is hidden first and stays
    /// hidden if the cached Pos.Instance infos are both "5" or if CanQuerStatus is false. The
    /// background query fetches WeChat first; a can_query_status other than 1, including a null
    /// result, shows the area and skips the Alipay query.
    /// </summary>
    void LoadAuth()
    {
        if (GlobalData.Instance.CurAppType == AppChannelType.Offline)
        {
            return;
        }
        IsShowPayAuth = false;
        if (Cashier.Main.Pos.Instance.WX_PayAuthInfo?.authentication_status == "5"
            && Cashier.Main.Pos.Instance.ZFB_PayAuthInfo?.authentication_status == "5")
        {
            IsShowPayAuth = false;
            return;
        }
        if (!GlobalData.Instance.CanQuerStatus)
        {
            return;
        }
        Task.Run(async () =>
        {
            var wxStatus = await _operationCheck.CheckPayAuth("wx");
            WX_PayInfo = wxStatus;
            if (wxStatus?.can_query_status != 1)
            {
                IsShowPayAuth = true;
                return;
            }
            var aliStatus = await _operationCheck.CheckPayAuth("ali");
            ZFB_PayInfo = aliStatus;
            // Statuses are assigned on the UI dispatcher because their setters cascade into
            // several bound text and visibility properties.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (wxStatus == null && aliStatus == null)
                {
                    IsShowPayAuth = false;
                    return;
                }
                WX_AuthStatus = WX_PayInfo?.authentication_status;
                ZFB_AuthStatus = ZFB_PayInfo?.authentication_status;
                // The area is hidden when both codes are "5", or when one is empty and the other
                // is "5"; any other mix shows it. For example, WX "5" with ZFB null hides it, and
                // WX "1" with ZFB "5" shows it.
                if ((WX_AuthStatus == "5" && ZFB_AuthStatus == "5") || 
                    (string.IsNullOrEmpty(WX_AuthStatus) 
                    && ZFB_AuthStatus == "5") || 
                    (string.IsNullOrEmpty(ZFB_AuthStatus) 
                    && WX_AuthStatus == "5"))
                {
                    IsShowPayAuth = false;
                }
                else
                {
                    IsShowPayAuth = true;
                }
            });
        });
    }

    private decimal receivableMoney;
    /// <summary>
    /// Amount due shown on the page, taken from the single pay context or from the split context's
    /// scan pay mode; it also gates the voice prompt and is sent to NFC and the sub-screen.
    /// </summary>
    public decimal ReceivableMoney
    {
        get { return receivableMoney; }
        set
        {
            if (decimal.Equals(receivableMoney, value))
            {
                return;
            }
            SetProperty(ref receivableMoney, value);
        }
    }

    private DelegateCommand inputEnterCmd;
    /// <summary>
    /// Submits the typed PayCode through the same ExecuteEnter path that the NFC callback uses.
    /// </summary>
    public ICommand InputEnterCmd => inputEnterCmd ??= new DelegateCommand(PerformInputEnterCmd);
    void PerformInputEnterCmd()
    {
        ExecuteEnter(PayCode);
    }

    private async void ExecuteEnter(string payCode)
    {
        // While PayConfig reports a payment in progress, repeated scans are dropped so one payment
        // is not started twice.
        if (PayConfig.Instance.IsPay)
        {
            _logger.Debug("正在支付中，过滤多余的扫码事件");
            return;
        }
        var cm = _containerProvider.Resolve<PayCommandManager>();
        // ExecuteEnter continues only when this PayCommandManager check returns true; otherwise
        // the code is left in place and nothing navigates.
        var vio = await cm.VoucherIsUse(null);
        if (!vio)
        {
            return;
        }
        string pCode = payCode;
        // The ToDBC result is what gets validated and later stored as auth_no; the raw input is
        // only logged beside it.
        pCode = pCode.ToDBC();
        _logger.Info("录入付款码" + payCode + "，全角解析后" + pCode);
        PayCodeModel payCodeModel = _payCodeValidator.ValidatePayCode(pCode);
        if (!payCodeModel.IsOk)
        {
            _logger.Info("无效的付款码：" + payCodeModel.PayCode + ",将执行清除，转到失败页面");
            PayCode = string.Empty;
            bool isPrePayFail = false;
            // IsPrePayFail is true only for a single payment; in split mode the failure view
            // receives false.
            if (_mergePayContext == null)
            {
                isPrePayFail = true;
            }
            _navManager.RequestNavigate<PayFailView>("MaskHost", new NavigationParameters { { "IsPrePayFail", isPrePayFail }, { "PayFailMsg", "请引导顾客出示正确的付款码" } }, false);
            return;
        }
        _logger.Info($"解析后付款码类型为: {payCodeModel.PayType}, 付款码: {payCodeModel.PayCode}");
        // The input is cleared before navigating so the next page starts empty.
        PayCode = string.Empty;

        // auth_no receives the normalized input pCode, not payCodeModel.PayCode.
        _payContext.PayParamter.auth_no = pCode;
        NavigationParameters parameters = new NavigationParameters
        {
            { "ScanPayContext", _payContext },
            { "IsPay", true }
        };
        if (_mergePayContext != null)
        {
            // At scan time the amount is read again from the split context, matching only
            // PmSignType.Scan, and written into the shared pay context.
            decimal receivableMoney = _mergePayContext.PosPayModes.FirstOrDefault(b => b.PmSign.PmsignToPaymentType() == PmSignType.Scan).ReceivableMoney;
            _payContext.PayParamter.Amount = receivableMoney;
            parameters.Add("MergePayContext", _mergePayContext);
        }

        // Both branches continue to the pending view in the same MaskHost region, carrying the
        // shared pay context and IsPay set to true.
        _navManager.RequestNavigate<PayPendingView>("MaskHost", parameters, false);
    }
}
