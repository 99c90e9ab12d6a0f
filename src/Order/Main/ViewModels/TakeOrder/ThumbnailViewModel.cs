/*
 * Holds a URL string for the thumbnail view and a command that closes that view. Prism navigation
 * supplies the URL through the "url" parameter in OnNavigatedTo. The close command asks the
 * navigation region manager to close "ThumbnailView" in the "MaskHost" region.
 */
using Prism.Commands;
using Prism.Regions;
using Product.Core.Interfaces;
using System.Windows.Input;

namespace Order.Main.ViewModels.TakeOrder
{
    public class ThumbnailViewModel : OrderBindableBase, INavigationAware
    {
        public string Url
        {
            get => url;
            set
            {
                // Ordinal comparison skips the change notification when the same text is set
                // again.
                if (string.Equals(url , value , StringComparison.Ordinal)) return;
                url = value;
                OnPropertyChanged(nameof(Url));
            }
        }

        public ICommand CloseCommand
        {
            get => _CloseCommand;
            set
            {
                if (Equals(_CloseCommand, value)) return;
                _CloseCommand = value;
                OnPropertyChanged(nameof(CloseCommand));
            }
        }
        private string url;
        private ICommand _CloseCommand;
        private IRegionManager _regionManager;
        private readonly INavRegionManager _navRegionManager;
        public ThumbnailViewModel(IRegionManager regionManager, INavRegionManager navRegionManager)
        {
            _regionManager = regionManager;
            _navRegionManager = navRegionManager;
            CloseCommand = new DelegateCommand(CloseMethod);
        }

        private void CloseMethod()
        {
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "ThumbnailView", false);
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to the view, so
        /// OnNavigatedTo replaces Url each time.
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
            // Expects a "url" entry in the navigation parameters.
            Url = navigationContext.Parameters["url"].ToString();
        }
    }
}
