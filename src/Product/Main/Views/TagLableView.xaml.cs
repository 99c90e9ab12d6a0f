/*
 * Code-behind for this view: it marks left mouse-button presses on its grid as handled, so they
 * stop bubbling upward.
 */
namespace Product.Main.Views
{
    /// <summary>
    /// TagLableView.xaml 的交互逻辑
    /// </summary>
    public partial class TagLableView
    {
        public TagLableView()
        {
            InitializeComponent();
        }

        private void grid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
