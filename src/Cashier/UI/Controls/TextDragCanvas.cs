/*
 * Draws one horizontal line of title and amount pairs from PayResultItem values, and lets the user
 * scroll it by dragging or in half-width steps. Every change, whether to Items, to the
 * collection's contents, from a drag or from a step, goes through ItemsChanged. That method
 * rebuilds all text positions from OffsetX and then redraws. When the whole line fits a fixed
 * 448-pixel width and each pair fits its equal slot, the pairs are centered in their slots.
 * Otherwise LeftVisibility and RightVisibility flag which direction still has hidden content.
 */
using Cashier.Common.Util;
using Cashier.Model.Pay.Item;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    public class TextDragCanvas : FrameworkElement
    {
        /// <summary>
        /// Horizontal shift of the content. Dragging clamps it to zero or below, where zero shows
        /// the start.
        /// </summary>
        public static readonly DependencyProperty OffsetXProperty =
            DependencyProperty.Register("OffsetX", typeof(double), typeof(TextDragCanvas));

        public static readonly DependencyProperty ItemsProperty =
          DependencyProperty.Register("Items", typeof(ObservableCollection<PayResultItem>), typeof(TextDragCanvas), new PropertyMetadata(OnItemsChanged));


        #region 属性
        public double OffsetX
        {
            get { return (double)GetValue(OffsetXProperty); }
            set { SetValue(OffsetXProperty, value); }
        }

        public ObservableCollection<PayResultItem> Items
        {
            get { return (ObservableCollection<PayResultItem>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }
        /// <summary>
        /// Moves the collection-changed subscription from the old collection to the new one, then
        /// rebuilds right away. The handler never reads its arguments, so passing null is not a
        /// problem.
        /// </summary>
        private static void OnItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var canvas = (TextDragCanvas)d;
            var oldItems = e.OldValue as ObservableCollection<PayResultItem>;
            if (oldItems != null)
            {
                oldItems.CollectionChanged -= canvas.Items_CollectionChanged;
            }
            var newItems = e.NewValue as ObservableCollection<PayResultItem>;
            if (newItems != null)
            {
                newItems.CollectionChanged += canvas.Items_CollectionChanged;
            }
            canvas.Items_CollectionChanged(d, null);
        }

        /// <summary>
        /// Both flags are cleared first, so ItemsChanged can raise the right one again if the new
        /// content overflows. OffsetX is kept.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LeftVisibility = Visibility.Hidden;
            RightVisibility = Visibility.Hidden;
            ItemsChanged();
        }

        public Visibility LeftVisibility
        {
            get { return (Visibility)GetValue(LeftVisibilityProperty); }
            set { SetValue(LeftVisibilityProperty, value); }
        }

        public static readonly DependencyProperty LeftVisibilityProperty =
       DependencyProperty.Register("LeftVisibility", typeof(Visibility), typeof(TextDragCanvas));

        public Visibility RightVisibility
        {
            get { return (Visibility)GetValue(RightVisibilityProperty); }
            set { SetValue(RightVisibilityProperty, value); }
        }

        public static readonly DependencyProperty RightVisibilityProperty =
       DependencyProperty.Register("RightVisibility", typeof(Visibility), typeof(TextDragCanvas));

        private List<FormattedTextContext> _texts = new List<FormattedTextContext>();
        /// <summary>
        /// Full content width, including 16 pixels of padding at each end, measured in
        /// ItemsChanged.
        /// </summary>
        private double _textWidth;
        /// <summary>
        /// Fixed height and width used for vertical centering, slot layout and step size,
        /// independent of the actual size.
        /// </summary>
        private double _height = 44;
        private double _width = 448;
        #endregion

        #region override
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Clips drawing to the control, so text shifted past either edge is cut off.
            var geometry = new RectangleGeometry(new Rect(0, 0, RenderSize.Width, RenderSize.Height));
            drawingContext.PushClip(geometry);
            foreach (var item in _texts)
            {
                drawingContext.DrawText(item.FormattedTextLeft, item.PointLeft);
                drawingContext.DrawText(item.FormattedTextRight, item.PointRight);
            }
            drawingContext.Pop();
        }
        private Point lastMousePosition;
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            lastMousePosition = e.GetPosition(this);
            // Capturing the mouse keeps move events arriving if the pointer leaves during a drag,
            // until OnMouseUp releases it.
            CaptureMouse();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var newMousePosition = e.GetPosition(this);
                var moveX = newMousePosition.X - lastMousePosition.X;
                OffsetX += moveX;

                // Dragging right past the start clamps OffsetX to zero. If the content overflows,
                // only the right flag is shown.
                if (OffsetX > 0)
                {
                    OffsetX = 0;
                    if (_textWidth > _width)
                    {
                        RightVisibility = Visibility.Visible;
                        LeftVisibility = Visibility.Hidden;
                    }
                }
                // If the end of the line would come inside the visible width, this step's move is
                // undone. Example: text width 600, ActualWidth 448 and OffsetX -150; a drag of -10
                // gives -160, and 600-160=440 < 448, so OffsetX returns to -150.
                if (_textWidth + OffsetX < ActualWidth)
                {
                    OffsetX = OffsetX - moveX;
                    if (_textWidth > _width)
                    {
                        RightVisibility = Visibility.Hidden;
                        LeftVisibility = Visibility.Visible;
                    }
                }
                lastMousePosition = newMousePosition;
                ItemsChanged();
            }
        }
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            ReleaseMouseCapture();
        }
        #endregion

        #region Private Method
        private void ItemsChanged()
        {
            _texts.Clear();
            // The first pair starts 16 in, each later pair starts 24 after the previous amount,
            // and each amount directly follows its title.
            double x = OffsetX + 16;
            for (int i = 0; Items != null && i < Items.Count; i++)
            {
                if (i > 0)
                {
                    x += 24;
                }
                var item = Items[i];

                var titleText = new FormattedText(item.Title, System.Globalization.CultureInfo.CurrentCulture,
                     FlowDirection.LeftToRight, new Typeface("Arial"), 20, CovertorBrush("#333333"));

                var context = new FormattedTextContext();
                context.FormattedTextLeft = titleText;
                context.PointLeft = new Point(x, _height / 2 - titleText.Height / 2);
                x = x + titleText.Width;
                var value = "￥" + item.Amount.ToString("F2");
                var fontSize = 20;
                // Long amounts shrink to size 16. For example, 1234.5 becomes "￥1234.50" with 8
                // characters, while "￥999.00" has 7 and keeps size 20.
                if (value.Length > 7)
                {
                    fontSize = 16;
                }
                var amountText = new FormattedText(value, System.Globalization.CultureInfo.CurrentCulture,
                  FlowDirection.LeftToRight, new Typeface("Arial"), fontSize, ResourceUtil.GetMainBrush());

                context.FormattedTextRight = amountText;
                context.PointRight = new Point(x, _height / 2 - amountText.Height / 2);
                x = x + amountText.Width;
                _texts.Add(context);
            }

            if (_texts.Count > 0)
            {
                // The first left edge is OffsetX plus 16, so subtracting it leaves only the texts
                // and gaps; the 32 adds padding for both ends.
                _textWidth = x - _texts.First().PointLeft.X + 32;

                // Content that fits is centered in equal slots, ignoring OffsetX. Example: 448
                // pixels with two items gives 224-pixel slots, so a 150-wide pair starts at 37 and
                // 261.
                if (_width > _textWidth && Validate())
                {
                    var average = _width / _texts.Count;

                    for (int i = 0; i < _texts.Count; i++)
                    {
                        var context = _texts[i];
                        var width = context.FormattedTextLeft.Width + context.FormattedTextRight.Width;

                        var left = average * i + (average / 2 - width / 2);
                        context.PointLeft = new Point(left, context.PointLeft.Y);
                        context.PointRight = new Point(left + context.FormattedTextLeft.Width, context.PointRight.Y);

                    }
                }
                else if (LeftVisibility == Visibility.Hidden && RightVisibility == Visibility.Hidden)
                {
                    // Reached when the content overflows or a pair is wider than its slot. The
                    // right flag is raised only if neither flag is set, so a state chosen by a
                    // drag or step is kept.
                    RightVisibility = Visibility.Visible;
                }

            }
            InvalidateVisual();
        }

        /// <summary>
        /// True when the span of every pair, from the start of the title to the end of the amount,
        /// fits within one equal slot of the fixed width.
        /// </summary>
        private bool Validate()
        {
            var average = _width / _texts.Count;
            foreach (var item in _texts)
            {
                if (item.PointRight.X + item.FormattedTextRight.Width - item.PointLeft.X > average)
                {
                    return false;
                }
            }
            return true;
        }
        private SolidColorBrush CovertorBrush(string value)
        {
            var borderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(value));

            return borderBrush;
        }
        #endregion

        #region Public Method
        public void LeftMove()
        {
            // Steps back by half the width while more than that is scrolled, otherwise snaps to
            // the start. Example: from OffsetX -300, 300 > 224 gives -76, and the next call snaps
            // to 0.
            if (Math.Abs(OffsetX) > _width / 2)
            {
                OffsetX = OffsetX + _width / 2;
            }
            else
            {
                OffsetX = 0;
                RightVisibility = Visibility.Visible;
                LeftVisibility = Visibility.Hidden;
            }
            ItemsChanged();
        }
        public void RightMove()
        {
            // The hidden width past the right edge is _textWidth + OffsetX - _width. Example with
            // _textWidth 900: from 0, 452 > 224 gives -224; then 228 gives -448; then 4 snaps
            // OffsetX to 448-900 = -452, lining the end up with the right edge.
            if (_textWidth + OffsetX - _width > _width / 2)
            {
                OffsetX = OffsetX - _width / 2;
            }
            else
            {
                OffsetX = _width - _textWidth;
                RightVisibility = Visibility.Hidden;
                LeftVisibility = Visibility.Visible;
            }
            ItemsChanged();
        }
        #endregion
    }
    /// <summary>
    /// Draw data for one pair: the title and amount texts with their top-left positions.
    /// </summary>
    public class FormattedTextContext
    {
        public FormattedText FormattedTextLeft { get; set; }
        public FormattedText FormattedTextRight { get; set; }
        public Point PointLeft { get; set; }
        public Point PointRight { get; set; }
    }
}
