/*
 * Declares user32, kernel32 and gdi32 functions used for global hotkeys, atoms, window focus and
 * foreground, device capabilities, GDI object release and synthetic key presses. It also defines
 * the message constants that go with them. Three properties read the calling thread's keyboard
 * state to report Caps Lock, Shift and Ctrl. With SetLastError set, the failure reason of those
 * calls can be read through Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;

namespace Cashier.Common.Interop
{
    public class Win32APi
    {
        //窗口不激活
        public const Int32 WM_MOUSEACTIVATE = 0x21;
        /// <summary>
        /// Returning this from a WM_MOUSEACTIVATE handler lets the window take clicks without
        /// becoming the active window.
        /// </summary>
        public const Int32 MA_NOACTIVATE = 3;
        /// <summary>
        /// Message posted to the registering window when a RegisterHotKey combination is pressed.
        /// Its wParam carries the hotkey id.
        /// </summary>
        public const Int32 WmHotkey = 0x0312;

        [DllImport("User32.Dll", EntryPoint = "SetWindowText")]
        public static extern void SetWindowText(Int32 h, String s);

        /// <summary>
        /// Values are combined with |, for example Ctrl | Alt is 3.
        /// </summary>
        [Flags()]
        public enum KeyModifiers
        {
            None = 0,
            Alt = 1,
            Ctrl = 2,
            Shift = 4,
            WindowsKey = 8,
            Enter = 9
        }


        /// <summary>
        /// Returns false when the combination is already taken or the id is already in use for this
        /// window. The same id must be passed to UnregisterHotKey.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, int vk);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// Returns 0 on failure. Each successful add should be matched by GlobalDeleteAtom.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        public static extern short GlobalAddAtom(String lpString);

        [DllImport("kernel32", SetLastError = true)]
        public static extern short GlobalDeleteAtom(short nAtom);


        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(
        IntPtr hdc, // handle to DC
        int Index // index of capability
       );

        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Fills 256 bytes, one per virtual-key code. The high bit means the key is down and the
        /// low bit means it is toggled on.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetKeyboardState(byte[] pbKeyState);

        /// <summary>
        /// dwFlags 0 presses the key and KEYEVENTF_KEYUP (2) releases it, so a full keystroke takes
        /// two calls.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern void keybd_event(Byte bVk, Byte bScan, Int32 dwFlags, Int32 dwExtraInfo);

        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr ptr);


        [DllImport("user32")]
        //用win32 api触发控件焦点
        public static extern IntPtr SetFocus(IntPtr hWnd);    //设置指定窗口的焦点。     

        //HWND为所要设置焦点的窗口句柄。
        //返回：如果执行成功，则为以前拥有输入焦点的窗口的句柄。如果执行失败，则为NULL.



        public static bool CapsLockStatus
        {
            get
            {
                byte[] st = new byte[256];
                GetKeyboardState(st);
                // Index 0x14 is VK_CAPITAL, and the whole byte is compared with 1. Toggled and
                // released (0x01) gives true, but toggled while held (0x81) gives false.
                return (st[0x14] == 0x1);
            }
        }

        public static bool ShiftStatus
        {
            get
            {
                byte[] st = new byte[256];
                GetKeyboardState(st);
                // Index 0x10 is VK_SHIFT; the high bit means it is held down.
                return ((st[0x10] & 0x80) != 0);
            }
        }

        public static bool ContrlStatus
        {
            get
            {
                byte[] st = new byte[256];
                GetKeyboardState(st);
                // Index 0x11 is VK_CONTROL; the high bit means it is held down.
                return ((st[0x11] & 0x80) != 0);
            }
        }
    }
}
