using System.Runtime.InteropServices;
using Cashier.Model.Enums;

namespace ServiceMark.Main.Controls.Keybard;

public class KeyBoard_Event
{
    //键盘按下，松开事件
    public const int KeyDown = 0; //Key down flag
    /// <summary>
    /// 2 is the key-up flag for keybd_event.
    /// </summary>
    public const int KeyUp   = 2; //Key up flag

    /// <summary>
    /// These are sentinel key values that HandleInput tests for. They must differ from any text a
    /// key types.
    /// </summary>
    public const string KeyEnter = "-3";
    public const string KeyDelete = "-1";
    public const string KeyClear = "-2";
    //keybd_event 来 实 现 小 键 盘 按 键
    [DllImport("user32.dll", SetLastError = true)]
    public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);


    [DllImport("user32.dll")]
    private static extern short GetKeyState(VirtualKeyStates nVirtKey);

    /// <summary>
    /// 判断键盘状态
    /// </summary>
    /// <param name="testKey"></param>
    /// <returns></returns>
    public static bool IsKeyPressed(VirtualKeyStates testKey)
    {
        bool result = false;
        // Any nonzero state counts as pressed, so a key with only its toggle bit set (1) also
        // reads true.
        switch (GetKeyState(testKey))
        {
            case 0:
                result = false;
                break;
            case 1:
                result = true;
                break;
            default:
                result = true;
                break;
        }

        return result;
    }
}
