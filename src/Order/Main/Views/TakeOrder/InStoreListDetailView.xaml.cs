/*
 * Code-behind for a user control whose constructor only loads its XAML.
 */
using System.Windows.Controls;


namespace Order.Main.Views.TakeOrder;

/// <summary>
/// InStoreListDetailView.xaml 的交互逻辑
/// </summary>
public partial class InStoreListDetailView : UserControl
{
	public InStoreListDetailView()
	{
		InitializeComponent();
	}
}
