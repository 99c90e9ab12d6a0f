/*
 * Drives the cash payment panel. On navigation it takes the amount due and the payment source from
 * the navigation parameters, prefills the tendered amount with the amount due and focuses the
 * input box. Each change to the tendered text recomputes the change shown, and the quick-amount
 * buttons either replace the tendered amount or add to it. Pressing Enter checks the tendered
 * amount, checks vouchers through PayCommandManager, saves the order through ISaveOrderCmd, may
 * open the cash drawer and then shows the payment result. While the panel is shown it listens for
 * shopping-cart refreshes and closes the MaskHost mask when one arrives.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Cashier.Common.Enums;
using Cashier.Core.Event;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Interfaces.Pay;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Pay.Cash;
using Cashier.Main.Views.FreshWeight.Pay;
using Cashier.Service.Sys.Setting;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Printer.Core.Interface;
using Shared.Language.Strings;
using Cashier.Common.Event;

namespace Cashier.Main.ViewModels.Pay.Cash
{
    /// <summary>
    /// Prism calls OnNavigatedTo and OnNavigatedFrom on this instance because it implements
    /// INavigationAware. The two calls must pair up, since the first subscribes to the cart refresh
    /// event and the second unsubscribes.
    /// </summary>
    public class CashMainViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IPrinterModulsService _printerModulsService;
        private readonly NavManager _navManager;


        private PayHomeViewModel _payHomeViewModel;
        /// <summary>
        /// This service is created here rather than injected. It is used only to save the sale
        /// config when CashSecondConfirm changes.
        /// </summary>
        private readonly PosSettingService _posSettingService = new PosSettingService();

        private TextBox _textBox; // 引用文本框
        /// <summary>
        /// The payment source is read from the navigation parameters and passed unchanged into the
        /// saved order.
        /// </summary>
        private PaySource _sources;
        /// <summary>
        /// This flag is set while an Enter press is saving the order, so a second Enter during the
        /// await is ignored.
        /// </summary>
        private bool _isPaying;


        public CashMainViewModel(IContainerProvider containerProvider, IRegionManager regionManager, IEventAggregator eventAggregator, PayHomeViewModel payHomeViewModel, NavManager navManager, IPrinterModulsService printerModulsService)
            : base(regionManager)
        {
            _printerModulsService = printerModulsService;
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;

            _payHomeViewModel = payHomeViewModel;
            _navManager = navManager;
        }

        private decimal receivableMoney;
        /// <summary>
        /// 现金支付----待付金额
        /// </summary>
        public decimal ReceivableMoney
        {
            get => receivableMoney;
            // Changing the amount due does not recompute GiveChange, so OnNavigatedTo reassigns
            // InputCashMoney after setting it.
            set
            {
                if (decimal.Equals(receivableMoney, value)) return;
                SetProperty(ref receivableMoney, value);
            }
        }

        private DelegateCommand inputEnterCmd;
        /// <summary>
        /// 现金支付----回车键输入命令
        /// </summary>
        public ICommand InputEnterCmd => inputEnterCmd ?? (inputEnterCmd = new DelegateCommand(PerformInputEnterCmd));

        #region 现金二次确认

        private bool _cashSecondConfirm;
        /// <summary>
        /// 现金支付----现金二次确认
        /// </summary>
        public bool CashSecondConfirm
        {
            get => _cashSecondConfirm;
            set
            {
                if (_cashSecondConfirm == value)
                {
                    return;
                }

                // Turning the option on asks for confirmation. If the dialog returns false, the
                // field stays unchanged and PropertyChanged is still raised, so a bound toggle
                // snaps back to the stored value. Turning the option off skips the dialog.
                if (value && !CyMessageBox.Show(Strings.OKCancelDialog9, Strings.OKCancelDialog11, CyMessageBoxButton.OKCancel, Strings.OKCancelDialog12, Strings.OKCancelDialog13))
                {
                    RaisePropertyChanged(nameof(CashSecondConfirm));
                }
                else
                {
                    SetProperty(ref _cashSecondConfirm, value);
                    // The saved config flag holds the opposite of this property, while the
                    // shopping cart's IsCashExactChange mirrors the property itself. Both are
                    // updated only after the field has changed.
                    GlobalObject.SaleConfig.CashSecondConfirm = !_cashSecondConfirm;
                    _posSettingService.SaveSaleConfig(GlobalObject.SaleConfig);
                    _containerProvider.Resolve<ShoppingCartViewModel>().IsCashExactChange = _cashSecondConfirm;
                }
            }
        }
        #endregion

        /// <summary>
        /// Change is kept as text already formatted with two decimals by CalculateChange. It is
        /// parsed back to a decimal, defaulting to 0, when the order is saved.
        /// </summary>
        private string giveChange;
        /// <summary>
        /// 现金支付----找零金额
        /// 
        /// 二次确认---找零零
        /// </summary>
        public string GiveChange
        {
            get => giveChange;
            set
            {
                if (string.Equals(giveChange, value, StringComparison.Ordinal)) return;
                SetProperty(ref giveChange, value);
            }
        }


        private DelegateCommand<string> inputFixedMoney;
        /// <summary>
        /// 现金支付----输入指定金额
        /// </summary>
        public ICommand InputFixedMoney => inputFixedMoney ?? (inputFixedMoney = new DelegateCommand<string>(PerformInputFixedMoney));

        private string inputCashMoney;
        /// <summary>
        /// 现金支付----实收金额
        /// </summary>
        public string InputCashMoney
        {
            get => inputCashMoney;
            set
            {
                // The ordinal early return means that assigning the same text twice does not
                // recompute change. OnNavigatedTo clears the text first to force a recompute.
                if (string.Equals(inputCashMoney, value, StringComparison.Ordinal)) return;
                if (SetProperty(ref inputCashMoney, value))
                {
                    CalculateChange(); // 每次修改 InputCashMoney 时计算找零
                }
                RaisePropertyChanged(nameof(InputFixedMoney));
            }
        }
        /// <summary>
        /// This is true right after navigation, so the first quick-amount press replaces the
        /// prefilled amount due instead of adding to it.
        /// </summary>
        private bool _hasFirst;
        private DelegateCommand<object> rightMouseLeftButtonDownCmd;

        public ICommand RightMouseLeftButtonDownCmd => rightMouseLeftButtonDownCmd ?? (rightMouseLeftButtonDownCmd = new DelegateCommand<object>(PerformRightMouseLeftButtonDownCmd));

        /// <summary>
        /// Marks the mouse event as handled so it stops routing to parent elements.
        /// </summary>
        private void PerformRightMouseLeftButtonDownCmd(object obj)
        {
            if (obj is MouseButtonEventArgs e)
                e.Handled = true;
        }

        private DelegateCommand closeCmd;
        public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(Close));

        #region 方法
        /// <summary>
        /// 关闭方法
        /// </summary>
        private void Close()
        {
            // Closes the mask named MaskHost, which is the same region InitTextBox searches for
            // CashMainView.
            _navManager.CloseMask("MaskHost");
        }
        /// <summary>
        /// 购物车刷新逻辑
        /// </summary>
        private void Closeing()
        {
            // Runs on RefreshingShopcartEvent, so a cart refresh closes the panel rather than
            // updating ReceivableMoney.
            _logger.Info("购物车刷新关闭【现金支付】");
            Close();
        }
        /// <summary>
        /// IsNavigationTarget
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance for every navigation to the view. For
            // that reason the state fields are reset in OnNavigatedTo rather than in the
            // constructor.
            return true;
        }
        /// <summary>
        /// OnNavigatedFrom
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Restores the white title background that OnNavigatedTo replaced with a tint, and
            // removes the cart refresh handler.
            _eventAggregator.GetEvent<PayTitleBackgroundChangedEvent>().Publish("#FFFFFF");
            //去掉购物车刷新事件和方法
            _eventAggregator.GetEvent<RefreshingShopcartEvent>().Unsubscribe(Closeing);
        }

        /// <summary>
        /// OnNavigatedTo
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {

            var isGroupBuy = false;
            decimal groupBuyMoney = 0;
            // Parameters are checked only when some are present. PaySource and CashAmount are
            // required and throw if missing, while the group-buy flag and amount are optional and
            // default to false and 0.
            if (navigationContext.Parameters != null && navigationContext.Parameters.Any())
            {
                if (!navigationContext.Parameters.ContainsKey(nameof(PaySource)))
                {
                    throw new Exception("现金支付来源为空");
                }

                _sources = navigationContext.Parameters.GetValue<PaySource>(nameof(PaySource));

                if (!navigationContext.Parameters.ContainsKey("CashAmount"))
                {
                    throw new Exception("现金支付金额为空");
                }
                if (navigationContext.Parameters.ContainsKey("isContionsGroupBuy"))
                {
                    isGroupBuy = navigationContext.Parameters.GetValue<bool>("isContionsGroupBuy");
                }
                if (navigationContext.Parameters.ContainsKey("GroupBuyPayAmt"))
                {
                    groupBuyMoney = navigationContext.Parameters.GetValue<decimal>("GroupBuyPayAmt");
                }
                _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.Scale_Steady, true));
            }

            //订阅购物车刷新事件
            _eventAggregator.GetEvent<RefreshingShopcartEvent>().Subscribe(Closeing);
            _eventAggregator.GetEvent<PayTitleBackgroundChangedEvent>().Publish("#E5ECF7");

            // Clearing the text first makes the next assignment differ from the stored text, so
            // CalculateChange runs again with ReceivableMoney already set. For example, an amount
            // due of 37.5 gives the text "37.5" and the change "0.00".
            InputCashMoney = string.Empty;
            ReceivableMoney = navigationContext.Parameters.GetValue<decimal>("CashAmount");
            InputCashMoney = ReceivableMoney.ToString();
            // Resets the second-confirm option to off. If it was on, this runs the setter's off
            // path, which also saves the config and updates the shopping cart.
            CashSecondConfirm = false;
            _hasFirst = true;
            _isPaying = false;
            InitTextBox();
            // The toast shows the group-buy deduction and the remaining text in InputCashMoney,
            // which at this point equals the amount due.
            if (isGroupBuy) Toast.Show($"团购券已抵扣{Strings.LocalCurrencySymbol}{groupBuyMoney},剩余{InputCashMoney}待收款");

        }
        #endregion

        // 初始化 TextBox 引用
        public void InitTextBox()
        {
            // 获取到 TextBox 控件

            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail)
            {
                var view = GetView<CashMainView>("MaskHost");
                _textBox = view?.textbox;
            }


            // Prefers the text box of an FW_CashView that exists and is visible in the right-hand
            // multi-pay region for the current business version. Otherwise it falls back to the
            // CashMainView in MaskHost, which may leave _textBox null.
            var cashFreshWeightView = GetView<FW_CashView>(GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail ? "Retail_MorePay_Right" : "FreshWeight_MorePay_Right");

            if (cashFreshWeightView != null && cashFreshWeightView.Visibility == Visibility.Visible)
            {
                _textBox = cashFreshWeightView.textbox;
            }
            else
            {
                var cash = GetView<CashMainView>("MaskHost");
                _textBox = cash?.textbox;
            }
            SetFocusOnTextBox();
        }
        // 设置文本框焦点并将光标移动到末尾
        private void SetFocusOnTextBox()
        {
            // Focusing is deferred to ContextIdle so it runs after the view has loaded and bound
            // the prefilled amount. Selecting all makes the first typed key replace that amount.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_textBox == null) return;

                _textBox.Focus(); // 聚焦文本框
                _textBox.CaretIndex = _textBox.Text.Length; // 将光标移动到末尾
                _textBox.SelectAll();

            }), DispatcherPriority.ContextIdle);
        }

        // 聚焦到文本框并将光标移动到末尾
        private void MoveCaretToEnd()
        {
            // Used after adding a quick amount, so typing continues at the end of the new total.
            if (_textBox != null)
            {
                // 聚焦文本框
                _textBox.Focus();

                // 将光标移动到文本末尾
                _textBox.SelectionStart = _textBox.Text.Length;
            }
        }

        /// <summary>
        /// 计算找零
        /// </summary>
        private void CalculateChange()
        {
            // For example, an amount due of 87.30 and a tendered "100" give "12.70". A tendered
            // "50" gives a negative difference and shows "0.00", as does text that does not parse.
            // Parsing and formatting use the current culture.
            if (decimal.TryParse(InputCashMoney, out var inputAmount))
            {
                decimal change = inputAmount - ReceivableMoney;
                GiveChange = change >= 0 ? change.ToString("0.00") : "0.00";
            }
            else
            {
                GiveChange = "0.00";
            }
        }
        /// <summary>
        /// 现金支付----输入指定金额
        /// </summary>
        /// <param name="str"></param>
        private void PerformInputFixedMoney(string str)
        {
            // For example, with 37.5 due and prefilled, pressing 50 then 20 works like this. The
            // first press replaces the text with "50" (change 12.50), and the second adds to give
            // "70" (change 32.50). The first press returns before moving the caret.
            if (_hasFirst)
            {
                InputCashMoney = str;
                _hasFirst = false;
                return;
            }
            if (decimal.TryParse(InputCashMoney, out var inputAmount))
            {
                // str must be a decimal string, since Convert.ToDecimal throws on anything else.
                InputCashMoney = (inputAmount + Convert.ToDecimal(str)).ToString();
            }
            else
            {
                // If the current text does not parse, for example after the user cleared it, the
                // pressed amount replaces it.
                InputCashMoney = str;
            }
            MoveCaretToEnd();
        }

        /// <summary>
        /// 现金支付----回车键输入命令
        /// </summary>
        private async void PerformInputEnterCmd()
        {
            // Enter is ignored while an earlier press is still waiting on the voucher check or the
            // save.
            if (_isPaying) return;
            if (string.IsNullOrEmpty(InputCashMoney))
            {
                Toast.Show("请输入实收金额");
                return;
            }



            // The tendered amount must parse and be at least the amount due. An equal amount is
            // accepted with zero change.
            if (!decimal.TryParse(InputCashMoney, out var cashMoney) || cashMoney < ReceivableMoney)
            {
                Toast.Show("实收金额不能小于应收金额");
                return;
            }

            decimal postRealPrice = PriceAssests.EnsureAmount(InputCashMoney);
            var payCmdManager = _containerProvider.Resolve<PayCommandManager>();

            // The flag is set before the first await, and each early return below clears it so
            // Enter works again.
            _isPaying = true;
            //判断是否可以使用代金券
            if (!await payCmdManager.VoucherIsUse(null))
            {
                _isPaying = false;
                return;
            }

            var saveOrderCommand = _containerProvider.Resolve<ISaveOrderCmd>();
            // The order records the tendered amount, the amount due and the change parsed from
            // GiveChange, which CalculateChange keeps in step with InputCashMoney.
            var payParamter = new ISaveOrderCmd.PayParamter(PmSignType.Cash,
                MiveDorSaleOrderType.Sale,
                postRealPrice,
                ReceivableMoney,
                GiveChange.ToDecimal(0),
                paySource: _sources);
            if (!saveOrderCommand.ExecuteSaveOrder(payParamter))
            {
                MiveDorViewModelBase._logger.Warn("[现金]订单保存失败！");
                Toast.Show("订单保存失败感叹号");
                _isPaying = false;
                return;
            }
            // The drawer opens here only when the cash-box setting has exactly this value and some
            // pay master entry with sign "02" has OpenCashBox set.
            if (GlobalObject.SaleConfig.CashBoxSelected == "确认收款弹出")
            {
                if (GlobalData.Instance.AllPayMasterList.Any(t => t.PmSign == "02" && t.OpenCashBox))
                {
                    _printerModulsService.OpenCash();
                }
            }

            _isPaying = true;
            // After a successful save, other views are told the order flow changed, the score
            // update is flagged and the result screen is shown before Enter is enabled again.
            _eventAggregator.GetEvent<OrderFlowChangeEvent>().Publish();
            payCmdManager.IsUpdateScore = true;
            payCmdManager.ShowResult(true);
            _isPaying = false;
        }

    }
}
