/*
 * Code-behind that runs the view model's close command when a left click reaches the control.
 * Clicks inside the inner grid are marked handled first.
 */
using Order.Main.ViewModels;
using System.Windows.Controls;

namespace Order.Main.Views;



/// <summary>
/// PendingPayOrderView.xaml 的交互逻辑
/// </summary>
public partial class PendingPayOrderView : UserControl
{
	public PendingPayOrderView()
	{
		InitializeComponent();
	}

	private void Grid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		e.Handled = true;
	}

	private void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		// There is no original-source check, so any unhandled click that reaches the control
		// closes it.
		if (DataContext is PendingPayOrderViewModel vm)
		{
			vm.CloseCmd.Execute();
		}
	}
}
