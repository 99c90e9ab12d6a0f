/*
 * Asks the cashier to confirm cancelling an in-progress payment shown in the MaskHost region.
 * OnNavigatedTo requires a PayContext and an AppPaymentService in the navigation parameters and
 * throws if either is missing. CancelCmd returns to PayPendingView, passing the same context with
 * IsPay set to false. ConfirmCancelCmd closes the order on the payment service when a trace number
 * and time exist, removes the pay flow if that succeeds, cancels the payment, builds a new order,
 * refreshes the secondary screen and closes the mask.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Model;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Pay.Scan;
using Cashier.Service.Pay.PayProcess;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace Cashier.Main.ViewModels.Pay.Scan
{
    public class PayIsCancelViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly NavManager _navManager;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Replaced on each navigation by the service passed in the parameters, so the injected
        /// instance is used only until the first visit.
        /// </summary>
        AppPaymentService _appPaymentService;
        IAppOrderService _appOrderService;
        PayCommandManager _payCommandManager;
        #region 构造
        public PayIsCancelViewModel(IEventAggregator eventAggregator,
            NavManager navManager,
            AppPaymentService appPaymentService,
            IAppOrderService appOrderService,
            PayCommandManager payCommandManager) : base(null)
        {
            _eventAggregator = eventAggregator;
            _navManager = navManager;
            _appPaymentService = appPaymentService;
            _appOrderService = appOrderService;
            _payCommandManager = payCommandManager;
        }

        #endregion

        #region 导航

       
        public bool IsNavigationTarget(NavigationContext navigationContext) => true;

        /// <summary>
        /// 离开的时候
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// 进来的时候
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Cleared first so that a failed check below leaves no context from an earlier visit.
            _ctx = null;
            if (!navigationContext.Parameters.ContainsKey("PayContext"))
            {
                throw new Exception("支付上下文不能为null");
            }
            if (!navigationContext.Parameters.ContainsKey("PayService"))
            {
                throw new Exception("AppPaymentService不能为null");
            }
            _ctx = navigationContext.Parameters.GetValue<Model.Pay.New.PaysContext>("PayContext");
            _appPaymentService = navigationContext.Parameters.GetValue<AppPaymentService>("PayService");
        }
        #endregion

        #region IC

        private DelegateCommand cancelCmd;
        public ICommand CancelCmd => cancelCmd ?? (cancelCmd = new DelegateCommand(PerformCancelCmd));

        private Model.Pay.New.PaysContext _ctx;

        private void PerformCancelCmd()
        {
            // The same context instance is passed on, so IsPay is changed on the object
            // PayPendingView receives.
            _ctx.IsPay = false;
            NavigationParameters para = new NavigationParameters();
            para.Add("PayContext", _ctx);
            _navManager.RequestNavigate<PayPendingView>("MaskHost",para, false);
        }
        private DelegateCommand confirmCancelCmd;
        public ICommand ConfirmCancelCmd => confirmCancelCmd ?? (confirmCancelCmd = new DelegateCommand(PerformConfirmCancelCmd));

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        private async void PerformConfirmCancelCmd()
        {
            // Without a context or its parameters, the close call is skipped, but the cancel, new
            // order and mask close below still run.
            if(_ctx != null && _ctx.PayParamter != null)
            {
                var traceNo = _ctx.PayParamter.terminal_trace;
                var time= _ctx.PayParamter.terminal_time;
                if (!string.IsNullOrWhiteSpace(traceNo) && !string.IsNullOrWhiteSpace(time))
                {
                    var closeResult = await _appPaymentService.Close(traceNo, time);

                    // The pay flow is removed only when Close reports success; after a failed
                    // close it stays.
                    if (closeResult)
                    {
                        _logger.Info("关单成功后，删除当前流水" + traceNo);
                        _appOrderService.RemovePayFlow(traceNo);
                    }
                }
            }
            // Cancelling runs after the close attempt whatever its outcome. A new order is then
            // built before the secondary screen is told to refresh.
            _appPaymentService.CancelPay();
            _payCommandManager.BuliderNewOrder();
            _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.RefreshOrderControl, new object[] { false }));
            _navManager.CloseMask("MaskHost");

        }

        #endregion
    }
}
