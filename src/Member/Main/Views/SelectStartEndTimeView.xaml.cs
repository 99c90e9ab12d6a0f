/*
 * Loads the control's XAML and keeps left-button releases inside its grid from bubbling up.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Member.Main.ViewModels;
using Member.Main.ViewModels.RegisterLogin;

namespace Member.Main.Views
{
    /// <summary>
    /// SelectStartEndTimeView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectStartEndTimeView: UserControl
    {
        public SelectStartEndTimeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting Handled means ancestor MouseLeftButtonUp handlers run only if registered with
        /// handledEventsToo.
        /// </summary>
        private void Grid_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
