/*
 * Drives a dialog that either deducts from or adds to a member's paid balance, gift balance and
 * points, depending on the mode passed in navigation. OnNavigatedTo resets the inputs, takes the
 * member record, mode and optional callback from the navigation parameters, and starts an SMS
 * count query unless the app channel is CytaNexPos. ConfirmCommand requires a password, blocks a
 * second submission while one is running, builds a ReqRechargeManual, checks deduction limits
 * against the record and calls the matching MemberService method. On success it shows a toast and
 * goes through the cancel path, which runs the callback and closes the MaskHost_NoClose region.
 * The RefreshSmsCountEvent subscription is added on navigation to the view and removed on
 * navigation away.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Infrastructure.Security;
using Infrastructure.Enums;
using Member.Main.CommonHelper;
using Member.Main.Enums;
using Member.Main.Extensions;
using Member.Main.Models;
using Member.Main.Services;
using Member.Share;
using Member.Share.Event;
using Member.Share.Models;
using Member.Share.Models.Dto;
using Member.Share.Servers;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Regions;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Member.Main.ViewModels.MemberReport
{
    public class MemberBalanceManualMinViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly MemberService _memberService;
        private readonly IRegionManager _regionManager;
        private readonly INavRegionManager _navRegionManager;
        private readonly IEventAggregator _eventAggregator;
        
        /// <summary>
        /// 核销/补录后的回调
        /// </summary>
        private Action SuccessEvent;
        /// <summary>
        /// Set to true for the whole of OnNavigatedTo, so that assigning IsSendSms from the global
        /// setting there does not publish SaveIsSMSAlertEvent; it is cleared as the last step.
        /// </summary>
        private bool _init;
        /// <summary>
        /// True while a deduction or addition request is in progress.
        /// </summary>
        private bool _isSubmitting;

        public MemberBalanceManualMinViewModel(MemberService memberService,IRegionManager regionManager,INavRegionManager navRegionManager, IEventAggregator eventAggregator)
        {
            _memberService = memberService;
            _regionManager = regionManager;
            _navRegionManager = navRegionManager;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Read-only access to the injected region manager.
        /// </summary>
        public IRegionManager TRegionManager => this._regionManager;

        /// <summary>
        /// 是否补录，true补录，false 核销
        /// </summary>
        private bool _isRecharge;
        /// <summary>
        /// 是否补录，true补录，false 核销
        /// </summary>
        public bool IsRecharge
        {
            get { return _isRecharge; }
            set { SetProperty(ref _isRecharge, value); }
        }

        private bool _isPay;

        public bool IsPay
        {
            get { return _isPay; }
            set { SetProperty(ref _isPay, value); }
        }

        /// <summary>
        /// Raw text input; MemberBalanceManual sends an empty value as "0" and otherwise sends the
        /// string as typed.
        /// </summary>
        private string _payAmount;
        /// <summary>
        /// 实充金额
        /// </summary>
        public string PayAmount
        {
            get { return _payAmount; }
            set { SetProperty(ref _payAmount, value); }
        }

        private string _giveAmount;
        /// <summary>
        /// 赠送金额
        /// </summary>
        public string GiveAmount
        {
            get { return _giveAmount; }
            set { SetProperty(ref _giveAmount, value); }
        }
        /// <summary>
        /// Raw text input; it is converted with ToInt for the request and with ToDecimal for the
        /// deduction limit check.
        /// </summary>
        private string _score;
        /// <summary>
        /// 积分
        /// </summary>
        public string Score
        {
            get { return _score; }
            set { SetProperty(ref _score, value); }
        }
        /// <summary>
        /// Cleared on each navigation and by ClearPwdCommand; OnConfirmMethod refuses to submit
        /// while it is empty.
        /// </summary>
        private string _password;
        /// <summary>
        /// 神奇密码
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

      
        /// <summary>
        /// 核销实体
        /// </summary>
        private MemberRefundBalanceQuery _memberRefundBalance;
        public MemberRefundBalanceQuery MemberRefundBalance
        {
            get { return _memberRefundBalance; }
            set { SetProperty(ref _memberRefundBalance, value); }
        }

        /// <summary>
        /// Member record taken from navigation; its PayBalance and GiveBalance are strings parsed
        /// with ToDecimal, and the deduction checks read them directly rather than the parsed
        /// copies below.
        /// </summary>
        private Record MemberDetail{ get; set; }

        private decimal _giveBalance;//赠送余额
        /// <summary>
        /// Parsed copy of the record's gift balance, set once per navigation for display.
        /// </summary>
        public decimal GiveBalance
        {
            get { return _giveBalance; }
            set { SetProperty(ref _giveBalance, value); }
        }

        private decimal _payBalance; //实冲余额
        /// <summary>
        /// Parsed copy of the record's paid balance, set once per navigation for display.
        /// </summary>
        public decimal PayBalance
        {
            get { return _payBalance; }
            set { SetProperty(ref _payBalance, value); }
        }

        /// <summary>
        /// Grey default colour, used until GetQuerySmsCount supplies the colour from the query
        /// result.
        /// </summary>
        private Brush _smsNumForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"));

        private bool _isSendSms;

        /// <summary>
        /// 发送SMS
        /// </summary>
        public bool IsSendSms
        {
            get => _isSendSms;
            set
            {
                // The return value of SetProperty is not checked, so outside navigation every
                // assignment publishes the preference, even when the value has not changed.
                SetProperty(ref _isSendSms, value);

                if (!_init)
                {
                    OnIsSendSmsChange();
                }
            }
        }

        /// <summary>
        /// Sms余额条数 颜色
        /// </summary>
        public Brush SmsNumForeground
        {
            get => _smsNumForeground;
            set => SetProperty(ref _smsNumForeground, value);

        }
        private int _smsCount;

        /// <summary>
        /// SMS条数
        /// </summary>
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

        private bool _buyFlag;

        /// <summary>
        /// True only when the SMS query reports a BuyFlag of 1.
        /// </summary>
        public bool BuyFlag
        {
            get => _buyFlag;
            set => SetProperty(ref _buyFlag, value);
        }

        private bool _isSHowSms;

        /// <summary>
        /// False for the CytaNexPos channel and true otherwise, as set in OnNavigatedTo.
        /// </summary>
        public bool IsSHowSms
        {
            get { return _isSHowSms; }
            set { SetProperty(ref _isSHowSms, value); }
        }

        private DelegateCommand confirmCommand;
        /// <summary>
        /// 确认
        /// </summary>
        public ICommand ConfirmCommand => confirmCommand ?? (confirmCommand = new DelegateCommand(OnConfirmMethod));

        private DelegateCommand cancelCommand;
        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand => cancelCommand ?? (cancelCommand = new DelegateCommand(OnCancelMethod));

        private DelegateCommand clearPwdCommand;
        /// <summary>
        /// 清除神奇密码
        /// </summary>
        public ICommand ClearPwdCommand => clearPwdCommand ?? (clearPwdCommand = new DelegateCommand(OnClearPwdMethod));

        private DelegateCommand buyCommand;
        public ICommand BuyCommand => buyCommand ?? (buyCommand = new DelegateCommand(OnBuyMethod));

        private void OnBuyMethod()
        {
            // Opens BuyServiceView in PayResultRegion with the product SPU code from the last SMS
            // query, and passes the region to close and a request to refresh the SMS count; this
            // view model queries the count again whenever RefreshSmsCountEvent is published while
            // it is subscribed.
            NavigationParameters param = new NavigationParameters();
            param.Add("productSpuCode", ProductSpuCode);
            param.Add("CloseRegion", RegionNames.PayResultRegion);
            param.Add("IsRefreshSmsCount", true);

            _navRegionManager.NavProductRegion(RegionNames.PayResultRegion, Strings.BuyOnline, ViewNames.BuyServiceView, "", "", param);
        }

        //清除神奇密码
        private void OnClearPwdMethod()
        {
            Password = String.Empty;
        }

        //取消
        private void OnCancelMethod()
        {
            // Both success paths also end here, so the callback runs whether the dialog is
            // cancelled or a request succeeds, and always before the region closes.
            SuccessEvent?.Invoke();
            _regionManager.CloseRegion("MaskHost_NoClose");
        }

        private void OnConfirmMethod()
        {
            // The password check comes before the busy check, so an empty password shows the toast
            // even while a request is running.
            if (string.IsNullOrEmpty(Password))
            {
                Toast.Show(LocalizationHelper.GetString("请输入管理员密码"));
                return;
            }
            if (_isSubmitting)
            {
                return;
            }
            // The flag is set synchronously before the task starts; the continuation runs on the
            // UI synchronization context once the task finishes in any state, including an early
            // return from a failed validation.
            _isSubmitting = true;
            MemberBalanceManual().ContinueWith(_ => _isSubmitting = false, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// 会员核销补录
        /// </summary>
        private async Task MemberBalanceManual()
        {
            // The request is fully built, including the encrypted password, before the deduction
            // checks, so a failed check discards it.
            ReqRechargeManual rechargeManual = new ReqRechargeManual();
            rechargeManual.MemberNo = MemberDetail.MemberNo;
            rechargeManual.PayBalance = string.IsNullOrEmpty(PayAmount) ? "0" : PayAmount;
            rechargeManual.GiveBalance = string.IsNullOrEmpty(GiveAmount) ? "0" : GiveAmount;
            rechargeManual.Score = Score.ToInt();
            // Amount is the sum of the two parsed balances; for example, PayAmount "50" with an
            // empty GiveAmount sends PayBalance "50", GiveBalance "0" and the decimal sum of the
            // two as Amount.
            rechargeManual.Amount = (rechargeManual.PayBalance.ToDecimal() + rechargeManual.GiveBalance.ToDecimal()).ToString();
            rechargeManual.Version = 140;
            rechargeManual.SendSmsFlag = IsSendSms.ToBoolInt();

            // The password is hashed with MD5, then RSA-encrypted with the login key and sent
            // Base64-encoded.
            string md5Pwd = Md5Util.Md5(Password);
            rechargeManual.Password = RsaUtil.EncryptBase64(md5Pwd, OemParameters.LOGIN_RSA_KEY);

            // Only the deduction branch checks limits; the addition branch sends the request
            // without checking amounts.
            if (!IsRecharge)//核销
            {
                // Compares the raw input against the record's string balance; for example, a
                // PayAmount of "50" against a record PayBalance of "30" is rejected and nothing is
                // sent.
                if (PayAmount.ToDecimal() > MemberDetail.PayBalance.ToDecimal())
                {
                    Toast.Show(LocalizationHelper.GetString("核销实充金额不能大于会员实充余额"));
                    return;
                }

                if (GiveAmount.ToDecimal() > MemberDetail.GiveBalance.ToDecimal())
                {
                    Toast.Show(LocalizationHelper.GetString("核销赠送金额不能大于会员赠送余额"));
                    return;
                }

                // Points are compared as decimals against the record's numeric Score.
                if (Score.ToDecimal() > MemberDetail.Score)
                {
                    Toast.Show(LocalizationHelper.GetString("TheRedeemedPointsCannotExceedTheMemberPoints"));
                    return;
                }

                var refundBalanceRes = await _memberService.MemberBalanceManualPay(rechargeManual);

                // A null response, a response that is not successful, or a response with null Data
                // all count as failure; the server message or a fixed fallback text is shown, and
                // the dialog stays open so the user can try again.
                if (refundBalanceRes == null || !refundBalanceRes.Success || refundBalanceRes.Data == null)
                {
                    Toast.Show(refundBalanceRes?.Message ?? "核销异常");
                    _logger.Warn("核销异常：" + refundBalanceRes?.Message);
                    return;
                }
                else
                {
                    string show = LocalizationHelper.GetString("CouponVerify1");

                    // The SMS notice is appended only when GetQuerySmsCount has found a positive
                    // count and sending SMS to members is enabled globally.
                    if (GlobalData.IsShowSendUserText && GlobalData.IsSendSmsMember)
                    {
                        show = show + "," + Strings.Member_SMSSentCustomer;
                    }

                    Toast.Show(show, MessageBoxImage.Information);
                    OnCancelMethod();
                }
            }
            else//补录
            {
                // Uses the same request object as deduction but sends it through the recharge
                // endpoint.
                var rechargeManualRes = await _memberService.MemberBalanceManualRecharge(rechargeManual);

                if (rechargeManualRes == null || !rechargeManualRes.Success || rechargeManualRes.Data == null)
                {
                    Toast.Show(rechargeManualRes?.Message ?? "补录异常");
                    _logger.Warn("补录异常：" + rechargeManualRes?.Message);
                    return;
                }
                else
                {
                    string show = LocalizationHelper.GetString("SupplementarySucceeded");
                    if (GlobalData.IsShowSendUserText && GlobalData.IsSendSmsMember)
                    {
                        show = show + "," + Strings.Member_SMSSentCustomer;
                    }

                    Toast.Show(show, MessageBoxImage.Information);
                    OnCancelMethod();
                }
            }
            
        }

        /// <summary>
        /// 获取会员短信条数
        /// </summary>
        private async void GetQuerySmsCount()
        {
            // CytaNexPos has no SMS feature, so the count is never queried there.
            if (GlobalData.Instance.CurAppType == AppChannelType.CytaNexPos)
                return;

            // Runs from OnNavigatedTo and as the RefreshSmsCountEvent handler; as an async void
            // method, the bound properties update whenever the query returns, not before the
            // caller continues.
            var smsCountInfo = await _memberService.GetQuerySmsCount();

            SmsCount = smsCountInfo.SmsCount;
            SmsNumForeground = smsCountInfo.SmsNumForeground;
            ProductSpuCode = smsCountInfo.ProductSpuCode;
            BuyFlag = smsCountInfo.BuyFlag == 1;

            // This global flag decides whether the success toasts mention that an SMS was sent; it
            // is set to false when the count is zero or negative.
            GlobalData.IsShowSendUserText = SmsCount > 0;
        }

        private void OnIsSendSmsChange()
        {
            // Publishes the current checkbox value so that subscribers to SaveIsSMSAlertEvent
            // receive the member SMS preference.
            _eventAggregator.GetEvent<SaveIsSMSAlertEvent>().Publish(IsSendSms);
        }

     
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true reuses one instance for every navigation, which is why OnNavigatedTo
            // resets all inputs.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            //刷新sms短信的容量
            _eventAggregator.GetEvent<RefreshSmsCountEvent>().Unsubscribe(GetQuerySmsCount);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _init = true;
            PayAmount = "";
            GiveAmount = "";
            Score = "";
            Password = "";

            // Without a member record the dialog cannot build a request, so navigation fails with
            // an exception.
            if (!navigationContext.Parameters.ContainsKey(MemberNavigationParam.Record))
            {
                throw new Exception("会员编码为空");
            }

            MemberDetail = navigationContext.Parameters.GetValue<Record>(MemberNavigationParam.Record);

            GiveBalance = MemberDetail.GiveBalance.ToDecimal();
            PayBalance = MemberDetail.PayBalance.ToDecimal();

            // A missing ManualType means addition, and only ManualType.Pay selects deduction.
            if (!navigationContext.Parameters.ContainsKey(MemberNavigationParam.ManualType))
            {
                IsRecharge = true;
            }
            else
            {
                // Only ManualType.Pay selects deduction; any other value selects addition.
                if (navigationContext.Parameters.GetValue<ManualType>(MemberNavigationParam.ManualType) == ManualType.Pay)
                {
                    IsRecharge = false;
                }
                else
                {
                    IsRecharge = true;
                }
            }

            // When this parameter is absent, the callback from an earlier navigation stays in
            // place.
            if (navigationContext.Parameters.ContainsKey(MemberNavigationParam.SuccessEvent))
            {
                SuccessEvent = navigationContext.Parameters.GetValue<Action>(MemberNavigationParam.SuccessEvent);
            }

            // Assigned while _init is true, so the setter does not publish the preference.
            IsSendSms = GlobalData.IsSendSmsMember;
            if (GlobalData.Instance.CurAppType != AppChannelType.CytaNexPos)
            {
                IsSHowSms = true;
                // Started without awaiting, so the SMS count and colour update after the query
                // returns.
                GetQuerySmsCount();
            }
            else
            {
                IsSHowSms = false;
            }
           

            // _init is cleared only after the subscription is added, so every assignment made
            // during navigation is treated as initialization.
            _eventAggregator.GetEvent<RefreshSmsCountEvent>().Subscribe(GetQuerySmsCount);
            _init = false;
        }
    }
}
