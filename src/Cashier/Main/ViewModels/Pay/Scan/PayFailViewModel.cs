/*
 * Shows a payment-failure screen inside the MaskHost region and decides what its one button does.
 * OnNavigatedTo reads a failure message, a pre-pay flag and a result code from the navigation
 * parameters. It then records a failed pay result, tells the secondary screen to clear its orders
 * and plays a spoken prompt for a pre-pay failure. ConfirmCmd either closes the mask, closes it
 * and reruns the scan command, or, for result code "02", queries the merchant's WeChat or Alipay
 * authorization status and shows a message box or an authorization dialog. ShowFailMsg keeps the
 * message as received so that query can still find its marker text after FailMsg has been
 * rewritten.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Model;
using Cashier.Interfaces;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Pay.Scan;
using Cashier.Service.Interface;
using Cashier.UIPro.Windows;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;
using WPFLocalizeExtension.Engine;

namespace Cashier.Main.ViewModels.Pay.Scan
{
    public class PayFailViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly NavManager _navManager;
        private readonly IDialogService _dialogService;
        private readonly IPayResult _payResult;
        private readonly IMiveDorPayService _miveDorPayService;
        private readonly IEventAggregator _eventAggregator;
        private IRegionNavigationJournal _journal;
        private bool _isPrePayFail = false; //是否是预支付失败
        /// <summary>
        /// Kept so that PayCommandManager is resolved only when a pre-pay failure is confirmed, not
        /// at construction.
        /// </summary>
        private readonly IContainerProvider _containerProvider;

        #region 构造
        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        public PayFailViewModel(IContainerProvider provider, NavManager navManager, IDialogService dialogService, IPayResult payResult, IMiveDorPayService miveDorPayService, IEventAggregator eventAggregator) : base(null)
        {
            _containerProvider = provider;
            _navManager = navManager;
            _dialogService = dialogService;
            _payResult = payResult;
            _miveDorPayService = miveDorPayService;
            _eventAggregator = eventAggregator;
        }
        #endregion

        #region 导航
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // The same instance is reused on every visit, so fields carry over between visits and
            // OnNavigatedTo has to reset them first.
            return true;
        }

        /// <summary>
        /// 离开的时候
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Cleared on leave so that a later visit without IsPrePayFail starts as an ordinary
            // failure.
            _isPrePayFail = false;
        }

        /// <summary>
        /// 进来的时候
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // These are the defaults for an ordinary failure. Both setters pass the text through
            // LocalizationHelper, and outside the zh-CN and zh-HK cultures FailMsg stores the
            // configuration-error string instead.
            BtnText = "确定";
            FailMsg = "支付失败";
            _isPrePayFail = false;
            if (navigationContext.Parameters.ContainsKey("PayFailMsg"))
            {
                var failMsg = navigationContext.Parameters.GetValue<string>("PayFailMsg");
                FailMsg = failMsg;
            }
            //如果是预支付失败，按钮文字显示重新发起支付
            if (navigationContext.Parameters.ContainsKey("IsPrePayFail"))
            {
                // The button text changes whenever the key is present, even if the flag it carries
                // is false.
                _isPrePayFail = navigationContext.Parameters.GetValue<bool>("IsPrePayFail");
                BtnText = "重新发起支付";
            }
            // Captured before the result-code rewrite below, so PerformConfirmCmd hands
            // QueryPayAuth the message with its marker phrase still intact.
            ShowFailMsg = FailMsg;


            if (navigationContext.Parameters.ContainsKey("ResultCode"))
            {
                var resultCode = navigationContext.Parameters.GetValue<string>("ResultCode");
                ResultCode = resultCode;
                // Code "02" with a marker phrase turns the screen into an authorization prompt.
                // The first marker selects the WeChat text and the second the Alipay text, and
                // both change the button to the go-to-authorization label.
                if (ResultCode == "02")
                {
                    if (FailMsg.Contains("需补齐相关资料") || FailMsg.Contains("商户未认证"))
                    {
                        if (FailMsg.Contains("需补齐相关资料"))
                        {
                            FailMsg = "您未完成微信授权验证，当前收款失败。为保障收款功能可用，请尽快完成微信授权验证。";
                        }
                        else if (FailMsg.Contains("商户未认证"))
                        {
                            FailMsg = "您未完成支付宝授权验证，当前收款失败。为保障收款功能可用，请尽快完成支付宝授权验证。";
                        }


                        BtnText = "前往授权";
                    }
                }
            }

            //支付未成功，重置支付结果
            Model.Pay.PayResultObject resultobject = new Model.Pay.PayResultObject()
            {
                Result = false,
                ResultMessage = FailMsg
            };
            // Overwrites the shared pay result with a failure that carries the final displayed
            // message, so readers of IPayResult see this attempt as unsuccessful.
            _payResult.SetPayResult(resultobject);

            //支付失败，向副屏发送消息，清空左侧订单
            _eventAggregator.GetEvent<ViceScreenMessageEvent>()
                            .Publish(new MessageBase(MessageOpType.ClearAllOrder, new object[] { false }));

            //预支付失败弹出后播放一次弹窗提示音频“请出示正确的付款码”
            if (_isPrePayFail)
            {
                // Started on a thread-pool task and not awaited, so navigation does not wait for
                // the audio to finish.
                Task.Run(async () => await Shared.Services.Service.Speech.SoundUtil.Play("请出示正确的付款码"));
            }
        }
        #endregion

        #region IC

        public ICommand ConfirmCmd
        {
            get
            {
                // Created on first access and reused after that.
                return confirmCmd ?? (confirmCmd = new DelegateCommand(PerformConfirmCmd));
            }
        }

        private void PerformConfirmCmd()
        {
            // Code "02" always takes the authorization path, even when no marker matched. In that
            // case QueryPayAuth only closes the mask.
            if (ResultCode == "02")
            {
                QueryPayAuth(ShowFailMsg);
            }
            else
            {
                //是否预支付失败
                if (_isPrePayFail)
                {
                    _navManager.CloseMask("MaskHost");
                    // The mask is closed before ScanCmd runs, so the new scan starts without this
                    // screen open.
                    _containerProvider.Resolve<PayCommandManager>().ScanCmd.Execute(null);
                }
                else
                {
                    _navManager.CloseMask("MaskHost");
                }
            }
            _isPrePayFail = false;
        }



        /// <summary>
        /// Being async void, it cannot be awaited by PerformConfirmCmd, which returns before the
        /// query completes.
        /// </summary>
        public async void QueryPayAuth(string PayFailMsg)
        {
            var model = new Model.RequestParam.Pay.MobilePayAuthReq();
            model.merchant_no = Common.Config.PosInfo.MerchantNo;
            var typeName = string.Empty;
            // WeChat is chosen by the first marker alone. Alipay needs both 商户未认证 and 支付宝 in the
            // message; otherwise query_type stays unset.
            if (PayFailMsg.Contains("需补齐相关资料"))
            {
                model.query_type = "wx";
                typeName = "微信";
            }
            else
            if (PayFailMsg.Contains("商户未认证"))
            {
                if (PayFailMsg.Contains("支付宝"))
                {
                    model.query_type = "ali";
                    typeName = "支付宝";
                }
            }


            // With no recognised channel, the screen closes without calling the service.
            if (string.IsNullOrEmpty(model.query_type))
            {
                _navManager.CloseMask("MaskHost");
                return;
            }
            var result = await _miveDorPayService.QueryAuthentication(model);
            // A null or unsuccessful result, or null ReturnData, leaves the failure screen open.
            if (result != null && result.Success)
            {
                if (result.ReturnData != null)
                {
                    if (model.query_type == "wx")
                    {
                        // The cached info on Pos is replaced only when the status differs. For
                        // example, cached "1" and returned "0" stores the new object, while equal
                        // statuses keep the old one.
                        if (Pos.Instance.WX_PayAuthInfo?.authentication_status != result.ReturnData.authentication_status)
                            Pos.Instance.WX_PayAuthInfo = result.ReturnData;
                    }
                    if (model.query_type == "ali")
                    {
                        if (Pos.Instance.ZFB_PayAuthInfo?.authentication_status != result.ReturnData.authentication_status)
                            Pos.Instance.ZFB_PayAuthInfo = result.ReturnData;
                    }
                    // The failure screen is closed before any follow-up UI, so the message box or
                    // dialog appears on its own.
                    _navManager.CloseMask("MaskHost");
                    // Status "0" shows only an informational box, with the channel name formatted
                    // into PayFailSentence1. Any other status opens AuthorizationVerificationView
                    // with the whole response serialized as JSON, plus the channel code.
                    if (result.ReturnData.authentication_status == "0")
                    {
                        string content = Strings.PayFailSentence1;
                        CyMessageBox.Show(Strings.PayFailSentence2, string.Format(content, typeName), CyMessageBoxButton.OK, Strings.Common_GotIt);
                    }
                    else
                    {
                        var jsondata = JsonConvert.SerializeObject(result.ReturnData);
                        DialogParameters para = new DialogParameters();
                        para.Add("jsondata", jsondata);
                        para.Add("AuthType", model.query_type);
                        _dialogService.ShowDialog("AuthorizationVerificationView", para, dr =>
                        {

                        });
                    }

                }
            }
            else if (!string.IsNullOrEmpty(result?.message))
            {
                var msg = result.message;
            }
        }

        #endregion



        #region 属性

        private string failMsg;
        public string FailMsg
        {
            get
            {
                return failMsg;
            }
            set
            {
                // The incoming raw value is compared with the stored text, which is already in its
                // translated form.
                if (string.Equals(failMsg, value, StringComparison.Ordinal))
                {
                    return;
                }
                var remsg = string.Empty;
                bool iscn = false;
                if (value != null)
                {
                    // A null value leaves iscn false, so the stored text becomes the
                    // configuration-error string.
                    remsg = LocalizationHelper.GetString(value);
                    iscn = LocalizeDictionary.Instance.Culture.Name == "zh-CN" || LocalizeDictionary.Instance.Culture.Name == "zh-HK";
                    if (!iscn)
                        _logger.Info($"[多语言Default]：" + remsg);
                }
                // Outside the Chinese cultures, the translation is logged and then discarded in
                // favour of the error string.
                SetProperty(ref failMsg, iscn ? remsg : Strings.错误请检查配置);
            }
        }

        private string resultCode;
        private ICommand confirmCmd;

        public string ResultCode
        {
            get
            {
                return resultCode;
            }
            set
            {
                if (string.Equals(resultCode, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref resultCode, value);
                // Also raises a change for ConfirmCmd, so bindings re-read the command after the
                // code changes.
                RaisePropertyChanged(nameof(ConfirmCmd));
            }
        }

        private string btnText;
        /// <summary>
        /// 按钮文字显示
        /// </summary>
        public string BtnText
        {
            get
            {
                return btnText;
            }
            set
            {
                if (string.Equals(btnText, value, StringComparison.Ordinal))
                {
                    return;
                }
                // Stored translated, so the equality check above compares the raw value against
                // translated text.
                SetProperty(ref btnText, LocalizationHelper.GetString(value));
            }
        }
        private string showFailMsg;
        /// <summary>
        /// 失败信息显示
        /// </summary>
        public string ShowFailMsg
        {
            get
            {
                return showFailMsg;
            }
            set
            {
                if (string.Equals(showFailMsg, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref showFailMsg, value);
                // Raises ConfirmCmd as well, matching ResultCode, since the confirm path depends
                // on this message.
                RaisePropertyChanged(nameof(ConfirmCmd));
            }
        }
        #endregion
    }
}
