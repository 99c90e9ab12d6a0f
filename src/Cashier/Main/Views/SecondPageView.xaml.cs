/*
 * A sub-page frame whose back action, from a button or the Enter key, closes the sub-content shown
 * by the shell. Before closing, it asks the first active view in SecondWorkRegion whether leaving
 * is allowed, if that view's data context implements IPreValidateExit. The close path runs only
 * when the frame has no data context or the back button has no command; otherwise the handler does
 * nothing.
 */
using Cashier.Interfaces;
using Cashier.Main.ViewModels;
using Cashier.UI;
using Prism.Commands;
using Prism.Regions;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// SecondPageView.xaml 的交互逻辑
    /// </summary>
    public partial class SecondPageView : UserControl
    {
        public static readonly DependencyProperty SecondTitleProperty =
          DependencyProperty.Register("SecondTitle", typeof(string),
          typeof(SecondPageView), new PropertyMetadata(""));

        public SecondPageView()
        {
            InitializeComponent();
            // Enter calls the click handler with null arguments, which is safe because the handler
            // reads neither argument.
            var key = new KeyBinding
            {
                Command = new DelegateCommand(() =>
                {
                    CustomButton_Click(null, null);

                }),
                Key = Key.Enter
            };

            this.InputBindings.Add(key);
            this.Loaded += SecondPageView_Loaded;
        }
        private void SecondPageView_Loaded(object sender, RoutedEventArgs e)
        {
            // The Enter binding fires only while focus is inside this control, and Focus() fails
            // on a non-focusable element.
            this.Focusable = true;
            this.Focus();
        }
        public string SecondTitle
        {
            get { return (string)GetValue(SecondTitleProperty); }
            set { SetValue(SecondTitleProperty, value); }
        }

        private void CustomButton_Click(object sender, RoutedEventArgs e)
        {

            if (this.DataContext == null || backBtn.Command == null)
            {
                var regionManager = Infrastructure.GlobalContainer
                .Resolve<IRegionManager>();

                // Takes the first active UserControl in the region; if there is none, no exit
                // check is made and the sub-content closes anyway.
                var userControl = (regionManager.Regions["SecondWorkRegion"].ActiveViews).OfType<UserControl>().FirstOrDefault();

                if (userControl != null && userControl.DataContext != null)
                {
                    if (userControl.DataContext is IPreValidateExit r)
                    {
                        if (!r.ValidateExit())
                        {
                            return;
                        }
                    }
                }
                ((Pos)Pos.Instance).ShellViewModel.CloseSubContent();
            }

        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
