/*
 * Draws wrapping rows of selectable tag boxes and toggles them on click. Assigning TagModels makes
 * Init build one measured FormattedText per model. OnRender lays those texts out left to right,
 * wrapping when a row is full, records each box in a name-to-rectangle map and draws it checked or
 * unchecked. OnMouseDown hit-tests that map from the last render, flips the matching model's
 * IsChecked, stores the number checked in Count and redraws.
 */
using Cashier.Common.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    public class TagSelected : UserControl
    {
        /// <summary>
        /// Init runs only when a new collection instance is assigned. Adding to or removing from
        /// the same collection does not rebuild the texts.
        /// </summary>
        public static readonly DependencyProperty TagModelsProperty =
        DependencyProperty.Register("TagModels", typeof(ObservableCollection<TagModel>), typeof(TagSelected), new PropertyMetadata(OnTarSelected));

        public static readonly DependencyProperty CountProperty =
            DependencyProperty.Register("Count", typeof(int), typeof(TagSelected), new PropertyMetadata(0));
        /// <summary>
        /// Hit areas from the most recent render, keyed by tag name. Names must be unique, because
        /// Dictionary.Add throws on a repeated key.
        /// </summary>
        private Dictionary<string, Rect> pairs = new Dictionary<string, Rect>();
        private List<FormattedText> tags = new List<FormattedText>();
        /// <summary>
        /// Glyph taken from the IconFont application resource and drawn in the checked corner.
        /// FindResource throws during construction if that resource is missing.
        /// </summary>
        private FormattedText formatted = new FormattedText("\uE61E", System.Globalization.CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight, new Typeface((FontFamily)Application.Current.FindResource("IconFont"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), 12, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")));
        /// <summary>
        /// Gap between boxes in a row. It is also added to the 40-pixel box height, giving a row
        /// step of 56.
        /// </summary>
        private readonly double Spacing = 16;
        public TagSelected()
        {
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
        }

        public ObservableCollection<TagModel> TagModels
        {
            get { return (ObservableCollection<TagModel>)GetValue(TagModelsProperty); }
            set { SetValue(TagModelsProperty, value); }
        }
        public int Count
        {
            get { return (int)GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }
        private static void OnTarSelected(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TagSelected)d).Init();
        }
        protected override void OnRender(DrawingContext drawingContext)
        {
            // The transparent fill makes every point of the area hit-testable, so clicks anywhere
            // reach OnMouseDown.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, ActualWidth, ActualHeight));

            pairs.Clear();

            double X = 0;
            double Y = default(double) + 5;
            foreach (var tag in tags)
            {

                // Texts are matched back to models by name. A text whose model is gone is skipped
                // and gets no hit area.
                var expression = TagModels.FirstOrDefault(t => t.Name == tag.Text);
                if (expression == null)
                    continue;

                Pen borderPen = new Pen(ResourceUtil.GetMainBrush(), 1);
                Pen disablePen = new Pen(CovertorBrush("#D0D9E8"), 1);
                Rect container;
                Point location;
                // Each box is its text width plus 28. Example with ActualWidth 300 and 100-wide
                // texts: the first box goes at X 0 and X becomes 144. The second fits
                // (144+128+16=288), so X becomes 288. The third would need 432, so it wraps to X 0
                // and Y 5+56=61.
                if (X + tag.Width + 28 + Spacing > ActualWidth)
                {
                    X = 0;
                    Y = Y + Spacing + 40;
                    location = new Point(X + 12, Y + tag.Height / 2);
                    container = new Rect(X, Y, tag.Width + 28, 40);
                    X = X + tag.Width + 28 + Spacing;
                }
                else
                {
                    location = new Point(X + 12, Y + tag.Height / 2);
                    container = new Rect(X, Y, tag.Width + 28, 40);
                    X = X + tag.Width + 28 + Spacing;
                }
                pairs.Add(tag.Text, container);

                if (expression.IsChecked)
                {
                    tag.SetForegroundBrush(ResourceUtil.GetMainBrush());
                    drawingContext.DrawRoundedRectangle(ResourceUtil.GetSecondBrush(), borderPen, container, 4, 4);
                    drawingContext.DrawText(tag, location);

                    // Corner badge: a triangle running 20 down the right edge and 20 along the
                    // top, with its tip cut at 4. A radius-4 circle at the cut rounds it to match
                    // the box corner, and the glyph is drawn on top.
                    var topRight = new Point(container.Right, container.Top);
                    var end = new Point(container.Right, container.Top + 20);
                    var top = new Point(container.Right - 20, container.Top);
                    var top1 = new Point(container.Right - 4, container.Top);
                    var top2 = new Point(container.Right, container.Top + 4);
                    var figure = new PathFigure();
                    figure.StartPoint = end;
                    var radius = new Size(4, 4);
                    figure.Segments.Add(new LineSegment(top2, true));
                    figure.Segments.Add(new LineSegment(top1, true));
                    figure.Segments.Add(new LineSegment(top, true));
                    figure.Segments.Add(new LineSegment(end, true));
                    var Geometry = new PathGeometry();
                    Geometry.Figures.Add(figure);

                    Brush borderBrush = ResourceUtil.GetMainBrush();
                    drawingContext.DrawGeometry(borderBrush, null, Geometry);
                    drawingContext.DrawEllipse(borderBrush, null, new Point(container.Right - 4, container.Top + 4), 4, 4);
                    drawingContext.DrawText(formatted, new Point(container.Right - 12, container.Top));
                }
                else
                {
                    // Unchecked tags get no fill, only a thin border drawn after the text.
                    tag.SetForegroundBrush(CovertorBrush("#333333"));
                    drawingContext.DrawText(tag, location);
                    drawingContext.DrawRoundedRectangle(null, disablePen, container, 4, 4);
                }

            }
            // Sizes the control to the last row's top plus the 40-pixel box and a 10-pixel margin,
            // so it grows with each wrapped row.
            Height = Y + 50;
        }
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            foreach (var pair in pairs)
            {
                // The pointer is tested against rectangles from the last render. The first hit
                // toggles its model, Count is recomputed from all models, and the return stops any
                // further checks.
                if (pair.Value.Contains(Mouse.GetPosition(this)))
                {
                    var expression = TagModels.FirstOrDefault(t => t.Name == pair.Key);
                    expression.IsChecked = !expression.IsChecked;
                    Count = TagModels.Count(t => t.IsChecked);
                    InvalidateVisual();
                    return;
                }
            }
        }

        private void Init()
        {
            tags.Clear();
            // A null collection just clears the texts, so the next render draws nothing.
            foreach (var model in TagModels ?? Enumerable.Empty<TagModel>())
            {
                var text = new FormattedText(model.Name, System.Globalization.CultureInfo.CurrentCulture,
                       FlowDirection.LeftToRight, new Typeface("Arial"), 18, CovertorBrush("#333333"));
                tags.Add(text);
            }
            this.InvalidateVisual();
        }
        private SolidColorBrush CovertorBrush(string value)
        {
            var borderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(value));

            return borderBrush;
        }
    }
    /// <summary>
    /// Plain data holder with no change notification, so setting IsChecked from outside does not
    /// redraw the control.
    /// </summary>
    public class TagModel
    {
        public string Name { get; set; }
        public bool IsChecked { get; set; }
    }

}
