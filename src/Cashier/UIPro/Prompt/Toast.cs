using System.Linq;
using System.Windows;
using Cashier.UI.Controls;
using Cashier.UIPro.Windows;
using Shared.Language.Helper;

namespace Cashier.UIPro.Prompt;

/// <summary>
/// 提示类
/// </summary>
public static class Toast
{
    /// <summary>
    /// Only one tip window is open at a time; a new message while it is open replaces its text
    /// and restarts its countdown.
    /// </summary>
    private static CommonTipWin currentTipWindow;

    /// <summary>
    /// The text is looked up as a language key first; text that is no key is shown as it is.
    /// </summary>
    public static void Show(string title, IconTypeEnum iconType = IconTypeEnum.None)
    {
        if (string.IsNullOrEmpty(title))
            return;
        title = LocalizationHelper.GetString(title);

        Application.Current.Dispatcher.Invoke(() =>
        {
            if (currentTipWindow == null)
            {
                currentTipWindow = new CommonTipWin(title, iconType) { Topmost = true, Focusable = false };
                currentTipWindow.Closed += (sender, args) => currentTipWindow = null;
                ShowTopmost(currentTipWindow);
            }
            else
            {
                currentTipWindow.TipContent = title;
                currentTipWindow.IconType = iconType;
                currentTipWindow.ResetTimer();
            }
        });
    }

    /// <summary>
    /// Shows the window owned by the active window, so it stays above it.
    /// </summary>
    public static void ShowTopmost(Window window)
    {
        SetOwner(window);
        window.Show();
    }

    /// <summary>
    /// Shows the window modally above the active window, with the mask layer of an XWindow on.
    /// </summary>
    public static bool? ShowDialogTopmostMask(Window window)
    {
        if (window is XWindow xWindow)
            xWindow.ShowMask = true;
        SetOwner(window);
        return window.ShowDialog();
    }

    private static void SetOwner(Window window)
    {
        // Owner must be a shown window other than the window itself.
        var owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w != window)
            ?? Application.Current.MainWindow;
        if (owner != null && owner != window && owner.IsLoaded && owner.IsVisible)
        {
            window.Owner = owner;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
        else
        {
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
