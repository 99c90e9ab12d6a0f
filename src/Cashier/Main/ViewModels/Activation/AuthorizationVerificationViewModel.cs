/*
 * Runs a Prism dialog that takes a merchant through payment authorization for two channels, coded
 * "wx" and "ali". OnDialogOpened reads the dialog parameters, decodes the current channel's JSON
 * status and fills the bound titles, icons and QR-code properties. ConfirmMethod then moves
 * through a small state machine kept in the flags IsCloseWarn, IsChangedAuth, IsEnd and
 * IsCompleteAuth. Once the current channel is submitted, QueryOtherAuthStatus finds the other
 * channel's status, either from JSON passed in or by calling Load, and UpdateAuthMethod switches
 * the QR code to that channel. Clear resets the display flags when the dialog closes.
 */
using System;
using System.Threading.Tasks;
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Util;
using Cashier.Infrastructure.Http.Request;
using Cashier.Model.RequestParam.Pay;
using Cashier.Service.Interface;
using Cashier.UIPro.Windows;
using HandyControl.Controls;
using HandyControl.Data;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using PropertyChanged;
using Shared.Language.Strings;
using Prism.Commands;
using Prism.Services.Dialogs;
using Window = System.Windows.Window;

namespace Cashier.Main.ViewModels.Activation
{
    /// <summary>
    /// Fody PropertyChanged weaves change notification into every auto-property, so the plain
    /// setters below update the bindings.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class AuthorizationVerificationViewModel: IDialogAware
    {
        private readonly ILsLogger _logger;
        private readonly IMiveDorPayService _miveDorPayService;
        public event Action<IDialogResult> RequestClose;
        public string Title { get; set; }

        public string TopTitleText { get; set; }

        public string MainTitleText { get; set; }
        
        public string TypeName { get; set; }
        
        public bool IsCompleteAuth { get; set; }
        
        public string ImageIcon { get; set; }
        
        public bool IsShowStatusTipText { get; set; }
        
        public bool IsShowStatus3Text { get; set; }
        
        public bool IsShowStatus6Text { get; set; }
        
        public string StatusTipText { get; set; }
        
        public string AuthType { get; set; }
        
        public string BtnText { get; set; }
        
        public string QRCodeImg { get; set; }
        
        public System.Windows.Media.ImageSource WXQRCodeImg { get; set; }
        
        public bool IsImage { get; set; }
        
        public string QR_id { get; set; }
        
        public string RightImg { get; set; }
        
        public MobilePayAuthResult MobilePayAuthResult { get; set; }
        
        public MobilePayAuthResult OtherMobilePayAuthResult { get; set; }
        
        public bool IsCloseWarn { get; set; }
        
        public bool IsChangedAuth { get; set; }
        
        public bool IsEnd { get; set; }
        
        public bool IsWXAuthor { get; set; }
        
        public TimeSpan IntervalSecode { get; } = TimeSpan.FromSeconds(10);
        
        public int Num { get; set; } = 1;
        public DelegateCommand CancelCommand { get; set; }
        
        public DelegateCommand ConfirmCommand { get; set; }
        
        /// <summary>
        /// Holds the "AuthType" dialog parameter, "wx" or "ali", and decides which channel counts
        /// as the other one.
        /// </summary>
        private string _type;
        /// <summary>
        /// Raw status JSON for each channel, as given by the opener; when empty,
        /// QueryOtherAuthStatus asks the pay service through Load.
        /// </summary>
        private string wxpayAuth_json;
        private string alipayAuth_json;

        public AuthorizationVerificationViewModel(IMiveDorPayService miveDorPayService, ILsLogger logger)
        {
            _logger = logger;
            _miveDorPayService = miveDorPayService;
            CancelCommand = new DelegateCommand(CancelMethod);
            ConfirmCommand = new DelegateCommand(ConfirmMethod);
        }

        /// <summary>
        /// Stores the service's ReturnData in OtherMobilePayAuthResult only when the call succeeds
        /// and the data is not null. On failure it only logs the message, so the earlier value
        /// stays in place.
        /// </summary>
        public async Task Load(string type)
        {
            var req = new MobilePayAuthReq();
            req.merchant_no = PosInfo.MerchantNo;
            req.query_type = type;
            var resp = await _miveDorPayService.QueryAuthentication(req);
            if (resp != null && resp.Success)
            {
                if (resp.ReturnData != null)
                {
                    OtherMobilePayAuthResult = resp.ReturnData;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(resp?.message))
                {
                    var msg = resp.message;
                }

                _logger.Info("支付认证失败：" + resp?.message);
            }
        }

        /// <summary>
        /// Resets the visibility flags and the QR fields. Titles, IsEnd, IsCloseWarn and the two
        /// result objects keep their values.
        /// </summary>
        public void Clear()
        {
            IsShowStatusTipText = false;
            IsShowStatus3Text = false;
            IsShowStatus6Text = false;
            IsCompleteAuth = false;
            IsChangedAuth = false;
            QR_id = string.Empty;
            QRCodeImg = string.Empty;
            TypeName = string.Empty;
        }
        /// <summary>
        /// While IsCloseWarn is set, the other channel still needs authorization, so the user must
        /// confirm first. Only a false result from the message box closes the dialog; any other
        /// result leaves it open.
        /// </summary>
        private void CancelMethod()
        {
            if (IsCloseWarn)
            {
                var message = Strings.OKCancelDialogFormat;
                var res = CyMessageBox.Show(Strings.OKCancelDialog3, string.Format(message,AuthType), CyMessageBoxButton.OKCancel, Strings.OKCancelDialog4);
                if (res == false)
                {
                    RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
                }
            }
            else
            {
                RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
            }
        }

        /// <summary>
        /// The checks run in a fixed order: IsCloseWarn, IsChangedAuth, IsEnd, then the status
        /// switch. Example with current status "3" and other status "2": the first confirm submits
        /// the current channel and queries the other; the second calls UpdateAuthMethod; the third
        /// shows the submitted text and sets IsEnd; the fourth closes with OK.
        /// </summary>
        private void ConfirmMethod()
        {
            if (IsCloseWarn)
            {
                UpdateAuthMethod();
            }
            else if(IsChangedAuth == true)
            {
                IsCompleteAuth = false;

                TopTitleText = TypeName + "授权已提交";
                MainTitleText = "系统会在1 - 3 个工作日内完成处理，授权完成后即可使用" + TypeName + "收款功能";
                BtnText = "关闭";
                IsShowStatusTipText = false;
                IsEnd = true;
                IsChangedAuth = false;
            }
            else if (IsEnd)
            {
                RequestClose.Invoke(new DialogResult(ButtonResult.OK));
            }
            else
            {
                IsEnd = false;
                IsCloseWarn = false;
                // Status "1", status "6", a null result and any unknown status all close with
                // Cancel. Only "2", "3" and "4" can continue to the other channel.
                switch (MobilePayAuthResult?.authentication_status)
                {
                    case "1":
                        RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
                        break;
                    case "6":
                        RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
                        break;
                    case "2":
                    case "3":
                    case "4":
                        if (IsCompleteAuth)
                        {
                            // Starts from an empty result, so if Load fails, authentication_status
                            // stays null and QueryOtherAuthStatus ends the flow.
                            OtherMobilePayAuthResult = new MobilePayAuthResult();
                            IsCompleteAuth = false;
                            IsShowStatusTipText = false;
                            IsShowStatus3Text = false;
                            TopTitleText = TypeName + "授权已提交";
                            MainTitleText = "系统会在1 - 3 个工作日内完成处理，授权完成后即可使用" + TypeName + "收款功能";
                            // Passes the opposite channel's JSON and code, so type is always the
                            // other channel, never _type.
                            if (_type == "wx")
                            {
                                QueryOtherAuthStatus(alipayAuth_json,"ali");
                            }
                            else
                            {
                                QueryOtherAuthStatus(wxpayAuth_json,"wx");
                            }
                        }
                        else
                        {
                            RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
                        }
                        break;
                    default:
                        RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
                        break;
                }
            }
        }

        
        /// <summary>
        /// ConfirmMethod does not await this, so the properties below change only after Load or
        /// deserialization finishes.
        /// </summary>
        private async void QueryOtherAuthStatus(string jsonStr,string type)
        {
            // 2: 待补充； 3: 补充未通过（未审核）4：未认证（未上传资料）
            if (string.IsNullOrEmpty(jsonStr))
            {
                await Load(type);
            }
            else
            {
                OtherMobilePayAuthResult = JsonConvert.DeserializeObject<MobilePayAuthResult>(jsonStr);
            }

            // A null status means there is nothing to authorize for the other channel, so the next
            // confirm takes the IsEnd branch and closes with OK.
            if (OtherMobilePayAuthResult.authentication_status == null)
            {
                IsEnd = true;
                BtnText = "关闭";
                return;
            }

            if (OtherMobilePayAuthResult.authentication_status == "2" || 
                OtherMobilePayAuthResult.authentication_status == "3" ||
                OtherMobilePayAuthResult.authentication_status == "4")
            {
                // Statuses 2, 3 and 4 mean the other channel still needs work. The tip text and
                // button name that channel: _type "ali" gives the button for "wx", and "wx" gives
                // the button for "ali".
                IsShowStatusTipText = true;
                IsShowStatus3Text = true;
                StatusTipText = "为确保后续" + AuthType + "收款功能也能正常使用，请继续进行";
                BtnText = _type == "ali" ? "微信授权" : "支付宝授权";
                // Makes the next confirm call UpdateAuthMethod, and makes cancel ask before
                // closing.
                IsCloseWarn = true;
                // Picks the icon and IsWXAuthor from type, the other channel, to match the QR code
                // that will be shown.
                if (type == "wx")
                {
                    IsWXAuthor = true;
                    RightImg = "pack://application:,,,/Cashier;component/Images/Pay/MiveDor/wx_mini.png";
                }
                else
                {
                    IsWXAuthor = false;
                    RightImg = "pack://application:,,,/Cashier;component/Images/Pay/MiveDor/zfb_min.png";
                }
            }
            else
            {
                BtnText = "关闭";
            }
        }

        /// <summary>
        /// Switches the dialog to the other channel. TypeName takes AuthType, so later titles name
        /// that channel. IsChangedAuth routes the next confirm to the "submitted" step, and
        /// clearing IsCloseWarn lets cancel close without asking.
        /// </summary>
        private void UpdateAuthMethod()
        {
            IsChangedAuth = true;
            BtnText = "我已完成授权";
            IsCompleteAuth = true;
            IsImage = false;
            TypeName = AuthType;
            TopTitleText = TypeName + "授权认证";
            IsCloseWarn = false;
            // Chooses the QR source. Empty qrcode_data uses pay_channel_static_url with
            // channel_id. Otherwise, data without "http" is decoded as a base64 image into
            // WXQRCodeImg with IsImage set, and data containing "http" is used as a URL, with
            // sub_mch_id as the id.
            if (string.IsNullOrEmpty(OtherMobilePayAuthResult.qrcode_data))
            {
                QRCodeImg = OtherMobilePayAuthResult.pay_channel_static_url;
                QR_id = OtherMobilePayAuthResult.channel_id;
            }
            else
            {
                if (!OtherMobilePayAuthResult.qrcode_data.Contains("http"))
                {
                    IsImage = true;
                    var imageSource = ImageHelper.CreateImageByBase64(OtherMobilePayAuthResult.qrcode_data);
                    WXQRCodeImg = imageSource;
                }
                else
                {
                    QRCodeImg = OtherMobilePayAuthResult.qrcode_data;
                }

                QR_id = OtherMobilePayAuthResult.sub_mch_id;
            }

          
        }

        /// <summary>
        /// Closing is never blocked here; CancelMethod does the only check before RequestClose.
        /// </summary>
        public bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>
        /// Resets the display flags so the next open starts without stale QR or status state.
        /// </summary>
        public void OnDialogClosed()
        {
            Clear();
        }

        /// <summary>
        /// Sets defaults first, then channel-specific text, then status-specific text, so later
        /// branches override the earlier titles and button text.
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            BtnText = "关闭";
            ImageIcon = "pack://application:,,,/Cashier;component/Images/Common/MessageIcon/successIcon.png";
            _type = parameters?.GetValue<string>("AuthType");
            if (!string.IsNullOrEmpty(_type))
            {
                switch (_type)
                {
                    case "wx":
                        IsWXAuthor = true;
                        TopTitleText = "微信授权验证";
                        TypeName = "微信";
                        RightImg = "pack://application:,,,/Cashier;component/Images/Pay/MiveDor/wx_mini.png";
                        break;
                    case "ali":
                        IsWXAuthor = false;
                        TopTitleText = "支付宝授权验证";
                        TypeName = "支付宝";
                        RightImg = "pack://application:,,,/Cashier;component/Images/Pay/MiveDor/zfb_min.png";
                        break;
                }
            }

            // Uses TypeName as set by the switch above; an unrecognized _type keeps whatever
            // TypeName already held.
            MainTitleText = "系统会在1 - 3 个工作日内完成处理，授权完成后即可使用" + TypeName + "收款功能";

            // AuthType names the other channel: "ali" maps to the "wx" channel name, and any other
            // value, null included, maps to the "ali" name.
            AuthType = _type == "ali" ? "微信" : "支付宝";
            
            // Saved for QueryOtherAuthStatus; they are not read until ConfirmMethod reaches the
            // status switch.
            wxpayAuth_json = parameters?.GetValue<string>("wxpayAuth_json");
            alipayAuth_json = parameters?.GetValue<string>("alipayAuth_json");
            
            var jsondata = parameters?.GetValue<string>("jsondata");
            // Without status JSON the dialog stays with the "close" button and MobilePayAuthResult
            // is not replaced.
            if (string.IsNullOrEmpty(jsondata))
            {
                return;
            }

            MobilePayAuthResult = JsonConvert.DeserializeObject<MobilePayAuthResult>(jsondata);

            // "1" shows the under-review title; "6" shows the error icon and the rejection texts.
            // Any other status shows a QR code and sets IsCompleteAuth, so the first confirm
            // submits this channel.
            if (MobilePayAuthResult.authentication_status == "1")
            {
                TopTitleText = "上游审核中";
                IsShowStatusTipText = false;
            }
            else if (MobilePayAuthResult.authentication_status == "6")
            {
                ImageIcon = "pack://application:,,,/Cashier;component/Images/Common/MessageIcon/errorIcon.png";
                TopTitleText = TypeName + "授权已驳回";
                MainTitleText = "请尽快联系客户经理，说明授权验证驳回情况，以便协助您";
                StatusTipText = "核对信息或重新提交申请";
                IsShowStatusTipText = true;
                IsShowStatus6Text = true;
                IsShowStatus3Text = false;
            }
            else
            {
                BtnText = "我已完成授权";
                IsCompleteAuth = true;
                IsImage = false;
                // Same QR-source rules as in UpdateAuthMethod, applied to the current channel's
                // result.
                if (string.IsNullOrEmpty(MobilePayAuthResult.qrcode_data))
                {
                    QRCodeImg = MobilePayAuthResult.pay_channel_static_url;
                    QR_id = MobilePayAuthResult.channel_id;
                }
                else
                {
                    // 扫呗微信解析到图片地址
                    if (!MobilePayAuthResult.qrcode_data.Contains("http"))
                    {
                        IsImage = true;
                        var imageSource = ImageHelper.CreateImageByBase64(MobilePayAuthResult.qrcode_data);
                        WXQRCodeImg = imageSource;
                    }
                    else
                    {
                        QRCodeImg = MobilePayAuthResult.qrcode_data;
                    }

                    QR_id = MobilePayAuthResult.sub_mch_id;
                }

              

                StatusTipText = "为确保后续" + AuthType + "收款功能也能正常使用，请继续进行";
            }
        }
    }
}
