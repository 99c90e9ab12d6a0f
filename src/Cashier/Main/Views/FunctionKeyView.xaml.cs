/*
 * Code-behind for FunctionKeyView that only loads its XAML layout, with no logic of its own.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// FunctionKeyView.xaml 的交互逻辑
    /// </summary>
    public partial class FunctionKeyView : UserControl
    {
        public FunctionKeyView()
        {
            InitializeComponent();
        }
    }
}
