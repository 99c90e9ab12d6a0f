/*
 * Code-behind whose only work is loading the view's XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.MemberView.New
{
    /// <summary>
    /// MemberCardView.xaml 的交互逻辑
    /// </summary>
    public partial class MemberCardView : UserControl
    {
        public MemberCardView()
        {
            InitializeComponent();
        }
    }
}
