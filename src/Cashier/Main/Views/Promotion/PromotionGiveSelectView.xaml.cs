/*
 * A gift-product picker that passes clicks to its PromotionGiveSelectViewModel. When the clicked
 * element's DataContext is a GiftProductItem, that item goes to AddGiveProductCmd or
 * DeleteGiveProductCmd. A press on the overlay runs CloseCommand. The grid handler marks presses
 * handled so they stop bubbling at the grid.
 */
using Cashier.Main.ViewModels.Promotion;
using Cashier.Model.Promotion;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Promotion
{
    public partial class PromotionGiveSelectView : UserControl
    {
        public PromotionGiveSelectView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Preview events tunnel from the root before the matching bubbling event, and both share
        /// one Handled flag. Marking the press handled here therefore also stops
        /// MouseLeftButtonDown handlers on elements inside the overlay.
        /// </summary>
        private void Overlay_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (this.DataContext is PromotionGiveSelectViewModel viewModel)
            {
                viewModel.CloseCommand?.Execute(null);
            }
        }

        /// <summary>
        /// The item is taken from the sender's DataContext. If the sender is not a
        /// FrameworkElement, or its context is not a GiftProductItem, the event is left unhandled
        /// and keeps bubbling.
        /// </summary>
        private void RuleProductItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var rectangleRadioButton = sender as FrameworkElement;
            if (rectangleRadioButton != null)
            {
                var giftProductItem = rectangleRadioButton.DataContext as GiftProductItem;
                if (giftProductItem != null)
                {
                    if (this.DataContext is PromotionGiveSelectViewModel viewModel)
                    {
                        viewModel.AddGiveProductCmd?.Execute(giftProductItem);
                    }
                    // This is set even when the view model or the command is missing, so a click
                    // that resolved to an item never reaches outer handlers.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Uses the same lookup as RuleProductItem_MouseLeftButtonUp, but passes the item to
        /// DeleteGiveProductCmd.
        /// </summary>
        private void DeleteItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var rectangleRadioButton = sender as FrameworkElement;
            if (rectangleRadioButton != null)
            {
                var giftProductItem = rectangleRadioButton.DataContext as GiftProductItem;
                if (giftProductItem != null)
                {
                    if (this.DataContext is PromotionGiveSelectViewModel viewModel)
                    {
                        viewModel.DeleteGiveProductCmd?.Execute(giftProductItem);
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Stops presses inside the grid from bubbling to handlers on parent elements.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
