/*
 * Adds mouse drag scrolling and a pull-down refresh to ScrollViewer. A left press records the
 * pointer position and both offsets, and each move while the button is held scrolls by the
 * distance dragged from that start. Releasing after the content was pulled more than 5 pixels past
 * the top runs RefreshCommand. These mouse handlers are wired only if IsCanManualScroll is true at
 * load. Touch boundary feedback is always marked handled.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Scales.Main.Controls
{
    /// <summary>
    /// PosScrollViewer
    /// </summary>
    public class ScaleScrollViewer : ScrollViewer
    {
        /// <summary>
        /// A snapshot of both scroll offsets and the pointer position at the moment of the left
        /// press.
        /// </summary>
        internal class MouseCapture
        {
            public double VerticalOffset { get; set; }
            public double HorticalOffset { get; set; }
            public Point Point { get; set; }
        }
        //ICommand
        public static readonly DependencyProperty RefreshCommandProperty =
             DependencyProperty.Register(
                 nameof(RefreshCommand),  
                 typeof(ICommand), 
                 typeof(ScaleScrollViewer),
                 new PropertyMetadata(null));

        public ICommand RefreshCommand
        {
            get { return (ICommand)GetValue(RefreshCommandProperty); }
            set { SetValue(RefreshCommandProperty, value); }
        }

        public static readonly DependencyProperty IsCanManualScrollProperty =
            DependencyProperty.Register(
                nameof(IsCanManualScroll),  
                typeof(bool), 
                typeof(ScaleScrollViewer),
                new PropertyMetadata(false));

        public bool IsCanManualScroll
        {
            get { return (bool)GetValue(IsCanManualScrollProperty); }
            set { SetValue(IsCanManualScrollProperty, value); }
        }

        /// <summary>
        /// This control's drag start. It is set on each left press and cleared when a move arrives
        /// with the left button already up or when the control unloads.
        /// </summary>
        private MouseCapture _capture;

        public ScaleScrollViewer():base()
        { 
            this.Loaded += PosScrollViewer_Loaded;
            // Clearing the start point on unload stops a later move from scrolling against a stale
            // start.
            this.Unloaded += (s, e) => _capture = null;
        }
        /// <summary>
        /// Set while a drag pulls more than 5 pixels past the top; it is read and cleared on button
        /// release.
        /// </summary>
        private bool isVerticalOffsetMins;
        private void PosScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is ScrollViewer))
                return;
            // This is checked only when Loaded fires, so turning it on later adds no handlers,
            // while turning it off later makes the handlers return early.
            if (IsCanManualScroll)
            {
                this.PreviewMouseLeftButtonDown += target_PreviewMouseLeftButtonDown;
                this.PreviewMouseMove += target_PreviewMouseMove;
                this.PreviewMouseLeftButtonUp += target_PreviewMouseLeftButtonUp;
            }
            // Marking the feedback handled stops the window from shifting when a touch pan reaches
            // the scroll limit.
            this.ManipulationBoundaryFeedback += PosScrollViewer_ManipulationBoundaryFeedback;
        }

        private void PosScrollViewer_ManipulationBoundaryFeedback(object? sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            e.Handled = true;
        }

        private void target_PreviewMouseLeftButtonUp(object? sender, MouseButtonEventArgs e)
        {
            if (!IsCanManualScroll)
                return;
            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer == null)
                return;
            // Releases the capture taken during the drag, so mouse input goes back to normal hit
            // testing.
            scrollViewer.ReleaseMouseCapture();
            if(isVerticalOffsetMins)
            {
                // The viewer itself is passed as the command parameter.
                RefreshCommand?.Execute(this);
                isVerticalOffsetMins = false;
            }
   
        }

        private void target_PreviewMouseLeftButtonDown(object? sender, MouseButtonEventArgs e)
        {
            if (!IsCanManualScroll)
                return;
            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer == null)
                return;
            // The start point is replaced on every press, even one that is never followed by a
            // drag.
            _capture = new MouseCapture { VerticalOffset = scrollViewer.VerticalOffset, HorticalOffset = scrollViewer.HorizontalOffset, Point = e.GetPosition(scrollViewer) };
        }

        private void target_PreviewMouseMove(object? sender, MouseEventArgs e)
        {
            if (!IsCanManualScroll)
                return;
            if (_capture == null)
                return;
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _capture = null;
                return;
            }
            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer == null)
                return;
            var cap = _capture;
            var position = e.GetPosition(scrollViewer);
            var ofsY = position.Y - cap.Point.Y;
            var ofsX = position.X - cap.Point.X;
            // The mouse is captured once the pointer has moved more than 5 pixels on either axis,
            // so move events keep arriving when the pointer leaves the control; smaller movements
            // leave it uncaptured.
            if (Math.Abs(ofsY) > 5)
            {
                scrollViewer.CaptureMouse();
            }
            if (Math.Abs(ofsX) > 5)
            {
                scrollViewer.CaptureMouse();
            }
            // Dragging down moves the content up. For example, a start offset of 100, a press at y
            // 50 and a move to y 180 give 100 - 130 = -30, which is below -5, so the refresh is
            // armed.
            if(cap.VerticalOffset - ofsY < -5)
            {
                isVerticalOffsetMins = true;
            }
            scrollViewer.ScrollToVerticalOffset(cap.VerticalOffset - ofsY);
            // Horizontal dragging uses the same subtraction but never arms a refresh.
            scrollViewer.ScrollToHorizontalOffset(cap.HorticalOffset - ofsX);
        }
    }
}
