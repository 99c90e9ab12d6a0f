/*
 * Code-behind for a user control whose constructor only loads its XAML.
 */
using System.Windows.Controls;


namespace Order.Main.Views;



/// <summary>
/// OrderRefundListView.xaml 的交互逻辑
/// </summary>
public partial class OrderRefundListView : UserControl
{
	public OrderRefundListView()
	{
		InitializeComponent();
	}
}
