/*
 * Code-behind for a user control that only loads its XAML.
 */
using System.Windows.Controls;


namespace Order.Main.Views.TakeOrder;

/// <summary>
/// AfterSaleOrderView.xaml 的交互逻辑
/// </summary>
public partial class AfterSaleOrderView : UserControl
{
	public AfterSaleOrderView()
	{
		InitializeComponent();
	}
}
