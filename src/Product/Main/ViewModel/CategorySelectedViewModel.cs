/*
 * View model for a category-selection view shown in the "MaskHost" navigation region. It exposes a
 * bindable collection of category nodes and a close command. The close command asks the region
 * manager to close the view. Navigating to it runs InitData.
 */
using Cashier.Common.Base;
using Cashier.Common.Util;
using Cashier.UIPro;
using Product.Core.Interfaces;
using Product.Model;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Product.Main.ViewModel
{
    public class CategorySelectedViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly INavRegionManager _navRegionManager;

        // collaction data

        private ObservableCollection<CategoryNodebyFirst> _categoryNodes;

        /// <summary>
        /// Static, so a value assigned here is shared by every instance of this view model and
        /// outlives any one view.
        /// </summary>
        public static Action<object> ResultCallback { get; set; }

        public ObservableCollection<CategoryNodebyFirst> CategoryNodes
        {
            get { return _categoryNodes; }
            set
            {
                // Skips SetProperty when the same collection instance is assigned again, so bound
                // views are not notified for a no-op.
                if (Equals(_categoryNodes, value))
                    return;
                SetProperty(ref _categoryNodes, value);
            }
        }

        private ICommand _closeCmd = null;

        public ICommand CloseCmd
        {
            get { return _closeCmd; }
            set
            {
                if (Equals(_closeCmd, value))
                {
                    return;
                }
                _closeCmd = value;
                OnPropertyChanged(nameof(CloseCmd));
            }
        }

        public CategorySelectedViewModel(INavRegionManager navRegionManager)
        {
            _navRegionManager = navRegionManager;
            // Created once in the constructor; the setter raises a change notification so bindings
            // made earlier still pick up the command.
            CloseCmd = new DelegateCommand(CloseMethod);
        }

        private void CloseMethod()
        {
            // Closes the view registered as "CategorySelectedView" in the "MaskHost" region, using
            // the injected region manager.
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "CategorySelectedView", true);
        }

        private void InitData()
        {

        }

        /// <summary>
        /// Returning true lets Prism reuse an existing instance for every navigation request
        /// instead of creating a new one.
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
            InitData();
        }
    }
}
