/*
 * A ScrollViewer whose content can be dragged with the mouse, the way a touch pan works. On
 * Loaded, when IsCanManualScroll is set, it hooks left-button down, move and up events, using the
 * bubbling events if NotPreview is set and the preview events otherwise. Boundary feedback is
 * suppressed whether or not dragging is on. Button-down stores the starting offsets and pointer
 * position in a static dictionary keyed by the viewer. Each move then scrolls to the start offset
 * minus the pointer delta, and button-up removes the entry and releases the mouse. Both flags are
 * read when the control loads.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UI.Controls
{
    public class PosScrollViewer : ScrollViewer
    {
        public PosScrollViewer()
        {
            this.Loaded += PosScrollViewer_Loaded;
        }

        /// <summary>
        /// 是否可以手动滚动，即 滚动条可以滑动
        /// </summary>
        public static readonly DependencyProperty IsCanManualScrollProperty =
          DependencyProperty.Register(nameof(IsCanManualScroll), typeof(bool), typeof(PosScrollViewer), new PropertyMetadata(false));

        public bool IsCanManualScroll
        {
            get => (bool)GetValue(IsCanManualScrollProperty);
            set => SetValue(IsCanManualScrollProperty, value);
        }

        public static readonly DependencyProperty NotPreviewProperty =
            DependencyProperty.Register(nameof(NotPreview), typeof(bool), typeof(PosScrollViewer), new PropertyMetadata(false));

        public bool NotPreview
        {
            get => (bool)GetValue(NotPreviewProperty);
            set => SetValue(NotPreviewProperty, value);
        }
        private void PosScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is ScrollViewer target))
                return;

            if (this.IsCanManualScroll)
            {

                // Bubbling events arrive only if a child has not already handled the press, so
                // buttons inside keep their clicks; preview events see every press before any
                // child does.
                if (this.NotPreview)
                {
                    target.MouseLeftButtonDown += target_PreviewMouseLeftButtonDown;
                    target.MouseMove += target_PreviewMouseMove;
                    target.MouseLeftButtonUp += target_PreviewMouseLeftButtonUp;
                }
                else
                {
                    target.PreviewMouseLeftButtonDown += target_PreviewMouseLeftButtonDown;
                    target.PreviewMouseMove += target_PreviewMouseMove;
                    target.PreviewMouseLeftButtonUp += target_PreviewMouseLeftButtonUp;
                }
            }
            // Suppressing boundary feedback stops the window from shifting when a touch pan
            // reaches the edge of the content.
            target.ManipulationBoundaryFeedback += PosScrollViewer_ManipulationBoundaryFeedback;
        }

        private void PosScrollViewer_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The entry is removed before the IsCanManualScroll check, so no drag state outlives the
        /// press.
        /// </summary>
        private void target_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _captures.Remove(sender);

            if (!this.IsCanManualScroll)
                return;

            if (!(sender is ScrollViewer target))
                return;

            target.ReleaseMouseCapture();
        }

        private void target_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsCanManualScroll)
                return;

            if (!(sender is ScrollViewer target))
                return;

            // A press overwrites any earlier entry for the same viewer, so each drag starts from
            // the current offsets.
            _captures[sender] = new MouseCapture() { VerticalOffset = target.VerticalOffset, HorticalOffset = target.HorizontalOffset, Point = e.GetPosition(target) };
        }

        private void target_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!this.IsCanManualScroll)
                return;

            if (!_captures.ContainsKey(sender))
                return;

            // When the button is no longer pressed, for example after it was released outside with
            // no up event here, the stale entry is dropped and the drag ends.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _captures.Remove(sender);
                return;
            }

            if (!(sender is ScrollViewer target))
                return;

            var captureInfo = _captures[sender];
            var position = e.GetPosition(target);

            var dy = position.Y - captureInfo.Point.Y;
            var dx = position.X - captureInfo.Point.X;

            // The 5-pixel threshold lets a small jitter during a tap pass without capturing the
            // mouse, so the click can still reach a child. Past the threshold, capture keeps move
            // events coming after the pointer leaves the viewer.
            if (System.Math.Abs(dy) > 5)
            {
                target.CaptureMouse();
            }
            if (System.Math.Abs(dx) > 5)
            {
                target.CaptureMouse();
            }

            // Content follows the pointer. For example, a press at Y=100 with VerticalOffset 300,
            // then a move to Y=140, gives dy=40 and scrolls to 260. Scrolling also happens for
            // moves under 5 px.
            target.ScrollToVerticalOffset(captureInfo.VerticalOffset - dy);
            target.ScrollToHorizontalOffset(captureInfo.HorticalOffset - dx);
        }

        /// <summary>
        /// The dictionary is static, so every PosScrollViewer shares it; entries are kept apart by
        /// their sender reference.
        /// </summary>
        private static Dictionary<object, MouseCapture> _captures = new Dictionary<object, MouseCapture>();

        /// <summary>
        /// A snapshot taken at button-down; each move computes its delta against this snapshot
        /// rather than against the previous move.
        /// </summary>
        internal class MouseCapture
        {
            public double VerticalOffset { get; set; }

            public double HorticalOffset { get; set; }

            public Point Point { get; set; }
        }
    }
}
