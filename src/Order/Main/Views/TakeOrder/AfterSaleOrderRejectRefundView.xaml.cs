/*
 * Code-behind whose border marks left clicks handled, so those clicks stop bubbling to the
 * handlers of outer elements.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Order.Main.Views.TakeOrder;

/// <summary>
/// AfterSaleOrderRejectRefundView.xaml 的交互逻辑
/// </summary>
public partial class AfterSaleOrderRejectRefundView : UserControl
{
	public AfterSaleOrderRejectRefundView()
	{
		InitializeComponent();
	}

	private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		e.Handled = true;
	}
}
