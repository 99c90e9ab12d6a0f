/*
 * A thin static wrapper over the user32 keyboard functions, plus the sentinel Tag strings the
 * keypads compare against for Enter, Delete and Clear. A key is synthesized by calling keybd_event
 * twice, first with flags 0 and then with KEYEVENTF_KEYUP.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Cashier.Model.Enums;

namespace Cashier.UI.Controls
{
    public class KeyBoard_Event
    {
        #region 声明变量
        #region 按键消息

        public const int KeyDown = 0; // 普通键消息-按下
        public const int KeyUp = 2; // 普通键消息-释放

        /// <summary>
        /// keybd_event 释放按键标志
        /// </summary>
        public const int KEYEVENTF_KEYUP = 2;

        #endregion
        /// <summary>
        /// 回车键
        /// </summary>
        public const string KeyEnter = "-3"; 

        /// <summary>
        /// 删除键
        /// </summary>
        public const string KeyDelete = "-1";

        /// <summary>
        /// 清空键
        /// </summary>
        public const string KeyClear = "-2";
        #endregion

        #region 引入API函数

        /// <summary>
        /// Injects one key transition into the system input stream, so it reaches whichever window
        /// has focus. Every caller passes 0 for bScan and dwExtraInfo.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>  
        /// 获取按键的状态  
        /// </summary>  
        /// <param name="keyCode">虚拟键值</param>  
        [DllImport("user32.dll", EntryPoint = "GetKeyState")]
        private static extern short GetKeyState(VirtualKeyStates nVirtKey);
        #endregion

        #region 是否点击该键-用来判断大小写键的状态
        /// <summary>  
        /// 返回当前按键键位的状态  
        /// </summary>  
        /// <param name="testKey">表示键位的枚举参数</param>  
        /// <returns>true表示被键位已经按下,false则表示没有</returns>  
        public static bool IsKeyPressed(VirtualKeyStates testKey)
        {
            bool keyPressed = false;
            // GetKeyState sets the high bit (a negative short) while a key is held, and the low
            // bit while a toggle key such as Caps Lock is on. Any nonzero result counts as true,
            // so for Caps Lock true means either on or being held.
            short result = GetKeyState(testKey);
            switch (result)
            {
                case 0:
                    // 该键未被按下  
                    keyPressed = false;
                    break;
                case 1:
                    // 该键被按下（该键按下后再松开） 
                    keyPressed = true;
                    break;
                default:
                    // 该键被按下  
                    keyPressed = true;
                    break;
            }
            return keyPressed;
        }  
        #endregion
    }
}
