/*
 * Declares the user32 calls used to synthesize key presses and to read key state, plus shared flag
 * and tag constants. The string constants are values compared against on-screen keyboard button
 * tags, which is how the keypad picks a key.
 */
using System.Runtime.InteropServices;
using Cashier.Model.Enums;

namespace Product.Controls.Controls
{
    public class KeyBoard_Event
    {
        //https://docs.microsoft.com/en-us/windows/win32/inputdev/virtual-key-codes

        public const int KeyDown = 0x0000; // Key down flag
        /// <summary>
        /// 0x0002 is the key-up flag of keybd_event, and 0 means a press, so a full keystroke is
        /// one call with each.
        /// </summary>
        public const int KeyUp = 0x0002; // Key up flag
        public const string KeyEnter = "-3";
        public const string KeyDelete = "-1";
        public const string KeyClear = "-2";

        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        [DllImport("user32.dll", EntryPoint = "GetKeyState")]
        static extern short GetKeyState(VirtualKeyStates nVirtKey);
        /// <summary>
        /// 检查指定按键是否被按下。
        /// </summary>
        /// 参考 https://docs.microsoft.com/zh-cn/dotnet/framework/winforms/how-to-determine-whether-das-the-caps-lock-key-has-been-pressed
        /// <param name="testKey"></param>
        /// <returns></returns>
        public static bool IsKeyPressed(VirtualKeyStates testKey)
        {
            bool keyPressed = false;
            // GetKeyState sets the high bit while the key is held and the low bit when a toggle
            // key is on. Every non-zero result returns true, so Caps Lock switched on but not held
            // also reports pressed.
            short result = GetKeyState(testKey);
            switch (result)
            {
                case 0:
                    // 未请求按键状态。
                    keyPressed = false;
                    break;
                case 1:
                    // 已创建转换键但按键未被按下。
                    keyPressed = true;
                    break;
                default:
                    // 已创建转换键且按键已被按下。
                    keyPressed = true;
                    break;
            }
            return keyPressed;
        }
    }
}
