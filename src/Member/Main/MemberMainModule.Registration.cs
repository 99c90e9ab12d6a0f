/*
 * Prism module registration for the member pages: one shared member service, a region navigator
 * implemented in the Product namespace, the navigable member views and one dialog.
 */
using Member.Main.Views.Right;
using Member.Main.Views.RegisterLogin;
using Member.Main.Views.Pay;
using Member.Main.Views.MemberReport;
using Member.Main.Views;
using Member.Main.Services;
using Member.Main.Views.CardOperation;
using Member.Main.CommonHelper;
using Member.Share.Servers;
using Prism.Ioc;

namespace Member.Main
{
    public partial class MemberMainModule
    {
        /// <summary>
        /// Registers the member service (one instance for the interface and the class), the
        /// member pages' region navigator and the views the member pages navigate to or open as dialogs by name.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<MemberService>();
            // The interface resolves the class registration, so both names give the same instance
            // and state. Registering the interface with its own implementation type would create a
            // second instance.
            containerRegistry.RegisterSingleton<IMemberService>(c => c.Resolve<MemberService>());
            // Every resolve of INavRegionManager in the container gets this one navigator.
            containerRegistry.RegisterSingleton<INavRegionManager, global::Product.Main.CommonHelper.NavRegionManager>();

            // Each view is registered under its class name, so navigation requests must use
            // exactly that name, such as LoginMemberView.
            containerRegistry.RegisterForNavigation<MemberDataView>();
            containerRegistry.RegisterForNavigation<MemberListView>();
            containerRegistry.RegisterForNavigation<MemberRechargeTradeView>();
            containerRegistry.RegisterForNavigation<MemberBalanceTradeView>();
            containerRegistry.RegisterForNavigation<MemberScoreTradeView>();
            containerRegistry.RegisterForNavigation<MemberBasicInfoView>();
            containerRegistry.RegisterForNavigation<MemberBalanceManualView>();
            containerRegistry.RegisterForNavigation<MemberBalanceManualMinView>();
            containerRegistry.RegisterForNavigation<MemberInfoEditView>();
            containerRegistry.RegisterForNavigation<MemberScoreInfoView>();
            containerRegistry.RegisterForNavigation<MemberStoredInfoView>();
            containerRegistry.RegisterForNavigation<MemberTradeInfoView>();
            containerRegistry.RegisterForNavigation<MemberRechargeView>();
            containerRegistry.RegisterForNavigation<MemberRechargeResultView>();
            containerRegistry.RegisterForNavigation<MemberScanView>();
            containerRegistry.RegisterForNavigation<MemberScanPayPendingView>();
            containerRegistry.RegisterForNavigation<ExchangeCardView>();
            containerRegistry.RegisterForNavigation<SendCardView>();
            containerRegistry.RegisterForNavigation<MemberPointsDeductionView>();
            containerRegistry.RegisterForNavigation<RegisterMemberTabView>();
            containerRegistry.RegisterForNavigation<LoginMemberView>();
            containerRegistry.RegisterForNavigation<PhoneRegisterMemberView>();
            containerRegistry.RegisterForNavigation<ScanQrCodeRegisterMemberView>();
            containerRegistry.RegisterForNavigation<ScanQrCodeGuideView>();
            containerRegistry.RegisterForNavigation<MemberSelectDateTimeView>();

            // Dialogs are opened through the dialog service by name rather than navigated to in a
            // region.
            containerRegistry.RegisterDialog<MR_LoginShowSwitchView>();
        }
    }
}
