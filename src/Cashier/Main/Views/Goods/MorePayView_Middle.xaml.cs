/*
 * Code-behind whose only work is loading the control's XAML-defined layout in the constructor; it
 * holds no state or handlers.
 */
using Cashier.Main.ViewModels.Goods;
using System.Windows;
using System.Windows.Controls;
using Cashier.Infrastructure.Global;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// MorePayView_Middle.xaml 的交互逻辑
    /// </summary>
    public partial class MorePayView_Middle : UserControl
    {
        public MorePayView_Middle()
        {
            InitializeComponent();
        }
    }
}
