/*
 * Phone registration control that focuses the phone box once loaded and, in OnPreProcessInput,
 * swallows Enter and otherwise runs any matching KeyBinding of its own.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Common;

namespace Member.Main.Views.RegisterLogin
{
    /// <summary>
    /// PhoneRegisterMemberView.xaml 的交互逻辑
    /// </summary>
    public partial class PhoneRegisterMemberView : UserControl
    {
        public PhoneRegisterMemberView()
        {
            InitializeComponent();
            Loaded += UserControl_Loaded;
        }

        private void OnPreProcessInput(object sender, PreProcessInputEventArgs e)
        {
            if (e.StagingItem.Input is not KeyEventArgs keyEvent) return;

            // This check comes before the binding loop, so even a KeyBinding on Enter never fires
            // here.
            if (keyEvent.Key == Key.Enter)
            {
                e.Cancel();
                return;//不允许手动输入卡号   输入或者扫描均无效果
            }

            foreach (var item in InputBindings.OfType<KeyBinding>())
            {
                // Exact modifier match: a Ctrl binding ignores a key pressed with Ctrl+Alt; after
                // a match the input is cancelled so the focused box never sees it.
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
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                if (!txtPhone.IsFocused)
                {
                    txtPhone.Focus();
                }
            });
        }
    }
}
