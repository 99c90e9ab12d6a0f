/*
 * Drives a member balance panel that either writes off balances (IsRecharge false) or adds a
 * supplementary entry (IsRecharge true) for a member's paid balance, gift balance and points. It
 * needs an administrator password and offers an SMS notice option. OnNavigatedTo must run first:
 * it receives the member detail, parses the current balances, loads the SMS quota and subscribes
 * to quota refreshes, while OnNavigatedFrom unsubscribes and clears the inputs. ConfirmCommand
 * checks the password and permission, then MemberBalanceManual builds one request, checks
 * write-off amounts against the member detail, calls the service and, on success, clears the
 * inputs and publishes member refresh events.
 */
using Cashier.Common;
using Cashier.Common.Attributes;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Share;
using Cashier.Infrastructure.Security;
using Infrastructure.Enums;
using Member.Share.Event;
using Member.Share.Helper;
using Member.Share.Models.Dto;
using Member.Main.CommonHelper;
using Member.Main.Models;
using Member.Main.Services;

using NLog;

using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;

using Shared.Language.Helper;

using System;
using System.Data;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Infrastructure;
using Member.Share.Enums;
using Toast = Cashier.Common.Toast;

namespace Member.Main.ViewModels.MemberReport
{
    [ResourceType(ResourceAuthKey.memberVerification)]
    public class MemberBalanceManualViewModel : MemberBaseViewModel, INavigationAware
    {
        /// <summary>
        /// Publishes the SMS-switch save event and the member refresh events, and carries the
        /// subscription to SMS quota refreshes.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;

        private DelegateCommand confirmCommand;
        private DelegateCommand buyCommand;

        /// <summary>
        /// Exposes the injected region manager to the view.
        /// </summary>
        public IRegionManager TRegionManager => _regionManager;

        //是否显示短信余额

        bool _isSHowSms;
        /// <summary>
        /// Set in OnNavigatedTo: false for the Dessert_Order app channel, where the SMS quota is
        /// never queried, and true otherwise.
        /// </summary>
        public bool IsSHowSms { get => _isSHowSms; set => SetProperty(ref _isSHowSms, value); }

        /// <summary>
        /// 是否充值 
        /// </summary>
        private bool _isRecharge;
        /// <summary>
        /// Chooses both the permission checked in OnConfirmMethod and the service call in
        /// MemberBalanceManual; OnNavigatedTo and OnNavigatedFrom reset it to false, so the panel
        /// opens in write-off mode.
        /// </summary>
        public bool IsRecharge { get => _isRecharge; set => SetProperty(ref _isRecharge, value); }


        /// <summary>
        /// Entered as text; a blank value is sent as "0", and the value is parsed with currency
        /// number styles when it is checked and summed.
        /// </summary>
        private string _payAmount;

        /// <summary>
        /// 核销实充金额
        /// </summary>
        public string PayAmount
        {
            get => _payAmount;
            set => SetProperty(ref _payAmount, value);
        }

        private string _giveAmount;

        /// <summary>
        /// 核销赠送金额
        /// </summary>
        public string GiveAmount { get => _giveAmount; set => SetProperty(ref _giveAmount, value); }

        private string _score;

        /// <summary>
        /// 积分
        /// </summary>
        public string Score { get => _score; set => SetProperty(ref _score, value); }

        /// <summary>
        /// Held as plain input; it is hashed and encrypted only when the request is built, and
        /// Clear empties it after success or on leaving.
        /// </summary>
        private string _password;

        /// <summary>
        /// 管理员密码
        /// </summary>
        public string Password { get => _password; set => SetProperty(ref _password, value); }

        /// <summary>
        /// 会员详情
        /// </summary>
        private RspQueryMemberDetail MemberDetail { get; set; }


        /// <summary>
        /// Parsed from the member detail's string balance in OnNavigatedTo for display; the
        /// write-off limits are checked against the member detail strings, not against this field.
        /// </summary>
        private decimal _giveBalance;
        /// <summary>
        /// 赠送余额
        /// </summary>
        public decimal GiveBalance { get => _giveBalance; set => SetProperty(ref _giveBalance, value); }

        private decimal _payBalance;
        /// <summary>
        /// 实充余额
        /// </summary>
        public decimal PayBalance { get => _payBalance; set => SetProperty(ref _payBalance, value); }


        private readonly MemberService _memberService;

        /// <summary>
        /// Task of the submit in progress; OnConfirmMethod ignores clicks until it completes, so a
        /// double click cannot send two requests.
        /// </summary>
        private Task _pendingManual;



        /// <summary>
        /// 是否初始化
        /// </summary>
        private bool _init;

        /// <summary>
        /// 是否发送短信
        /// </summary>
        private bool _isSendSms;
        public bool IsSendSms
        {
            get => _isSendSms;
            set
            {
                SetProperty(ref _isSendSms, value);
                // While OnNavigatedTo assigns the stored default (_init true), the value is not
                // re-published; only later toggles are passed to OnIsSendSmsChange.
                if (!_init)
                {
                    OnIsSendSmsChange();
                }
            }
        }

        /// <summary>
        /// Gray until GetQuerySmsCount replaces it with the brush returned by the quota query.
        /// </summary>
        private Brush _smsNumForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"));
        public Brush SmsNumForeground
        {
            get => _smsNumForeground;
            set => SetProperty(ref _smsNumForeground, value);
        }


        private int _smsCount;
        public int SmsCount
        {
            get => _smsCount;
            set => SetProperty(ref _smsCount, value);
        }

        private string _productSpuCode;
        public string ProductSpuCode
        {
            get => _productSpuCode;
            set => SetProperty(ref _productSpuCode, value);
        }

        /// <summary>
        /// Set by GetQuerySmsCount as true only when the service returns 1.
        /// </summary>
        private bool _buyFlag;
        /// <summary>
        /// 0表示不显示，1表示显示
        /// </summary>
        public bool BuyFlag
        {
            get => _buyFlag;
            set => SetProperty(ref _buyFlag, value);
        }


        public MemberBalanceManualViewModel(IRegionManager regionManager, MemberService memberService, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _memberService = memberService;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// 确定核销/补录
        /// </summary>
        public ICommand ConfirmCommand => confirmCommand ??= new DelegateCommand(OnConfirmMethod);
        public ICommand BuyCommand => buyCommand ??= new DelegateCommand(OnBuyMethod);

        /// <summary>
        /// Opens the purchase view in the MaskHost region, passing the product code from the last
        /// quota query and IsRefreshSmsCount set to true.
        /// </summary>
        private void OnBuyMethod()
        {
            NavigationParameters param = new NavigationParameters();
            param.Add("productSpuCode", ProductSpuCode);
            param.Add("IsRefreshSmsCount", true);
            _regionManager.RequestNavigate("MaskHost", "BuyServiceView", param);
        }

        /// <summary>
        /// 确定核销/补录
        /// </summary>
        private void OnConfirmMethod()
        {
            if (_pendingManual != null && !_pendingManual.IsCompleted)
            {
                return;
            }
            // Checked before the permission test, so an empty password only shows a toast.
            if (string.IsNullOrEmpty(Password))
            {
                Toast.Toast.Show(LocalizationHelper.GetString("请输入管理员密码"), MessageBoxImage.None);
                return;
            }
            // Write-off needs the memberVerification resource and supplementary registration needs
            // memberSupplementaryRegistration; if the check fails, nothing is sent and the inputs
            // stay.
            if (!IsRecharge)
            {
                if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.memberVerification, true))
                {
                    return;
                }
            }
            else
            {
                if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.memberSupplementaryRegistration, true))
                {
                    return;
                }
            }

            // Storing the task lets the guard above see it; the method runs synchronously up to
            // its first await, so validation toasts appear immediately.
            _pendingManual = MemberBalanceManual();
        }
        private async Task MemberBalanceManual()
        {
            var request = new ReqRechargeManual();

            request.MemberNo = MemberDetail.MemberNo;
            // Blank amounts become "0". A points-only write-off therefore sends PayBalance "0" and
            // GiveBalance "0".
            request.PayBalance = string.IsNullOrEmpty(PayAmount) ? "0" : PayAmount;
            request.GiveBalance = string.IsNullOrEmpty(GiveAmount) ? "0" : GiveAmount;
            request.Score = Score.ToInt(0);
            // Total of the two amounts. For example, PayAmount "10.5" and GiveAmount "2" give
            // Amount "12.5".
            request.Amount = (request.PayBalance.ToDecimal(0, NumberStyles.Currency) + request.GiveBalance.ToDecimal(0, NumberStyles.Currency)).ToString();
            request.Version = 140;
            request.SendSmsFlag = IsSendSms.ToBoolInt();

            // The password is MD5-hashed first, and the hash is RSA-encrypted with the configured
            // login key and Base64-encoded; only the encrypted form goes into the request.
            var md5Pass = Md5Util.Md5(Password, false);
            request.Password = RsaUtil.EncryptBase64(md5Pass, OemParameters.LOGIN_RSA_KEY);

            if (!IsRecharge)
            {
                // The write-off limits are checked after the request is built. For example,
                // PayAmount "50" against a member PayBalance of "30" shows the toast and returns
                // without calling the service.
                if (PayAmount.ToDecimal(0, NumberStyles.Currency) > MemberDetail.PayBalance.ToDecimal(0, NumberStyles.Currency))
                {
                    Toast.Toast.Show(LocalizationHelper.GetString("核销实充金额不能大于会员实充余额"), MessageBoxImage.None);
                    return;
                }

                if (GiveAmount.ToDecimal(0, NumberStyles.Currency) > MemberDetail.GiveBalance.ToDecimal(0, NumberStyles.Currency))
                {
                    Toast.Toast.Show(LocalizationHelper.GetString("核销赠送金额不能大于会员赠送余额"), MessageBoxImage.None);
                    return;
                }
                // Points are parsed as a decimal and compared with the member's numeric score, so
                // "100" against 80 points is rejected.
                if (Score.ToDecimal(0, NumberStyles.Currency) > MemberDetail.Score)
                {
                    Toast.Toast.Show(LocalizationHelper.GetString("TheRedeemedPointsCannotExceedTheMemberPoints"), MessageBoxImage.None);
                    return;
                }
                var result = await _memberService.MemberBalanceManualPay(request, true);
                // A null result, an unsuccessful result or one without data all count as failure;
                // the server message is shown if present, otherwise a fixed fallback text, and the
                // inputs are kept for correction.
                if (result == null || !result.Success || result.Data == null)
                {
                    Toast.Toast.Show(result?.Message ?? "核销异常", MessageBoxImage.None);
                    _logger.Warn("核销异常：" + result?.Message);
                    return;
                }

                string text = LocalizationHelper.GetString("CouponVerify1");
                // The SMS suffix needs both the global member-SMS default and a positive quota
                // from the last GetQuerySmsCount.
                if (GlobalData.IsShowSendUserText && GlobalData.IsSendSmsMember)
                {
                    text += "," + Shared.Language.Strings.Strings.Member_SMSSentCustomer; 
                }
                Toast.Toast.Show(text, MessageBoxImage.Information);
                Clear();
                // Asks other views to reload the member information so that the shown balances
                // reflect the write-off.
                _eventAggregator.GetEvent<OnRefreshMemberInfoEvent>().Publish();
            }
            else
            {
                // Supplementary registration is not checked against the member's current balances.
                var result = await _memberService.MemberBalanceManualRecharge(request, true);
                if (result == null || !result.Success || result.Data == null)
                {
                    Toast.Toast.Show(result?.Message ?? "补录异常", MessageBoxImage.None);
                    _logger.Warn("补录异常：" + result?.Message);
                    return;
                }
                string text = LocalizationHelper.GetString("SupplementarySucceeded");
                if (GlobalData.IsShowSendUserText && GlobalData.IsSendSmsMember)
                {
                    text += "," + Shared.Language.Strings.Strings.Member_SMSSentCustomer; 
                }
                Toast.Toast.Show(text, MessageBoxImage.Information);
                Clear();
                _eventAggregator.GetEvent<OnRefreshMemberInfoEvent>().Publish();
                // Unlike the write-off path, a second member refresh event is also published here.
                _eventAggregator.GetEvent<OnRefresMemberEvent>().Publish();

            }
        }

        /// <summary>
        /// Resets only the four inputs; the mode, SMS switch and parsed balances stay as they are.
        /// </summary>
        private void Clear()
        {
            PayAmount = "";
            GiveAmount = "";
            Score = "";
            Password = "";
        }

        /// <summary>
        /// 获取短信余额剩余数量
        /// </summary>
        private async void GetQuerySmsCount()
        {
            // Async void because it also serves as the RefreshSmsCountEvent handler; the
            // Dessert_Order channel never queries the quota.
            if (GlobalData.Instance.CurAppType == AppChannelType.Dessert_Order)
            {
                return;
            }

            var data = await _memberService.GetQuerySmsCount();
            SmsCount = data.SmsCount;
            SmsNumForeground = data.SmsNumForeground;
            ProductSpuCode = data.ProductSpuCode;
            BuyFlag = data.BuyFlag == 1;
            // The success toasts read this flag, so a quota of zero drops the "SMS sent to
            // customer" suffix.
            GlobalData.IsShowSendUserText = SmsCount > 0;
        }

        /// <summary>
        /// 更改消费短信开关后持久化
        /// </summary>
        private void OnIsSendSmsChange()
        {
            // Only publishes the new value; whoever handles SaveIsSMSAlertEvent stores it.
            _eventAggregator.GetEvent<SaveIsSMSAlertEvent>().Publish(IsSendSms);
        }

        #region  INavigationAware

        /// <summary>
        /// Returning true lets Prism reuse this instance for each navigation, so OnNavigatedTo and
        /// OnNavigatedFrom carry all the resetting.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext) => true;
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Pairs with the subscription made in OnNavigatedTo, so quota refreshes reach this
            // instance only while it is shown.
            _eventAggregator.GetEvent<RefreshSmsCountEvent>().Unsubscribe(GetQuerySmsCount);
            IsRecharge = false;
            Clear();
        }
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (!navigationContext.Parameters.ContainsKey("MemberDetail"))
            {
                // Navigation without a member detail fails with an exception instead of showing an
                // empty panel.
                throw new Exception("会员编码为空");
            }
            // Suppresses persistence of the SMS switch while the defaults below are assigned; it
            // is cleared at the end of the method.
            _init = true;

            MemberDetail = navigationContext.Parameters.GetValue<RspQueryMemberDetail>("MemberDetail");
            GiveBalance = MemberDetail.GiveBalance.ToDecimal(0, NumberStyles.Currency);
            PayBalance = MemberDetail.PayBalance.ToDecimal(0, NumberStyles.Currency);

            IsRecharge = false;
            IsSendSms = GlobalData.IsSendSmsMember;
            if (GlobalData.Instance.CurAppType != AppChannelType.Dessert_Order)
            {
                IsSHowSms = true;
                // Fire-and-forget; the quota fields update when the query returns.
                GetQuerySmsCount();
            }
            else
            {
                IsSHowSms = false;
            }
            _eventAggregator.GetEvent<RefreshSmsCountEvent>().Subscribe(GetQuerySmsCount);


            _init = false;
        }

        #endregion
    }
}
