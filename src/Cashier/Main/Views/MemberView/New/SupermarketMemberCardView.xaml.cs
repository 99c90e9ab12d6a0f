/*
 * Code-behind whose only work is loading the view's XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.MemberView.New
{
    /// <summary>
    /// SupermarketMemberCardView.xaml 的交互逻辑
    /// </summary>
    public partial class SupermarketMemberCardView : UserControl
    {
        public SupermarketMemberCardView()
        {
            InitializeComponent();
        }
    }
}
