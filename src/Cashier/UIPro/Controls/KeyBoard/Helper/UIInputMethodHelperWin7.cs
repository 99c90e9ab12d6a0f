/*
 * Switches the input language to Chinese (zh-CN) for the foreground window using keybd_event. It
 * sets the WPF input language, posts a language-change request carrying the loaded zh-CN layout,
 * then simulates a Ctrl+Shift chord.
 */
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace Cashier.UIPro.Controls.KeyBoard.Helper;

/// <summary>
/// win7 输入法助手
/// </summary>
public class UIInputMethodHelperWin7
{
    [DllImport("user32.dll")]
    private static extern bool PostMessage(nint hWnd, uint Msg, nint wParam, nint lParam);

    [DllImport("user32.dll")]
    private static extern nint GetForegroundWindow();

    [DllImport("user32.dll")]
    private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

    [DllImport("user32.dll")]
    private static extern nint LoadKeyboardLayout(string pwszKLID, uint Flags);
    private const uint WM_INPUTLANGCHANGEREQUEST = 0x0050;
    private const byte VK_CONTROL = 0x11; // CTRL 键
    private const byte VK_SHIFT = 0x10; // SHIFT 键
    private const uint KEYEVENTF_KEYDOWN = 0x0000; // 按键按下
    private const uint KEYEVENTF_KEYUP = 0x0002;  // 按键释放

    /// <summary>
    /// 切换语言输入法
    /// </summary>
    public static void SwitchInputMethod()
    {
        var isChinese = InputLanguageManager.Current.CurrentInputLanguage.Name.Equals("zh-CN", StringComparison.InvariantCultureIgnoreCase);
        var culture = new CultureInfo("zh-CN");

        // When the language is already zh-CN, it is first set to en-US, so the next assignment
        // changes from a different language instead of repeating the current one.
        if (isChinese)
            InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("en-US");

        InputLanguageManager.Current.CurrentInputLanguage = culture;
        // The literal flag 0x00000001 is the value UIInputMethodHelper names KLF_ACTIVATE.
        PostMessage(GetForegroundWindow(), WM_INPUTLANGCHANGEREQUEST, nint.Zero,
            LoadKeyboardLayout(culture.KeyboardLayoutId.ToString("X8"), 0x00000001));

        // Nested order: Ctrl goes down, Shift is pressed and released while Ctrl is held, then
        // Ctrl is released, forming one Ctrl+Shift chord.
        keybd_event(VK_CONTROL, 0, KEYEVENTF_KEYDOWN, UIntPtr.Zero);
        keybd_event(VK_SHIFT, 0, KEYEVENTF_KEYDOWN, UIntPtr.Zero);
        keybd_event(VK_SHIFT, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
        keybd_event(VK_CONTROL, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
    }
}
