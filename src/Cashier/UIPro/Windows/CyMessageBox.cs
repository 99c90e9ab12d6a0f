/*
 * Builds a CyMessageBoxWindow, fills its caption, message parts, button set and button texts, and
 * shows it modally. The result is either ShowDialog's value with null mapped to false, or the
 * window's DResult. Six methods share a single-window guard: under _lockObject they check
 * _currentWindow and bring an already visible box forward instead of opening a second one. They
 * then record the new window and clear the reference from its Closed handler. The remaining
 * methods skip the guard, and the icon variants also restyle the title margin and OK button and
 * reveal one icon element.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using Cashier.UIPro.Extensions;

namespace Cashier.UIPro.Windows
{
    /// <summary>
    /// Tracks at most one window at a time in _currentWindow, and only the guarded methods read or
    /// write it.
    /// </summary>
    public static class CyMessageBox
    {
        // 添加静态字段跟踪当前打开的窗口
        private static CyMessageBoxWindow _currentWindow = null;
        /// <summary>
        /// Guards _currentWindow, and every guarded method holds it across ShowDialog. Monitor
        /// locks are reentrant, so a nested call on the UI thread during the dialog's message loop,
        /// and the Closed handler, can both re-enter it. A call from another thread blocks until
        /// the dialog closes.
        /// </summary>
        private static readonly object _lockObject = new object();

        /// <summary>
        /// Returns false both when an open box was only reactivated and when the new box closed
        /// without a true result, so callers cannot tell these cases apart.
        /// </summary>
        public static bool Show(string caption, string message)
        {
            // Checking and assigning _currentWindow under one lock stops two callers from both
            // seeing no window and each opening one.
            lock (_lockObject)
            {
                // 检查是否已有窗口打开
                if (_currentWindow != null && _currentWindow.IsVisible)
                {
                    // 激活现有窗口并将其带到前台
                    if (_currentWindow.WindowState == System.Windows.WindowState.Minimized)
                    {
                        // A minimized box is restored to Normal before Activate, so the
                        // reactivated box appears at its normal size.
                        _currentWindow.WindowState = System.Windows.WindowState.Normal;
                    }
                    _currentWindow.Activate();
                    return false; // 返回 false 表示没有创建新窗口
                }

                // The message becomes a single part drawn with the shared Color333 brush.
                var msgWindow = new CyMessageBoxWindow()
                {
                    Caption = caption,
                    MessageBoxTextParts = new List<CyMessagePart>
                    {
                        new CyMessagePart() { Color = CustomBrushes.Color333, Text = message,},
                    }
                };

                // 设置当前窗口
                _currentWindow = msgWindow;

                // 窗口关闭时清除引用
                msgWindow.Closed += (s, e) =>
                {
                    // Runs on the UI thread while ShowDialog still holds the lock, which works
                    // only because the lock is reentrant.
                    lock (_lockObject)
                    {
                        // Identity check: if this window was replaced (for example after being
                        // hidden, which the IsVisible test lets through), closing it must not
                        // clear the newer reference.
                        if (_currentWindow == msgWindow)
                        {
                            _currentWindow = null;
                        }
                    }
                };

                return msgWindow.ShowDialog() ?? false;
            }
        }



        /// <summary>
        /// The caller's parts are copied into a new list. An explicit null array makes the List
        /// constructor throw, while passing no parts gives an empty list.
        /// </summary>
        public static bool Show(string caption, CyMessageBoxButton cyMessageBox, string okContext, params CyMessagePart[] parts)
        {
            lock (_lockObject)
            {
                if (_currentWindow != null && _currentWindow.IsVisible)
                {
                    if (_currentWindow.WindowState == System.Windows.WindowState.Minimized)
                    {
                        _currentWindow.WindowState = System.Windows.WindowState.Normal;
                    }
                    _currentWindow.Activate();
                    return false;
                }

                var msgWindow = new CyMessageBoxWindow()
                {
                    Caption = caption,
                    MessageBoxTextParts = new List<CyMessagePart>(parts),
                    CyMessageBoxButton = cyMessageBox,
                    OkContent = okContext,
                };

                // Must be set before ShowDialog, because the dialog blocks this call and nested
                // calls during it rely on finding this window.
                _currentWindow = msgWindow;
                msgWindow.Closed += (s, e) =>
                {
                    lock (_lockObject)
                    {
                        if (_currentWindow == msgWindow)
                        {
                            _currentWindow = null;
                        }
                    }
                };

                return msgWindow.ShowDialog() ?? false;
            }
        }


        /// <summary>
        /// Same guard and return as the parts overload, plus an OK width passed to the window after
        /// clamping.
        /// </summary>
        public static bool Show(int okWidth, string caption, CyMessageBoxButton cyMessageBox, string okContext, params CyMessagePart[] parts)
        {
            lock (_lockObject)
            {
                if (_currentWindow != null && _currentWindow.IsVisible)
                {
                    if (_currentWindow.WindowState == System.Windows.WindowState.Minimized)
                    {
                        _currentWindow.WindowState = System.Windows.WindowState.Normal;
                    }
                    _currentWindow.Activate();
                    return false;
                }

                // Widths below 168 are raised to 168, so 120 becomes 168 and 200 stays 200.
                if (okWidth < 168)
                {
                    okWidth = 168;
                }
                var msgWindow = new CyMessageBoxWindow()
                {
                    Caption = caption,
                    MessageBoxTextParts = new List<CyMessagePart>(parts),
                    CyMessageBoxButton = cyMessageBox,
                    OkContent = okContext,
                    OkWidth = okWidth,
                };

                _currentWindow = msgWindow;
                msgWindow.Closed += (s, e) =>
                {
                    lock (_lockObject)
                    {
                        if (_currentWindow == msgWindow)
                        {
                            _currentWindow = null;
                        }
                    }
                };

                return msgWindow.ShowDialog() ?? false;
            }
        }

        /// <summary>
        /// Like the parts overload, with caller-set cancel text; the guard and return value behave
        /// as in the first Show.
        /// </summary>
        public static bool Show(string caption, CyMessageBoxButton cyMessageBox, string okContext, string cancelContext, params CyMessagePart[] parts)
        {
            lock (_lockObject)
            {
                if (_currentWindow != null && _currentWindow.IsVisible)
                {
                    if (_currentWindow.WindowState == System.Windows.WindowState.Minimized)
                    {
                        _currentWindow.WindowState = System.Windows.WindowState.Normal;
                    }
                    _currentWindow.Activate();
                    return false;
                }

                var msgWindow = new CyMessageBoxWindow()
                {
                    Caption = caption,
                    MessageBoxTextParts = new List<CyMessagePart>(parts),
                    CyMessageBoxButton = cyMessageBox,
                    OkContent = okContext,
                    CancelContext = cancelContext,
                };

                _currentWindow = msgWindow;
                msgWindow.Closed += (s, e) =>
                {
                    lock (_lockObject)
                    {
                        if (_currentWindow == msgWindow)
                        {
                            _currentWindow = null;
                        }
                    }
                };

                return msgWindow.ShowDialog() ?? false;
            }
        }


        /// <summary>
        /// Returns the window's DResult, which can be null, instead of ShowDialog's value. A
        /// blocked call still returns false, not null.
        /// </summary>
        public static bool? ShowResult(string caption, CyMessageBoxButton cyMessageBox, string okContext, string cancelContext, params CyMessagePart[] parts)
        {
            lock (_lockObject)
            {
                if (_currentWindow != null && _currentWindow.IsVisible)
                {
                    if (_currentWindow.WindowState == System.Windows.WindowState.Minimized)
                    {
                        _currentWindow.WindowState = System.Windows.WindowState.Normal;
                    }
                    _currentWindow.Activate();
                    return false;
                }

                var msgWindow = new CyMessageBoxWindow()
                {
                    Caption = caption,
                    MessageBoxTextParts = new List<CyMessagePart>(parts),
                    CyMessageBoxButton = cyMessageBox,
                    OkContent = okContext,
                    CancelContext = cancelContext,
                };

                _currentWindow = msgWindow;
                msgWindow.Closed += (s, e) =>
                {
                    lock (_lockObject)
                    {
                        if (_currentWindow == msgWindow)
                        {
                            _currentWindow = null;
                        }
                    }
                };

                msgWindow.ShowDialog();
                return msgWindow.DResult;
            }
        }



        /// <summary>
        /// A blank cancelContent is replaced by the localized Common_Cancel text before the lock is
        /// taken. CyMessageBoxButton stays at the window's default, and an empty message leaves
        /// MessageBoxTextParts unset.
        /// </summary>
        public static bool? Show(string caption, string message,string okContext, string cancelContent = "")
        {
            if (string.IsNullOrEmpty(cancelContent))
            {
                cancelContent = Shared.Language.Helper.LocalizationHelper.GetString("Common_Cancel");
            }

            lock (_lockObject)
            {
                if (_currentWindow != null && _currentWindow.IsVisible)
                {
                    if (_currentWindow.WindowState == System.Windows.WindowState.Minimized)
                    {
                        _currentWindow.WindowState = System.Windows.WindowState.Normal;
                    }
                    _currentWindow.Activate();
                    // Unlike the other guarded methods, a blocked call here returns null.
                    return null;
                }

                var msgWindow = new CyMessageBoxWindow()
                {
                    Caption = caption,
                    OkContent=okContext,
                    CancelContext = cancelContent,
                };

                // Only set MessageBoxTextParts if there is a message
                if (!string.IsNullOrEmpty(message))
                {
                    msgWindow.MessageBoxTextParts = new List<CyMessagePart>
                        {
                            new CyMessagePart() { Color = CustomBrushes.Color333, Text = message },
                        };
                }

                _currentWindow = msgWindow;
                msgWindow.Closed += (s, e) =>
                {
                    lock (_lockObject)
                    {
                        if (_currentWindow == msgWindow)
                        {
                            _currentWindow = null;
                        }
                    }
                };

                msgWindow.ShowDialog();
                return msgWindow.DResult;
            }
        }


        /// <summary>
        /// Neither checks nor records _currentWindow, so it can open while a guarded box is
        /// visible, and guarded calls will not see it. A blank okContext becomes the localized
        /// Common_Confirm text.
        /// </summary>
        public static bool Show(string caption, string message, CyMessageBoxButton cyMessageBox, string okContext = "")
        {
            if (string.IsNullOrEmpty(okContext))
            {
                okContext = Shared.Language.Helper.LocalizationHelper.GetString("Common_Confirm");
            }

            var msgWindow = new CyMessageBoxWindow()
            {
                Caption = caption,
                MessageBoxTextParts = new List<CyMessagePart>
                {
                    new CyMessagePart() { Color = CustomBrushes.Color333, Text = message,},
                },
                CyMessageBoxButton = cyMessageBox,
                OkContent = okContext,
            };
            return msgWindow.ShowDialog() ?? false;
        }


        /// <summary>
        /// Hides btnCancel directly on the window instead of choosing a button set. An empty
        /// message leaves MessageBoxTextParts unset. Unguarded.
        /// </summary>
        public static bool ShowWithoutCancer(string caption, string message,string okContext)
        {

            var msgWindow = new CyMessageBoxWindow()
            {
                Caption = caption,
                OkContent= okContext,
            };

            msgWindow.btnCancel.Visibility = Visibility.Collapsed;

            // Only set MessageBoxTextParts if there is a message
            if (!string.IsNullOrEmpty(message))
            {
                msgWindow.MessageBoxTextParts = new List<CyMessagePart>
                        {
                            new CyMessagePart() { Color = CustomBrushes.Color333, Text = message },
                        };
            }

            return msgWindow.ShowDialog() ?? false;
        }

        /// <summary>
        /// Unguarded. Both button texts pass through without a fallback, so empty strings reach the
        /// window as they are.
        /// </summary>
        public static bool Show(string caption, string message, CyMessageBoxButton cyMessageBox, string okContext,string cancelContext)
        {
           var msgWindow = new CyMessageBoxWindow()
            {
                Caption = caption,
                MessageBoxTextParts = new List<CyMessagePart>
                {
                    new CyMessagePart() { Color = CustomBrushes.Color333, Text = message,},
                },
                CyMessageBoxButton = cyMessageBox,
                CancelContext= cancelContext,
                OkContent= okContext,
            };

            return msgWindow.ShowDialog() ?? false;
        }

        /// <summary>
        /// Sets the window's properties after construction rather than in the initializer, then
        /// returns DResult, so null can reach the caller. Unguarded.
        /// </summary>
        public static bool? ShowDialog(string caption, string message, CyMessageBoxButton cyMessageBox, string okContext, string cancelContext)
        {
          var msgWindow = new CyMessageBoxWindow()
            {
                Caption = caption,
            

                };


            // Always replaced with a single part, even for an empty message, unlike the methods
            // that skip empty messages.
            msgWindow.MessageBoxTextParts = new List<CyMessagePart>
                {
                        new CyMessagePart() { Color = CustomBrushes.Color333, Text = message, },
                };

            msgWindow.CyMessageBoxButton = cyMessageBox;
            msgWindow.CancelContext = cancelContext;
            msgWindow.OkContent = okContext;


            msgWindow.ShowDialog();
            return msgWindow.DResult;
        }


        /// <summary>
        /// Unguarded, and leaves CyMessageBoxButton and CancelContext at the window's defaults.
        /// </summary>
        public static bool Show_TodayTip(string caption, string message, string okContext)
        {

            var msgWindow = new CyMessageBoxWindow()
            {
                Caption = caption,
                MessageBoxTextParts = new List<CyMessagePart>
                {
                    new CyMessagePart() { Color = CustomBrushes.Color333, Text = message,},
                },
                OkContent=okContext,

            };
            return msgWindow.ShowDialog() ?? false;
        }

        /// <summary>
        /// 成功提示，只有确定按钮
        /// </summary>
        public static bool Show_SucessModel(string caption, string message, string okContext)
        {
            // Delegates with the OK button set and an empty cancel text, which the overload
            // replaces with Common_Cancel.
            return Show_SucessModel(caption, message, okContext, CyMessageBoxButton.OK);
        }

        /// <summary>
        /// 成功弹窗
        /// </summary>
        public static bool Show_SucessModel(string caption, string message, string okContext, CyMessageBoxButton cyMessageBox,string cancelContent="")
        {
            if (string.IsNullOrEmpty(cancelContent))
            {
                cancelContent = Shared.Language.Helper.LocalizationHelper.GetString("Common_Cancel");
            }

            // Built with every button setting supplied by the caller. Unguarded, so it can open on
            // top of a guarded box.
            var msgWindow = new CyMessageBoxWindow()
            {
                Caption = caption,
                MessageBoxTextParts = new List<CyMessagePart>
                {
                    new CyMessagePart() { Color = CustomBrushes.Color333, Text = message,},
                },
                OkContent = okContext,
                CancelContext = cancelContent,
                CyMessageBoxButton = cyMessageBox,
            };

            // The icon variants move the title to a margin of 80 left and 36 top. The success
            // variant colors OK with Color157CF6 and white text.
            msgWindow.tb_Title.Margin = new System.Windows.Thickness(80, 36, 0, 0);
            msgWindow.btn_OK.Background = Extensions.CustomBrushes.Color157CF6;
            msgWindow.btn_OK.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);

            // Each styled variant makes exactly one icon element visible: success, warning or
            // error.
            msgWindow.i_SucessIcon.Visibility = Visibility.Visible;

            return msgWindow.ShowDialog() ?? false;
        }

        /// <summary>
        /// 警示弹窗
        /// </summary>
        public static bool Show_WarningModel(string caption, string message, string okContext)
        {

            // Unguarded three-argument warning: the message becomes one Color333 part and only the
            // OK text is set, leaving the other settings at the window's defaults.
            var msgWindow = new CyMessageBoxWindow()
            {
                Caption = caption,
                MessageBoxTextParts = new List<CyMessagePart>
                {
                    new CyMessagePart() { Color = CustomBrushes.Color333, Text = message,},
                },
                OkContent = okContext,
            };

            msgWindow.tb_Title.Margin = new System.Windows.Thickness(80, 36, 0, 0);
            // This overload colors the OK button plain red, whereas the parts-based warning
            // overload uses Color157CF6.
            msgWindow.btn_OK.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            msgWindow.btn_OK.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);

            msgWindow.i_WarningIcon.Visibility = Visibility.Visible;

            return msgWindow.ShowDialog() ?? false;
        }

        /// <summary>
        /// A parts-based warning box with caller-chosen buttons and texts, unguarded like the other
        /// styled variants.
        /// </summary>
        public static bool Show_WarningModel(string caption, CyMessageBoxButton cyMessageBox, string okContext, string cancelContext, params CyMessagePart[] parts)
        {

            var msgWindow = new CyMessageBoxWindow()
            {
                Caption = caption,
                MessageBoxTextParts = new List<CyMessagePart>(parts),
                CyMessageBoxButton = cyMessageBox,
                OkContent = okContext,
                CancelContext = cancelContext
            };

            msgWindow.tb_Title.Margin = new System.Windows.Thickness(80, 36, 0, 0);
            msgWindow.btn_OK.Background = Extensions.CustomBrushes.Color157CF6;
            msgWindow.btn_OK.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);

            msgWindow.i_WarningIcon.Visibility = Visibility.Visible;

            return msgWindow.ShowDialog() ?? false;
        }

        /// <summary>
        /// 错误弹窗
        /// </summary>
        public static bool Show_ErrorModel(string caption, string message, string okContext)
        {

            // The only error overload that fixes the button set to OK.
            var msgWindow = new CyMessageBoxWindow()
            {
                Caption = caption,
                MessageBoxTextParts = new List<CyMessagePart>
                {
                    new CyMessagePart() { Color = CustomBrushes.Color333, Text = message,},
                },
                CyMessageBoxButton = CyMessageBoxButton.OK, // 设置为仅确定按钮
                OkContent = okContext
            };

            msgWindow.tb_Title.Margin = new System.Windows.Thickness(80, 36, 0, 0);
            msgWindow.btn_OK.Background = Extensions.CustomBrushes.Color157CF6;
            msgWindow.btn_OK.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);

            msgWindow.i_ErrorIcon.Visibility = Visibility.Visible;

            return msgWindow.ShowDialog() ?? false;
        }

        /// <summary>
        /// 错误弹窗带红色按钮的
        /// </summary>
        public static bool Show_ErrorModel(string caption, string message, string okContext ,bool okButtonIsRed=true, Visibility btnCancelShow = Visibility.Visible)
        {

            var msgWindow = new CyMessageBoxWindow()
            {
                Caption = caption,
                MessageBoxTextParts = new List<CyMessagePart>
                {
                    new CyMessagePart() { Color = CustomBrushes.Color333, Text = message,},
                },
                OkContent = okContext,
            };

            msgWindow.btnCancel.Visibility = btnCancelShow;
            msgWindow.tb_Title.Margin = new System.Windows.Thickness(80, 36, 0, 0);
            // When false, the OK background keeps the window's own brush, but the foreground still
            // turns white.
            if (okButtonIsRed)
            {
                msgWindow.btn_OK.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
          
            msgWindow.btn_OK.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);


            msgWindow.i_ErrorIcon.Visibility = Visibility.Visible;

            return msgWindow.ShowDialog() ?? false;
        }
    }
}
