/*
 * Code-behind for a user control that only loads its XAML.
 */
using System.Windows.Controls;


namespace Order.Main.Views;



/// <summary>
/// OrderMainView.xaml 的交互逻辑
/// </summary>
public partial class OrderMainView : UserControl
{
	public OrderMainView()
	{
		InitializeComponent();
	}
}
