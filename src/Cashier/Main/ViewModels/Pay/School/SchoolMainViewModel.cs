/*
 * Drives the waiting screen for a school-card or group-meal payment sent to an external card
 * device. OnNavigatedTo builds a trace number and time, encodes the cart as a goods string, saves
 * the order with that trace, sends the pay request and starts two timers. One timer reveals the
 * offline-order option after 5 seconds, and the other cancels the payment after one minute.
 * Results come back through the device manager's OnPayResult callback and through the
 * SchoolPayErrorOrder event. Both lead to the order service, which marks the payment paid or
 * offline, and a fully paid order is then settled and shown as successful. ClosePage undoes the
 * subscriptions and timers, except when the cashier has moved to the offline-order page, where the
 * callbacks are kept alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Share;
using Cashier.Core.Event;
using Cashier.Dtos.Order;
using Cashier.Dtos.Pay;
using Cashier.Infrastructure.Global;
using Cashier.Interfaces;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business.Pay;
using Cashier.Main.Business.Pay.SaveOrder;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Pay.School;
using Cashier.Model.Enums;
using Cashier.Model.Pay;
using Cashier.Model.Pay.New;
using Cashier.Model.ViewBindable;
using Cashier.Service.Singleton;
using Cashier.UI;
using Cashier.UIPro.Prompt;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using PaymentStatus = Cashier.Common.Enums.PayEnums.PaymentStatus;

namespace Cashier.Main.ViewModels.Pay.School
{
    /// <summary>
    /// 校园卡/团餐支付等待页面
    /// </summary>
    public class SchoolMainViewModel : MiveDorViewModelBase, INavigationAware
    {
        private PaysContext _paycontext;
        /// <summary>
        /// Item1 is whether the request reached the device. Item2 is the request index, used to
        /// match results and to cancel that exact request.
        /// </summary>
        private (bool, ushort) payRequst;
        private string traceNo;
        private string traceTime;
        private readonly IRegionManager _regionManager;
        private readonly IContainerProvider _containerProvider;
        private readonly IDispatcherService _dispatcherService;
        private readonly IEventAggregator _eventAggregator;
        private readonly NavManager _navManager;
        private readonly IAppOrderService _orderService;
        /// <summary>
        /// Guard for CancelPay. If BuliderNewOrder leads back into CancelPay while it runs, the
        /// inner call does nothing.
        /// </summary>
        private bool isCreatNewOrder;
        private ICommand _cancelPayCmd;
        private ICommand _cancelCmd;
        private ICommand _confirmCancelCmd;
        private ICommand _tipBtnClickCommand;
        /// <summary>
        /// One-minute timeout. It exists only when the pay request was sent, so it is null-checked
        /// before use.
        /// </summary>
        private DispatcherTimer _closeTimer;
        /// <summary>
        /// Fires every 5 seconds until ClosePage stops it. Each tick sets IsErrorOrder, so the
        /// offline-order option appears 5 seconds after the request.
        /// </summary>
        private DispatcherTimer _showErrorOrderTimer;
        private bool isActive;
        /// <summary>
        /// Set just before moving to the offline-order page, so the ClosePage run by that
        /// navigation keeps the subscriptions and pay callback in place. ClosePage then clears the
        /// flag.
        /// </summary>
        private bool _isNavigatedOffline;
        public decimal _amount;
        private bool isErrorOrder;
        private bool _isCancel;
        private bool _isTimeOut;
        private bool _isPopupOpen;
        private ICommand _addToErrorOrderCmd;
        private string titleText = PayConsts.SchoolPayment;

        public ICommand CancelPayCmd
        {
            get => _cancelPayCmd;
            private set => SetProperty(ref _cancelPayCmd, value);
        }

        public ICommand CancelCmd
        {
            get => _cancelCmd;
            private set => SetProperty(ref _cancelCmd, value);
        }

        public ICommand ConfirmCancelCmd
        {
            get => _confirmCancelCmd;
            private set => SetProperty(ref _confirmCancelCmd, value);
        }

        public ICommand TipBtnClickCommand
        {
            get => _tipBtnClickCommand;
            private set => SetProperty(ref _tipBtnClickCommand, value);
        }

        public string TitleText
        {
            get => titleText;
            set => SetProperty(ref titleText, value);
        }

        public decimal Amount
        {
            get => _amount;
            set => SetProperty(ref _amount, value);
        }

        public bool IsErrorOrder
        {
            get => isErrorOrder;
            set => SetProperty(ref isErrorOrder, value);
        }

        public bool IsCancel
        {
            get => _isCancel;
            set => SetProperty(ref _isCancel, value);
        }

        public bool IsTimeOut
        {
            get => _isTimeOut;
            set => SetProperty(ref _isTimeOut, value);
        }

        public bool IsPopupOpen
        {
            get => _isPopupOpen;
            set => SetProperty(ref _isPopupOpen, value);
        }

        public ICommand AddToErrorOrderCmd
        {
            get => _addToErrorOrderCmd;
            private set => SetProperty(ref _addToErrorOrderCmd, value);
        }

        public SchoolMainViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, NavManager navManager, IAppOrderService orderService, IDispatcherService dispatcherService, IContainerProvider containerProvider) : base(null)
        {
            _regionManager = regionManager;
            _dispatcherService = dispatcherService;
            _orderService = orderService;
            _containerProvider = containerProvider;
            CancelPayCmd = new DelegateCommand(PerformCancelPayCmd);
            ConfirmCancelCmd = new DelegateCommand(ConfirmCancelMethod);
            CancelCmd = new DelegateCommand(CancelMethod);
            TipBtnClickCommand = new DelegateCommand(TipBtnClickMethod);
            AddToErrorOrderCmd = new DelegateCommand(PerformAddToErrorOrderCmd);
            _eventAggregator = eventAggregator;
            _navManager = navManager;
            // Subscribed once for the lifetime of the instance. OnStartAnimation checks isActive
            // so it does nothing while this page is not shown.
            _eventAggregator.GetEvent<PayingCloseEvent>().Subscribe(OnStartAnimation);
        }

        private void PerformAddToErrorOrderCmd()
        {
            var parameters = new NavigationParameters();
            parameters.Add("NavPayRequestInfo", _paycontext);
            // Must be set before RequestNavigate, because that navigation calls OnNavigatedFrom
            // and ClosePage reads the flag there.
            _isNavigatedOffline = true;
            _navManager.RequestNavigate<AddSchoolErrorOrderView>("MaskHost", parameters, false);
        }

        private void ConfirmCancelMethod()
        {
            _logger.Info($"用户手动确认关闭海马支付窗口,IsTimeOut:{IsTimeOut}");
            // The callback is detached first, so the device's reply to this cancel does not reach
            // PayResult. The mask is closed here directly instead.
            ObtarexPayManger.Instance.OnPayResult = null;
            ObtarexPayManger.Instance.CancelPay(payRequst.Item2);
            CancelPay();
            Close();
        }

        private void CancelPay()
        {
            // CancelPay is reached from both the confirm-cancel command and the timeout tick.
            if (!isCreatNewOrder)
            {
                isCreatNewOrder = true;
                _containerProvider.Resolve<PayCommandManager>().BuliderNewOrder(false);
                isCreatNewOrder = false;
            }
        }

        private void TipBtnClickMethod()
        {
            IsPopupOpen = !IsPopupOpen;
        }

        private void CancelMethod()
        {
            IsCancel = false;
        }

        private void PerformCancelPayCmd()
        {
            IsCancel = true;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            isActive = false;
            ClosePage();
        }

        private void ClosePage()
        {
            IsPopupOpen = false;
            IsCancel = false;
            IsTimeOut = false;
            // On a normal exit the error-order subscription, the device callback and the global
            // paying flag are all released. When moving to the offline page they stay, so that
            // page's confirmation can still reach AddErrorOrder.
            if (!_isNavigatedOffline)
            {
                _eventAggregator.GetEvent<SchoolPayErrorOrder>().Unsubscribe(AddErrorOrder);
                ObtarexPayManger.Instance.OnPayResult = null;
                PayConfig.Instance.IsPay = false;
            }
            else
            {
                _isNavigatedOffline = false;
            }

            // Both timers are stopped and detached on every exit, including the move to the
            // offline page, so no tick fires after the page is left.
            if (_showErrorOrderTimer != null)
            {
                _showErrorOrderTimer.Tick -= ShowErrorOrderTimer_Tick;
                _showErrorOrderTimer.Stop();
                _showErrorOrderTimer = null;
            }

            if (_closeTimer == null)
            {
                return;
            }
            _closeTimer.Tick -= CloseTimer_Tick;
            _closeTimer.Stop();
            _closeTimer = null;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            isCreatNewOrder = false;
            isActive = true;
            // The title follows the global education pay type. Any type other than CateringPay
            // shows the school payment title.
            if (GlobalData.Instance.CurEduPayType == EduPayType.CateringPay)
            {
                TitleText = PayConsts.GroupMealPayment;
            }
            else
            {
                TitleText = PayConsts.SchoolPayment;
            }
            _eventAggregator.GetEvent<PayCloseVisChangedEvent>().Publish(false);
            // The paying flag is set before the NotPay check, so even a display-only visit marks a
            // payment as in progress until ClosePage clears it.
            PayConfig.Instance.IsPay = true;
            // With NotPay true the screen is only shown again. No request is sent, no timers start
            // and nothing is subscribed.
            if (navigationContext.Parameters.GetValue<bool>("NotPay"))
            {
                return;
            }

            IsErrorOrder = false;
            // Subscribed on each paying visit and unsubscribed in ClosePage, so the handler is not
            // added twice across visits.
            _eventAggregator.GetEvent<SchoolPayErrorOrder>().Subscribe(AddErrorOrder);
            _paycontext = navigationContext.Parameters["ScanPayContext"] as PaysContext;
            if (_paycontext == null)
            {
                return;
            }

            // The "N" format gives 32 hex characters; Substring(3, 28) keeps 28 of them. With the
            // prefix, the trace is always 32 characters long, in upper case.
            traceNo = "FACE" + Guid.NewGuid().ToString("N").ToUpper().Substring(3, 28);
            traceTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            // Trace and time are written into the shared context before the order is saved, so the
            // saved order, the device request and the later result all carry the same trace.
            _paycontext.PayParamter.terminal_trace = traceNo;
            _paycontext.PayParamter.terminal_time = traceTime;

            // 商品明细
            var goods = new StringBuilder();
            goods.Append("[");
            PmSignType signType;
            ISaveOrderCmd.PayParamter payParamter;
            // Each cart line becomes one quoted, comma-separated entry, and every entry is
            // followed by a comma.
            foreach (ShoppingCartItem item in _containerProvider.Resolve<ShoppingCartViewModel>().ShoppingCartItems)
            {
                string productName = item.ProductName;
                if (!string.IsNullOrEmpty(productName))
                {
                    // Commas, quotes and brackets in the name would break the entry format, so
                    // each is replaced by an underscore.
                    productName = productName.Replace(",", "_").Replace("\"", "_").Replace("]", "_").Replace("[", "_");
                }
                // Price goes to cents and is cut to an int, while the discount is cast as it
                // stands. For example, product 12 named "Tea, large", quantity 2, price 3.50 and
                // discount 0 gives "12,Tea_ large,2,350,0".
                goods.Append($"\"{item.ProductId},{productName},{item.SaleQuantity},{(int)(item.ProdPrice * 100m)},{(int)item.ProdSubtotalDiscAmt}\",");
            }

            Amount = _paycontext.PayParamter.Amount.Round2Money();
            var saveOrderCmd = _containerProvider.Resolve<ISaveOrderCmd>();
            signType = PmSignType.SchoolPay;
            if (GlobalData.Instance.CurEduPayType == EduPayType.CateringPay)
            {
                signType = PmSignType.GroupMealPay;
            }
            // Paid and total amounts are both the full context amount, with zero change, the trace
            // and time above, and the sign type's description as its name.
            payParamter = new ISaveOrderCmd.PayParamter(signType, MiveDorSaleOrderType.Sale, _paycontext.PayParamter.Amount, _paycontext.PayParamter.Amount, decimal.Zero, traceNo, traceTime, "", signType.GetDescription(), _paycontext.ScanPaySource, (GroupVoucherInfo)null);
            saveOrderCmd.ExecuteSaveOrder(payParamter);

            // The amount is sent in cents, cut rather than rounded, so 12.345 becomes 1234.
            // TrimEnd removes the last entry's comma before "]" is added, and an empty cart sends
            // "[]".
            payRequst = ObtarexPayManger.Instance.Pay((int)(_paycontext.PayParamter.Amount * 100m), traceNo, traceTime, goods.ToString().TrimEnd(',') + "]");

            // Started before the send result is checked, so the offline option still appears after
            // a failed send.
            _showErrorOrderTimer = new DispatcherTimer();
            _showErrorOrderTimer.Tick += ShowErrorOrderTimer_Tick;
            _showErrorOrderTimer.Interval = new TimeSpan(0, 0, 0, 5, 0);
            _showErrorOrderTimer.Start();

            // The callback is attached even when the send failed, which keeps this page ready for
            // a later result under the same trace.
            ObtarexPayManger.Instance.OnPayResult = PayResult;
            // On a failed send only a toast is shown; the page stays open without the one-minute
            // timeout.
            if (!payRequst.Item1)
            {
                Toast.Show("向海马设备发送支付请求失败", IconTypeEnum.Error);
                return;
            }

            // After one minute without a result, CloseTimer_Tick cancels the request and closes
            // the page.
            _closeTimer = new DispatcherTimer();
            _closeTimer.Tick += CloseTimer_Tick;
            _closeTimer.Interval = new TimeSpan(0, 0, 1, 0, 0);
            _closeTimer.Start();
        }

        private void AddErrorOrder(PaysContext _payContext)
        {
            _logger.Info("海马手动核销，手动核销='是' 订单号:" + _orderService.OrderInfo?.OrderNo + ", 支付流水号:" + _paycontext.PayParamter.terminal_trace);
            // Marks the order offline by this page's own trace; the event's argument is not read.
            // If this fails, nothing else happens and the page stays as it is.
            if (_orderService.SetOfflineOrder(_paycontext.PayParamter.terminal_trace))
            {
                _navManager.CloseMask("MaskHost");
                if (_orderService.QueryResult() == PaymentStatus.FullyPaid)
                {
                    _containerProvider.Resolve<PayCommandManager>().OrderSettlement(true, false, false);
                    var jumpSuccess = _containerProvider.Resolve<JumpSuccess>();
                    List<SymeDorOrderFlowDto> flows = _orderService.GetPaySuccessFlowList();
                    if (flows != null && flows.Any())
                    {
                        // The device callback and paying flag are released before the page closes,
                        // so a late device result cannot settle the order a second time.
                        ObtarexPayManger.Instance.OnPayResult = null;
                        PayConfig.Instance.IsPay = false;
                        Close();
                        ClosePage();
                        jumpSuccess.ShowSuccessView(flows, true, false);
                    }
                }
            }
        }

        private void ShowErrorOrderTimer_Tick(object sender, EventArgs e)
        {
            IsErrorOrder = true;
        }

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            _logger.Info("海马支付超时关闭");
            // The callback is detached before the cancel, so the cancel reply does not run
            // PayResult's Close a second time.
            ObtarexPayManger.Instance.OnPayResult = null;
            ObtarexPayManger.Instance.CancelPay(payRequst.Item2);
            CancelPay();
            // Close already queues itself through the dispatcher, so here the mask closes one
            // dispatcher pass after the toast is queued.
            _dispatcherService.BeginInvoke(() =>
            {
                Close();
                Toast.Show("支付超时", IconTypeEnum.Error);
            });
        }

        private void Close()
        {
            // The close is queued through the dispatcher, so callers on any thread, such as the
            // device callback, can use it.
            _dispatcherService.BeginInvoke(() =>
            {
                _navManager.CloseMask("MaskHost");
            });
        }

        private void PayResult(ObtarexPayResult obtarexPay)
        {
            PayResultDataDto dto;
            PaymentStatus paymentRes;
            switch (obtarexPay.BusinessType)
            {
                case EnumHmBusinessType.Pay:
                    if (obtarexPay.Success)
                    {
                        // Results for any request index other than the last one sent are logged
                        // and dropped, so a reply to an older request cannot mark this order paid.
                        if (obtarexPay.Index != payRequst.Item2)
                        {
                            _logger.Info("haima支付index乱序了terminal_trace:" + _paycontext.PayParamter.terminal_trace);
                            return;
                        }

                        dto = new PayResultDataDto
                        {
                            PayResult = 1,
                            out_trade_no = "",
                            terminal_trace = _paycontext.PayParamter.terminal_trace,
                            terminal_time = _paycontext.PayParamter.terminal_time,
                            ResponseData = new ResponsePayDto
                            {
                                pay_trace = _paycontext.PayParamter.terminal_trace,
                                pay_time = _paycontext.PayParamter.terminal_time,
                                total_fee = MoneyHelper.YuanToFen(_paycontext.PayParamter.Amount).ToString(),
                                cy_terminal_trace = _paycontext.PayParamter.terminal_trace,
                                cy_terminal_time = _paycontext.PayParamter.terminal_time,
                                end_time = DateTime.Now.FormatyyyyMMddHHmmss()
                            }
                        };
                        // This starting value is always replaced inside the queued action by
                        // QueryResult before it is read.
                        paymentRes = PaymentStatus.UnPaid;
                        _dispatcherService.BeginInvoke(() =>
                        {
                            _orderService.SetMobilePaySuccess(dto);
                            paymentRes = _orderService.QueryResult();
                            _navManager.CloseMask("MaskHost");
                            // Recharge payments stop after SetMobilePaySuccess and the mask close;
                            // only sales that are fully paid are settled and shown as successful.
                            if (paymentRes == PaymentStatus.FullyPaid && _paycontext.ScanPaySource != PaySource.Recharge)
                            {
                                _containerProvider.Resolve<PayCommandManager>().OrderSettlement(false, true, false);
                                List<SymeDorOrderFlowDto> flows = _orderService.GetPaySuccessFlowList();
                                if (flows != null && flows.Any())
                                {
                                    _containerProvider.Resolve<JumpSuccess>().ShowSuccessView(flows, true, false);
                                }
                            }
                        });
                        return;
                    }

                    // On a device timeout the page stays open with the timeout and offline options
                    // shown. The one-minute timer is stopped so it cannot cancel the request
                    // meanwhile.
                    if (obtarexPay.PayTimeOut)
                    {
                        IsTimeOut = true;
                        IsErrorOrder = true;
                        _closeTimer?.Stop();
                        return;
                    }

                    // Any other failure shows an error and closes the mask, without starting a new
                    // order.
                    Toast.Show("支付失败", IconTypeEnum.Error);
                    Close();
                    return;
                // A confirmed cancel from the device only closes the mask; any other business type
                // is ignored.
                case EnumHmBusinessType.CancelPay:
                    Close();
                    return;
            }
        }

        private void OnStartAnimation()
        {
            // The event is subscribed for the instance's whole life, so it is ignored while this
            // page is not the active navigation target.
            if (!isActive)
            {
                return;
            }

            // Each lookup below stops silently when the view, the border named "AnimatedBorder" or
            // the storyboard resource is missing, so the animation is optional.
            var view = _regionManager.Regions["MaskHost"].ActiveViews.OfType<SchoolMainView>().FirstOrDefault();
            if (view == null)
            {
                return;
            }

            var border = UiComponentHelper.FindVisualChildItem<Border>(view, "AnimatedBorder");
            if (border == null || border.Resources == null || border.Resources.Count == 0)
            {
                return;
            }

            var storyboard = border.Resources["QrCodeAnimation"] as Storyboard;
            if (storyboard == null)
            {
                return;
            }
            storyboard.Begin();
        }
    }
}
