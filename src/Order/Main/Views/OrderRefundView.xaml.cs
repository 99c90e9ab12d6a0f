/*
 * Code-behind that moves keyboard focus to the search element after the control is drawn.
 */
using HandyControl.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Order.Main.Views;



/// <summary>
/// OrderRefundView.xaml 的交互逻辑
/// </summary>
public partial class OrderRefundView : UserControl
{
	public OrderRefundView()
	{
		InitializeComponent();
	}

	protected override void OnRender(DrawingContext drawingContext)
	{
		// Queued at application-idle priority, so focus is set after pending layout and input
		// work.
		Dispatcher.BeginInvoke(() =>
		{
			search.Focus();
		}, DispatcherPriority.ApplicationIdle);
		base.OnRender(drawingContext);
	}
}
