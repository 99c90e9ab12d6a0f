/*
 * Code-behind that only loads this user control's XAML layout.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.AIRecognition;

public partial class AISettingsView : UserControl
{
	public AISettingsView()
	{
        InitializeComponent();
	}
}
