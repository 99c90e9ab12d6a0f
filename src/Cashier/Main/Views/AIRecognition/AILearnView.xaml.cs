/*
 * Code-behind for a user control; marking ManipulationBoundaryFeedback handled stops WPF from
 * nudging the whole window when touch scrolling reaches an end.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.AIRecognition;

/// <summary>
/// AILearnView.xaml 的交互逻辑
/// </summary>
public partial class AILearnView : UserControl
{
	public AILearnView()
	{
		InitializeComponent();
	}

	private void ScrollViewer_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
	{
		e.Handled = true;
	}
}
