/*
 * Attached properties that show the full text of a truncated text element in a popup above it.
 * Setting EnableLongPressFullView to true finds the text source (the descendant named by
 * TargetControlName, or else the first TextBlock, Label, TextBox or ContentControl, or else the
 * element itself). It then wires input handlers that close over a per-element ControlState kept in
 * a ConditionalWeakTable. With IsKeyboardEnabled true, holding a press for one second shows the
 * popup, which closes itself one second later; with it false, hovering for 1.5 seconds shows a
 * popup that stays while the pointer is over the element or the popup. In both modes, releasing a
 * press that did not reach the long-press point runs ClickCommand.
 */
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ContentControl = System.Windows.Controls.ContentControl;
using Grid = System.Windows.Controls.Grid;
using Label = System.Windows.Controls.Label;
using Point = System.Windows.Point;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;
using Cashier.Common.Helper;
using System.Runtime.CompilerServices;

namespace Cashier.Common.Behaviors
{
    public static class EllipsisTextBehavior
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Read only once, when the handlers are attached, to choose press mode (true, the default)
        /// or hover mode (false); changing it later does not rewire existing handlers.
        /// </summary>
        public static readonly DependencyProperty IsKeyboardEnabledProperty =
            DependencyProperty.RegisterAttached(
                "IsKeyboardEnabled",
                typeof(bool),
                typeof(EllipsisTextBehavior),
                new PropertyMetadata(true));

        /// <summary>
        /// A change to true schedules the lookup and wiring on the dispatcher; a change to false
        /// stops the element's timers, closes its popup and drops its state from the table.
        /// </summary>
        public static readonly DependencyProperty EnableLongPressFullViewProperty =
            DependencyProperty.RegisterAttached(
                "EnableLongPressFullView",
                typeof(bool),
                typeof(EllipsisTextBehavior),
                new PropertyMetadata(false, OnEnableChanged));

        /// <summary>
        /// When set and no descendant carries this name, no handlers are attached at all; when
        /// unset, the first text-like child or the element itself is used.
        /// </summary>
        public static readonly DependencyProperty TargetControlNameProperty =
            DependencyProperty.RegisterAttached(
                "TargetControlName",
                typeof(string),
                typeof(EllipsisTextBehavior),
                new PropertyMetadata(null));

        /// <summary>
        /// Executed on the release of a short press. A long press shows the popup instead, and this
        /// command does not run even if the text was not trimmed.
        /// </summary>
        public static readonly DependencyProperty ClickCommandProperty =
            DependencyProperty.RegisterAttached(
                "ClickCommand",
                typeof(ICommand),
                typeof(EllipsisTextBehavior),
                new PropertyMetadata(null));

        /// <summary>
        /// Passed unchanged to both CanExecute and Execute of ClickCommand.
        /// </summary>
        public static readonly DependencyProperty ClickCommandParameterProperty =
            DependencyProperty.RegisterAttached(
                "ClickCommandParameter",
                typeof(object),
                typeof(EllipsisTextBehavior),
                new PropertyMetadata(null));

        /// <summary>
        /// Per-element data shared by every handler closure of one element: timers, the open popup
        /// and the flags that tie press-down to press-up.
        /// </summary>
        private class ControlState : IDisposable
        {
            /// <summary>
            /// Used only in hover mode; true while the hover popup is open, and reset by that
            /// popup's Closed handler.
            /// </summary>
            public bool PopupShown { get; set; }
            public UIElement EventTarget { get; set; }
            public UIElement TextSource { get; set; }
            public DispatcherTimer LongPressTimer { get; set; }
            public DispatcherTimer HoverTimer { get; set; }
            public DispatcherTimer CloseTimer { get; set; }
            public Popup CurrentPopup { get; set; }
            /// <summary>
            /// Set when the long-press timer fires and read by HandlePressEnd to skip the click;
            /// reset at every press start and press end.
            /// </summary>
            public bool LongPressTriggered { get; set; }
            /// <summary>
            /// Set by touch-down so the mouse-down that WPF promotes from the same touch is
            /// swallowed. Cleared by a real mouse press or when the long-press timer fires.
            /// </summary>
            public bool IsTouchEvent { get; set; }

            /// <summary>
            /// Stops all three timers and closes the current popup; it does not remove any event
            /// subscription.
            /// </summary>
            public void Dispose()
            {
                LongPressTimer?.Stop();
                HoverTimer?.Stop();
                CloseTimer?.Stop();
                if (CurrentPopup != null)
                    CurrentPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Weak keys mean the stored state does not keep a removed element alive.
        /// </summary>
        private static readonly ConditionalWeakTable<UIElement, ControlState> _stateTable = new ConditionalWeakTable<UIElement, ControlState>();

        public static void SetIsKeyboardEnabled(DependencyObject element, object value)
        {
            element.SetValue(IsKeyboardEnabledProperty, value);
        }

        public static bool GetIsKeyboardEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(IsKeyboardEnabledProperty);
        }

        public static void SetClickCommandParameter(DependencyObject element, object value)
        {
            element.SetValue(ClickCommandParameterProperty, value);
        }

        public static object GetClickCommandParameter(DependencyObject element)
        {
            return element.GetValue(ClickCommandParameterProperty);
        }

        public static void SetClickCommand(DependencyObject element, ICommand value)
        {
            element.SetValue(ClickCommandProperty, value);
        }

        public static ICommand GetClickCommand(DependencyObject element)
        {
            return (ICommand)element.GetValue(ClickCommandProperty);
        }


        public static void SetEnableLongPressFullView(DependencyObject element, bool value)
        {
            element.SetValue(EnableLongPressFullViewProperty, value);
        }

        public static bool GetEnableLongPressFullView(DependencyObject element)
        {
            return (bool)element.GetValue(EnableLongPressFullViewProperty);
        }

        public static void SetTargetControlName(DependencyObject element, string name)
        {
            element.SetValue(TargetControlNameProperty, name);
        }

        public static string GetTargetControlName(DependencyObject element)
        {
            return (string)element.GetValue(TargetControlNameProperty);
        }

        private static void OnEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is UIElement container))
                return;

            if ((bool)e.NewValue)
            {
                // Runs on the application dispatcher, so the lookup happens after the current work
                // in the queue instead of inside the property change.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    //i不报空引用异常，在ui未完全初始化时取不到对象。
                    var state = _stateTable.GetOrCreateValue(container);
                    state.EventTarget = container;

                    var targetName = GetTargetControlName(container);
                    UIElement textSource = null;

                    if (!string.IsNullOrEmpty(targetName))
                    {
                        textSource = FindChildByName(container, targetName);
                    }
                    else
                    {
                        // With no name given, this falls back to the container, so textSource can
                        // be null only when a named lookup fails.
                        textSource = FindFirstTextLikeChild(container) ?? container;
                    }

                    if (textSource == null)
                        return;

                    state.TextSource = textSource;
                    AttachEvents(state);
                }));
            }
            else
            {
                if (_stateTable.TryGetValue(container, out var state))
                {
                    DetachEvents(state);
                    state.Dispose();
                    _stateTable.Remove(container);
                }
            }
        }

        private static void AttachEvents(ControlState state)
        {
            var target = state.EventTarget;

            // Turning off press-and-hold keeps a held finger from starting the system
            // press-and-hold gesture during the one-second long press.
            target.SetValue(Stylus.IsPressAndHoldEnabledProperty, false);

            if (GetIsKeyboardEnabled(target))
            {
                // Press mode: touch and mouse presses start the long-press timer.
                target.PreviewTouchDown += (s, e) => OnPreviewTouchDown(state, e);
                target.PreviewMouseDown += (s, e) => OnPreviewMouseDown(state, e);
            }
            else
            {
                // Hover mode: entering and leaving drive the hover and close timers, and presses
                // start no long-press timer.
                target.MouseEnter += (s, e) => OnMouseEnter(state, e);
                target.MouseLeave += (s, e) => OnMouseLeave(state, e);
            }

            // Release handlers are wired in both modes, so a release always runs HandlePressEnd
            // and can execute ClickCommand.
            target.PreviewTouchUp += (s, e) => OnPreviewTouchUp(state, e);
            target.PreviewMouseUp += (s, e) => OnPreviewMouseUp(state, e);
            // The bubbling MouseUp is marked handled so it stops at this element; the preview
            // handlers above have already processed the release.
            target.MouseUp += (s, ev) => Handled(target, ev);
        }


        private static void DetachEvents(ControlState state)
        {
            var target = state.EventTarget;
            // 由于事件是匿名方法，无需在注销事件
        }

        /// <summary>
        /// If the hover popup is already open, re-entering only cancels its pending close.
        /// Otherwise, when the text is trimmed, a 1500 ms timer starts, using the full text read at
        /// entry.
        /// </summary>
        private static void OnMouseEnter(ControlState state, MouseEventArgs e)
        {
            // 如果 Popup 正显示且鼠标在它上，取消关闭计时器
            if (state.PopupShown)
            {
                StopCloseTimer(state);
                return;
            }

            if (state.TextSource != null && TextTruncationHelper.IsTextTrimmed(state.TextSource))
            {
                var fullText = TextTruncationHelper.GetDisplayText(state.TextSource);
                if (!string.IsNullOrEmpty(fullText))
                {
                    // Any earlier hover timer is stopped first, so only the latest entry can open
                    // a popup.
                    state.HoverTimer?.Stop();
                    state.HoverTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(1500) };
                    state.HoverTimer.Tick += (_, __) =>
                    {
                        state.HoverTimer.Stop();
                        // Trimming is checked again on the tick because the layout may have
                        // changed during the 1.5 s wait.
                        if (state.TextSource != null && TextTruncationHelper.IsTextTrimmed(state.TextSource))
                        {
                            ShowPopup(state, fullText, state.TextSource, true);
                            state.PopupShown = true;
                        }
                    };
                    state.HoverTimer.Start();
                }
            }

            // 取消关闭计时器
            StopCloseTimer(state);
        }

        /// <summary>
        /// Leaving with the popup open starts the 500 ms close countdown, which the popup's own
        /// MouseEnter cancels. Leaving before the popup appears stops the hover timer, so nothing
        /// is shown.
        /// </summary>
        private static void OnMouseLeave(ControlState state, MouseEventArgs e)
        {
            // 如果 Popup 已显示，开启关闭倒计时
            if (state.PopupShown)
            {
                StartCloseTimer(state);
                return;
            }

            state.HoverTimer?.Stop();
        }

        private static void OnPreviewTouchDown(ControlState state, TouchEventArgs e)
        {
            // The flag is set before the timer starts so that the promoted mouse-down arriving
            // next is recognised and ignored.
            state.IsTouchEvent = true;
            StartLongPressTimer(state);
        }

        private static void OnPreviewTouchUp(ControlState state, TouchEventArgs e)
        {
            HandlePressEnd(state);
        }

        private static void OnPreviewMouseDown(ControlState state, MouseButtonEventArgs e)
        {
            // Only the left button takes part; other buttons neither start a timer nor clear the
            // touch flag.
            if (e.ChangedButton == MouseButton.Left)
            {
                // A real mouse press clears any touch flag left over from an earlier tap.
                if (!IsPromotedFromTouch(e))
                    state.IsTouchEvent = false;

                // 如果是触摸事件，阻止鼠标处理
                if (state.IsTouchEvent)
                {
                    // The timer that touch-down started keeps running; handling the promoted event
                    // keeps it from being restarted and from reaching the element.
                    e.Handled = true;
                    return;
                }

                StartLongPressTimer(state);
            }
        }

        private static void OnPreviewMouseUp(ControlState state, MouseButtonEventArgs e)
        {
            // A release promoted from touch was already handled by OnPreviewTouchUp.
            if (e.ChangedButton == MouseButton.Left && !IsPromotedFromTouch(e))
            {
                HandlePressEnd(state);
            }
        }

        /// <summary>
        /// A promoted mouse event carries a StylusDevice whose tablet is a touch device; a real
        /// mouse event has no StylusDevice, so the result is false.
        /// </summary>
        private static bool IsPromotedFromTouch(MouseEventArgs e)
        {
            return e.StylusDevice?.TabletDevice?.Type == TabletDeviceType.Touch;
        }

        /// <summary>
        /// Each press gets a fresh 1000 ms timer and a cleared trigger flag. Example: a 1.2 s hold
        /// fires the tick at 1.0 s, sets LongPressTriggered and may show the popup, so the release
        /// at 1.2 s runs no click; a 0.4 s press is stopped at release with the flag still false,
        /// so ClickCommand runs.
        /// </summary>
        private static void StartLongPressTimer(ControlState state)
        {
            state.LongPressTimer?.Stop();
            state.LongPressTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(1000) };
            state.LongPressTriggered = false;
            state.LongPressTimer.Tick += (_, __) =>
            {
                state.LongPressTimer.Stop();
                state.LongPressTriggered = true;

                // The trigger flag is already set at this point, so a long press on text that is
                // not trimmed shows nothing and also runs no click.
                if (state.TextSource != null && TextTruncationHelper.IsTextTrimmed(state.TextSource))
                {
                    var fullText = TextTruncationHelper.GetDisplayText(state.TextSource);
                    if (!string.IsNullOrEmpty(fullText))
                    {
                        ShowPopup(state, fullText, state.TextSource, false);
                    }
                }

                // 重置触摸状态
                state.IsTouchEvent = false;
            };
            state.LongPressTimer.Start();
        }

        /// <summary>
        /// Shared by touch-up and real mouse-up: it stops a pending long press and runs the click
        /// only when the press ended before the timer fired.
        /// </summary>
        private static void HandlePressEnd(ControlState state)
        {
            state.LongPressTimer?.Stop();
            if (!state.LongPressTriggered)
            {
                var cmd = GetClickCommand(state.EventTarget);
                var param = GetClickCommandParameter(state.EventTarget);
                if (cmd != null && cmd.CanExecute(param))
                    cmd.Execute(param);
            }
            // The flag is cleared here so that the next press starts from a clean state even when
            // no new timer is created.
            state.LongPressTriggered = false;
        }

        /// <summary>
        /// Builds a popup placed above the placement target, with a rounded, semi-transparent dark
        /// box of wrapping white text (at most 240 wide) and a small triangular pointer in a second
        /// row. isHoverMode decides how the popup closes.
        /// </summary>
        private static void ShowPopup(ControlState state, string text, UIElement placementTarget, bool isHoverMode)
        {
            // 如果已经存在 popup 则先关掉
            if (state.CurrentPopup?.IsOpen == true)
            {
                state.CurrentPopup.IsOpen = false;
            }

            // Because StaysOpen is true, outside clicks do not close it; it closes only through
            // the code below or ControlState.Dispose.
            var popup = new Popup
            {
                PlacementTarget = placementTarget,
                Placement = PlacementMode.Top,
                StaysOpen = true,
                AllowsTransparency = true,
                PopupAnimation = PopupAnimation.Fade
            };

            var grid = new Grid { MinWidth = 163 };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var border = new Border
            {
                Background = new SolidColorBrush(Color.FromArgb(220, 30, 30, 30)),
                CornerRadius = new CornerRadius(8),
                Padding = new Thickness(20),
                MaxWidth = 240,
            };

            var textBlock = new TextBlock
            {
                Text = text,
                Foreground = Brushes.White,
                TextWrapping = TextWrapping.Wrap,
                LineHeight = 28,
                FontSize = 20
            };
            border.Child = textBlock;

            // The geometry is a 20-wide, 10-tall triangle pointing down; the left margin of 30
            // sets it in from the edge, and the -1 top margin overlaps the box's bottom edge by
            // one pixel.
            var pointer = new System.Windows.Shapes.Path
            {
                Fill = new SolidColorBrush(Color.FromArgb(220, 30, 30, 30)),
                Margin = new Thickness(30, -1, 0, 0),
                VerticalAlignment = VerticalAlignment.Bottom,
                Data = Geometry.Parse("M 0 0 L 10 10 L 20 0 Z")
            };

            grid.Children.Add(border);
            grid.Children.Add(pointer);
            Grid.SetRow(pointer, 1);

            popup.Child = grid;
            state.CurrentPopup = popup;

            popup.IsOpen = true;


            //将popup生存周期与组件绑定，只允许同时存在1个。
            if (isHoverMode)
            {
                // Moving onto the popup cancels the pending close and leaving it restarts the 500
                // ms countdown, so the pointer can travel between the element and the popup.
                // Closed clears both fields so the next hover can show a new popup.
                popup.MouseEnter += (s, e) => StopCloseTimer(state);
                popup.MouseLeave += (s, e) => StartCloseTimer(state);
                popup.Closed += (s, e) =>
                {
                    state.PopupShown = false;
                    state.CurrentPopup = null;
                };
            }
            else
            {
                // In long-press mode the popup closes one second after it opens; Closed stops this
                // timer if the popup was closed sooner.
                var autoTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
                autoTimer.Tick += (_, __) =>
                {
                    autoTimer.Stop();
                    popup.IsOpen = false;
                };
                autoTimer.Start();

                popup.Closed += (s, e) => autoTimer.Stop();
            }

            // 将popup绑定到控件
            state.CurrentPopup = popup;
            popup.IsOpen = true;

            if (isHoverMode)
                state.PopupShown = true;
        }

        /// <summary>
        /// Replaces any pending countdown, so each new leave restarts the full 500 ms before the
        /// current popup closes.
        /// </summary>
        private static void StartCloseTimer(ControlState state)
        {
            state.CloseTimer?.Stop();
            state.CloseTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            state.CloseTimer.Tick += (_, __) =>
            {
                state.CloseTimer.Stop();
                if (state.CurrentPopup != null)
                    state.CurrentPopup.IsOpen = false;
            };
            state.CloseTimer.Start();
        }

        private static void StopCloseTimer(ControlState state)
        {
            state.CloseTimer?.Stop();
        }

        private static void OnUnloaded(ControlState state)
        {
            if (state.EventTarget != null)
            {
                DetachEvents(state);
                state.Dispose();
                _stateTable.Remove(state.EventTarget);
            }
        }

        private static void Handled(UIElement eventTarget, MouseButtonEventArgs ev)
        {
            ev.Handled = true;
        }

        /// <summary>
        /// Depth-first, pre-order search that returns the first FrameworkElement with the given
        /// name, including the parent itself, or null.
        /// </summary>
        public static UIElement FindChildByName(DependencyObject parent, string childName)
        {
            if (parent is FrameworkElement element && element.Name == childName)
            {
                return element;
            }
            // For a Border only the subtree of its Child is searched and that result is returned
            // as is, without going on to the visual-child loop below.
            if (parent is Border border)
            {
                if (border.Child is FrameworkElement childElement)
                {
                    if (childElement.Name == childName)
                        return childElement;
                    return FindChildByName(childElement, childName);
                }
            }

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is FrameworkElement fe && fe.Name == childName)
                    return fe;
                var result = FindChildByName(child, childName);
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Same traversal shape as FindChildByName, but it stops at the first text-like element and
        /// does not test the parent itself.
        /// </summary>
        private static UIElement FindFirstTextLikeChild(DependencyObject parent)
        {
            if (parent is Border border)
            {
                if (border.Child is FrameworkElement childElement)
                {
                    // 如果Child是文本类型，直接返回
                    if (IsTextLikeControl(border.Child))
                        return (UIElement)border.Child;
                    // 否则递归查找
                    return FindFirstTextLikeChild(childElement);
                }
            }

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (IsTextLikeControl(child))
                    return (UIElement)child;

                var result = FindFirstTextLikeChild(child);
                if (result != null)
                    return result;
            }
            return null;
        }

        private static bool IsTextLikeControl(DependencyObject element)
        {
            // Any ContentControl counts, so a Button or Label met first is chosen before a
            // TextBlock deeper in the tree.
            return element is TextBlock || element is Label || element is TextBox || element is ContentControl;
        }
    }
}
