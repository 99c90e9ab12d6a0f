/*
 * Brings a window to the front by activating it and toggling Topmost on then off; a null window is
 * ignored.
 */
using System.Windows;

namespace Cashier.Main.Extens
{
    public static class WindowsExtensions
    {
        public static void BringMainWindowToForeground(this Window window)
        {
            if (window != null)
            {
                window.Activate();
                window.Topmost = true;
                window.Topmost = false;
            }
        }
    }
}
