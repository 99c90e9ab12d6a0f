/*
 * Dialog window that collects an activation string through the Activation dependency property and
 * carries a Prism region manager in TRegionManager. Its two button handlers close it by setting
 * DialogResult to true or false, and pressing Enter in the text box raises ActivateButton's Click
 * so both paths run the same handlers. When the window closes, the region manager attached to
 * KeyboardRegionHost is cleared.
 */
using System.Windows;
using System.Windows.Controls;
using Prism.Regions;
using Cashier.UI.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.AIRecognition
{
    /// <summary>
    /// AIActivation.xaml 的交互逻辑
    /// </summary>
    public partial class AIActivation : XWindow
    {
        public string Activation
        {
            get { return (string)GetValue(ActivationProperty); }
            set { SetValue(ActivationProperty, value); }
        }
        /// <summary>
        /// Registered without metadata, so Activation is null until the binding or caller sets it.
        /// </summary>
        public static readonly DependencyProperty ActivationProperty =
            DependencyProperty.Register("Activation", typeof(string), typeof(AIActivation));

        public IRegionManager TRegionManager
        {
            get { return (IRegionManager)GetValue(IRegionManagerProperty); }
            set { SetValue(IRegionManagerProperty, value); }
        }
        /// <summary>
        /// The field name differs from the registered name "TRegionManager"; bindings and XAML must
        /// use the registered name.
        /// </summary>
        public static readonly DependencyProperty IRegionManagerProperty =
            DependencyProperty.Register("TRegionManager", typeof(IRegionManager), typeof(AIActivation));

        public AIActivation()
        {
            InitializeComponent();
            this.Closed += ErrorOrderView_Closed;
        }

        private void ErrorOrderView_Closed(object sender, System.EventArgs e)
        {
            // Detaches the Prism region manager from KeyboardRegionHost on close, so that host no
            // longer carries it once the window is gone.
            RegionManager.SetRegionManager(this.KeyboardRegionHost, null);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // In WPF, setting DialogResult on a window opened with ShowDialog closes it and makes
            // ShowDialog return this value.
            DialogResult = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ActivationTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // A synthetic Click reaches the same Click handlers as a real press of
                // ActivateButton.
                this.ActivateButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
        }
    }
}
