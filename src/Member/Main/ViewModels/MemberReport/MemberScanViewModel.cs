/*
 * Runs the member recharge payment screen, where the payment code comes either from a hidden
 * scanner text box or from a manually typed code. OnNavigatedTo reads the member number, amount,
 * print flag and SMS flag from the navigation parameters. It then finds the MemberScanView active
 * in "PayResultRegion" and, once the dispatcher is idle, focuses the scan box or the manual input
 * box. LoadCmdMthod and UnloadCmdMthod publish a ViceScreenMessageEvent that shows or clears a
 * registration QR code. An entered code is converted with ToDBC and validated, then packed into a
 * ReqRechargeBarcodePay that is handed to "MemberScanPayPendingView" in the same region.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Member.Main.CommonHelper;
using Member.Main.Extensions;
using Member.Main.Models.Pay;
using Member.Main.Views.MemberReport;
using Member.Share.Interface;
using Member.Share.Models.Dto;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Helper;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using MessageBoxImage = System.Windows.MessageBoxImage;

namespace Member.Main.ViewModels.MemberReport
{
    /// <summary>
    /// 会员扫码
    /// </summary>
    public class MemberScanViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly IContainerProvider _containerProvider;
        private readonly IMemberBroadcast _memberBroadcast;
        private IEventAggregator _ea;

        private TextBox _inputCodeTextBox;
        private MemberScanView _memberScanView;
        private decimal _receivableMoney;
        /// <summary>
        /// Read by CloseInputView to decide whether to hide the manual input panel; it is cleared
        /// on navigating away and when the panel is closed.
        /// </summary>
        private bool _isShow;
        /// <summary>
        /// Set true when manual entry opens and false when it is closed or the screen is left.
        /// </summary>
        private bool _animationSwitch;
        private string _payCode;
        /// <summary>
        ///  会员编码
        /// </summary>
        private string MemberNo { get; set; }

        /// <summary>
        /// 是否打印小票
        /// </summary>
        private bool IsPrint { get; set; }

        /// <summary>
        ///  是否发送短信
        /// </summary>
        private bool IsSendSms { get; set; }

        /// <summary>
        /// 消费金额
        /// </summary>
        public decimal ReceivableMoney
        {
            get { return _receivableMoney; }
            set { SetProperty(ref _receivableMoney, value); }
        }

        /// <summary>
        /// 动画控制
        /// </summary>
        public bool AnimationSwitch
        {
            get => _animationSwitch;
            set { SetProperty(ref _animationSwitch, value); }
        }

        /// <summary>
        /// 手动输入的付款码
        /// </summary>
        public string PayCode
        {
            get => _payCode;
            set { SetProperty(ref _payCode, value); }
        }

        public MemberScanViewModel(IContainerProvider containerProvider, IRegionManager regionManager, IMemberBroadcast memberBroadcast, IEventAggregator ea)
        {
            _regionManager = regionManager;
            _containerProvider = containerProvider;
            _memberBroadcast = memberBroadcast;
            _ea = ea;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            CloseInputView();
            PayCode = string.Empty;
            _isShow = false;
        }

        private void CloseInputView()
        {
            if (!_isShow)
            {
                return;
            }
            AnimationSwitch = false;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Both MemberNo and Amount are required; a missing key throws out of navigation before
            // any view or focus work happens.
            if (!navigationContext.Parameters.ContainsKey("MemberNo"))
            {
                throw new Exception("会员编码不能为空");
            }
            MemberNo = navigationContext.Parameters.GetValue<string>("MemberNo");

            if (!navigationContext.Parameters.ContainsKey("Amount"))
            {
                throw new Exception("付款金额不能为空");
            }
            ReceivableMoney = navigationContext.Parameters.GetValue<decimal>("Amount");

            if (!navigationContext.Parameters.ContainsKey("IsPrint"))
            {
                IsPrint = false;
            }
            IsPrint = navigationContext.Parameters.GetValue<bool>("IsPrint");

            IsSendSms = navigationContext.Parameters.GetValue<bool>("IsSendSms");

            // Only the first active MemberScanView is used; if none is found, _memberScanView and
            // _inputCodeTextBox keep whatever they held before, and the command handlers below use
            // those fields.
            var target = _regionManager.Regions["PayResultRegion"].ActiveViews.OfType<MemberScanView>().FirstOrDefault();
            if (target != null)
            {
                _memberScanView = target;
                _inputCodeTextBox = target.HiddenScanBox;
                // ContextIdle runs after Background, Input, Loaded and Render priority work, so
                // focus is requested once the view has finished loading and rendering.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, () =>
                {
                    // A disabled scan box means manual entry was left open, so focus returns to
                    // the manual input box; otherwise the hidden scan box gets focus to receive
                    // scanner input.
                    if (!_inputCodeTextBox.IsEnabled)
                    {
                        _memberScanView.inputPayCode.Focus();
                    }
                    else
                    {
                        _inputCodeTextBox.IsEnabled = true;
                        _inputCodeTextBox.Focus();
                    }
                });
            }
            _memberBroadcast?.PlayMessage("请扫码或出示付款码");
        }

        public override void LoadCmdMthod()
        {
            // The QR content is the register URL with the current store code appended; the true
            // flag in the published message shows it on the secondary screen.
            var bitmap = QrCoderHelper.GenerateQRCode(ApplicationConfig.Register_Member_Url + Global.UserInfo.user_info.storeCode);
            _ea.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(Cashier.Common.Enums.MessageOpType.MemberScanRecharge, true, bitmap));
        }

        public override void UnloadCmdMthod()
        {
            // The same message type with false and no bitmap clears the secondary screen's QR
            // code.
            _ea.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(Cashier.Common.Enums.MessageOpType.MemberScanRecharge, false, null));
        }

        #region 手动输入相关
        private DelegateCommand manualInputCmd;
        public ICommand ManualInputCmd =>
            manualInputCmd ?? (manualInputCmd = new DelegateCommand(PerformManualInputCmd));
        /// <summary>
        /// Clears any earlier text, disables the hidden scan box so scanner input cannot land
        /// there, and moves focus to the manual box before the panel is switched on.
        /// </summary>
        private void PerformManualInputCmd()
        {
            PayCode = String.Empty;
            _logger.Info("点击手动输入");
            _inputCodeTextBox.IsEnabled = false;
            _memberScanView.inputPayCode.Focus();
            AnimationSwitch = true;
        }
        #endregion

        #region 录入完成支付码输入
        private DelegateCommand inputEnterCmd;
        public ICommand InputEnterCmd =>
            inputEnterCmd ?? (inputEnterCmd = new DelegateCommand(PerformInputEnterCmdAsync));

        private void PerformInputEnterCmdAsync()
        {
            string dbcCode = PayCode;
            // The ToDBC result is what gets validated and sent; both the raw and converted codes
            // are logged.
            dbcCode = dbcCode.ToDBC();
            _logger.Info("会员扫码支付录入付款码" + PayCode + "，全角解析后" + dbcCode);

            var qrcode = new Cashier.Model.ScanModel.PayCodeValidator().ValidatePayCode(dbcCode);
            // An invalid code clears the input and returns, so the user stays on this screen and
            // can retry.
            if (!qrcode.IsOk)
            {
                Toast.Show(LocalizationHelper.GetString("付款码输入错误请重新输入"), MessageBoxImage.None);
                _logger.Info("会员扫码支付无效的付款码：" + qrcode.PayCode + ",将执行清除");
                PayCode = String.Empty;
                return;
            }
            _logger.Info("会员扫码支付解析后付款码类型为: " + "付款码" + ": " + qrcode.PayCode);
            // TotalFee is the decimal's default ToString, so for example 100.5m is sent as
            // "100.5".
            var rechargePay = new ReqRechargeBarcodePay
            {
                AuthNo = qrcode.PayCode,
                MemberNo = MemberNo,
                TotalFee = ReceivableMoney.ToString(),
                SendSmsFlag = IsSendSms.ToBoolInt()
            };
            PayCode = String.Empty;
            var navigationParameters = new NavigationParameters
            {
                { "PayContext", rechargePay },
                { "IsPrint" , IsPrint},
            };

            // The region is closed first, and the pending view is then navigated into the same
            // "PayResultRegion" with the request and the print flag.
            _regionManager.CloseRegion("PayResultRegion");
            _regionManager.RequestNavigate("PayResultRegion", "MemberScanPayPendingView", navigationParameters);
        }
        #endregion

        #region 录入窗口关闭
        private DelegateCommand inputCloseCmd;
        public ICommand InputCloseCmd =>
            inputCloseCmd ?? (inputCloseCmd = new DelegateCommand(PerformInputCloseCmd));

        /// <summary>
        /// Reverses PerformManualInputCmd: hides the panel, re-enables the scan box and gives it
        /// focus so scanning works again.
        /// </summary>
        private void PerformInputCloseCmd()
        {
            AnimationSwitch = false;
            PayCode = String.Empty;
            _inputCodeTextBox.IsEnabled = true;
            _inputCodeTextBox.Focus();
            _isShow = false;
        }
        #endregion

        #region 关闭码输入界面
        private DelegateCommand closeCmd;
        public ICommand CloseCmd =>
            closeCmd ?? (closeCmd = new DelegateCommand(PerformCloseCmd));

        private void PerformCloseCmd()
        {
            // OnNavigatedFrom does not read its argument, so passing null only runs its reset
            // steps before the region is closed.
            OnNavigatedFrom(null);
            _regionManager.CloseRegion("PayResultRegion");
        }
        #endregion
    }
}
