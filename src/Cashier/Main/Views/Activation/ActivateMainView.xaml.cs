/*
 * Activation view that stops grid mouse presses from bubbling and limits a text input's keys to
 * digits plus a few control keys.
 */
using HandyControl.Tools;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Cashier.Main.Views.Activation;

public partial class ActivateMainView : UserControl
{
    public ActivateMainView()
    {
        InitializeComponent();
    }

    private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }

    private void txt_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Every key except Backspace, NumLock, Enter, Escape and the main-row or keypad digits is
        // swallowed, so arrows, Delete and Tab have no effect in the attached element.
        e.Handled = !(e.Key == Key.Back || e.Key == Key.NumLock || e.Key == Key.Enter || e.Key == Key.Escape || (e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9));
    }
}
