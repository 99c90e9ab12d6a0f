/*
 * Hides a carousel's page panel once the carousel loads, and closes the view through its view
 * model when the grid is pressed. Presses on the border are marked handled, so they stop bubbling
 * at the border.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Cashier.Main.Views.Promotion
{
    public partial class PromotionGuidanceView : UserControl
    {
        public PromotionGuidanceView()
        {
            InitializeComponent();
        }
        private void Carousel_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Control control)
            {
                // The part is looked up by name in the applied control template; if the template
                // has no element with that name, the pattern match fails and nothing is hidden.
                if (control.Template.FindName("PART_PanelPage", control) is UIElement panelPage)
                {
                    panelPage.Visibility = Visibility.Collapsed; // Hides the panel
                }
            }
        }
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (DataContext is ViewModels.Promotion.PromotionGuidanceViewModel vm)
            {
                // A DataContext of another type, or a null CloseCommand, makes this a no-op.
                vm.CloseCommand?.Execute(null);
            }
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
