using System.Runtime.InteropServices;

namespace Cashier.UIPro.Controls.KeyBoard.Helper;

/// <summary>
/// 键盘输入助手：向系统发送按键或文本
/// </summary>
public static class UIKeyBoardHelper
{
    private struct INPUT
    {
        public uint type;
        public InputUnion u;
    }

    /// <summary>
    /// The mouse member is the largest, so it gives the union the size SendInput expects.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    private struct InputUnion
    {
        [FieldOffset(0)]
        public MOUSEINPUT mi;

        [FieldOffset(0)]
        public KEYBDINPUT ki;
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

    private struct KEYBDINPUT
    {
        public ushort wVk;
        public ushort wScan;
        public uint dwFlags;
        public uint time;
        public nint dwExtraInfo;
    }

    [DllImport("user32.dll", SetLastError = true)]
    private static extern uint SendInput(uint nInputs, INPUT[] pInputs, int cbSize);

    [DllImport("user32.dll")]
    private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

    private const int INPUT_KEYBOARD = 1;
    private const uint KEYEVENTF_KEYUP = 0x0002;
    private const uint KEYEVENTF_UNICODE = 0x0004;

    /// <summary>
    /// 按键名称对应的虚拟键码；单个字母或数字按其大写字符取键码
    /// </summary>
    private static readonly Dictionary<string, byte> KeyCodes = new()
    {
        { "BACKSPACE", 0x08 },
        { "ENTER", 0x0D },
        { "SHIFT", 0x10 },
        { "CTRL", 0x11 },
        { "SPACE", 0x20 },
    };

    /// <summary>
    /// 以Unicode字符发送文本，不经过输入法
    /// </summary>
    public static void SendTextInput(string text)
    {
        if (string.IsNullOrEmpty(text)) return;
        var inputs = new List<INPUT>();
        foreach (var c in text)
        {
            inputs.Add(new INPUT { type = INPUT_KEYBOARD, u = new InputUnion { ki = new KEYBDINPUT { wScan = c, dwFlags = KEYEVENTF_UNICODE } } });
            inputs.Add(new INPUT { type = INPUT_KEYBOARD, u = new InputUnion { ki = new KEYBDINPUT { wScan = c, dwFlags = KEYEVENTF_UNICODE | KEYEVENTF_KEYUP } } });
        }
        SendInput((uint)inputs.Count, inputs.ToArray(), Marshal.SizeOf(typeof(INPUT)));
    }

    /// <summary>
    /// 发送一次按键（按下并释放），如 "ENTER"、"a"、"5"；无法识别的名称不发送
    /// </summary>
    public static void SendKey(string key)
    {
        if (!TryGetKeyCode(key, out var code)) return;
        keybd_event(code, 0, 0, UIntPtr.Zero);
        keybd_event(code, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
    }

    /// <summary>
    /// 发送组合键：依次按下，再倒序释放
    /// </summary>
    public static void SendKeyCombination(string[] keys)
    {
        var codes = new List<byte>();
        foreach (var key in keys)
        {
            if (TryGetKeyCode(key, out var code)) codes.Add(code);
        }
        foreach (var code in codes)
        {
            keybd_event(code, 0, 0, UIntPtr.Zero);
        }
        for (int i = codes.Count - 1; i >= 0; i--)
        {
            keybd_event(codes[i], 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
        }
    }

    /// <summary>
    /// 是否是Win7系统（版本6.1）
    /// </summary>
    public static bool IsWin7()
    {
        var version = Environment.OSVersion.Version;
        return version.Major == 6 && version.Minor == 1;
    }

    private static bool TryGetKeyCode(string key, out byte code)
    {
        code = 0;
        if (string.IsNullOrEmpty(key)) return false;
        if (KeyCodes.TryGetValue(key.ToUpperInvariant(), out code)) return true;
        if (key.Length == 1 && char.IsAsciiLetterOrDigit(key[0]))
        {
            code = (byte)char.ToUpperInvariant(key[0]);
            return true;
        }
        return false;
    }
}
