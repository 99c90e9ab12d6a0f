/*
 * Code-behind that does nothing beyond loading this control's XAML-defined layout.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.AIRecognition;

/// <summary>
/// AIRecognitionSettingsView.xaml 的交互逻辑
/// </summary>
public partial class AIRecognitionSettingsView : UserControl
{
	public AIRecognitionSettingsView()
	{
        InitializeComponent();
	}
}
