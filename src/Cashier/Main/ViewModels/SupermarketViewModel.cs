/*
 * View model for the supermarket checkout page, used as a Prism navigation target that reuses its
 * instance. Arriving loads the pay-home view into SuperMarket_Right and the shopping cart into
 * MianShoppingCartRegion through NavManager, then publishes the home hotkey load event. Leaving
 * publishes the unload event.
 */
using System.Windows.Controls;
using Cashier.Core.Event;
using Cashier.Main.Mask;
using Cashier.Main.Views.Goods;
using Cashier.Main.Views.Pay.Home;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;

namespace Cashier.Main.ViewModels
{
    public class SupermarketViewModel : BindableBase, INavigationAware
    {
        #region 页面属性
        //Prism
        private readonly IRegionManager _regionManager;
        private readonly NavManager _navManager;
        private readonly IEventAggregator _eventAggregator;

        private double _secondaryWidth;
        public double SecondaryWidth
        {
            get => _secondaryWidth;
            set
            {
                // Exact double comparison: only an identical width skips the notification.
                if (_secondaryWidth == value)
                {
                    return;
                }
                _secondaryWidth = value;
                RaisePropertyChanged(nameof(SecondaryWidth));
            }
        }
        #endregion 页面属性
        #region 命令
        /// <summary>
        /// 初始化加载
        /// </summary>
        public DelegateCommand<UserControl> LoadedCmd { get; }
        #endregion

        public SupermarketViewModel( IRegionManager regionManager,NavManager navManager, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _navManager = navManager;
            _eventAggregator = eventAggregator;
            // Built eagerly in the constructor, unlike the lazy commands of CyBaseViewModel; the
            // loaded control is passed to OnLoaded, which does nothing with it.
            LoadedCmd = new DelegateCommand<UserControl>(OnLoaded);
        }
        #region 初始化完成事件
        /// <summary>
        /// 窗口加载完成
        /// </summary>
        private void OnLoaded(UserControl win)
        {
        }
        #endregion
        /// <summary>
        /// Returning true makes Prism reuse this instance instead of creating a new one on each
        /// navigation.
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
            _navManager.RequestNavigate<PayHomeView>("SuperMarket_Right");
            _navManager.RequestNavigate<ShoppingCartView>("MianShoppingCartRegion");
            // Published after both regions have been requested, pairing with the unload event sent
            // from OnNavigatedFrom.
            _eventAggregator.GetEvent<HomeHotHeyLoadEvent>().Publish();
        }
    }
}
