/*
 * Code-behind for a user control; its grid handler marks left mouse presses handled so they stop
 * bubbling to ancestor elements.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Cashier.Main.Views.AIHelper;

/// <summary>
/// AIVIew.xaml 的交互逻辑
/// </summary>
public partial class AIVIew : UserControl
{
	public AIVIew()
	{
		InitializeComponent();
	}

	private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		e.Handled = true;
	}
}
