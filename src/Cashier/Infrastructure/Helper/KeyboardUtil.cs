/*
 * Shows and hides the Windows on-screen keyboards by starting or killing their processes.
 * PopupKeyBoard restarts the touch keyboard from the shared ink folder. OpenOrCloseKeyBoard starts
 * or kills the classic keyboard, and GetKeyBoardHandle finds that keyboard's top-level window.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Linq;

namespace Cashier.Infrastructure.Helper
{
    public class KeyboardUtil
    {
        // Top level object. Launched by explorer
        private const string TabTipApplication = "TabTip.exe";

        // Called by TabTip.exe. It's the actual on-screen keyboard
        private const string OnScreenKeyboadApplication = "osk.exe";

        /// <summary>
        /// Win10弹出虚拟键盘（支持触摸屏）
        /// </summary>
        public static void PopupKeyBoard()
        {
            // Any running instance is killed first, so the start below launches a new process.
            foreach (var process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(TabTipApplication)))
            {
                process.Kill(); //如果存在先杀掉进程,在重新启动
            }

            string windowsKitsPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            // In a 32-bit process CommonProgramFiles points at the x86 folder; rewriting the path
            // targets the 64-bit copy of TabTip.exe.
            if (windowsKitsPath.Contains("Program Files (x86)"))
            {
                windowsKitsPath = windowsKitsPath.Replace("Program Files (x86)", "Program Files");
            }
            string onScreenKeyboardCommand = Path.Combine(windowsKitsPath, @"microsoft shared\ink\TabTip.exe");
            // If the file is absent, nothing is started and no error is raised.
            if (File.Exists(onScreenKeyboardCommand))
            {
                Process.Start(new ProcessStartInfo { FileName = onScreenKeyboardCommand, UseShellExecute = true, CreateNoWindow = true });
            }
        }


        /// <summary>
        /// 打开WINDOWS屏幕软键盘
        /// </summary>
        public static void OpenOrCloseKeyBoard(bool open)
        {
            //如果键盘已经开成,不需要在开
            if (open)
            {
                OpenKeyBoardFun();
                return;
            }
            CloseKeyBoardFun();
        }

        private static void OpenKeyBoardFun()
        {
            try
            {
                // A new instance is started only when none is running, so repeated calls do not
                // stack keyboards.
                if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(OnScreenKeyboadApplication)).FirstOrDefault() == null)
                {
                    IntPtr wow64RevertValue = IntPtr.Zero;
                    bool isOK = false;
                    // On 64-bit Windows a 32-bit process sees System32 redirected to SysWOW64.
                    // Redirection is switched off around the start so osk.exe resolves to the
                    // native copy, and it is restored only if disabling succeeded.
                    if (Environment.Is64BitOperatingSystem)
                    {
                        isOK = Win32Func.Wow64DisableWow64FsRedirection(ref wow64RevertValue);
                    }
                    Process.Start(new ProcessStartInfo { FileName = OnScreenKeyboadApplication, UseShellExecute = true, CreateNoWindow = true });
                    if (Environment.Is64BitOperatingSystem && isOK)
                    {
                        Win32Func.Wow64RevertWow64FsRedirection(wow64RevertValue);
                    }
                }
            }
            catch
            {
            }
        }

        private static void CloseKeyBoardFun()
        {
            try
            {
                // Kills every osk process; exceptions, for example from a process that has already
                // exited, are ignored.
                foreach (var process in Process.GetProcessesByName("osk"))
                {
                    process.Kill();
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// 获取虚拟键盘句柄
        /// </summary>
        public static IntPtr GetKeyBoardHandle()
        {
            var keyBoards = Process.GetProcessesByName("osk");
            if (keyBoards.Length == 0)
            {
                return IntPtr.Zero;
            }
            // Walks GetParent upward from the first keyboard's main window until no parent remains
            // and returns that top-level handle. Returns IntPtr.Zero when no keyboard is running.
            return GetParentHandle(keyBoards[0].MainWindowHandle);
        }

        private static IntPtr GetParentHandle(IntPtr handle)
        {
            var value = Win32Func.GetParent(handle);

            if (value == IntPtr.Zero)
            {
                return handle;
            }
            return GetParentHandle(value);
        }
    }
}
