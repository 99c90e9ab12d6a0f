/*
 * View model for the fresh-weigh page, used as a Prism navigation target. Arriving fills its two
 * sub-regions with the goods-selection and shopping-cart views through NavManager and then
 * publishes the home hotkey load event. Leaving publishes the matching unload event.
 */
using Cashier.Core.Event;
using Cashier.Main.Mask;
using Cashier.Main.Views.FreshWeight;
using Prism.Events;
using Prism.Regions;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// 生鲜称重
    /// </summary>
    public class FreshWeightViewModel : MiveDorViewModelBase, INavigationAware
    {
        private double _secondaryWidth;

        public double SecondaryWidth
        {
            get => _secondaryWidth;
            set
            {
                if (_secondaryWidth == value)
                {
                    return;
                }
                _secondaryWidth = value;
                RaisePropertyChanged(nameof(SecondaryWidth));
            }
        }

        private readonly IRegionManager _regionManager;
        private readonly NavManager _navManager;
        private readonly IEventAggregator _eventAggregator;

        public FreshWeightViewModel(IRegionManager regionManager, NavManager navManager,
            IEventAggregator eventAggregator) : base(null)
        {
            _regionManager = regionManager;
            _navManager = navManager;
            _eventAggregator = eventAggregator;
        }


        /// <summary>
        /// Returning true lets Prism reuse this existing instance when the page is navigated to
        /// again.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<HomeHotHeyUnLoadEvent>().Publish();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _navManager.RequestNavigate<FW_SelectGoodsView>("FreshWeight_SelectGoods");
            _navManager.RequestNavigate<FW_ShoppingCartView>("FreshWeight_ShoppingCartRegion");
            // Published after both sub-regions have been requested, mirroring the unload event
            // sent from OnNavigatedFrom.
            _eventAggregator.GetEvent<HomeHotHeyLoadEvent>().Publish();
        }
    }
}
