/*
 * Confirmation dialog: the button click sets DialogResult to true and the close command sets it to
 * false, and the window's opener reads that value as the answer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.AIRecognition;

/// <summary>
/// EraseMemoryView.xaml 的交互逻辑
/// </summary>
public partial class EraseMemoryView : UI.Controls.XWindow
{
	public EraseMemoryView()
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
		DialogResult = false;
	}

	private void Button_Click(object sender, RoutedEventArgs e)
	{
		DialogResult = true;
	}
}
