/*
 * Runs the offline QR-code payment page. On each navigation it builds a payment URL for the
 * current app channel, shows it as a QR image, saves a local QR-code order and starts a payment
 * through AppPaymentService. That service reports results through an event that dispatches to
 * success, failure, paying and timeout handlers. terminal_trace and terminal_time are created once
 * per navigation and shared by the URL, the saved order, the payment request and every later
 * pay-flow removal or offline marking. In parallel it queries WeChat and Alipay payment
 * authorization off the UI thread and exposes the results through bindable properties and
 * PayAuthCommand. Closing, clearing goods and marking the order offline each cancel the payment
 * and close the MaskHost mask.
 */
#region using ...

using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Core.Event;
using Cashier.Dtos.Pay;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Interfaces;
using Cashier.Interfaces.Pay;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views;
using Cashier.Main.Views.Pay.Scan;
using Cashier.Main.Views.Pay.Wap;
using Cashier.Model.Pay;
using Cashier.Model.Pay.New;
using Cashier.Model.RequestParam.Pay;
using Cashier.Service;
using Cashier.Service.Interface;
using Cashier.Service.Pay.PayProcess;
using Cashier.Service.Singleton;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Infrastructure.Enums;
using Newtonsoft.Json;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Model;
using Shared.Services.Service.Speech;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using HandyControl.Controls;
using Cashier.Common.Enums.PayEnums;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

#endregion

namespace Cashier.Main.ViewModels.Pay.Wap
{
    public class WapPayMainViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDialogService _dialogService;
        private readonly IMiveDorPayService _miveDorPayService;
        private readonly IExecuteMergePay _executeMergePay;
        private readonly IOperationCheck _operationCheck;
        private readonly IPayResult _payResult;
        private readonly IOfflineOrder _offlineOrder;
        private readonly NavManager _navManager;
        private readonly AppPaymentService _appPaymentService;

        private PayHomeViewModel _payHomeViewModel;
        private TextBox _textBox;
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        // 是否取消了轮询，如果手动退出该页面时标记为true
        private bool _isPollingCancelled;
        /// <summary>
        /// Copy of ReceivableMoney taken in OnNavigatedTo; Load converts it with YuanToFen for
        /// total_fee and txamt in the QR URL.
        /// </summary>
        private decimal _money;
        /// <summary>
        /// Trace number made in OnNavigatedTo. The same value goes into the QR URL, the saved order
        /// and the payment request, and is the key for RemovePayFlow and SetOfflineOrder later.
        /// </summary>
        private string terminal_trace;
        /// <summary>
        /// Payment time, formatted by FormatyyyyMMddHHmmss when the page is navigated to. It
        /// travels with terminal_trace in both the URL and the request.
        /// </summary>
        private string terminal_time;
        private string titleText;

        public string TitleText
        {
            get => titleText;
            set
            {
                if (string.Equals(titleText, value, StringComparison.Ordinal)) return;
                SetProperty(ref titleText, value);
            }
        }

        private decimal receivableMoney;

        public decimal ReceivableMoney
        {
            get => receivableMoney;
            set
            {
                if (decimal.Equals(receivableMoney, value)) return;
                SetProperty(ref receivableMoney, value);
            }
        }

        private BitmapImage _qrCodeImage;

        public BitmapImage QRCodeImage
        {
            get => _qrCodeImage;
            set
            {
                // Besides storing the image, the setter raises a change for ClearProduckCmd so
                // bindings on that command re-read it once a QR code exists.
                if (Equals(_qrCodeImage, value)) return;
                SetProperty(ref _qrCodeImage, value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ClearProduckCmd)));
            }
        }
        private PaySource _paySource;

        public PaySource PaySource
        {
            get => _paySource;
            set
            {
                if (_paySource == value) return;
                SetProperty(ref _paySource, value);
            }
        }

        /// <summary>
        /// JSON of the WeChat authorization result. PayAuth overwrites it only when WX_PayInfo is
        /// non-null, so a value serialized in an earlier call is kept when the later query returned
        /// null.
        /// </summary>
        private string wxpayAuth_json;

        private string alipayAuth_json;


        private bool isVisCheckAuth;

        /// <summary>
        /// Controls the button for viewing authorization info. LoadAuth resets it to false first
        /// and sets it to true only after a completed query in which not every reported channel has
        /// passed.
        /// </summary>
        public bool IsVisCheckAuth
        {
            get => isVisCheckAuth;
            set
            {
                if (isVisCheckAuth == value) return;
                isVisCheckAuth = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsVisCheckAuth)));
            }
        }


        private string wx_BtnText;

        public string WX_BtnText
        {
            get => wx_BtnText;
            set
            {
                if (string.Equals(wx_BtnText, value, StringComparison.Ordinal)) return;
                SetProperty(ref wx_BtnText, value);
            }
        }

        private string wx_AuthStatus;

        public string WX_AuthStatus
        {
            get => wx_AuthStatus;
            set
            {
                if (string.Equals(wx_AuthStatus, value, StringComparison.Ordinal)) return;
                SetProperty(ref wx_AuthStatus, value);


                // Any non-null status, including an empty string, shows the WeChat auth area. Null
                // hides it but leaves the previous icon, button and state texts as they were.
                IsShowWXPayAuth = wx_AuthStatus != null;
                if (IsShowWXPayAuth)
                {
                    // Icon and button are reset to their defaults before the switch, so a status
                    // of 5 can override them below.
                    WX_IconText = "\ue608";
                    WX_BtnText = Shared.Language.Strings.Strings.WeChatVerification;

                    // Status 0 clears the state text, 1 and 2 to 4 choose between two status
                    // texts, 5 counts as passed and 6 shows the failure text. Any other value
                    // keeps the defaults just set but leaves the old state text.
                    switch (wx_AuthStatus)
                    {
                        case "0":
                            WX_AuthStateText = "";
                            break;
                        case "1":
                            WX_AuthStateText = Shared.Language.Strings.Strings.VerificationStatus1;
                            break;
                        case "2":
                        case "3":
                        case "4":
                            WX_AuthStateText = Shared.Language.Strings.Strings.VerificationStatus2;
                            break;
                        // Passed: the state text is cleared and the button and icon switch to
                        // their passed variants.
                        case "5":
                            WX_AuthStateText = "";
                            WX_BtnText = Shared.Language.Strings.Strings.WeChatVerification1;
                            WX_IconText = Shared.Language.Strings.Strings.ZZRW_WeChatPay;
                            break;
                        case "6":
                            WX_AuthStateText = Shared.Language.Strings.Strings.审核失败;
                            break;
                    }
                }
            }
        }

        private string wx_AuthStateText;

        public string WX_AuthStateText
        {
            get => wx_AuthStateText;
            set
            {
                if (string.Equals(wx_AuthStateText, value, StringComparison.Ordinal)) return;
                SetProperty(ref wx_AuthStateText, value);
            }
        }

        private string zfb_BtnText;

        public string ZFB_BtnText
        {
            get => zfb_BtnText;
            set
            {
                if (string.Equals(zfb_BtnText, value, StringComparison.Ordinal)) return;
                SetProperty(ref zfb_BtnText, value);
            }
        }

        private string zfb_AuthStatus;

        public string ZFB_AuthStatus
        {
            get => zfb_AuthStatus;
            set
            {
                if (string.Equals(zfb_AuthStatus, value, StringComparison.Ordinal)) return;
                SetProperty(ref zfb_AuthStatus, value);


                // Same rules as WX_AuthStatus, applied to the Alipay fields.
                IsShowAliPayAuth = zfb_AuthStatus != null;

                if (IsShowAliPayAuth)
                {
                    ZFB_IconText = "\ue608";
                    ZFB_BtnText = Shared.Language.Strings.Strings.AlipayVerification;
                    switch (zfb_AuthStatus)
                    {
                        case "0":
                            ZFB_AuthStateText = "";
                            break;
                        case "1":
                            ZFB_AuthStateText = Shared.Language.Strings.Strings.VerificationStatus1;
                            break;
                        case "2":
                        case "3":
                        case "4":
                            ZFB_AuthStateText = Shared.Language.Strings.Strings.VerificationStatus2;
                            break;
                        case "5":
                            ZFB_AuthStateText = "";
                            ZFB_BtnText = Shared.Language.Strings.Strings.AlipayVerification1;
                            ZFB_IconText = Shared.Language.Strings.Strings.ZZRW_Alipay;
                            break;
                        case "6":
                            ZFB_AuthStateText = Shared.Language.Strings.Strings.审核失败;
                            break;
                    }
                }
            }
        }

        private string zfb_AuthStateText;

        public string ZFB_AuthStateText
        {
            get => zfb_AuthStateText;
            set
            {
                if (string.Equals(zfb_AuthStateText, value, StringComparison.Ordinal)) return;
                SetProperty(ref zfb_AuthStateText, value);
            }
        }

        private bool isShowWXPayAuth;

        public bool IsShowWXPayAuth
        {
            get => isShowWXPayAuth;
            set
            {
                if (isShowWXPayAuth == value) return;
                SetProperty(ref isShowWXPayAuth, value);
            }
        }

        private bool isShowAliPayAuth;

        public bool IsShowAliPayAuth
        {
            get => isShowAliPayAuth;
            set
            {
                if (isShowAliPayAuth == value) return;
                SetProperty(ref isShowAliPayAuth, value);
            }
        }

        private MobilePayAuthResult wx_PayInfo;

        public MobilePayAuthResult WX_PayInfo
        {
            get => wx_PayInfo;
            set
            {
                if (Equals(wx_PayInfo, value)) return;
                SetProperty(ref wx_PayInfo, value);
            }
        }

        private MobilePayAuthResult zfb_PayInfo;

        public MobilePayAuthResult ZFB_PayInfo
        {
            get => zfb_PayInfo;
            set
            {
                if (Equals(zfb_PayInfo, value)) return;
                SetProperty(ref zfb_PayInfo, value);
            }
        }


        private string wx_iconText;

        public string WX_IconText
        {
            get => wx_iconText;
            set
            {
                if (string.Equals(wx_iconText, value, StringComparison.Ordinal)) return;
                SetProperty(ref wx_iconText, value);
            }
        }

        private string zfb_iconText;

        public string ZFB_IconText
        {
            get => zfb_iconText;
            set
            {
                if (string.Equals(zfb_iconText, value, StringComparison.Ordinal)) return;
                SetProperty(ref zfb_iconText, value);
            }
        }

        /// <summary>
        /// PayAuth acts on the parameters "wx" and "ali". Any other non-empty value skips both
        /// status checks and opens the dialog without jsondata.
        /// </summary>
        public DelegateCommand<string> PayAuthCommand { get; }


        /// <summary>
        /// Passes null to the base constructor, stores the injected services, hooks the QR
        /// animation event and creates PayAuthCommand.
        /// </summary>
        public WapPayMainViewModel(
                    IRegionManager regionManager,
                    IContainerProvider containerProvider,
                    IEventAggregator eventAggregator,
                    IDialogService dialogService,
                    PayHomeViewModel payHomeViewModel,
                    IMiveDorPayService miveDorPayService,
                    IExecuteMergePay executeMergePay,
                    IPayResult payResult,
                    IOfflineOrder offlineOrder,
                    IOperationCheck operationCheck,
                    NavManager navManager,
                    AppPaymentService appPaymentService
            ) : base(null)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _containerProvider = containerProvider;
            _dialogService = dialogService;
            _payHomeViewModel = payHomeViewModel;
            _miveDorPayService = miveDorPayService;
            _executeMergePay = executeMergePay;
            _appPaymentService = appPaymentService;
            _payResult = payResult;
            _navManager = navManager;

            _offlineOrder = offlineOrder;
            _operationCheck = operationCheck;


            // Subscribed in the constructor rather than in OnNavigatedTo. OnStartAnimation finds
            // the active view itself and does nothing when that view is not shown.
            _eventAggregator.GetEvent<OfflineCodeAnimationEvent>().Subscribe(OnStartAnimation);

            PayAuthCommand = new DelegateCommand<string>(PayAuth);
        }


        /// <summary>
        /// 检测是否有需要查看的授权信息
        /// </summary>
        private void LoadAuth()
        {
            // Hidden first so a stale button is not shown while the query runs or when a guard
            // below returns.
            IsVisCheckAuth = false;

            // No authorization query runs when offline or when GlobalData forbids status queries.
            if (!GlobalData.Instance.IsOnline) return;

            if (!GlobalData.Instance.CanQuerStatus) return;

            // This check reads the cached Pos authorization info, not this view model's
            // properties.
            if (Pos.Instance.WX_PayAuthInfo?.authentication_status == "5" && Pos.Instance.ZFB_PayAuthInfo?.authentication_status == "5")
            {
                // 都已通过，则不允许检测是否有授权信息
                return;
            }

            // 异步获取数据
            Task.Run(async () =>
            {
                // 请求微信授权信息
                var wxStatus = await _operationCheck.CheckPayAuth("wx");
                // The two queries run one after the other on a worker thread. These assignments
                // therefore raise their change notifications off the UI thread.
                WX_PayInfo = wxStatus;

                // 请求支付宝授权信息
                var aliStatus = await _operationCheck.CheckPayAuth("ali");
                ZFB_PayInfo = aliStatus;

                // 获取到数据后，主动在UI线程通知界面更新
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Both queries returned null: the button stays hidden and the status
                    // properties keep their earlier values.
                    if (wxStatus == null && aliStatus == null)
                    {
                        IsVisCheckAuth = false;
                        return;
                    }

                    // Assigning the status strings runs their setters, which cascade into icon,
                    // button and state texts; doing it inside Dispatcher.Invoke keeps that cascade
                    // on the UI thread.
                    WX_AuthStatus = WX_PayInfo?.authentication_status;
                    ZFB_AuthStatus = ZFB_PayInfo?.authentication_status;

                    // 审核状态值是5时 为已通过
                    if (((WX_AuthStatus == "5" && ZFB_AuthStatus == "5") || //微信和支付宝都通过
                        (string.IsNullOrEmpty(WX_AuthStatus) && ZFB_AuthStatus == "5") || // 支付宝通过,微信无此信息
                        (string.IsNullOrEmpty(ZFB_AuthStatus) && WX_AuthStatus == "5")) // 微信通过,支付宝无此信息
                        )
                    {// 审核通过后，不显示 查看审核信息的按钮
                        IsVisCheckAuth = false;
                        return;
                    }

                    // Reached in cases such as WeChat 5 with Alipay 1, or WeChat null with Alipay
                    // 6. It is also reached when both results exist but both statuses are null or
                    // empty.
                    IsVisCheckAuth = true;
                });
            });
        }


        /// <summary>
        /// 支付授权
        /// </summary>
        /// <param name="type"></param>
        private void PayAuth(string type)
        {
            if (string.IsNullOrEmpty(type)) return;

            if ((type == "wx" && WX_AuthStatus == "5") ||
                (type == "ali" && ZFB_AuthStatus == "5"))
            {
                // 如果已经通过, 则不跳转
                return;
            }

            if ((type == "wx" && WX_AuthStatus == "0") ||
                (type == "ali" && ZFB_AuthStatus == "0"))
            {
                // 提示还未发起过审核
                CyMessageBox.Show(Shared.Language.Strings.Strings.PayFailSentence2, Shared.Language.Strings.Strings.PayFailSentence3, CyMessageBoxButton.OK, Shared.Language.Strings.Strings.Common_GotIt);
                return;
            }

            // Both JSON strings always go to the dialog; jsondata carries only the one matching
            // the requested type.
            if (WX_PayInfo != null)
            {
                wxpayAuth_json = JsonConvert.SerializeObject(WX_PayInfo);
            }

            if (ZFB_PayInfo != null)
            {
                alipayAuth_json = JsonConvert.SerializeObject(ZFB_PayInfo);
            }


            var parameters = new DialogParameters();
            parameters.Add("AuthType", type);
            parameters.Add("wxpayAuth_json", wxpayAuth_json);
            parameters.Add("alipayAuth_json", alipayAuth_json);
            if (type == "wx" && !string.IsNullOrEmpty(wxpayAuth_json))
            {
                parameters.Add("jsondata", wxpayAuth_json);
            }
            else if (type == "ali" && !string.IsNullOrEmpty(alipayAuth_json))
            {
                parameters.Add("jsondata", alipayAuth_json);
            }

            // Only an OK result re-queries authorization, and that refreshes the status properties
            // for both channels.
            _dialogService.ShowDialog("AuthorizationVerificationView", parameters, dr =>
            {
                if (dr.Result == ButtonResult.OK)
                {
                    // 加载授权状态
                    LoadAuth();
                }
            });

        }

        /// <summary>
        /// Handler for RefreshingShopcartEvent while this page is active: a cart refresh ends the
        /// payment through the same path as the close command.
        /// </summary>
        private void Closeing()
        {
            _logger.Info("购物车刷新关闭【离线码支付】");

            PerformCloseCmd();
        }

        /// <summary>
        /// Returning false makes Prism create a new view for each navigation instead of reusing
        /// this one, so every visit gets fresh trace and time values.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        /// <summary>
        /// Undoes the navigation setup: removes the cart-refresh handler, publishes true on
        /// PayCloseVisChangedEvent (Load publishes false) and clears the QR-pay flag that Load
        /// sets.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<RefreshingShopcartEvent>().Unsubscribe(Closeing);
            _eventAggregator.GetEvent<PayCloseVisChangedEvent>().Publish(true);
            PayConfig.Instance.IsQRCodePay = false;
        }


        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            TitleText = Shared.Language.Strings.Strings.离线码支付;
            _eventAggregator.GetEvent<PayTitleBackgroundChangedEvent>().Publish("#E5ECF7");
            // Added here and removed in OnNavigatedFrom, so a cart refresh closes the payment only
            // while this page is shown.
            _eventAggregator.GetEvent<RefreshingShopcartEvent>().Subscribe(Closeing);
            ReceivableMoney = navigationContext.Parameters.GetValue<decimal>("money");
            PaySource = navigationContext.Parameters.GetValue<PaySource>("paysource");
            _money = ReceivableMoney.ToDecimal();
            _isPollingCancelled = false;


            // One channel builds the trace with BuildOrderNo and all others use
            // BuildTerminalTrace. For that same channel OnSuccess later replaces the trace fields
            // with out_trade_no.
            if (GlobalData.Instance.CurAppType == AppChannelType.深圳中百总站)
            {
                // 平安
                terminal_trace = OrderNoHelper.BuildOrderNo(MiveDorSaleOrderType.Sale);
            }
            else
            {
                terminal_trace = OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Sale, false);
            }

            terminal_time = DateTime.Now.FormatyyyyMMddHHmmss();

            // Load runs synchronously up to its await on Pay, so the QR code and saved order exist
            // when this method returns. Payment results arrive later through
            // AppPayResultDataReceived, and LoadAuth returns as soon as its background query
            // starts.
            Load();
            LoadAuth();
        }


        // 退出界面指令
        private DelegateCommand closeCmd;
        // 退出界面指令
        public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(async () => { await PerformCloseCmd(); }));

        // 标记为异常订单指令
        private DelegateCommand abnormalOrderCmd;
        // 标记为异常订单指令
        public ICommand AbnormalOrderCmd => abnormalOrderCmd ?? (abnormalOrderCmd = new DelegateCommand(PerformAbnormalOrderCmd));


        // 清除商品指令
        private DelegateCommand clearProduckCmd;

        // 清除商品指令
        public ICommand ClearProduckCmd => clearProduckCmd ?? (clearProduckCmd = new DelegateCommand(PerformClearProduckCmd));

        /// <summary>
        /// Builds the QR content for the current channel and saves the order. It then sends the QR
        /// code to other screens and starts the app payment, whose results come back through
        /// AppPayResultDataReceived.
        /// </summary>
        private async void Load()
        {
            // Only the two channel branches below fill in the URL.
            var strUrl = string.Empty;
            if (GlobalData.Instance.CurAppType == AppChannelType.欧亿)
            {
                string baseUrl = UrlHelper.CreateUrl(ApplicationConfig.Pay, "open/wap/110/pay");
                // KeySign receives only these entries together with the terminal token. The URL
                // below also carries pay_type, which is not part of this dictionary.
                var param = new Dictionary<string, string>
                {
                    {"merchant_no", PosInfo.MerchantNo},
                    {"terminal_id", PosInfo.TerminalNo},
                    {"terminal_trace", terminal_trace},
                    {"terminal_time", terminal_time},
                    {"total_fee", _money.YuanToFen().ToString()},
                    {"auto_pay", "1"},
                    {"repeated_trace", "1"},
                    {"operator_id", Cashier.Common.Global.Global.UserInfo.userId},
                };

                // The signature is upper-cased before being appended as key_sign.
                var signStr = (new BaseService()).KeySign(param, PosInfo.Token).ToUpper();

                StringBuilder sb = new StringBuilder();
                sb.Append(baseUrl);
                // Every parameter is appended with a leading ampersand, so the query string starts
                // with "?&".
                sb.Append("?");
                sb.Append("&auto_pay=1");
                sb.Append("&pay_type=000");
                sb.Append("&merchant_no=" + PosInfo.MerchantNo);
                sb.Append("&operator_id=" + Cashier.Common.Global.Global.UserInfo.userId);
                sb.Append("&terminal_id=" + PosInfo.TerminalNo);
                sb.Append("&terminal_trace=" + terminal_trace);
                sb.Append("&terminal_time=" + terminal_time);
                sb.Append("&total_fee=" + _money.YuanToFen().ToString());
                sb.Append("&repeated_trace=1");
                sb.Append("&key_sign=" + signStr);

                strUrl = sb.ToString();
            }
            else if (GlobalData.Instance.CurAppType == AppChannelType.深圳中百总站)
            {
                // For this channel the URL base is the user's systemData.offlinePayUrl. The amount
                // in fen goes into txamt and terminal_trace into orderNo.
                strUrl =
                    $"{Cashier.Common.Global.Global.UserInfo.systemData.offlinePayUrl}?appConfigId={Cashier.Common.Global.Global.UserInfo.appConfigId}&custId={PosInfo.MerchantNo}&txamt={_money.YuanToFen().ToString()}&orderNo={terminal_trace}&driveNo={Cashier.Common.Global.Global.DeviceInfo.DeviceId}";
            }

            _logger.Info("组装链接：" + strUrl);

            // Setting QRCodeImage also raises the ClearProduckCmd change through its setter.
            QRCodeImage = QrCoderHelper.GenerateQRCode(strUrl);

            _eventAggregator.GetEvent<PayCloseVisChangedEvent>().Publish(false);

            // Both mode checks only write a log entry; execution continues to the order save
            // either way.
            if (!PayConfig.Instance.IsOnlineMode)
            {
                _logger.Debug("离线模式下，不用发起请求离线码轮询");
            }

            if (!GlobalData.Instance.IsOnline)
            {
                _logger.Debug("当前网络不可用，不用发起请求离线码轮询");
            }

            // 保存订单数据
            var cmdSaveOrder = _containerProvider.Resolve<ISaveOrderCmd>();
            // The order is saved as a QR-code sale with ReceivableMoney in both amount positions
            // and the same trace and time as the URL. This lets RemovePayFlow and SetOfflineOrder
            // find it later by terminal_trace.
            var saveParam = new ISaveOrderCmd.PayParamter(PmSignType.QrCode, MiveDorSaleOrderType.Sale, ReceivableMoney, ReceivableMoney, 0, terminal_trace, terminal_time, "", "", PaySource, null);
            // If saving fails, the payment never starts and IsQRCodePay stays unset, while the QR
            // image is already on screen.
            if (!cmdSaveOrder.ExecuteSaveOrder(saveParam))
            {
                _logger.Warn("[离线码]订单保存失败！");
                Toast.Show("订单保存失败感叹号", IconTypeEnum.Error);
                return;
            }

            // OrderFlowChangeEvent is published only after a successful save.
            _eventAggregator.GetEvent<OrderFlowChangeEvent>().Publish();

            // Sends true plus the image to the secondary screen; close and clear later send false
            // with the same image.
            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.ResetPay, new object[] { true, QRCodeImage }));

            // Cleared again in OnNavigatedFrom.
            PayConfig.Instance.IsQRCodePay = true;

            #region 发送请求

            var app_payRequest = new PayParamter
            {
                terminal_trace = terminal_trace,
                terminal_time = terminal_time,
                Amount = ReceivableMoney,
                PayTypeEnum = Common.Enums.PayTypeEnumsDto.QrCode
            };

            // Removing before adding keeps exactly one subscription of this handler, even if Load
            // runs again on the same instance.
            _appPaymentService.AppPayResultDataReceived -= AppPayResultDataReceived;
            _appPaymentService.AppPayResultDataReceived += AppPayResultDataReceived;

            // The service may raise its result event several times while the payment is in
            // progress, so the handler stays attached until a complete result arrives.
            await _appPaymentService.Pay(app_payRequest);

            #endregion

        }


        /// <summary>
        /// Casts the DTO's numeric result to PaymentResult. Once IsComplete is true the handler
        /// detaches itself, so no later callback reaches this page. Values not listed in the switch
        /// are ignored.
        /// </summary>
        private void AppPayResultDataReceived(PayResultDataDto dto)
        {
            var result = (PaymentResult)dto.PayResult;
            if (result.IsComplete())
            {
                _appPaymentService.AppPayResultDataReceived -= AppPayResultDataReceived;
            }

            switch (result)
            {
                case PaymentResult.Success:
                    OnSuccess(dto);
                    break;
                case PaymentResult.Fail:
                    OnFail(dto);
                    break;
                case PaymentResult.Paying:
                    OnPaying(dto);
                    break;
                case PaymentResult.TimeOut:
                    OnTimeout();
                    break;
                case PaymentResult.UnAnswer:
                    OnUnAnswer();
                    break;
            }
        }

        /// <summary>
        /// Marks the local pay flow as paid and closes the mask. Only if the whole order is now
        /// fully paid does it settle the order and show the success view; the cart refresh is
        /// published in every case.
        /// </summary>
        private void OnSuccess(PayResultDataDto dto)
        {
            _logger.Info($"离线码支付成功：{dto.ResponseData.ToJson()}");
            var cmGetPayport = _containerProvider.Resolve<IAppOrderService>();
            // For this channel, out_trade_no replaces cy_terminal_trace, terminal_trace and
            // pay_trace before SetMobilePaySuccess reads the DTO.
            if (GlobalData.Instance.CurAppType == AppChannelType.深圳中百总站)
            {
                // 平安
                dto.ResponseData.cy_terminal_trace = dto.out_trade_no;
                dto.terminal_trace = dto.out_trade_no;
                dto.ResponseData.pay_trace = dto.out_trade_no;
            }

            cmGetPayport.SetMobilePaySuccess(dto); // 关闭本地订单支付流水

            // Queried after the flow is marked, so it includes this payment; any status other than
            // FullyPaid skips settlement and the success view.
            var payStatus = cmGetPayport.QueryResult();

            _navManager.CloseMask("MaskHost");

            if (payStatus == PaymentStatus.FullyPaid)
            {
                var orderSettlement = _containerProvider.Resolve<PayCommandManager>();
                orderSettlement.OrderSettlement(isOffLineOrder: true, isEditPayStatus: true); // 先异常结算，以便订单上位机销售订单和质检温控记录在支付成功界面能够显示出来

                // 支付成功  跳转界面
                var jmp = _containerProvider.Resolve<Business.Pay.SaveOrder.JumpSuccess>();
                var payFlowLst = cmGetPayport.GetPaySuccessFlowList();
                // The success view appears only when at least one successful pay flow is returned.
                if (payFlowLst != null && payFlowLst.Any())
                {
                    jmp.ShowSuccessView(payFlowLst, true, false);
                }
            }

            // 刷新购物车
            _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.CartRefresh));
        }


        /// <summary>
        /// Plays the failure sound first, then removes the pay flow for terminal_trace and opens
        /// PayFailView in MaskHost with the server's return_msg.
        /// </summary>
        private async void OnFail(PayResultDataDto dto)
        {
            await SoundUtil.Play("支付失败", -1);

            var cmGetPayport = _containerProvider.Resolve<IAppOrderService>();
            // With the null-conditional, a missing service only skips the removal; navigation to
            // the failure view still happens.
            cmGetPayport?.RemovePayFlow(terminal_trace);

            var nPm = new NavigationParameters
            {
                {"PayFailMsg", dto.ResponseData.return_msg}
            };
            _navManager.RequestNavigate<PayFailView>("MaskHost", nPm, false);
        }

        private async void OnPaying(PayResultDataDto dto)
        {
            await SoundUtil.Play("等待用户支付", -1);
        }

        private void OnTimeout()
        {
            _logger.Info("离线码支付超时，由于离线码本身支持异常订单，所以无需转到超时页面");
        }

        private void OnUnAnswer()
        {
        }


        /// <summary>
        /// 开始动画
        /// </summary>
        private void OnStartAnimation()
        {
            // Looks the view up in the MaskHost region because the event can arrive while another
            // view is active. The method returns without effect when WapPayMainView is not active
            // or has no QrCodeAnimation storyboard.
            var current = _regionManager.Regions["MaskHost"].ActiveViews.OfType<WapPayMainView>().FirstOrDefault();
            if (current == null)
            {
                return;
            }

            // 从视图资源获取动画
            if (!(current.FindResource("QrCodeAnimation") is Storyboard sb))
            {
                return;
            }

            sb.Begin();
        }

        /// <summary>
        /// Cancels the running payment and removes this trace's pay flow before any navigation.
        /// What follows depends on how payment was entered.
        /// </summary>
        private async Task PerformCloseCmd()
        {
            _isPollingCancelled = true;

            _appPaymentService.CancelPay();

            // 先移除支付流水
            var cmGetPayport = _containerProvider.Resolve<IAppOrderService>();
            cmGetPayport?.RemovePayFlow(terminal_trace);

            _logger.Info("订单[" + cmGetPayport.OrderInfo.OrderNo + "]顾客更换支付方式");

            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.ResetPay, new object[] { false, QRCodeImage }));

            // Entered from the pay button: the whole order is deleted and MaskHost goes back one
            // step. From any other source: the mask closes, and fresh-goods and cart listeners are
            // told to refresh.
            if (_paySource == PaySource.ClickPayButton)
            {
                await cmGetPayport.DeleteOrder(cmGetPayport.OrderInfo.OrderNo);
                _navManager.NavigateGoBack("MaskHost");
            }
            else
            {
                _navManager.CloseMask("MaskHost");
                // 刷新 原价配送商品的 下单关闭
                _eventAggregator.GetEvent<FreshCancelPayEvent>().Publish();

                // 清空购物车
                _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.CartRefresh));
            }
        }

        /// <summary>
        /// Plays the confirmation sound without awaiting it, then asks through AddOfflineOrderView.
        /// Only an OK answer goes on to mark terminal_trace offline and cancel the payment.
        /// </summary>
        private void PerformAbnormalOrderCmd()
        {
            SoundUtil.Play("离线订单确认", -1);

            var drResult = ButtonResult.None;

            // ShowDialog is modal, so the callback has already set drResult when the check below
            // runs.
            _dialogService.ShowDialog(nameof(AddOfflineOrderView), null, dr => { drResult = dr.Result; });
            if (drResult != ButtonResult.OK)
            {
                return;
            }

            var cmGetPayport = _containerProvider.Resolve<IAppOrderService>();
            var orderNo = cmGetPayport.OrderInfo.OrderNo;

            // 标记为异常订单
            var isMarkedOffline = cmGetPayport.SetOfflineOrder(terminal_trace);

            _logger.Info("手动确认为离线订单,订单[" + cmGetPayport.OrderInfo?.OrderNo + "]支付流水号:" + terminal_trace);
            // 停止离线码轮询
            _appPaymentService.CancelPay();

            // 手动标记为离线码支付
            if (isMarkedOffline)
            {
                _navManager.CloseMask("MaskHost");

                // 获取支付状态
                var payStatus = cmGetPayport.QueryResult();
                if (payStatus == PaymentStatus.FullyPaid)
                {
                    var orderSettlement = _containerProvider.Resolve<PayCommandManager>();
                    // Same settlement as OnSuccess but with isEditPayStatus false; the success
                    // view also gets true as its third argument here.
                    orderSettlement.OrderSettlement(isOffLineOrder: true, isEditPayStatus: false);

                    // 支付成功  跳转界面
                    var jmp = _containerProvider.Resolve<Business.Pay.SaveOrder.JumpSuccess>();
                    var payFlowLst = cmGetPayport.GetPaySuccessFlowList();
                    if (payFlowLst != null && payFlowLst.Any())
                    {
                        jmp.ShowSuccessView(payFlowLst, true, true);
                    }
                }
            }

            // 刷新购物车
            _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.CartRefresh));
        }

        /// <summary>
        /// Abandons the sale: cancels the payment, resets the secondary screen, closes the mask and
        /// publishes ClearPlatEvent with a reason text. Unlike the close command, it neither
        /// removes the pay flow nor deletes the order here.
        /// </summary>
        private void PerformClearProduckCmd()
        {
            _isPollingCancelled = true;

            _appPaymentService.CancelPay();

            var cmGetPayport = _containerProvider.Resolve<IAppOrderService>();
            // The service is resolved here only to decide whether to log the trace and time.
            if (cmGetPayport != null)
            {
                _logger.Info("顾客不想要了，trace：" + terminal_trace + "，time：" + terminal_time);
            }

            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.ResetPay, new object[] { false, QRCodeImage }));
            _navManager.CloseMask("MaskHost");

            // 发送事件通知，将订单置为清屏订单
            _eventAggregator.GetEvent<ClearPlatEvent>().Publish("顾客不想要了");

            // 加工中心，称重支付，点击清空商品购物车时需要关闭当前已经选择的商品和秤
            if (GlobalObject.SaleConfig.BusinessVersion == Infrastructure.Model.BusinessVersion.Weight)
            {
                // 称重购物车控制区关闭秤选择
                _eventAggregator.GetEvent<FreshWeightPayCloseEvent>().Publish();
            }
        }
    }
}
