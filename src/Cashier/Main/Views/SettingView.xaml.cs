/*
 * Settings view that calls SetBoolValue on its SettingViewModel data context once loaded.
 */
using Cashier.Main.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views;

/// <summary>
/// SettingView.xaml 的交互逻辑
/// </summary>
public partial class SettingView : UserControl
{
    public SettingView()
    {
        InitializeComponent();
        // This fires on every Loaded event, so SetBoolValue reruns each time the view re-enters
        // the visual tree.
        Loaded += SettingView_Loaded;
    }

    private void SettingView_Loaded(object sender, RoutedEventArgs e)
    {
        var viewModel = (DataContext as SettingViewModel);
        viewModel.SetBoolValue();
    }
}
