/*
 * Code-behind whose border marks left clicks handled, so clicks inside it stop bubbling to the
 * handlers of enclosing elements.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Order.Main.Views.TakeOrder;

/// <summary>
/// AfterSaleOrderApproveRefundView.xaml 的交互逻辑
/// </summary>
public partial class AfterSaleOrderApproveRefundView : UserControl
{
	public AfterSaleOrderApproveRefundView()
	{
		InitializeComponent();
	}

	private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		e.Handled = true;
	}
}
