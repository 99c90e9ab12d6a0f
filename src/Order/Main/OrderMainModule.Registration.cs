/*
 * Prism module registration for the order pages: the services as container singletons, the pages
 * for region navigation and three dialogs for the dialog service.
 */
using Order.Core.Interfaces;
using Order.Main.Service;
using Order.Main.Views;
using Order.Main.Views.TakeOrder;
using Order.Service;
using Prism.Ioc;

namespace Order.Main
{
    public partial class OrderMainModule
    {
        /// <summary>
        /// Registers the views navigated to and the dialogs shown by name, and the services whose
        /// state (current order, take-order events, call-number queue) the pages share.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<OrderService>();
            containerRegistry.RegisterSingleton<AppOrderService>();
            // The interface resolves the concrete singleton, so code that asks for
            // IAppOrderService and code that asks for AppOrderService share one instance and its
            // state.
            containerRegistry.RegisterSingleton<IAppOrderService>(c => c.Resolve<AppOrderService>());
            containerRegistry.RegisterSingleton<TakeOrderService>();
            // Same pattern here: ITakeOrderService and TakeOrderService give one shared instance.
            containerRegistry.RegisterSingleton<ITakeOrderService>(c => c.Resolve<TakeOrderService>());
            // This service is registered only under its interface.
            containerRegistry.RegisterSingleton<ITakeOrderIotService, TakeOrderIotService>();
            containerRegistry.RegisterSingleton<CallNumberQueueService>();

            // Each page is registered under its class name, which is the name navigation requests
            // must use.
            containerRegistry.RegisterForNavigation<OrderMainView>();
            containerRegistry.RegisterForNavigation<StoreOrderView>();
            containerRegistry.RegisterForNavigation<TakeoutOrderView>();
            containerRegistry.RegisterForNavigation<OrderRefundView>();
            containerRegistry.RegisterForNavigation<OrderFilteringView>();
            containerRegistry.RegisterForNavigation<PendingPayOrderView>();
            containerRegistry.RegisterForNavigation<TakingOrderMainView>();
            containerRegistry.RegisterForNavigation<TakeOrderRefundView>();
            containerRegistry.RegisterForNavigation<AfterSaleOrderView>();
            containerRegistry.RegisterForNavigation<AfterSaleOrderApproveRefundView>();
            containerRegistry.RegisterForNavigation<AfterSaleOrderRejectRefundView>();
            containerRegistry.RegisterForNavigation<ThumbnailView>();

            // Dialogs are shown through the dialog service by class name rather than navigated to
            // in a region.
            containerRegistry.RegisterDialog<OrderRefundPwdCheckView>();
            containerRegistry.RegisterDialog<OrderRefundListView>();
            containerRegistry.RegisterDialog<SelectedDateTimeView>();
        }
    }
}
