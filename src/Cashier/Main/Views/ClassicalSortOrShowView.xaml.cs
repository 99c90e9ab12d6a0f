/*
 * Code-behind for ClassicalSortOrShowView that only loads its XAML layout and adds no logic.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// ClassicalSortOrShowView.xaml 的交互逻辑
    /// </summary>
    public partial class ClassicalSortOrShowView : System.Windows.Controls.UserControl
    {
        public ClassicalSortOrShowView()
        {
            InitializeComponent();
        }
    }
}
