/*
 * Drives the page shown when a scanned payment code gets no answer, letting the cashier close it,
 * record that the customer did not pay, or mark the order offline. Arriving stores the
 * "PayContext" navigation parameter, whose terminal trace every offline or unpaid action reads, so
 * navigation must precede those commands. PayCloseVisChangedEvent is published with false on
 * arrival and true on leaving. Every command closes the "MaskHost" mask, except the offline path
 * when the dialog is not confirmed or marking fails.
 */
using Cashier.Common.Enums;
using PayEnums = Cashier.Common.Enums.PayEnums;
using Cashier.Core.Event;
using Cashier.Dtos.Order;
using Cashier.Main.Business.Pay.SaveOrder;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Model.Pay.New;
using Cashier.Service.Pay.PayProcess;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace Cashier.Main.ViewModels.Pay.Scan
{
    /// <summary>
    /// 收款码未应答页面ViewModel
    /// </summary>
    public class PayUnanswerViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly NavManager _navManager;
        /// <summary>
        /// 支付上下文
        /// </summary>
        private PaysContext _paycontext;

        public PayUnanswerViewModel(IContainerProvider containerProvider, NavManager navManager, IEventAggregator eventAggregator) : base(null)
        {
            _containerProvider = containerProvider;
            _navManager = navManager;
            _eventAggregator = eventAggregator;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<PayCloseVisChangedEvent>().Publish(true);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<PayCloseVisChangedEvent>().Publish(false);

            //获取"支付上下文"
            if (!navigationContext.Parameters.ContainsKey("PayContext"))
            {
                // Clears any context from an earlier visit before throwing, so a later command
                // cannot act on a stale payment.
                _paycontext = null;
                throw new Exception("支付上下文不能为null");
            }
            _paycontext = navigationContext.Parameters.GetValue<PaysContext>("PayContext");
        }


        #region 命令
        private DelegateCommand confirmCmd;
        public ICommand ConfirmCmd => confirmCmd ?? (confirmCmd = new DelegateCommand(PerformConfirmCmd));
        /// <summary>
        /// 点击确定按钮
        /// </summary>
        private void PerformConfirmCmd()
        {
            _navManager.CloseMask("MaskHost");

        }


        private DelegateCommand abnormalOrderCmd;
        public ICommand AbnormalOrderCmd => abnormalOrderCmd ?? (abnormalOrderCmd = new DelegateCommand(PerformAbnormalOrderCmd));
        /// <summary>
        /// 异常订单操作
        /// </summary>
        private void PerformAbnormalOrderCmd()
        {
            var dialogService = _containerProvider.Resolve<IDialogService>();
            ButtonResult drResult = ButtonResult.None;
            // The result is checked right after ShowDialog returns, relying on Prism's ShowDialog
            // being modal and invoking the callback first; any result but OK, including None,
            // leaves the order untouched.
            dialogService.ShowDialog("AddOfflineOrderView", null, (dr) =>
            {
                drResult = dr.Result;
            });

            if (drResult != ButtonResult.OK)
            {
                return;
            }

            var _orderContext = _containerProvider.Resolve<IAppOrderService>();
            // The order is flagged offline using the payment's terminal trace; when this returns
            // false nothing more happens and the mask stays open.
            var getOffilineStatus= _orderContext.SetOfflineOrder(_paycontext.PayParamter.terminal_trace);
            _logger.Info("手动确认为离线订单,订单号:" + _orderContext.OrderInfo?.OrderNo + ", 支付流水号:" + _paycontext.PayParamter.terminal_trace);
            if (getOffilineStatus)
            {
                var _paymentService = _containerProvider.Resolve<AppPaymentService>();
                // The pending payment is cancelled before the mask closes and before the order
                // status is queried.
                _paymentService.CancelPay(false);
                _navManager.CloseMask("MaskHost");
                var orderStatus= _orderContext.QueryResult();
                // Settlement and the success view follow only when the order reports fully paid;
                // any other status just leaves the mask closed.
                if (orderStatus == PayEnums.PaymentStatus.FullyPaid)
                {
                    var payCommand = _containerProvider.Resolve<PayCommandManager>();
                    payCommand.OrderSettlement(true, false, false);
                    var jumpSuccess = _containerProvider.Resolve<JumpSuccess>();

                    var ls= _orderContext.GetPaySuccessFlowList();
                    // A null or empty list of successful payment flows skips the success view,
                    // even though settlement already ran.
                    if (ls != null && ls.Any())
                    {
                        jumpSuccess.ShowSuccessView(ls, true, false);
                    }
                }
            }
        }



        private DelegateCommand unPaidCmd;
        public ICommand UnPaidCmd => unPaidCmd ?? (unPaidCmd = new DelegateCommand(PerformUnPaidCmd));
        private void PerformUnPaidCmd()
        {
            // Only logs the trace and closes the mask; the order itself is not changed here.
            _logger.Info("订单流水" + _paycontext.PayParamter.terminal_trace + "顾客未支付");
            _navManager.CloseMask("MaskHost");

        }


        #endregion

    }
}
