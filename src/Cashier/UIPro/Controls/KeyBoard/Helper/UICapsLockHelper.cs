/*
 * Turns Caps Lock off by injecting keystrokes. It reads the toggle state through WPF's Keyboard
 * class and only acts when Caps Lock is on. It then sends one press and one release of the Caps
 * Lock virtual key through the Win32 SendInput call, which flips the state off. The private
 * structs mirror the native INPUT layout that SendInput reads.
 */
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace Cashier.UIPro.Controls.KeyBoard.Helper;

/// <summary>
/// 大写锁助手
/// </summary>
public class UICapsLockHelper
{
    #region 引入的Win32API函数
    private struct INPUT
    {
        public uint type;
        public InputUnion u;
    }

    /// <summary>
    /// All three members sit at offset 0, so the union is as large as its largest member, and
    /// Marshal.SizeOf(INPUT) gives the size SendInput expects in cbSize.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    private struct InputUnion
    {
        [FieldOffset(0)]
        public MOUSEINPUT mi;

        [FieldOffset(0)]
        public KEYBDINPUT ki;

        [FieldOffset(0)]
        public HARDWAREINPUT hi;
    }

    private struct KEYBDINPUT
    {
        public ushort wVk;
        public ushort wScan;
        public uint dwFlags;
        public uint time;
        public nint dwExtraInfo;
    }

    private struct MOUSEINPUT
    {
        public int dx;
        public int dy;
        public uint mouseData;
        public uint dwFlags;
        public uint time;
        public nint dwExtraInfo;
    }

    private struct HARDWAREINPUT
    {
        public uint uMsg;
        public ushort wParamL;
        public ushort wParamH;
    }

    private const int INPUT_KEYBOARD = 1;
    private const uint KEYEVENTF_KEYUP = 0x0002;
    private const ushort VK_CAPITAL = 0x14;

    [DllImport("user32.dll", SetLastError = true)]
    private static extern uint SendInput(uint nInputs, INPUT[] pInputs, int cbSize);
    #endregion

    /// <summary>
    /// 关闭大写锁功能
    /// </summary>
    public static void TurnOffCapsLock()
    {
        if (Keyboard.IsKeyToggled(Key.CapsLock))
        {
            INPUT[] inputs = new INPUT[2];
            inputs[0].type = INPUT_KEYBOARD;
            inputs[0].u.ki.wVk = VK_CAPITAL;

            // The first event leaves dwFlags at 0, which is a key press, while this one carries
            // KEYEVENTF_KEYUP, so together they make one full tap.
            inputs[1].type = INPUT_KEYBOARD;
            inputs[1].u.ki.wVk = VK_CAPITAL;
            inputs[1].u.ki.dwFlags = KEYEVENTF_KEYUP;

            // The returned count of injected events is not checked.
            SendInput(2, inputs, Marshal.SizeOf(typeof(INPUT)));
        }
    }
}
