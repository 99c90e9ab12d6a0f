/*
 * Login window that, when not in full-screen debug mode, opens in normal state; clicking the
 * border minimizes it.
 */
using Cashier.Common.Config;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views;

/// <summary>
/// Interaction logic for NewLoginView.xaml
/// </summary>
public partial class NewLoginView : Window
{
    public NewLoginView()
    {
        InitializeComponent();
        if (!ApplicationConfig.Debug.ShowFullScreen)
        {
            WindowState = WindowState.Normal;
        }
    }

    private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        this.WindowState = WindowState.Minimized;
    }
}
