/*
 * Code-behind for a user control whose constructor only loads its XAML markup; no behavior of its
 * own is added here.
 */
using Cashier.Main.ViewModels.Pay.Operate;
using System.Windows.Controls;

namespace Cashier.Main.Views.Pay.Operate
{
    /// <summary>
    /// ChangePriceView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangePriceView : UserControl
    {
        private ChangePriceViewModel _vm;
        public ChangePriceView()
        {
            InitializeComponent();
        }
    }
}
