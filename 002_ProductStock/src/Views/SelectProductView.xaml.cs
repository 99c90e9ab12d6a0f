using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// 选择商品 dialog: categories on the left, the products of the picked category on the right.
    /// </summary>
    public partial class SelectProductView : UserControl
    {
        public SelectProductView()
        {
            InitializeComponent();
        }
    }
}
