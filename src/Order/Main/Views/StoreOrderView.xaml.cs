/*
 * Code-behind that focuses the searchText element after each render, queued at application-idle
 * priority so pending layout and input work finishes first.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;


namespace Order.Main.Views;



/// <summary>
/// StoreOrderView.xaml 的交互逻辑
/// </summary>
public partial class StoreOrderView : UserControl
{
	public StoreOrderView()
	{
		InitializeComponent();
	}

	protected override void OnRender(DrawingContext drawingContext)
	{
		Dispatcher.BeginInvoke(() =>
		{
			searchText.Focus();
		}, DispatcherPriority.ApplicationIdle);
		base.OnRender(drawingContext);
	}
}
