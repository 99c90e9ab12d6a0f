/*
 * Runs the member top-up dialog: on navigation it loads the member by phone, the top-up rules and
 * the allowed payment buttons, and it reads the SMS balance. A recharge first checks the amount
 * and the chosen payment type. If the device is expired and not activated, it sends the user to
 * activation. Otherwise a payment sign of "01" goes to the scan-pay page, and every other sign
 * takes the cash-pay request path in this class. The cash path submits the request and, on
 * success, shows the result page, may open the cash drawer, prints, closes the dialog and
 * publishes refresh events. TotalFee and the rule radio command keep the entered amount and the
 * highlighted rule in step.
 */
using Cashier.Main.Views.Activation;
using ServiceMark.Main.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Cashier.Common;
using Cashier.Common.Event;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.UIPro.Windows;
using Infrastructure.Enums;
using Mapster;
using Member.Main.Extensions;
using Member.Main.Models;
using Member.Main.Services;
using Member.Main.Views.MemberReport;
using Member.Share.Event;
using Member.Share.Helper;
using Member.Share.Models;
using Member.Share.Models.Dto;
using Newtonsoft.Json;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Printer.Core.Interface;
using Shared.Language.Helper;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace Member.Main.ViewModels.MemberReport
{
    /// <summary>
    /// 会员充值
    /// 付款方式按钮初始化后不用改变
    /// </summary>
    public class MemberRechargeViewModel : MemberBaseViewModel, INavigationAware
    {

        /// <summary>
        /// Default grey for the SMS count text; GetQuerySmsCount replaces it with the brush
        /// returned by the service.
        /// </summary>
        private Brush _smsNumForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"));
        #region property
        /// <summary>
        /// True only while OnNavigatedTo runs, so that restoring IsSendSms from global settings
        /// does not publish a save event.
        /// </summary>
        private bool _init;
        private readonly IRegionManager _regionManager;
        private readonly MemberService _memberService;
        private readonly IEventAggregator _ea;
        private readonly IPrinterModulsService _printerModulsService;
        private bool _rechargeSwitch;
        private bool _isSendSms;
        private int _smsCount;
        private string _productSpuCode;
        private bool _buyFlag;
        /// <summary>
        /// Set while a cash recharge request is in flight, so a second click is ignored until the
        /// task ends.
        /// </summary>
        private bool _isRecharging;


        public bool RechargeSwitch
        {
            get { return _rechargeSwitch; }
            set { SetProperty(ref _rechargeSwitch, value); }
        }

        public bool IsSendSms
        {
            get { return _isSendSms; }
            // Any user change after initialisation is published through OnIsSendSmsChange so the
            // choice is saved.
            set
            {
                SetProperty(ref _isSendSms, value);
                if (!_init)
                {
                    OnIsSendSmsChange();
                }
            }
        }

        /// <summary>
        /// 获取或设置短信条数值对应的前景色
        /// </summary>
        public Brush SmsNumForeground
        {
            get { return _smsNumForeground; }
            set { SetProperty(ref _smsNumForeground, value); }
        }

        public int SmsCount
        {
            get { return _smsCount; }
            set { SetProperty(ref _smsCount, value); }
        }

        /// <summary>
        /// spu
        /// </summary>
        public string ProductSpuCode
        {
            get => _productSpuCode;
            set { SetProperty(ref _productSpuCode, value); }
        }

        /// <summary>
        ///  设置单击框显示状态
        /// </summary>
        public bool BuyFlag
        {
            get => _buyFlag;
            set { SetProperty(ref _buyFlag, value); }
        }

        /// <summary>
        /// 充值储值规则列表
        /// </summary>
        public ObservableCollection<RechargeRuleItem> RuleList { get; set; } = new ObservableCollection<RechargeRuleItem>();


        /// <summary>
        /// 储值-付款方式列表
        /// </summary>
        public ObservableCollection<MemberPayTypeModel> MemberPayTypeList { get; set; } = new ObservableCollection<MemberPayTypeModel>();



        /// <summary>
        /// 是否是切换规则
        /// </summary>
        private bool IsUpdateTotalFee { get; set; }

        private string _totalFee;

        public string TotalFee
        {
            get { return _totalFee; }
            set
            {
                // Only an actual change reaches the rule-matching logic below, so assigning the
                // same amount again does nothing.
                if (SetProperty(ref _totalFee, value))
                {
                    // When no rule threshold equals the amount, the fresh object stays selected,
                    // so every rule in RuleList ends up unchecked.
                    RechargeRuleItem item = new RechargeRuleItem();
                    if (RuleList != null)
                    {
                        // Unchecks every rule and remembers the one whose threshold equals the
                        // typed amount; for example, "100" highlights the 100 rule, while "99"
                        // highlights none.
                        foreach (var ruleItem in RuleList)
                        {
                            ruleItem.IsChecked = false;
                            if (ruleItem.ThresholdAmt == _totalFee.ToDecimal())
                                item = ruleItem;
                        }

                        IsUpdateTotalFee = true;

                        item.IsChecked = true;

                        if (item != null)
                        {
                            IsUpdateTotalFee = false;
                        }
                    }

                }
            }
        }


        /// <summary>
        /// 是否自动打印小票
        /// </summary>
        private bool _isPrint = true;
        public bool IsPrint
        {
            get { return _isPrint; }
            set { SetProperty(ref _isPrint, value); }
        }


        /// <summary>
        /// 会员详情
        /// </summary>
        private MemberDetail _memberDetail;
        public MemberDetail memberDetail
        {
            get { return _memberDetail; }
            set { SetProperty(ref _memberDetail, value); }
        }


        private bool _isSHowSms;

        public bool IsSHowSms
        {
            get { return _isSHowSms; }
            set { SetProperty(ref _isSHowSms, value); }
        }

        private DelegateCommand closeCmd;
        public ICommand CloseCmd
        {
            get { return closeCmd ?? (closeCmd = new DelegateCommand(OnCloseMethod)); }
        }

        private DelegateCommand memberRechargeCmd;
        public ICommand MemberRechargeCmd
        {
            get { return memberRechargeCmd ?? (memberRechargeCmd = new DelegateCommand(OnMemberRechargeMethodAsync)); }
        }

        private DelegateCommand<RechargeRuleItem> switchCmd;
        public ICommand RadioSelectedCommand
        {
            get { return switchCmd ?? (switchCmd = new DelegateCommand<RechargeRuleItem>(OnSwitchMethod)); }
        }

        private DelegateCommand buyCommand;
        public ICommand BuyCommand
        {
            get { return buyCommand ?? (buyCommand = new DelegateCommand(OnBuyMethod)); }
        }



        #endregion

        public MemberRechargeViewModel(IRegionManager regionManager, MemberService memberService,
            IEventAggregator eventAggregator, IPrinterModulsService printerModulsService)
        {
            _printerModulsService = printerModulsService;
            _regionManager = regionManager;
            _memberService = memberService;
            _ea = eventAggregator;
        }

        #region method

        /// <summary>
        /// 打开购买短信服务页面
        /// </summary>
        private void OnBuyMethod()
        {
            // 调转购买服务页面
            NavigationParameters navigationParameters = new NavigationParameters()
            {
                { "productSpuCode", ProductSpuCode },
                { "CloseRegion", $"{RegionNames.PayResultRegion}" },
                { "IsRefreshSmsCount", true }
            };
            _regionManager.RequestNavigate(RegionNames.PayResultRegion, nameof(BuyServiceView),
                navigationParameters);
        }

        /// <summary>
        /// Handles a rule radio click by copying the rule threshold into TotalFee, which then
        /// re-checks that rule. When IsUpdateTotalFee is set, the click only clears the flag and
        /// the amount is left as it is.
        /// </summary>
        private void OnSwitchMethod(RechargeRuleItem rechargeRuleItem)
        {
            if (!IsUpdateTotalFee)
            {
                TotalFee = rechargeRuleItem.ThresholdAmt.ToString();
            }
            else
            {
                IsUpdateTotalFee = false;
            }
        }


        /// <summary>
        /// 返回
        /// </summary>
        private void OnCloseMethod()
        {
            _regionManager.CloseRegion(
                RegionNames.NotClose_MaskHost);
        }

        /// <summary>
        /// 会员充值
        /// </summary>
        private void OnMemberRechargeMethodAsync()
        {
            // An empty amount stops here with a toast, before the payment type is checked.
            if (string.IsNullOrEmpty(TotalFee))
            {
                Toast.Show(LocalizationHelper.GetString("请输入充值金额"));
                return;
            }

            // The first checked button is the chosen payment type; with none checked, the user is
            // told to pick one.
            var memberPayTypeModel = MemberPayTypeList.FirstOrDefault(a => a.IsChecked);
            if (memberPayTypeModel is null)
            {
                Toast.Show(LocalizationHelper.GetString("MemberPayToast18"));
                return;
            }

            // An expired, unactivated device is diverted to the activation page, and nothing is
            // charged.
            if (GetDebugActivation())
            {
                // 调转激活页面
                NavigationParameters navigationParameters = new NavigationParameters()
                {
                    { "CloseRegionName", $"{RegionNames.PayResultRegion}" },
                    { "IsMemberRecharge", true },
                };
                _regionManager.RequestNavigate(RegionNames.PayResultRegion, nameof(ActivateMainView),
                    navigationParameters);

                return;
            }

            // 调转支付结果页面
            // scan

            if (memberPayTypeModel.PmSign == "01")
            {
                if (memberDetail is null)
                {
                    Toast.Show(LocalizationHelper.GetString("MembershipRechargeAbnormal"));
                    return;
                }
                // Scan pay needs the loaded member, because ScanPay reads member_no; it announces
                // the amount, then hands off to the scan page.
                _ea.GetEvent<MemberPayingEvent>().Publish((1, TotalFee.ToDecimal()));
                ScanPay();
            }
            // cash
            else
            {
                // Every sign other than "01", custom payment types included, takes this cash
                // request path. ContinueWith clears the in-flight flag whether the request
                // succeeds or fails.
                if (_isRecharging) return;
                _isRecharging = true;
                CashPayRecharge(memberPayTypeModel).ContinueWith(_ => _isRecharging = false);
            }
        }

        /// <summary>
        /// 现金支付
        /// </summary>
        /// <param name="memberPayTypeModel"></param>
        /// <returns></returns>
        private async Task CashPayRecharge(MemberPayTypeModel memberPayTypeModel)
        {
            //支付状态事件通知
            _ea.GetEvent<MemberPayEndEvent>().Publish();

            // Each request gets a new terminal trace number and the current terminal time,
            // formatted as yyyyMMddHHmmss.
            string traceNo = Cashier.Common.Util.OrderNoHelper.BuildTerminalTrace();
            string tradeTime = DateTimeExtensions.FormatyyyyMMddHHmmss(DateTime.Now);
            ReqRechargeCashPay reqRechargeCashPay = new ReqRechargeCashPay
            {
                MemberNo = memberDetail.member_no,
                PmSign = memberPayTypeModel.PmSign,
                PmSignName = memberPayTypeModel.PmName,
                TerminalTime = tradeTime,
                TerminalTrace = traceNo,
                TotalFee = TotalFee,
                SendSmsFlag = IsSendSms.ToBoolInt()
            };

            var baseResponsesModel =
                await _memberService.MemberBalanceRechargeCashPay(reqRechargeCashPay);

            // Success needs a response, a Success flag and a non-null Data payload; anything else
            // falls through to the warning and toast.
            if (baseResponsesModel != null && baseResponsesModel.Success && baseResponsesModel.Data != null)
            {
                var resp = JsonConvert.DeserializeObject<RespRechargePay>(baseResponsesModel.Data);

                // The result page receives a one-entry map from the payment name to the decimal
                // amount.
                Dictionary<string, decimal> _payItems = new Dictionary<string, decimal>()
                {
                    {memberPayTypeModel.PmName,TotalFee.ToDecimal()}
                };

                // 调转支付结果页面
                NavigationParameters navigationParameters = new NavigationParameters()
                {
                    { "payItems", _payItems },
                    { "actualAmount", TotalFee },
                    { "showActualAmount", true }
                };
                _regionManager.RequestNavigate(RegionNames.PayResultRegion, nameof(MemberRechargeResultView),
                    navigationParameters);

                // The drawer opens only when a configured payment master with the same sign has
                // OpenCashBox set.
                if (Cashier.Common.Global.GlobalData.Instance.AllPayMasterList.Any(t =>
                        t.PmSign == memberPayTypeModel.PmSign && t.OpenCashBox))
                {
                    //开启钱箱
                    _printerModulsService.OpenCash();
                }

                // Printing happens after navigation to the result page and before the dialog
                // closes; Print itself skips when auto-print is off.
                Print(resp);

                // Closes the mask host dialog, then publishes the success and member-refresh
                // events.
                OnCloseMethod();
                _ea.GetEvent<OnMemberRechargeSuccessEvent>().Publish();
                //刷新会员信息
                _ea.GetEvent<OnRefreshMemberInfoEvent>().Publish();
            }
            else
            {
                _logger.Warn("会员充值(现金支付)异常：" + baseResponsesModel?.Message);

                // The server message is preferred, and the localized generic error is used when
                // there is none.
                Toast.Show(baseResponsesModel?.Message ??
                           LocalizationHelper.GetString("MembershipRechargeAbnormal")); //会员充值异常
            }
        }


        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="resp"></param>
        private void Print(RespRechargePay resp)
        {
            // Mapster maps the recharge response onto the printer model; the second argument
            // passed to PrintRechargePay is false here.
            if (IsPrint == false) return;
            var printResp = resp.Adapt<Printer.Core.Models.RechargePay>();
            _printerModulsService.PrintRechargePay(printResp, false);
        }

        /// <summary>
        /// Returns true only when both hold: not activated and a device expiry date already passed.
        /// An activated device never diverts.
        /// </summary>
        private bool GetDebugActivation()
        {
            // 未激活且设备已过期时需先激活
            if (Global.IsActivation == false && Global.DeviceExpireDate < DateTime.Now)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Passes the member number, the amount as a decimal, and the print and SMS flags on to the
        /// scan view.
        /// </summary>
        private void ScanPay()
        {
            // 调转扫码结果页面
            NavigationParameters navigationParameters = new NavigationParameters()
            {
                { "MemberNo", memberDetail.member_no },
                { "Amount", TotalFee.ToDecimal() },
                { "IsPrint", IsPrint },
                { "IsSendSms", IsSendSms },
            };
            _regionManager.RequestNavigate(RegionNames.PayResultRegion, nameof(MemberScanView),
                navigationParameters);
        }

        /// <summary>
        /// Publishes the current SMS-notify choice for whatever subscriber stores it.
        /// </summary>
        private void OnIsSendSmsChange()
        {
            _ea.GetEvent<SaveIsSMSAlertEvent>().Publish(IsSendSms);
        }

        #endregion

        #region NavigationAware

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Resets the dialog for its next use: it stops listening for SMS refreshes, unchecks and
        /// drops the payment buttons, and clears the amount and the rules.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _ea.GetEvent<RefreshSmsCountEvent>().Unsubscribe(GetQuerySmsCount);
            foreach (var payType in MemberPayTypeList)
            {
                payType.IsChecked = false;
            }

            MemberPayTypeList.Clear();
            // Clearing the amount runs the TotalFee setter while RuleList still holds items, so
            // every rule is unchecked before the list is emptied.
            TotalFee = "";
            RuleList.Clear();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // A member phone parameter is required; navigating here without one throws.
            if (navigationContext.Parameters.ContainsKey("MemberPhone") == false)
            {
                throw new Exception("会员手机号为空");
            }

            // QueryMember, GetMemberRuleRechargeAsync and InitPayTypeButtons are started without
            // awaiting, so the member and rules may arrive after this method returns. A scan
            // recharge before the member loads hits the memberDetail null check.
            _init = true;
            // Subscribing lets the buy-service page trigger a fresh SMS balance read;
            // OnNavigatedFrom removes this handler.
            _ea.GetEvent<RefreshSmsCountEvent>().Subscribe(GetQuerySmsCount);
            var memberPhone = navigationContext.Parameters.GetValue<string>("MemberPhone");
            QueryMember(memberPhone);
            GetMemberRuleRechargeAsync();
            InitPayTypeButtons();

            // Runs while _init is true, so the stored default is applied without publishing a save
            // event.
            IsSendSms = GlobalData.IsSendSmsMember;
            // The SMS row is shown and the balance is queried only outside the Applets channel.
            if (GlobalData.Instance.CurAppType != AppChannelType.Applets)
            {
                IsSHowSms = true;
                GetQuerySmsCount();
            }
            else
            {
                IsSHowSms = false;
            }

            // Finds the active recharge view in the mask host region so the amount box gets
            // keyboard focus on open.
            var rechargeView = _regionManager.Regions[RegionNames.NotClose_MaskHost]
                .ActiveViews.OfType<MemberRechargeView>()
                .FirstOrDefault();

            rechargeView.NumericTextBox.Focus();

            _init = false;
        }

        /// <summary>
        /// Builds the payment buttons from the global pay master list. The method awaits nothing,
        /// so it finishes before OnNavigatedTo continues.
        /// </summary>
        private async Task InitPayTypeButtons()
        {
            var ValidPmSignIds = new[]
            {
                "01", // 扫码支付
                "02"  // 现金支付
            };

            var NotValidPmSignIds = new[]
            {
                "06",
                "12",
                "13",
                "16"
            };


            // A pay master is kept when it is scan "01", cash "02" or not built in, and is not one
            // of the excluded signs, is not deleted, is enabled and has a create date. For
            // example, a built-in "03" is dropped, while a custom "20" is kept. The list is sorted
            // by sign.
            var lsPayMasters = Cashier.Common.Global.GlobalData.Instance.AllPayMasterList
                .Where(x =>
                    (ValidPmSignIds.Contains(x.PmSign) || x.BuiltIn == false) &&
                    !NotValidPmSignIds.Contains(x.PmSign) &&
                    !x.DeleteFlag && x.Enabled && !string.IsNullOrEmpty(x.CreateDate))
                .OrderBy(q => q.PmSign)
                .ToList(); //按PmSign排序

            MemberPayTypeList.Clear();
            // Scan and cash get their own icons, and every other kept type gets the generic icon.
            lsPayMasters.ForEach(x =>
            {
                if (x.PmSign == "01")
                {
                    MemberPayTypeList.Add(new MemberPayTypeModel()
                    {
                        Text = x.PmName,
                        ImageSource = "/Cashier;component/images/Pay/Home/scan.png",
                        PmSign = x.PmSign,
                        PmName = x.PmName
                    });
                }
                else if (x.PmSign == "02")
                {
                    MemberPayTypeList.Add(new MemberPayTypeModel()
                    {
                        Text = x.PmName,
                        ImageSource = "/Cashier;component/Resource/Images/cash.png",
                        PmSign = x.PmSign,
                        PmName = x.PmName
                    });
                }
                else
                {
                    MemberPayTypeList.Add(new MemberPayTypeModel()
                    {
                        Text = x.PmName,
                        ImageSource = "/Cashier;component/Resource/Images/other.png",
                        PmSign = x.PmSign,
                        PmName = x.PmName
                    });
                }
            });
        }

        /// <summary>
        /// Looks the member up by phone, with UserIdType "PHONE".
        /// </summary>
        private async Task QueryMember(string memberPhone)
        {
            ReqTerminalQueryMember reqTerminalQueryMember = new ReqTerminalQueryMember();
            reqTerminalQueryMember.UserId = memberPhone; //会员手机号
            reqTerminalQueryMember.UserIdType = "PHONE"; //用手机号查询
            var baseResponsesModel = await _memberService.QueryMember(reqTerminalQueryMember, true);
            // On any failure memberDetail is set to null, which later blocks a scan recharge with
            // the abnormal-recharge toast.
            if (baseResponsesModel != null && baseResponsesModel.Success && baseResponsesModel.Data != null)
            {
                var queryMemberResp = JsonConvert.DeserializeObject<RespTerminalQueryMember>(baseResponsesModel.Data);
                memberDetail = CommonMemberHelper.MapToMemberDetail(queryMemberResp);
            }
            else
            {
                _logger.Warn("查询会员失败：" + baseResponsesModel?.Message);
                memberDetail = null;
            }
        }

        /// <summary>
        /// Loads the stored-value rules and the recharge switch; failures only log a warning.
        /// </summary>
        private async Task GetMemberRuleRechargeAsync()
        {
            var baseResponsesModel = await _memberService.GetMemberRuleRecharge();
            if (baseResponsesModel != null && baseResponsesModel.Success && baseResponsesModel.Data != null)
            {
                var ruleRecharge = JsonConvert.DeserializeObject<RechargeRuleResp>(baseResponsesModel.Data);
                if (ruleRecharge is null)
                {
                    _logger.Warn("会员等级为空");
                    return;
                }

                // Rules are appended in ascending threshold order; OnNavigatedFrom empties the
                // list, so each visit starts from an empty list.
                if (ruleRecharge.RuleList != null)
                    RuleList.AddRange(ruleRecharge.RuleList.OrderBy(x => x.ThresholdAmt));

                // The switch is on only when the server flag equals 1.
                RechargeSwitch = ruleRecharge.RechargeSwitch == 1;
            }
            else
            {
                _logger.Warn("获取会员储值规则异常：" + baseResponsesModel?.Message);
            }
        }


        /// <summary>
        /// Async void so it can serve directly as the RefreshSmsCountEvent handler. It returns at
        /// once for the Applets channel.
        /// </summary>
        private async void GetQuerySmsCount()
        {
            if (GlobalData.Instance.CurAppType == AppChannelType.Applets)
                return;

            var model = await _memberService.GetQuerySmsCount();
            SmsCount = model.SmsCount;
            SmsNumForeground = model.SmsNumForeground;
            ProductSpuCode = model.ProductSpuCode;
            // The buy option is shown only when the service returns 1.
            BuyFlag = model.BuyFlag == 1; //是否展示充值
            // The global send-user text flag is true only when at least one SMS remains.
            GlobalData.IsShowSendUserText = (SmsCount > 0);
        }

        #endregion
    }
}
