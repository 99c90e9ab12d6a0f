/*
 * Implements a three-stop size selector: a thumb that sits at 0, half or all of a 359-unit track,
 * with the filled bar scrol always as wide as the thumb's left margin. Dragging, clicking a border
 * area or setting the Size property moves the thumb. Drags and clicks snap to a stop and run
 * SelectedCommand with 0, 1 or 2. A Size change only moves the thumb and recolours the three
 * labels txtX, txtZ and txtD. A separate handler turns horizontal touch manipulation into Slider
 * value changes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cashier.Common.Util;

namespace Printer.Template.Contorl
{
    /// <summary>
    /// ThrumPoint.xaml 的交互逻辑
    /// </summary>
    public partial class ThrumPoint : UserControl
    {
        private Point _lastTouchPoint;

        public int Size
        {
            get { return (int)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(int), typeof(ThrumPoint),
                new PropertyMetadata(OnSizeChange));
        /// <summary>
        /// Both brushes are static, so every ThrumPoint shares them and the main colour is read
        /// once, when the class is first used.
        /// </summary>
        private static readonly SolidColorBrush ActiveBrush = new SolidColorBrush(ResourceUtil.GetMainColor().Value);
        private static readonly SolidColorBrush InactiveBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#333333"));

        /// <summary>
        /// WPF calls this only when Size actually changes, so the default 0 and repeated
        /// assignments of the same value leave the thumb and label colours as they are.
        /// </summary>
        private static void OnSizeChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ThrumPoint)d).FontSizeChanged();
        }
        private void FontSizeChanged()
        {
            if (Size == 0)
            {
                thumb.Margin = new Thickness(0, 0, 0, 0);
                txtX.Foreground = ActiveBrush;
                txtZ.Foreground = InactiveBrush;
                txtD.Foreground = InactiveBrush;
            }
            else if (Size == 1)
            {
                thumb.Margin = new Thickness(_width / 2, 0, 0, 0);
                txtX.Foreground = InactiveBrush;
                txtZ.Foreground = ActiveBrush;
                txtD.Foreground = InactiveBrush;
            }
            else
            {
                thumb.Margin = new Thickness(_width, 0, 0, 0);
                txtX.Foreground = InactiveBrush;
                txtZ.Foreground = InactiveBrush;
                txtD.Foreground = ActiveBrush;
            }
            scrol.Width = thumb.Margin.Left;
        }

        public ICommand SelectedCommand
        {
            get { return (ICommand)GetValue(SelectedCommandProperty); }
            set { SetValue(SelectedCommandProperty, value); }
        }
        public static readonly DependencyProperty SelectedCommandProperty =
    DependencyProperty.Register("SelectedCommand", typeof(ICommand), typeof(ThrumPoint),
        new PropertyMetadata(null));

        /// <summary>
        /// 后期调整长度的话，修改这里
        /// </summary>
        private double _width = 359;
        public ThrumPoint()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Snaps to the nearest stop using quarter points of the track. With _width 359, a left
        /// margin below 89.75 goes to 0 and one above 269.25 goes to 2. Anything between, say 100,
        /// goes to 179.5 and runs the command with 1. It does not set Size, so label colours change
        /// only if the command leads to Size being set.
        /// </summary>
        private void Thumb_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            if (thumb.Margin.Left < _width / 4)
            {
                thumb.Margin = new Thickness(0, 0, 0, 0);
                SelectedCommand?.Execute(0);
            }
            else if (thumb.Margin.Left > (_width / 4) * 3)
            {
                thumb.Margin = new Thickness(_width, 0, 0, 0);
                SelectedCommand?.Execute(2);
            }
            else
            {
                thumb.Margin = new Thickness(_width / 2, 0, 0, 0);
                SelectedCommand?.Execute(1);
            }
            scrol.Width = thumb.Margin.Left;
        }

        private void Thumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // A step that would leave the 0 to _width range is dropped entirely rather than
            // clamped, so a fast drag past an end can stop short of it until the next event.
            if (thumb.Margin.Left + e.HorizontalChange < 0 || thumb.Margin.Left + e.HorizontalChange > _width)
                return;
            scrol.Width = thumb.Margin.Left + e.HorizontalChange;
            thumb.Margin = new Thickness(thumb.Margin.Left + e.HorizontalChange, 0, 0, 0);
            e.Handled = true;
        }
        private void Slider_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            _lastTouchPoint = e.GetTouchPoint(this).Position;
            // Handled stays false so the touch still reaches the controls below and can start a
            // manipulation.
            e.Handled = false;
        }

        private void Slider_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            var slider = sender as Slider;
            if (slider != null)
            {
                // Only mainly horizontal gestures are handled. The pixel translation is scaled to
                // value units, then clamped to Minimum..Maximum: 50 px on a 200 px slider with
                // range 0 to 2 adds 0.5.
                if (Math.Abs(e.DeltaManipulation.Translation.X) > Math.Abs(e.DeltaManipulation.Translation.Y))
                {
                    // 水平方向的移动
                    var delta = e.DeltaManipulation.Translation.X / slider.ActualWidth * (slider.Maximum - slider.Minimum);
                    var newValue = slider.Value + delta;
                    newValue = Math.Max(slider.Minimum, Math.Min(slider.Maximum, newValue));
                    slider.Value = newValue;
                    e.Handled = true; // 阻止事件继续传播
                }
            }
        }


        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            thumb.Margin = new Thickness(_width / 2, 0, 0, 0);
            SelectedCommand?.Execute(1);
            scrol.Width = thumb.Margin.Left;
        }
        private void Border_MouseDownright(object sender, MouseButtonEventArgs e)
        {
            thumb.Margin = new Thickness(_width, 0, 0, 0);
            SelectedCommand?.Execute(2);
            scrol.Width = thumb.Margin.Left;
        }
        private void Border_MouseDownleft(object sender, MouseButtonEventArgs e)
        {
            thumb.Margin = new Thickness(0, 0, 0, 0);
            SelectedCommand?.Execute(0);
            scrol.Width = thumb.Margin.Left;
        }
    }
}
