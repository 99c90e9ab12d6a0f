/*
 * Code-behind for the make-up product picker that only loads its XAML.
 */
using System.Windows.Controls;

namespace Product.Main.Views.MakeUp
{
    /// <summary>
    /// MakeUpSelectProductView.xaml 的交互逻辑
    /// </summary>
    public partial class MakeUpSelectProductView : UserControl
    {
        public MakeUpSelectProductView()
        {
            InitializeComponent();
        }
    }
}
