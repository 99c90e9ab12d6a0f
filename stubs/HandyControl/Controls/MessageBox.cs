// Stand-in for HandyControl.Controls.MessageBox: shows the message through WPF's MessageBox.
using System.Windows;

namespace HandyControl.Controls;

public static class MessageBox
{
    public static MessageBoxResult Show(string messageBoxText, string caption = null,
        MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None,
        MessageBoxResult defaultResult = MessageBoxResult.None)
        => System.Windows.MessageBox.Show(messageBoxText, caption ?? string.Empty, button, icon, defaultResult);
}
