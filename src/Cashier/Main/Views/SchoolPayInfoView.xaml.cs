/*
 * School-pay info view whose border swallows left-button presses.
 */
using Cashier.Main.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views;

/// <summary>
/// SchoolPayInfoView.xaml 的交互逻辑
/// </summary>
public partial class SchoolPayInfoView : UserControl
{
    public SchoolPayInfoView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Marking the press handled stops it bubbling, so ordinary handlers on ancestor elements never
    /// run.
    /// </summary>
    private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }
}
