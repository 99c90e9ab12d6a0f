/*
 * Member login control that focuses its search box once loaded and, in OnPreProcessInput, runs its
 * own matching KeyBinding and cancels the key before the focused element sees it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Common;

namespace Member.Main.Views.RegisterLogin
{
    /// <summary>
    /// LoginMemberView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginMemberView : UserControl
    {
        public LoginMemberView()
        {
            InitializeComponent();
            Loaded += UserControl_Loaded;
        }

        private void OnPreProcessInput(object sender, PreProcessInputEventArgs e)
        {
            if (e.StagingItem.Input is not KeyEventArgs keyEvent) return;

            foreach (var item in InputBindings.OfType<KeyBinding>())
            {
                // Modifiers must match exactly: with Ctrl+Shift held, a binding for Ctrl+F does
                // not fire.
                if (keyEvent.Key == item.Key && Keyboard.Modifiers == item.Modifiers)
                {
                    item.Command?.Execute(item.CommandParameter);
                    e.Cancel();
                    return;
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is requested through the dispatcher so it happens after the current Loaded
            // processing has finished.
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                if (!SearchTextBox.IsFocused)
                {
                    SearchTextBox.Focus();
                }
            });
        }
    }
}
