/*
 * Code-behind that, on a left-button press, runs DraveRioPopCloseCmd when the DataContext is a
 * MainLeftBarViewModel, then stops the event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.NavigationBar;

/// <summary>
/// MainLeftBar.xaml 的交互逻辑
/// </summary>
public partial class MainLeftBar : UserControl
{
    public MainLeftBar()
    {
        this.InitializeComponent();
    }

    private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (this.DataContext is Cashier.Main.ViewModels.NavigationBar.MainLeftBarViewModel vm)
        {
            vm.DraveRioPopCloseCmd?.Execute(null);
        }
        // Marked handled even when the DataContext is another type or the command is null.
        e.Handled = true;
    }
}
