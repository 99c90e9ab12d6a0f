/*
 * Shows the screen after a terminal activation succeeds and closes it when the user confirms.
 * ActivateMainViewModel navigates the PayResultRegion here after a successful activation.
 */
using Cashier.Main.Mask;
using Prism.Commands;
using Prism.Regions;

namespace Cashier.Main.ViewModels.Activation
{
    public class ActivatSuccessViewModel : INavigationAware
    {
        private readonly NavManager _navManager;
        public DelegateCommand CloseCommand { get; set; }
        public ActivatSuccessViewModel(NavManager navManager)
        {
            _navManager = navManager;
            CloseCommand = new DelegateCommand(Close);
        }
       
        private void Close()
        {
            // Removes this view from PayResultRegion, the region the activation screen navigated
            // it into.
            _navManager.CloseNavMaskHostRegion("PayResultRegion", nameof(Views.Activation.ActivatSuccessView), true);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {

        }

       
    }
}
