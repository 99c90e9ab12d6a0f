/*
 * Notice panel that hides itself: both the close command and the button click set Visibility to
 * Hidden, so it keeps its layout space and appears again once Visibility is set back.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.AIRecognition;

/// <summary>
/// NotSelectedView.xaml 的交互逻辑
/// </summary>
public partial class NotSelectedView : UserControl
{
	public NotSelectedView()
	{
		InitializeComponent();
	}

	public ICommand CloseCmd
	{
		get    {
			return new Prism.Commands.DelegateCommand(OnClose);
		}
	}

	private void OnClose()
	{
		base.Visibility = Visibility.Hidden;
	}

	private void Button_Click(object sender, RoutedEventArgs e)
	{
		base.Visibility = Visibility.Hidden;
	}
}
