/*
 * Gives the fresh-weight namespace a view model that only inherits from FW_MorePayViewModel,
 * forwarding its constructor dependencies to that base. All state and behavior come from the base
 * class.
 */
using Cashier.Interfaces.Pay;
using Cashier.Service.GroupBuy;
using Cashier.Service.Pay;
using Prism.Events;
using Prism.Ioc;
using Member = Cashier.Main.ViewModels.Member;
using Cashier.Interfaces;
using Prism.Regions;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Share;
using Cashier.Main.ViewModels.Pay.Home;

namespace Cashier.Main.ViewModels.FreshWeight
{
    /// <summary>
    /// It declares no members of its own, so adding behavior here means overriding or adding
    /// members on top of FW_MorePayViewModel.
    /// </summary>
    public class MorePayViewModel : FW_MorePayViewModel
    {
        /// <summary>
        /// All thirteen parameters go to the base constructor unchanged and in the same order, so
        /// any change to the base signature must be repeated here. Member.MemberViewModel is
        /// resolved through the Member alias among the using directives.
        /// </summary>
        public MorePayViewModel(IRegionManager regionManager,
                                IContainerProvider containerProvider,
                                OrderPreferentialViewModel orderPreferentialViewModel,
                                PayHomeViewModel payHomeViewModel,
                                IOperationCheck operationCheck,
                                IEventAggregator eventAggregator,
                                IDispatcherService dispatcherService,
                                PaymentOptionsService paymentOptionsService,
                                IAmountCalculator amountCalculator,
                                PayCommandManager payCommandManager,
                                NavManager navManager,
                                Member.MemberViewModel memberViewModel,
                                GroupBuyService groupBuyService) : base(regionManager, containerProvider, orderPreferentialViewModel, payHomeViewModel, operationCheck, eventAggregator, dispatcherService, paymentOptionsService, amountCalculator, payCommandManager, navManager, memberViewModel, groupBuyService)
        { }

    }

}
