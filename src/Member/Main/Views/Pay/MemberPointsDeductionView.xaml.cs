/*
 * Loads the control's XAML and swallows left-button presses on its grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Member.Main.Views.Pay
{
    /// <summary>
    /// MemberPointsDeductionView.xaml 的交互逻辑
    /// </summary>
    public partial class MemberPointsDeductionView : UserControl
    {
        public MemberPointsDeductionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Marking the press handled stops it from bubbling to ancestors' MouseLeftButtonDown
        /// handlers registered without handledEventsToo.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
