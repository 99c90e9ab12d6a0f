/*
 * Code-behind only loads the control's XAML layout; any behavior lives in the markup and its
 * bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views.AIRecognition
{
    /// <summary>
    /// AICameraSettingsView.xaml 的交互逻辑
    /// </summary>
    public partial class AICameraSettingsView : UserControl
    {
        public AICameraSettingsView()
        {
            InitializeComponent();
        }
    }
}
