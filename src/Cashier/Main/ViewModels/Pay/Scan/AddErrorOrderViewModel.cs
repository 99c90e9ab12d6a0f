/*
 * Lets the cashier mark a payment whose result is unknown as an offline order, using the payment's
 * terminal trace number. The pay context and an optional callback arrive as navigation parameters
 * in OnNavigatedTo, which must run before either command is used. Confirming asks the order
 * service to record the order as offline, then runs the callback. If the order service reports the
 * order fully paid, it settles the order and shows the success view. Cancelling goes back to the
 * pending-payment view in the same mask region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cashier.Dtos.Order;
using Cashier.Main.Business.Pay.SaveOrder;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Pay.Scan;
using Cashier.Model.Pay.New;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using PaymentStatus = Cashier.Common.Enums.PayEnums.PaymentStatus;

namespace Cashier.Main.ViewModels.Pay.Scan
{
    /// <summary>
    /// 手动确认离线订单
    /// </summary>
    public class AddErrorOrderViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly NavManager _navManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IContainerProvider _containerProvider;
        /// <summary>
        /// Callback passed under the "Action" key by the page that navigated here. It is cleared on
        /// every navigation, so a callback from an earlier visit is never run.
        /// </summary>
        private Action _cancelPayAction;
        private DelegateCommand confirmCancelCmd;
        private DelegateCommand cancelCmd;
        private PaysContext _requestInfo;

        public ICommand ConfirmCancelCmd => confirmCancelCmd ?? (confirmCancelCmd = new DelegateCommand(PerformConfirmCancelCmd));

        public ICommand CancelCmd => cancelCmd ?? (cancelCmd = new DelegateCommand(PerformCancelCmd));

        public AddErrorOrderViewModel(IEventAggregator eventAggregator, NavManager navManager, IContainerProvider containerProvider) : base(null)
        {
            _eventAggregator = eventAggregator;
            _navManager = navManager;
            _containerProvider = containerProvider;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // A missing or wrongly typed parameter leaves this null, and the confirm path then
            // passes a null trace through the null-conditional chain.
            _requestInfo = navigationContext.Parameters["NavPayRequestInfo"] as PaysContext;
            _cancelPayAction = null;
            if (navigationContext.Parameters.ContainsKey("Action"))
            {
                _cancelPayAction = navigationContext.Parameters.GetValue<Action>("Action");
            }
        }

        private void PerformCancelCmd()
        {
            var parameters = new NavigationParameters();
            // IsPay false tells PayPendingView it is being shown again without a new payment
            // request.
            parameters.Add("IsPay", false);
            _navManager.RequestNavigate<PayPendingView>("MaskHost", parameters, false);
        }

        private void PerformConfirmCancelCmd()
        {
            var orderService = _containerProvider.Resolve<IAppOrderService>();
            bool isOk = orderService.SetOfflineOrder(_requestInfo?.PayParamter?.terminal_trace);
            _logger.Info("手动确认为离线订单,订单[" + orderService.OrderInfo?.OrderNo + "]支付流水号:" + _requestInfo?.PayParamter?.terminal_trace);
            // The callback runs whether or not SetOfflineOrder succeeded, so the caller's cancel
            // logic always happens once the cashier confirms.
            _cancelPayAction?.Invoke();
            if (isOk)
            {
                _navManager.CloseMask("MaskHost");
                // Settlement and the success view happen only for a fully paid order; any other
                // status just closes the mask and leaves the order open.
                if (orderService.QueryResult() == PaymentStatus.FullyPaid)
                {
                    _containerProvider.Resolve<PayCommandManager>().OrderSettlement(true, false, false);
                    var jumpSuccess = _containerProvider.Resolve<JumpSuccess>();
                    List<SymeDorOrderFlowDto> flows = orderService.GetPaySuccessFlowList();
                    // With a null or empty flow list the order is still settled, but no success
                    // view is shown.
                    if (flows != null && flows.Any())
                    {
                        jumpSuccess.ShowSuccessView(flows, true, false);
                    }
                }
            }
        }
    }
}
