/*
 * Code-behind for the add-type picker that only loads its XAML.
 */
using System.Windows.Controls;

namespace Product.Main.Views.Pack
{
    /// <summary>
    /// SelectAddType.xaml 的交互逻辑
    /// </summary>
    public partial class SelectAddType : UserControl
    {
        public SelectAddType()
        {
            InitializeComponent();
        }
    }
}
