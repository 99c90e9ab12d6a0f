/*
 * Backs the school error-order prompt. When the view is navigated to, it keeps the PaysContext
 * passed under "NavPayRequestInfo". The confirm command publishes that context through the
 * SchoolPayErrorOrder event. The cancel command returns to the school main view with NotPay set.
 * Both commands are created on first read and then reused.
 */
using Cashier.Main.Mask;
using Cashier.Main.Views.Pay.School;
using Cashier.Model.Pay.New;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System.Windows.Input;
using Cashier.Core.Event;

namespace Cashier.Main.ViewModels.Pay.School
{
    public class AddSchoolErrorOrderViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly NavManager _navManager;

        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Created on first access and cached in the backing field, so bindings always get the same
        /// command instance.
        /// </summary>
        public ICommand ConfirmCancelCmd => confirmCancelCmd ??= new DelegateCommand(PerformConfirmCancelCmd);

        public ICommand CancelCmd => cancelCmd ??= new DelegateCommand(PerformCancelCmd);

        private DelegateCommand confirmCancelCmd;

        private DelegateCommand cancelCmd;

        private PaysContext _payContext;

        public AddSchoolErrorOrderViewModel(IEventAggregator eventAggregator, NavManager navManager) : base(null)
        {
            _eventAggregator = eventAggregator;
            _navManager = navManager;
        }

        /// <summary>
        /// Returning true lets the region reuse this instance on later navigations, and each
        /// OnNavigatedTo overwrites the stored context.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The 'as' cast leaves _payContext null when the parameter is absent or of another
            // type, and confirm then publishes null.
            _payContext = navigationContext.Parameters["NavPayRequestInfo"] as PaysContext;
        }

        private void PerformCancelCmd()
        {
            NavigationParameters parameters = new NavigationParameters
            {
                { "NotPay", true }
            };
            // Navigates back within the mask host region and adds NotPay=true to the parameters
            // that SchoolMainView receives.
            _navManager.RequestNavigate<SchoolMainView>(Region.MaskHostRegion, parameters);
        }

        private void PerformConfirmCancelCmd()
        {
            // Publishes whatever context the last navigation supplied, and subscribers decide what
            // to do with it.
            _eventAggregator.GetEvent<SchoolPayErrorOrder>()
                .Publish(_payContext);
        }
    }
}
