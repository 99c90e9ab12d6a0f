/*
 * Turns left-button drags into scrolling, much like touch panning, and runs a refresh command when
 * a drag pulls the content past the top. Whether the mouse handlers are attached is decided at
 * Loaded. A press stores the starting offsets and pointer position in _capture. Each move then
 * scrolls to the start offset minus the pointer's travel, and sets isVerticalOffsetMins once the
 * vertical target drops below -5. On release the capture is dropped and, if that flag is set,
 * RefreshCommand runs once and the flag is cleared.
 */
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ServiceMark.Main.Controls
{
    /// <summary>
    /// Drag state is kept per instance in _capture and isVerticalOffsetMins, so several viewers on
    /// one screen do not disturb each other.
    /// </summary>
    public class PosScrollViewer : ScrollViewer
    {
        /// <summary>
        /// Executed on release with this control as its parameter, only after a drag has pulled
        /// above the top; a null command is skipped.
        /// </summary>
        public static readonly DependencyProperty RefreshCommandProperty = DependencyProperty.Register(
   "RefreshCommand", typeof(ICommand), typeof(PosScrollViewer), new PropertyMetadata(null));

        public ICommand RefreshCommand
        {
            get { return (ICommand)GetValue(RefreshCommandProperty); }
            set { SetValue(RefreshCommandProperty, value); }
        }

        /// <summary>
        /// 是否手动滚动
        /// </summary>
        public static readonly DependencyProperty IsCanManualScrollProperty = DependencyProperty.Register(
            "IsCanManualScroll", typeof(bool), typeof(PosScrollViewer), new PropertyMetadata(false));

        /// <summary>
        /// Checked at Loaded to decide whether the mouse handlers are attached, and again inside
        /// each handler. Turning it off later stops dragging, but turning it on after load attaches
        /// nothing.
        /// </summary>
        public bool IsCanManualScroll
        {
            get { return (bool)GetValue(IsCanManualScrollProperty); }
            set { SetValue(IsCanManualScrollProperty, value); }
        }

        /// <summary>
        /// Stays true from the first qualifying move until the next release, even if the pointer is
        /// dragged back down.
        /// </summary>
        private bool isVerticalOffsetMins = false;
        //记录拖动状态
        private MouseCapture _capture;

        public PosScrollViewer()
        {
            Loaded += PosScrollViewer_Loaded;
        }

        private void PosScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is ScrollViewer))
            {
                return;
            }

            if (IsCanManualScroll)
            {
                this.PreviewMouseLeftButtonDown += target_PreviewMouseLeftButtonDown;
                this.PreviewMouseMove += target_PreviewMouseMove;
                this.PreviewMouseLeftButtonUp += target_PreviewMouseLeftButtonUp;
            }
            this.ManipulationBoundaryFeedback += PosScrollViewer_ManipulationBoundaryFeedback;
        }

        /// <summary>
        /// Marking the feedback handled stops the boundary feedback from being passed on when a
        /// touch pan reaches the end of the content.
        /// </summary>
        private void PosScrollViewer_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            e.Handled = true;
        }

        void target_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Cleared before the IsCanManualScroll check, so a stale drag start never carries into
            // the next press.
            _capture = null;
            if (!IsCanManualScroll)
            {
                return;
            }
            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer == null) return;
            scrollViewer.ReleaseMouseCapture();
            // The refresh fires at most once per gesture because the flag is reset right after the
            // command runs.
            if (isVerticalOffsetMins)
            {
                RefreshCommand?.Execute(this);
                isVerticalOffsetMins = false;
            }
        }

        void target_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!IsCanManualScroll)
            {
                return;
            }
            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer == null) return;
            // Each instance keeps its own drag start. A press only records the start; capture
            // waits for more than 5 px of movement so a plain click still reaches child controls.
            _capture = new MouseCapture
            {
                VerticalOffset = scrollViewer.VerticalOffset,

                HorticalOffset = scrollViewer.HorizontalOffset,

                Point = e.GetPosition(scrollViewer)

            };
        }
        void target_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!IsCanManualScroll)
            {
                return;
            }
            if (_capture == null)
            {
                return;
            }

            // A move that arrives without the left button down means the release was not seen
            // here, so the drag is dropped.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _capture = null;
                return;
            }
            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer == null) return;

            MouseCapture mc = _capture;
            var currentPosition = e.GetPosition(scrollViewer);

            // Offsets are measured from the press point rather than the previous move, so the
            // content follows the pointer exactly. For example, a start offset of 0 with the
            // pointer moved from Y=100 to Y=120 gives yOffset 20 and a target of -20.
            double yOffset = currentPosition.Y - mc.Point.Y;
            double xOffset = currentPosition.X - mc.Point.X;
            if (Math.Abs(yOffset) > 5)
            {
                scrollViewer.CaptureMouse();
            }
            if (Math.Abs(xOffset) > 5)
            {
                scrollViewer.CaptureMouse();
            }
            // With a target of -20 as above, -20 < -5, so the pull-to-refresh flag is set.
            if (mc.VerticalOffset - yOffset < -5)
            {
                isVerticalOffsetMins = true;
            }
            scrollViewer.ScrollToVerticalOffset(mc.VerticalOffset - yOffset);
            scrollViewer.ScrollToHorizontalOffset(mc.HorticalOffset - xOffset);
        }
        internal class MouseCapture
        {
            public double VerticalOffset { get; set; }

            public double HorticalOffset { get; set; }

            public Point Point { get; set; }
        }
    }
}
