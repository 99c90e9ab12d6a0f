/*
 * Creates and shows dialogs, popups and one masked inline element for the application, and always
 * picks the host window through GetTopmostWindow. Config and SetMainWindow fill the static state
 * that the rest reads. MainWindow is the last-resort parent and the root of the owned-window
 * search. ShowPopup adds an XPopup named __popup__ to the host window and opens it.
 * ShowExclusiveInlineElementMasked puts content into a centered Grid named __exclusive__. It
 * shares that Grid's ContainerState counter, the stored close callback and the key and mouse
 * handlers with CloseExclusiveInlineElement, and both hold one lock while they change them.
 */
using Cashier.Common.Validation;
using Cashier.Common.Interop;
using Cashier.UI.Controls;
using Cashier.UI.Models;
using NLog;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;

namespace Cashier.UI.Manage
{
    public class WindowManager
    {
        /// <summary>
        /// Names passed to AppendContentWithName and FindAppendedElement. The exclusive name is how
        /// the auto-close timer and CloseExclusiveInlineElement find the container that a show call
        /// created.
        /// </summary>
        private const string PopupName = "__popup__";
        private const string ExclusiveInlineElementName = "__exclusive__";

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// 主窗体
        /// </summary>
        public static Window MainWindow { get; private set; }

        /// <summary>
        /// 父窗口忽略列表
        /// </summary>
        private static IList<string> _ignoreParentWindowClassNames;

        /// <summary>
        /// Close callback of the exclusive inline element now shown. Each show call overwrites it
        /// and each real close clears it, so only the latest caller's onClosed can run.
        /// </summary>
        private static Action _onInlineElementClosed = null;
        /// <summary>
        /// Guards the exclusive show and close paths. Monitor locks are reentrant, so a close
        /// callback that opens a new inline element on the same thread does not block itself.
        /// </summary>
        private static readonly object _exclusiveLocker = new object();

        #region 外部配置方法
        /// <summary>
        /// Stores the window type full names that GetTopmostWindow refuses as a parent. Until this
        /// is called the list is unset.
        /// </summary>
        public static void Config(IList<string> ignoreParentWindowClassNames)
        {
            _ignoreParentWindowClassNames = ignoreParentWindowClassNames;
        }
        /// <summary>
        /// Keeps WindowExtension's copy of the main window in step with this one, so both fall back
        /// to the same window.
        /// </summary>
        public static void SetMainWindow(Window mainWindow)
        {
            MainWindow = mainWindow;
            WindowExtension.MainWindow = mainWindow;
        } 
        #endregion


        /// <summary>
        /// 以模式对话框的形式显示<paramref name="viewModel"/>，并将弹窗设置在父窗口的中央
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static bool? ShowDialogTopmost<T>(object viewModel)
            where T : Window
        {
            // The window is built with the view model as DataContext and then handed to
            // WindowExtension.ShowDialogTopmost, which handles placement and ownership.
            var win = CreateWindow<T>(viewModel);
            return WindowExtension.ShowDialogTopmost(win);
        }

        /// <summary>
        /// <para>以模式对话框的形式显示<paramref name="viewModel"/>，并将弹窗覆盖父窗口的显示区域</para>
        /// <para>若在现有窗口中显示，则不会覆盖父窗口</para>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static bool? ShowDialogOverwritten<T>(object viewModel)
             where T : Window
        {
            // When a parent is found, the dialog copies its current ActualWidth, ActualHeight and
            // WindowState. A maximized parent gives a maximized dialog, and a 1024x768 parent
            // gives a 1024x768 dialog centered on it. Without a parent the window keeps its own
            // size and is passed to ShowDialog with a null parent.
            var win = CreateWindow<T>(viewModel);
            var parent = GetTopmostWindow();
            if (parent != null)
            {
                win.Width = parent.ActualWidth;
                win.Height = parent.ActualHeight;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.WindowState = parent.WindowState;
            }
            return WindowExtension.ShowDialog(win, parent);
        }

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor on T and throws
        /// without one. A null viewModel leaves whatever DataContext the window set for itself.
        /// </summary>
        private static Window CreateWindow<T>(object viewModel)
            where T : Window
        {
            Window win = Activator.CreateInstance(typeof(T)) as Window;
            if (viewModel != null) win.DataContext = viewModel;
            return win;
        }


        #region 弹窗管理器的父窗体管理
        /// <summary>
        /// 获取当前程序最顶层的窗口 <br/>
        /// 若当前活动窗体位于<see cref="_ignoreParentWindowClassNames"/>列表中则返回MainWindow窗体<br/>
        /// 以确保弹出的子窗口与父窗口同属于程序进程
        /// </summary>
        public static Window? GetTopmostWindow()
        {
            // The parent is resolved in four steps. First the Win32 active window, then an active
            // window found in MainWindow's owned-window tree, then replacement of a CommonTipWin,
            // and last MainWindow or Application.Current.MainWindow.
            Window parentWin = GetTopmostWindowByWinApi();

            // The active window is rejected when it is null or when its type's FullName is in the
            // ignore list. For example, if an ignored tool window is active, the search restarts
            // from MainWindow and may return MainWindow itself or one of its owned windows.
            if (parentWin == null || (_ignoreParentWindowClassNames.IsNotNullAndEmpty()
                && parentWin != null && _ignoreParentWindowClassNames.Contains(parentWin.GetType().FullName))
                )
            {
                parentWin = FindActiveWindowOnRoot(MainWindow);
            }
            // A window whose type is Cashier.UI.CommonTipWin is never returned. It is swapped for
            // its Parent cast to Window, or cleared when that is null or not a Window, so the
            // fallback below picks the main window.
            if (parentWin != null && parentWin.GetType().FullName == "Cashier.UI.CommonTipWin")
            {
                if (parentWin.Parent != null)
                {
                    parentWin = parentWin.Parent as Window;
                }
                else
                {
                    parentWin = null;
                }
            }
            // A MainWindow set through SetMainWindow wins over the application's own main window.
            if (parentWin == null)
            {
                parentWin = MainWindow ?? Application.Current.MainWindow;
            }

            if (parentWin != null)
            {
                // Resolving a parent also activates it, so every caller of this method can change
                // which window has focus.
                if (!parentWin.IsActive)
                {
                    parentWin.Activate();
                }
            }
            else
                _logger.Debug("最终未能获取到活动父窗口");
            return parentWin;
        }

        /// <summary>
        /// 使用win32Api获取当前最顶层窗口
        /// </summary>
        /// <returns></returns>
        private static Window? GetTopmostWindowByWinApi()
        {
            // A zero handle counts as no active window, and the caller then runs its own search
            // from MainWindow.
            var hwnd = Win32APi.GetActiveWindow();
            if (hwnd == IntPtr.Zero)
            {
                _logger.Warn("获取活动窗口失败，win32api返回为null");
                return null;
            }
            // HwndSource.FromHwnd gives null for a handle that no WPF HwndSource in this process
            // owns, and the root visual may not be a Window. Both cases return null with a
            // warning.
            var hwdSource = HwndSource.FromHwnd(hwnd);
            var parentWin = hwdSource == null ? null : hwdSource.RootVisual as Window;
            if (parentWin != null)
            {
                if (_logger.IsDebugEnabled)
                    _logger.Debug($"获取到的父窗口为：{parentWin.GetType().Name}");
            }
            else
                _logger.Warn("获取活动窗口失败，无法解析win32api返回的窗口"); ;
            return parentWin;
        }

        /// <summary>
        /// 在<paramref name="rootWindow"/> 所有打开窗口中查找处于Active状态的窗口
        /// </summary>
        /// <param name="rootWindow"></param>
        /// <returns></returns>
        private static Window? FindActiveWindowOnRoot(Window rootWindow)
        {
            // Depth-first search. The given window is tested first, then each owned window
            // together with its own owned windows, and the first active one wins. Returns null for
            // a null root or when nothing in the tree is active.
            if (rootWindow == null) return null;
            if (rootWindow.IsActive)
            {
                if (_logger.IsDebugEnabled)
                    _logger.Debug($"已找到活动窗口[{rootWindow.GetType().Name}] {rootWindow.Title}");
                return rootWindow;
            }
            if (rootWindow.OwnedWindows != null)
            {
                foreach (Window ownedWin in rootWindow.OwnedWindows)
                {
                    var activeWin = FindActiveWindowOnRoot(ownedWin);
                    if (activeWin != null) return activeWin;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// 在当前活动窗体内插入一个控件，如果已存在，会先移除，再添加，保证下一个调用程序具有这个控件
        /// </summary>
        /// <param name="elementProvider">提供者</param>
        /// <param name="elementUniqueName">控件名</param>
        /// <returns></returns>
        public static FrameworkElement AppendContentUniqueWithName(Func<FrameworkElement> elementProvider, string elementUniqueName)
        {
            // The parent is resolved, and so activated, before the provider is checked.
            // elementProvider is then called exactly once to build the element appended under
            // elementUniqueName.
            var win = GetTopmostWindow();
            Assert.NotNull(elementProvider, "参数elementProvider不能为空");
            return WindowExtension.AppendContentWithName(win, elementProvider(), elementUniqueName);
        }


        #region - 弹出框管理 -
        #region <核心方法> - 弹出框管理-弹出方法 -

        /// <summary>
        /// 在活动窗口最顶层弹出<paramref name="content"/>,若已弹出则先移除再弹出<br/>
        /// 弹出内容之前需要对<paramref name="content"/>进行布局，使用Width和Height属性设置它的宽高为相对完善
        /// </summary>
        /// <param name="content">弹出容器</param>
        /// <param name="placementMode">弹出类型</param>
        /// <param name="allowMove">是否允许拖动</param>
        /// <param name="staysOpen">点击后主动关闭</param>
        /// <param name="showMask">是否显示遮罩</param>
        /// <param name="autoCloseSeconds">自动关闭时间,小于等于0表示永不关闭</param>
        /// <param name="anyKeyClose">键盘鼠标任意操作则关闭</param>
        public static void ShowPopup(FrameworkElement content,
            PlacementMode placementMode = PlacementMode.Center, bool allowMove = false, bool staysOpen = false,
            bool showMask = true, int autoCloseSeconds = -1, bool anyKeyClose = false,
            Action? closeAction = null, double verticalOffset = 0d, double horizontalOffset = 0d)
        {
            // Without a parent, no popup is created and closeAction is never called.
            var parentWin = WindowManager.GetTopmostWindow();
            if (parentWin == null) return;
            // ClosedAction captures showMask and parentWin. The mask is hidden only on the window
            // that showed it and only when this call showed one, and this happens before the
            // caller's closeAction.
            var popup = new XPopup()
            {
                PlacementTarget = parentWin,
                Placement = placementMode,
                VerticalOffset = verticalOffset,
                HorizontalOffset = horizontalOffset,
                AllowMove = allowMove,
                AllowsTransparency = true,
                StaysOpen = staysOpen,
                Name = PopupName,
                AnyKeyClose = anyKeyClose,
                ClosedAction = () =>
                {
                    if (showMask)
                        parentWin.HideMask();
                    closeAction?.Invoke();
                }
            };
            popup.ContentCanvas.Children.Add(content);
            // The popup's size follows the content's ActualWidth and ActualHeight on each Loaded
            // event. Later size changes that raise no Loaded event are not copied.
            content.Loaded += (sender, e) =>
            {
                popup.Width = content.ActualWidth;
                popup.Height = content.ActualHeight;
            };
            // Zero or negative autoCloseSeconds starts no timer. With 5, the first tick 5 seconds
            // later stops the timer, so it fires once, and it closes the popup only if it is still
            // open. A popup the user already closed is left alone.
            if (autoCloseSeconds > 0)
            {
                System.Windows.Threading.DispatcherTimer timer = new()
                {
                    Interval = TimeSpan.FromSeconds(autoCloseSeconds)//设置秒数后关闭该窗体
                };
                timer.Tick += (sender, e) =>
                {
                    if (sender is System.Windows.Threading.DispatcherTimer t)
                    {
                        t.Stop();
                    }
                    if (popup != null)
                    {
                        if (popup.IsOpen) popup.IsOpen = false;
                    }
                };
                timer.Start();
            }
            // The mask goes on before the popup is appended and opened.
            if (showMask)
            {
                parentWin.ShowMask();
            }
            parentWin.AppendContentWithName(popup, WindowManager.PopupName);
            popup.IsOpen = true;

        } 
        #endregion


        /// <summary>
        /// <para>在主窗体中追加称为"content"b的排他内容，并将其显示在窗体中</para>
        /// <para>当显示弹出层时主动关闭</para>
        /// <para>即同时只能有一个inline弹出层展示</para>
        /// <para>显示会自动显示一个<see href="XMask">遮罩</see> </para>
        /// </summary>
        /// <param name="content">inline内容</param>
        /// <param name="anyKeyClose">任意键盘按键或鼠标单击操作则关闭</param>
        /// <param name="autoCloseSeconds">自动关闭时间</param>
        /// <param name="onClosed">关闭窗口时触发</param>
        public static void ShowExclusiveInlineElementMasked(FrameworkElement content,
            bool anyKeyClose = false, int autoCloseSeconds = -1, Action onClosed = null)
        {
            // The show path holds the same lock as CloseExclusiveInlineElement, so the callback,
            // the handlers and the counter change together.
            lock (_exclusiveLocker)
            {
                var win = GetTopmostWindow();
                if (win == null) return;
                // An earlier onClosed that is still stored is replaced here, not invoked.
                _onInlineElementClosed = onClosed;
                // Preview events tunnel from the window, so any key press or left click anywhere
                // in it closes the element before the target control handles it. The handlers do
                // not mark the event handled, so the input still reaches its target. Each call
                // with anyKeyClose adds one more subscription, and each real close removes one of
                // each.
                if (anyKeyClose)
                {
                    win.PreviewKeyDown += Window_PreviewKeyDown;
                    win.PreviewMouseLeftButtonDown += Window_PreviewMouseLeftButtonDown;
                }
                if (autoCloseSeconds > 0)
                {
                    System.Windows.Threading.DispatcherTimer timer = new()
                    {
                        Interval = TimeSpan.FromSeconds(autoCloseSeconds),//设置秒数后关闭该inline
                        Tag = win
                    };
                    // The tick closes only if the exclusive container on the stored window still
                    // holds this same content. A timer left from an earlier show therefore does
                    // not close content shown later.
                    timer.Tick += (sender, e) =>
                    {
                        if (sender is System.Windows.Threading.DispatcherTimer t)
                        {
                            t.Stop();
                            t.IsEnabled = false; ;
                            if (t.Tag is Window tWin && tWin.FindAppendedElement(ExclusiveInlineElementName) is Grid shown
                                && shown.Children.Contains(content))
                            {
                                CloseExclusiveInlineElement(tWin);
                            }
                        }
                    };
                    timer.Start();
                }
                win.ShowMask();
                var canvas = new Grid()
                {
                    Name = ExclusiveInlineElementName,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center
                };
                // The returned container's Tag holds the open count. A missing Tag starts a
                // ContainerState at 1, and an existing one is incremented. Two shows without a
                // close leave OpeningCount at 2, so the first close brings it to 1 while still
                // clearing the content and hiding the mask.
                if (win.AppendContentWithName(canvas, ExclusiveInlineElementName) is Grid canvasContainer)
                {
                    if (canvasContainer.Tag == null)
                    {
                        canvasContainer.Tag = new ContainerState { OpeningCount = 1 };
                    }
                    else
                    {
                        if (canvasContainer.Tag is ContainerState cState)
                        {
                            cState.OpeningCount++;
                            canvasContainer.Tag = cState;
                        }
                    }
                    // Earlier content is removed so the container holds only the newest element,
                    // which the timer's Contains check relies on.
                    canvasContainer.Children.Clear();
                    canvasContainer.Children.Add(content);
                    canvasContainer.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Both input handlers pass the window that raised the event. A sender that is not a Window
        /// becomes null, and the close returns at once.
        /// </summary>
        private static void Window_PreviewMouseLeftButtonDown(object? sender, MouseButtonEventArgs e)
        {
            CloseExclusiveInlineElement(sender as Window);
        }
        private static void Window_PreviewKeyDown(object? sender, System.Windows.Input.KeyEventArgs e)
        {
            CloseExclusiveInlineElement(sender as Window);
        }


        /// <summary>
        /// 关闭当前窗体内的排他性内联容器
        /// </summary>
        /// <param name="window"></param>
        private static void CloseExclusiveInlineElement(Window window)
        {
            // A close acts only when the exclusive container is a Grid whose Tag is a
            // ContainerState with OpeningCount above zero. Otherwise nothing changes and no
            // callback runs.
            lock (_exclusiveLocker)
            {
                bool eventOK = false;
                Action? closedCallback = null;
                try
                {
                    if (window == null) return;
                    if (window.FindAppendedElement(ExclusiveInlineElementName) is FrameworkElement inlineElement)
                    {
                        if (inlineElement is Grid panel)
                        {
                            if (inlineElement.Tag is ContainerState state)
                            {
                                if (state.IsOpen)
                                {
                                    eventOK = true;
                                    state.OpeningCount--;
                                    inlineElement.Tag = state;
                                    panel.Children.Clear();
                                    panel.Visibility = Visibility.Collapsed;
                                    window.HideMask();
                                    // The callback is taken here and runs after the cleanup in
                                    // the finally block, still inside the lock.
                                    closedCallback = _onInlineElementClosed;
                                }
                                else
                                {
                                    if (_logger.IsTraceEnabled)
                                    {
                                        _logger.Trace($"排他容器控制--已是关闭状态，不用重复关闭");
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Handlers are removed and the stored callback is cleared only after a real
                    // close. A close on an already closed container leaves the pending callback
                    // and subscriptions in place.
                    if (eventOK)
                    {
                        _onInlineElementClosed = null;
                        if (window != null)
                        {
                            window.PreviewKeyDown -= Window_PreviewKeyDown;
                            window.PreviewMouseLeftButtonDown -= Window_PreviewMouseLeftButtonDown;
                            if (_logger.IsTraceEnabled)
                            {
                                _logger.Trace($"排他容器控制--已执行了关闭操作，现解除Window_PreviewKeyDown与Window_PreviewMouseLeftButtonDown事件");
                            }
                        }
                    }

                }
                closedCallback?.Invoke();
            }
        }
        #endregion
    }

}
