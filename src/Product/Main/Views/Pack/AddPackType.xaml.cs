/*
 * Code-behind for the add-pack-type view that only loads its XAML.
 */
using System.Windows.Controls;

namespace Product.Main.Views.Pack
{
    /// <summary>
    /// AddPackType.xaml 的交互逻辑
    /// </summary>
    public partial class AddPackType : UserControl
    {
        public AddPackType()
        {
            InitializeComponent();
        }
    }
}
