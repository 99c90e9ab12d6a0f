/*
 * A menu overlay view shown in the "MaskHost" region, and closing it empties that whole region.
 * Clicking a menu button always closes the overlay. For most buttons the click first asks
 * DraveRioManager to close its drainage view, using the injected container. Left-button presses on
 * the inner grid are marked handled so they stop bubbling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.UI.Controls;
using Cashier.Common.Model;
using Prism.Regions;
using Cashier.Interfaces;
using Prism.Commands;
using Prism.Ioc;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Enums;
using Prism.Events;
using Cashier.Main.Mask;
using Cashier.Main.Business.DraveRio;

namespace Cashier.Main.Views.NavigationBar
{
    /// <summary>
    /// CategoryMenuView.xaml 的交互逻辑
    /// </summary>
    public partial class CategoryMenuView : UserControl
    {
        /// <summary>
        /// Close uses this region manager to empty the MaskHost region.
        /// </summary>
        private readonly IRegionManager _regionManager;
        private readonly NavManager _navManager;
        /// <summary>
        /// This container is passed to DraveRioManager.Instance when the drainage view is closed.
        /// </summary>
        private readonly IContainerProvider _containerProvider;
        public CategoryMenuView(IContainerProvider containerProvider, IRegionManager regionManager, NavManager navManager)
        {
            InitializeComponent();
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            _navManager = navManager;
        }

        private void Close_Click(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
        private void Close()
        {
            // RemoveAll clears every view in MaskHost, not only this menu. The Regions indexer
            // needs the region to be registered already.
            _regionManager.Regions["MaskHost"].RemoveAll();
        }

        /// <summary>
        /// Every button click closes the overlay. The DraveRio drainage view is closed first unless
        /// the tag is ShowLeftSidebar or the content equals MenuType.积分's description.
        /// </summary>
        private void CustomButton_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as CustomRadionButton;
            var customRadionButton = sender as CustomRadionButton;
            // If the sender is not a CustomRadionButton, tag and content are both null. Both
            // inequality checks then pass, so the drainage view is closed for that sender too.
            var tag = (sender as CustomRadionButton)?.Tag?.ToString();
            var content = btn?.Content?.ToString();

            if (tag != "ShowLeftSidebar" && content != MenuType.积分.GetDescription())
            {
                DraveRioManager.Instance.CloseDraveRioDrainageView(_containerProvider);
            }
            
            Close();
        }

        /// <summary>
        /// Marking the press handled stops it from bubbling, so ancestor elements' handlers don't
        /// receive clicks made inside this grid.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }





    }
}
