/*
 * Code-behind for the school-pay settings view; the constructor only loads the XAML layout.
 */
using Cashier.Main.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views;

/// <summary>
/// SchoolPaySetView.xaml 的交互逻辑
/// </summary>
public partial class SchoolPaySetView : UserControl
{
    public SchoolPaySetView()
    {
        InitializeComponent();
    }
}
