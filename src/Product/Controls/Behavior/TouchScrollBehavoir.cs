/*
 * Turns a left-button press and drag inside a ScrollViewer into scrolling, so the content follows
 * the pointer, and can also close the drop-downs of the ComboBoxes inside it whenever a touch
 * moves. A press records the start point and offsets in a shared MouseCapture entry and decides
 * whether dragging is allowed. Each move then scrolls by the distance from that point, and release
 * clears the state and frees the mouse. Both features are wired in OnAttached from the two flags
 * as they stand at that moment, and unwired in OnDetaching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using Cashier.UI;

namespace Product.Controls.Behavior
{
    public class TouchScrollBehavoir : Behavior<ScrollViewer>
    {
        /// <summary>
        /// True once this drag has captured the mouse, so CaptureMouse is called at most once per
        /// press. It is reset on press, on release and when a move finds the button already up.
        /// </summary>
        private bool _isCaptured;



        /// <summary>
        /// This is static, so all instances share it, keyed by the sender. Each handler is attached
        /// to AssociatedObject, so the key is the viewer itself. An entry is removed on release, on
        /// detach, or when a move arrives with the left button no longer pressed.
        /// </summary>
        private static Dictionary<object, MouseCapture> _captures = new Dictionary<object, MouseCapture>();
        /// <summary>
        /// Minimum gap between two scroll updates, about one frame at 60 Hz; moves arriving sooner
        /// are dropped.
        /// </summary>
        private static readonly TimeSpan ScrollThrottle = TimeSpan.FromMilliseconds(16);
        public static readonly DependencyProperty IsEnableScrollCloseAllComboBoxProperty =
            DependencyProperty.Register(nameof(IsEnableScrollCloseAllComboBox), typeof(bool), typeof(TouchScrollBehavoir),
                new PropertyMetadata(default(bool)));

        /// <summary>
        /// Set on each press from IsHitScrollBar: true unless the press landed on a scroll bar. A
        /// move does nothing while it is false, so dragging a scroll bar itself does not also
        /// drag-scroll the content.
        /// </summary>
        private bool IsCanTouchEnable;

        public bool IsEnableTouchScroll
        {
            get { return (bool)GetValue(IsEnableTouchScrollProperty); }
            set { SetValue(IsEnableTouchScrollProperty, value); }
        }

        public bool IsEnableScrollCloseAllComboBox
        {
            get { return (bool)GetValue(IsEnableScrollCloseAllComboBoxProperty); }
            set { SetValue(IsEnableScrollCloseAllComboBoxProperty, value); }
        }

        public static readonly DependencyProperty IsEnableTouchScrollProperty =
            DependencyProperty.Register(nameof(IsEnableTouchScroll), typeof(bool), typeof(TouchScrollBehavoir),
                new PropertyMetadata(true));

        /// <summary>
        /// Time of the last applied scroll, in UTC. It is set to MinValue on each press so the
        /// first qualifying move is never throttled.
        /// </summary>
        private DateTime _lastScrollTime = DateTime.MinValue;

        protected override void OnAttached()
        {
            if (IsEnableTouchScroll)
            {
                AssociatedObject.PreviewMouseLeftButtonDown += target_PreviewMouseLeftButtonDown;
                AssociatedObject.PreviewMouseMove += target_PreviewMouseMove;
                AssociatedObject.PreviewMouseLeftButtonUp += target_PreviewMouseLeftButtonUp;
            }

            if (IsEnableScrollCloseAllComboBox)
            {
                AssociatedObject.Loaded += AssociatedObject_Loaded;
                AssociatedObject.TouchMove += AssociatedObject_TouchMove;
            }

        }


        protected override void OnDetaching()
        {
            _captures.Remove(AssociatedObject);
            if (IsEnableTouchScroll)
            {
                AssociatedObject.PreviewMouseLeftButtonDown -= target_PreviewMouseLeftButtonDown;
                AssociatedObject.PreviewMouseMove -= target_PreviewMouseMove;
                AssociatedObject.PreviewMouseLeftButtonUp -= target_PreviewMouseLeftButtonUp;

            }

            if (IsEnableScrollCloseAllComboBox)
            {
                AssociatedObject.Loaded -= AssociatedObject_Loaded;
                AssociatedObject.TouchMove -= AssociatedObject_TouchMove;
            }
        }

        private List<ComboBox> comboxList = new List<ComboBox>();

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Taken once when the viewer loads, so ComboBoxes added to it later are not in the
            // list and are not closed on touch moves.
            comboxList = AssociatedObject.FindVisualChildren<ComboBox>().ToList();
        }
        

        private void AssociatedObject_TouchMove(object? sender, TouchEventArgs e)
        {
            if (comboxList != null)
            {
                foreach (var cbo in comboxList)
                {
                    cbo.IsDropDownOpen = false;
                }
            }
        }

        private void target_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            IsCanTouchEnable = false;
            _isCaptured = false;
            _captures.Remove(sender);
            AssociatedObject.ReleaseMouseCapture();
        }

        private void target_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!IsCanTouchEnable)
            {
                return;
            }

            if (!_captures.ContainsKey(sender))
                return;
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _captures.Remove(sender);
                _isCaptured = false;
                return;
            }
            var scrollViewer = AssociatedObject;
            if (scrollViewer == null)
                return;
            var mouseCapture = _captures[sender];
            var point = e.GetPosition(scrollViewer);

            // Offsets are measured from the press point, not from the last move, so each scroll is
            // absolute. For example, pressing at Y 200 with VerticalOffset 300 and moving to Y 170
            // gives yOffset -30, which scrolls to 330 and moves the content up with the pointer.
            var yOffset = point.Y - mouseCapture.Point.Y;
            var xOffset = point.X - mouseCapture.Point.X;

            // A dead zone of 5 units on both axes lets a small jitter stay a click; scrolling and
            // capture begin only when either axis moves further.
            if (Math.Abs(yOffset) <= 5 && Math.Abs(xOffset) <= 5)
            {
                return;
            }
            var now = DateTime.UtcNow;
            if (now - _lastScrollTime < ScrollThrottle)
            {
                return;
            }
            _lastScrollTime = now;

            // Capture is taken only once the drag actually scrolls, so later moves outside the
            // viewer still reach it while the button is held.
            if (!_isCaptured)
            {
                scrollViewer.CaptureMouse();
                _isCaptured = true;
            }
            scrollViewer.ScrollToVerticalOffset(mouseCapture.VerticalOffset - yOffset);
            scrollViewer.ScrollToHorizontalOffset(mouseCapture.HorticalOffset - xOffset);
        }

        private void target_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var scrollViewer = AssociatedObject;
            if (scrollViewer == null)
                return;
            IsCanTouchEnable = IsHitScrollBar(e);
            _isCaptured = false;
            _lastScrollTime = DateTime.MinValue;
            // A new snapshot is taken on every press, replacing any entry left for this viewer, so
            // each drag measures from its own start.
            _captures[sender] = new MouseCapture { VerticalOffset = scrollViewer.VerticalOffset, HorticalOffset = scrollViewer.HorizontalOffset, Point = e.GetPosition(scrollViewer) };
        }

        public bool IsHitScrollBar(MouseButtonEventArgs e)
        {
           
            
            // With both scroll bars hidden or disabled there is no bar to hit, so dragging is
            // allowed without a hit test.
            if (AssociatedObject.HorizontalScrollBarVisibility == ScrollBarVisibility.Hidden || AssociatedObject.HorizontalScrollBarVisibility == ScrollBarVisibility.Disabled)
            {
                if (AssociatedObject.VerticalScrollBarVisibility == ScrollBarVisibility.Hidden || AssociatedObject.VerticalScrollBarVisibility == ScrollBarVisibility.Disabled)
                {
                    return true;
                }
            }
            var hitResult = VisualTreeHelper.HitTest(AssociatedObject, e.GetPosition(AssociatedObject));
            if (hitResult == null)
            {
                return true;
            }
            // Returns false only when the helper finds a ScrollBar ancestor of the hit visual; a
            // hit test that hits nothing also counts as allowed.
            var scrollBar = UiComponentHelper.FindAncestor<ScrollBar>(hitResult.VisualHit);
            if (scrollBar == null)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Snapshot of one press: the viewer's offsets and the pointer position relative to it, which
    /// each later move compares against.
    /// </summary>
    class MouseCapture
    {
        public double VerticalOffset { get; set; }
        public double HorticalOffset { get; set; }
        public Point Point { get; set; }
    }
}
