/*
 * View model for the offline-mode description screen; it only closes the mask host through
 * NavManager, and its navigation callbacks do nothing beyond allowing the instance to be reused.
 */
using Cashier.Main.Mask;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using Shared.Language.Strings;
using System.Windows.Input;

namespace Cashier.Main.ViewModels
{
    public class OfflineDescViewModel : BindableBase, INavigationAware
    {
        private readonly NavManager _navManager;

        /// <summary>
        /// The getter builds a new DelegateCommand on every read.
        /// </summary>
        public ICommand CloseCmd
        {
            get
            {
                return new DelegateCommand(OnClose);
            }
        }

        public OfflineDescViewModel(NavManager navManager)
        {
            _navManager = navManager;
        }

        private void OnClose()
        {
            _navManager.CloseMask("MaskHost");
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
        }
    }
}
