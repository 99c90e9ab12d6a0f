/*
 * Code-behind for this view: it marks left mouse-button presses on its grid as handled, so they
 * stop bubbling to ancestor elements.
 */
namespace Product.Main.Views
{
    /// <summary>
    /// ProductCategoryTypeView.xaml 的交互逻辑
    /// </summary>
    public partial class ProductCategoryTypeView
    {
        public ProductCategoryTypeView()
        {
            InitializeComponent();
        }
        private void Grid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
