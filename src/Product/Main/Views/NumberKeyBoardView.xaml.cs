/*
 * Code-behind for a number keyboard overlay: any mouse press on the control asks a bound
 * NumberKeyBoardViewModel to close and stops the event from bubbling further.
 */
using Product.Main.ViewModel;
using System.Windows.Controls;
using System.Windows.Input;



namespace Product.Main.Views
{
    /// <summary>
    /// NumberKeyBoardView.xaml 的交互逻辑
    /// </summary>
    public partial class NumberKeyBoardView : UserControl
    {
        public NumberKeyBoardView()
        {
            InitializeComponent();
        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            (DataContext as NumberKeyBoardViewModel)?.Close();
            e.Handled = true;
        }
    }
}
