/*
 * Code-behind for a user control that does nothing beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace Order.Main.Views;



/// <summary>
/// OrderRefundPwdCheckView.xaml 的交互逻辑
/// </summary>
public partial class OrderRefundPwdCheckView : UserControl
{
	public OrderRefundPwdCheckView()
	{
		InitializeComponent();
	}
}
