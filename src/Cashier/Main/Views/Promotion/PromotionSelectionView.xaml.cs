/*
 * Asks the view model to load when the root grid loads, and marks left-button presses handled on
 * the overlay and on the grid; the overlay handles the tunneling preview event, so its presses
 * stop before children or bubbling handlers see them.
 */
using Cashier.Main.ViewModels.Promotion;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Promotion
{
    public partial class PromotionSelectionView : UserControl
    {
        public PromotionSelectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// LoadCmd runs on every Loaded event, which WPF raises again if the element is removed and
        /// re-added to the visual tree.
        /// </summary>
        private void RootGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is PromotionSelectionViewModel vm)
            {
                vm.LoadCmd?.Execute(null);
            }
        }

        private void Overlay_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
