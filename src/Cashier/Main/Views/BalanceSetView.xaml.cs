/*
 * Code-behind for BalanceSetView that only loads its XAML layout, with no logic of its own.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// BalanceSetView.xaml 的交互逻辑
    /// </summary>
    public partial class BalanceSetView : UserControl
    {
        public BalanceSetView()
        {
            InitializeComponent();
        }
    }
}
