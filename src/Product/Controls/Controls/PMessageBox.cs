/*
 * Shows at most one message dialog at a time through a shared static reference guarded by a lock.
 * A call made while a dialog is visible restores and activates that dialog and returns false.
 * Otherwise it builds a new window, records it, and blocks in ShowDialog until the window closes.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows;

namespace Product.Controls.Controls
{
    /// <summary>
    /// 自定义消息框
    /// </summary>
    public static class PMessageBox
    {
        private static PMessageBoxWindow _currentWindow = null;

        // 添加一个锁对象，用于同步访问 _currentWindow
        private static readonly object _lockObject = new object();

        public static bool Show(string caption, PMessageBoxButton cyMessageBox, string okContext, string cancelContext, params PMessagePart[] parts)
        {
            lock (_lockObject)
            {

                // 如果已有窗口且可见，则提升它
                if (_currentWindow != null && _currentWindow.IsVisible)
                {
                    if (_currentWindow.WindowState == WindowState.Minimized)
                        _currentWindow.WindowState = WindowState.Normal;

                    _currentWindow.Activate();
                    return false; // 返回 false 表示操作被拒绝（因为窗口已存在）
                }

                // 否则，创建并显示新窗口
                PMessageBoxWindow window = new PMessageBoxWindow
                {
                    Caption = caption,
                    MessageBoxTextParts = new List<PMessagePart>(parts),
                    PMessageBoxButton = cyMessageBox,
                    OkContent = okContext,
                    CancelContext = cancelContext
                };
                // Closed clears the reference only if it still points to this window, so a newer
                // dialog is never forgotten.
                _currentWindow = window;
                // 当窗口关闭时，重置 _currentWindow
                window.Closed += (s, e) =>
                {
                    // Closed runs on the UI thread, which still holds this lock inside ShowDialog;
                    // Monitor locks are reentrant, so this does not deadlock.
                    lock (_lockObject)
                    {
                        if (_currentWindow == window)
                            _currentWindow = null;
                    }
                };
                // True only when the dialog ended with DialogResult true. Cancel gives false, and
                // closing gives null, which compares as false.
                return window.ShowDialog() == true;
            }
        }
    }
}
