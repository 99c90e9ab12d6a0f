/*
 * Code-behind that moves keyboard focus to the card-number box each time the control loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Member.Main.Views.CardOperation
{
    public partial class SendCardView : UserControl
    {
        public SendCardView()
        {
            InitializeComponent();

            this.Loaded += UserControl_Loaded;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs later on the dispatcher, after the current load pass, so the focus call happens
            // once the box is ready; it is skipped if the box already has focus.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (!CardNoTextBox.IsFocused)
                {
                    CardNoTextBox.Focus();
                }
            }));
        }
    }
}
