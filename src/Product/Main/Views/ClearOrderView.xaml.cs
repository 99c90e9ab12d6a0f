/*
 * Code-behind that only loads this view's XAML; it defines no event handlers.
 */
using System.Windows.Controls;

namespace Product.Main.Views
{
    /// <summary>
    /// ClearOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class ClearOrderView : UserControl
    {
        public ClearOrderView()
        {
            InitializeComponent();
        }
    }
}
