/*
 * Shows short, self-closing tip windows and places windows above whatever is currently on top.
 * Show and ShowTwo share one CommonTipWin and a one-second throttle, while Success has its own
 * CommonSuccessTip and its own throttle. Each call resolves its text on the calling thread. Then,
 * on the UI dispatcher, it either creates and shows a window or, if one is still open, swaps the
 * text and restarts the two-second timer. Each window's Closed handler clears the static
 * reference. ShowTopmost finds an owner through GetTopmostWindow, which skips the tip and loading
 * windows themselves.
 */
using NLog;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using WPFLocalizeExtension.Engine;

namespace Cashier.Common.Toast
{
    /// <summary>
    /// 提示类
    /// </summary>
    public static class Toast
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Show and ShowTwo share lastShowTime, so together they show at most one message per
        /// second. Success uses its own lastSuccessShowTime.
        /// </summary>
        private static readonly TimeSpan minInterval = TimeSpan.FromSeconds(1); // 1秒限流
        /// <summary>
        /// Non-null only while a tip window is open; it is read and written only on the UI thread,
        /// inside Dispatcher.Invoke or the Closed handler.
        /// </summary>
        private static CommonTipWin currentTipWindow = null;
        private static CommonSuccessTip currentSuccessTip = null;

        /// <summary>
        /// Set only when a message passes both the throttle and the empty check, so dropped calls
        /// do not extend the quiet period.
        /// </summary>
        private static DateTime lastShowTime = DateTime.MinValue;
        private static DateTime lastSuccessShowTime = DateTime.MinValue; // 上次显示时间 2 success

        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();

        public static void Show(string messageT, MessageBoxImage image = MessageBoxImage.None)
        {
            string message = LocalizationHelper.GetStringByValue(messageT, "zh-CN");
 
            // Example: a message at t=0 is shown, one at t=0.5 s is dropped rather than queued,
            // and one at t=1.2 s updates the window still open from t=0 and restarts its timer.
            if (DateTime.Now - lastShowTime < minInterval)
                return;
            if (string.IsNullOrEmpty(message))
                return;
            lastShowTime = DateTime.Now;

            Application.Current.Dispatcher.Invoke(() =>
            {
                if (currentTipWindow == null)
                {
                    // Only Warning and Information get an icon; any other value gives an empty
                    // source, which CommonTipWin treats as no icon.
                    string src = "";
                    switch (image)
                    {
                        case MessageBoxImage.Warning:
                            src = "pack://application:,,,/Cashier;component/Images/Pay/Mivedor/confirm.png"; break;
                        case MessageBoxImage.Information:
                            src = "pack://application:,,,/Cashier;component/Images/Pay/success.png"; break;
                        default:
                            src = ""; break;
                    }

                    currentTipWindow = new CommonTipWin(message, src)
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                        Topmost = true // 始终置顶
                    };

                    currentTipWindow.Focusable = false;
                    currentTipWindow.Closed += (sender, args) =>
                    {
                        currentTipWindow = null;
                    };
                    currentTipWindow.ShowTopmost();
                }
                else
                {
                    currentTipWindow.TipContent = message;
                    currentTipWindow.ResetTimer();
                }
            });
        }

        public static void ShowTwo(string messageT, MessageBoxImage image = MessageBoxImage.None)
        {
            string message = messageT;
            bool isOk = false;
            //获取当前多语言环境。如果是中文，就直接返回
            var result = LocalizationHelper.GetString(messageT);
            if (result != messageT)
            {
                message = result;
                isOk = true;
            }

            if (!isOk)
            {
                var strTemp = LocalizationHelper.GetStringByValue(messageT, "zh-CN");
                if (strTemp != messageT && !string.IsNullOrEmpty(strTemp))
                {
                    message = strTemp;
                    isOk = true;
                }
            }

            if (!isOk)
            {
                var isChinese = LocalizeDictionary.Instance.Culture.Name == "zh-CN" || LocalizeDictionary.Instance.Culture.Name == "zh-HK";
                // Example: under an English culture with no lookup hit, "Paid" matches and is
                // shown as it is, while a message made only of characters in that range is
                // replaced by the configuration error text.
                var regex = Regex.IsMatch(messageT, @"[^\u4e00-\u9fa5]");

                if (isChinese || regex)
                {
                    message = messageT;
                    isOk = true;
                }
            }

            //匹配失败且非英文
            if (!isOk)
            {
                logger.Info("[多语言匹配失败且非英文提示]：" + messageT);
                message = Strings.错误请检查配置;
            }


            // The throttle and the empty check run after resolution and test the raw messageT, so
            // the lookups above still run for calls that are then dropped.
            if (DateTime.Now - lastShowTime < minInterval)
                return;
            if (string.IsNullOrEmpty(messageT))
                return;
            lastShowTime = DateTime.Now;

            Application.Current.Dispatcher.Invoke(() =>
            {
                if (currentTipWindow == null)
                {
                    string src = "";
                    switch (image)
                    {
                        case MessageBoxImage.Warning:
                            src = "pack://application:,,,/Cashier;component/images/Warn@2x.png"; break;
                        case MessageBoxImage.Information:
                            src = "pack://application:,,,/Cashier;component/Images/Pay/Mivedor/success.png"; break;
                        default:
                            src = ""; break;
                    }

                    currentTipWindow = new CommonTipWin(message, src)
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                        Topmost = true // 始终置顶
                    };

                    currentTipWindow.Focusable = false;
                    currentTipWindow.Closed += (sender, args) =>
                    {
                        currentTipWindow = null;
                    };
                    currentTipWindow.ShowTopmost();
                }
                else
                {
                    currentTipWindow.TipContent = message;
                    currentTipWindow.ResetTimer();
                }
            });
        }

        /// <summary>
        /// This is used instead of "Show" when we have a topMost window that we want to cover with the new window
        /// </summary>
        /// <param name="window"></param>
        public static void ShowTopmost(this Window window)
        {
            // SetWindowParent rewrites WindowStartupLocation, so the CenterScreen set by callers
            // becomes CenterOwner whenever an owner is found; the lookup may also activate that
            // owner.
            var activeWindow = GetTopmostWindow();
            SetWindowParent(window, activeWindow);
            window.Show();
        }

        private static void SetWindowParent(Window window, Window parent)
        {
            if (CanWindowBeParent(parent))
            {
                // An owned window stays in front of its owner and is closed together with it.
                window.Owner = parent;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            }
        }

        private static bool CanWindowBeParent(Window windowToBeParent)
        {
            // An unloaded or hidden window is refused, since WPF throws when Owner is set to a
            // window that has never been shown.
            return windowToBeParent != null && windowToBeParent.IsLoaded == true && windowToBeParent.IsVisible == true;
        }

        public static void Success(string messageT)
        {
            string message = LocalizationHelper.GetString(messageT);
            // Success uses GetString without ShowTwo's fallbacks and has its own throttle, so a
            // Success and a Show in the same second both appear; an empty message is not filtered
            // out here.
            if (DateTime.Now - lastSuccessShowTime < minInterval)
                return;
            lastSuccessShowTime = DateTime.Now;

            Application.Current.Dispatcher.Invoke(() =>
            {
                if (currentSuccessTip == null)
                {
                    currentSuccessTip = new CommonSuccessTip(message) { WindowStartupLocation = WindowStartupLocation.CenterScreen, Topmost = true }; // 始终置顶
                    currentSuccessTip.Focusable = false;
                    currentSuccessTip.Closed += (sender, args) =>
                    {
                        currentSuccessTip = null;
                    };
                    currentSuccessTip.ShowTopmost();
                }
                else
                {
                    currentSuccessTip.TipContent = message;
                    currentSuccessTip.ResetTimer();
                }
            });
        }

        public static Window GetTopmostWindow()
        {
            //Variant 1
            var windowFromWinApi = GetTopmostWindowByWinApi();
            // When the calling thread has no active WPF window, the main window's owned windows
            // are searched depth-first for the active one.
            if (windowFromWinApi == null)
                windowFromWinApi = FindActiveWindowOnRoot(Application.Current.MainWindow);
            //Variant 2
            if (windowFromWinApi != null)
            {
                // Tip, success tip and loading windows are skipped so they never become an owner.
                if (windowFromWinApi is CommonSuccessTip ||
                    windowFromWinApi.GetType().FullName == "Cashier.Common.Toast.CommonTipWin" ||
                    windowFromWinApi.GetType().FullName == "Cashier.Common.Toast.LoadingWindow")
                {
                    // A null Parent, or one that is not a Window, leaves the result null, and the
                    // code then falls through to the main window below.
                    if (windowFromWinApi.Parent != null)
                        windowFromWinApi = windowFromWinApi.Parent as Window;
                    else
                        windowFromWinApi = null;
                }
            }

            if (windowFromWinApi == null)
            {
                windowFromWinApi = Application.Current.MainWindow;
                if (windowFromWinApi == null)
                    windowFromWinApi = Application.Current.MainWindow;
            }
            // Every lookup activates the window it returns, so showing a toast can bring its owner
            // to the front.
            if (windowFromWinApi != null && !windowFromWinApi.IsActive)
                windowFromWinApi.Activate();
            return windowFromWinApi;
        }

        private static Window GetTopmostWindowByWinApi()
        {
            var activeWindowPtr = GetActiveWindow();
            if (activeWindowPtr == System.IntPtr.Zero)
                return null;
            // HwndSource.FromHwnd returns null for handles that WPF did not create, so native
            // windows yield null.
            var sourceOfActiveWindow = HwndSource.FromHwnd(activeWindowPtr);
            if (sourceOfActiveWindow != null)
                return sourceOfActiveWindow.RootVisual as Window;
            return null;
        }

        private static Window FindActiveWindowOnRoot(Window rootWindow)
        {
            if (rootWindow == null) return null;
            if (rootWindow.IsActive) return rootWindow;
            // The root is checked before its children, and the first active window found on the
            // way down is returned.
            if (rootWindow.OwnedWindows != null)
            {
                foreach (Window childWindow in rootWindow.OwnedWindows)
                {
                    var found = FindActiveWindowOnRoot(childWindow);
                    if (found != null)
                        return found;
                }
            }

            return null;
        }
    }
}
