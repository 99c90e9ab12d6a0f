/*
 * Code-behind for a batch product-adding view that manages keyboard focus and the visibility of
 * two search buttons. Focusing the search text box shows the buttons and calls OpenSearch. The
 * close button hides them, sends focus back to the checkbox and calls CloseSearch.
 */
using Product.Main.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
namespace Product.Main.Views
{
    /// <summary>
    ///     Interaction logic for BatchAddProductView.xaml
    /// </summary>
    public partial class BatchAddProductView : UserControl
    {
        private BatchAddProductViewModel viewModel;
        public BatchAddProductView()
        {
            InitializeComponent();
            // Read once, here in the constructor; the click and focus handlers below use this
            // reference rather than reading DataContext again.
            viewModel = DataContext as BatchAddProductViewModel;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Queued at ApplicationIdle so focus moves after layout completes. This runs on every
            // arrange pass, but leaves focus alone while a text box is being edited.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                if (!(Keyboard.FocusedElement is TextBox))
                    checkbox.Focus();
            }), DispatcherPriority.ApplicationIdle);
            return base.ArrangeOverride(arrangeBounds);
        }

        private void closebutton_Click(object sender, RoutedEventArgs e)
        {
            seachbutton.Visibility = Visibility.Collapsed;
            closebutton.Visibility = Visibility.Collapsed;
            // Deferred to ApplicationIdle so focus moves only after layout has settled with the
            // buttons collapsed.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                checkbox.Focus();
            }), DispatcherPriority.ApplicationIdle);

            viewModel.CloseSearch();
        }

        private void SearchText_GotFocus(object sender, RoutedEventArgs e)
        {
            // Reacts only when this text box itself holds focus.
            if ((sender as TextBox).IsFocused)
            {
                seachbutton.Visibility = Visibility.Visible;
                closebutton.Visibility = Visibility.Visible;
                viewModel.OpenSearch();
            }
        }
    }
}
