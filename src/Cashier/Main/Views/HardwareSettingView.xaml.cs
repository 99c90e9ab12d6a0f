/*
 * Code-behind for the hardware settings view; the constructor only loads the XAML layout through
 * InitializeComponent.
 */
using Cashier.UI.Common;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views;

/// <summary>
/// HardwareSettingView.xaml 的交互逻辑
/// </summary>
public partial class HardwareSettingView : UserControl
{
    public HardwareSettingView()
    {
        InitializeComponent();
    }
}
