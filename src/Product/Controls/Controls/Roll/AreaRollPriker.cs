/*
 * Custom-drawn wheel picker built on AreaNames. It keeps a window of seven rows centered on
 * currentValue, draws them 50 units apart with the middle row highlighted, and lets a vertical
 * left-button drag step the selection. A new AreaNames list resets the index to 0, and ChangedText
 * rebuilds the rows, writes SelectedName and requests a redraw. The mouse handlers keep the
 * leftover drag offset in _downOrUp, which OnRender adds to every row so the text follows the
 * pointer between steps. Releasing the button or leaving the element snaps the offset back to
 * zero.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Product.Controls.Controls.Roll
{
    public class AreaRollPriker : FrameworkElement
    {
        public static readonly DependencyProperty AreaNamesProperty =
      DependencyProperty.Register("AreaNames", typeof(List<string>), typeof(AreaRollPriker),
                                                 new PropertyMetadata(new PropertyChangedCallback(OnAreaNamesChanged)));

        public List<string> AreaNames
        {
            get { return (List<string>)GetValue(AreaNamesProperty); }
            set { SetValue(AreaNamesProperty, value); }
        }

        /// <summary>
        /// Any new list, even one of the same length, moves the selection back to the first name.
        /// </summary>
        private static void OnAreaNamesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as AreaRollPriker).currentValue = 0;
            (d as AreaRollPriker).ChangedText();
        }

        /// <summary>
        /// Written by ChangedText from AreaNames; bind it TwoWay to read the choice out. Setting it
        /// from outside does not move the wheel.
        /// </summary>
        public static readonly DependencyProperty SelectedNameProperty =
            DependencyProperty.Register("SelectedName", typeof(string), typeof(AreaRollPriker));


        public string SelectedName
        {
            get { return (string)GetValue(SelectedNameProperty); }
            set { SetValue(SelectedNameProperty, value); }
        }

        /// <summary>
        /// Holds exactly seven entries after a rebuild with a non-empty list. Index 3 is the
        /// selected name, and out-of-range neighbors are empty strings.
        /// </summary>
        private List<string> ShowTextBlock = new List<string>();
        /// <summary>
        /// Index into AreaNames. Every change to it goes through Verify or the reset to 0, so it
        /// stays in range for the current list.
        /// </summary>
        private int currentValue = 0;

        private void ChangedText()
        {
            ShowTextBlock.Clear();
            // With no names the rows stay empty and SelectedName keeps its previous value.
            if (AreaNames is null || AreaNames.Count == 0)
            {
                return;
            }
            SelectedName = AreaNames[currentValue];
            // i runs from -3 to 3. Example: currentValue 1 in a five-name list gives the rows '',
            // '', name0, name1, name2, name3, name4.
            for (int i = -3; i < 4; i++)
            {
                if (i == 0)
                {
                    if (Verify(currentValue + i))
                    {
                        ShowTextBlock.Add(AreaNames[currentValue + i]);
                    }
                    else
                    {
                        ShowTextBlock.Add("");
                    }
                }
                else
                {
                    if (Verify(currentValue + i))
                    {
                        ShowTextBlock.Add(AreaNames[currentValue + i]);
                    }
                    else
                    {
                        ShowTextBlock.Add("");
                    }
                }
            }
            InvalidateVisual();
        }

        /// <summary>
        /// True only for an index inside the current AreaNames.
        /// </summary>
        private bool Verify(int value)
        {
            if (AreaNames is null || value < 0 || value >= AreaNames.Count)
            {
                return false;
            }

            return true;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // Starts a drag. The mouse is not captured, so OnMouseLeave also ends the drag.
            _startPoint = e.GetPosition(this);
            _currentPoint = _startPoint;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            // Ending the drag clears the offset and rebuilds the rows, so partly scrolled rows
            // snap back into their slots.
            _startPoint = null;
            _downOrUp = 0;
            ChangedText();
            this.InvalidateVisual();
            base.OnMouseUp(e);
        }




        /// <summary>
        /// Vertical drag offset left over after whole 50-unit steps; OnRender adds it to every
        /// row's y.
        /// </summary>
        double _downOrUp = 0;//数值变化
        /// <summary>
        /// Where the current drag step began. It is null when no drag is active, and OnMouseMove
        /// needs it to be set.
        /// </summary>
        Point? _startPoint = null; //记录移动位置
        Point? _currentPoint = null;
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && _startPoint != null)
            {
                var position = e.GetPosition(this);
                Vector vector = position - _startPoint.Value;
                _downOrUp = (vector).Y;
                // One name per 50 units of drag; the integer cast truncates toward zero.
                int valuecCount = (int)(_downOrUp / 50);

                // Example: a drag of 60 gives a count of 1 and an offset of 10, and -70 gives -1
                // and -20. Only one name is moved per event, even when the count is 2 or more.
                _downOrUp -= valuecCount * 50;
                if (valuecCount != 0)
                {

                    int value = currentValue;
                    // A positive leftover (dragging downward) selects the previous name; otherwise
                    // the next name is selected.
                    if (_downOrUp > 0)
                    {
                        value = currentValue - 1;
                    }
                    else
                    {
                        value = currentValue + 1;
                    }
                    // At either end of the list the index stays where it is and the start point is
                    // not moved.
                    if (Verify(value))
                    {
                        currentValue = value;
                        // The step is measured again from the current pointer position.
                        _startPoint = position;
                        ChangedText();
                    }
                }
                else
                {
                    // No whole step yet, so only a redraw is needed for the rows to follow the
                    // pointer by the offset.
                    this.InvalidateVisual();
                }
            }


            base.OnMouseMove(e);
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Leaving the element ends the drag even while the button is still down.
            _startPoint = null;
            _downOrUp = 0;
            ChangedText();
            this.InvalidateVisual();
            base.OnMouseLeave(e);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Uses the explicit Width and Height rather than the arranged size, so both must be
            // set for the picker to draw.
            Rect rect = new(0, 0, Width, Height);
            // The transparent fill makes the whole rectangle hit-testable, so mouse events also
            // arrive between text rows.
            drawingContext.DrawRectangle(Brushes.Transparent, null, rect);
            // Clips rows that the drag offset pushes outside the bounds.
            drawingContext.PushClip(new RectangleGeometry(rect));

            List<FormattedText> fds = new();
            int fontsize = 16;

            System.Windows.Media.Brush brush = GetBrushFromColorCode("#333333");

            for (int i = 0; i < ShowTextBlock.Count; i++)
            {
                // Row 3 is the selected name at size 20 with the main brush from ResourceUtil,
                // rows 2 and 4 get size 18, and the outer rows get 16.
                switch (i)
                {
                    case 0:
                    case 6:
                        fontsize = 16;
                        brush = GetBrushFromColorCode("#333333");
                        break;
                    case 1:
                    case 5:
                        fontsize = 16;

                        brush = GetBrushFromColorCode("#333333");
                        break;
                    case 3:
                        fontsize = 20;
                        brush = Cashier.Common.Util.ResourceUtil.GetMainBrush();
                        break;

                    default:
                        fontsize = 18;
                        brush = GetBrushFromColorCode("#333333");
                        break;
                }

                // Fixed Arial typeface and invariant culture; only the size and brush vary per
                // row.
                fds.Add(new FormattedText(ShowTextBlock[i], System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), fontsize, brush));
            }



            // Row i is drawn at y = i*50 + half its text height - 50. Example: a 24-high row 3
            // lands at 150 + 12 - 50 = 112, before the drag offset is added.
            const int textstart = -50;
            for (int i = 0; i < fds.Count; i++)
            {
                FormattedText fd = fds[i];
                // Centers each row horizontally.
                double w = (Width - fd.Width) / 2;
                double h = i * 50 + fd.Height / 2 + textstart;
                drawingContext.DrawText(fd, new Point(w, h + _downOrUp));


            }

            drawingContext.Pop();
            base.OnRender(drawingContext);
        }



        //通过颜色编码#007F7F生成颜色
        private SolidColorBrush GetBrushFromColorCode(string colorCode)
        {
            // ColorConverter parses the code and throws on an invalid one; only fixed codes are
            // passed here.
            var color = (Color)ColorConverter.ConvertFromString(colorCode);
            return new SolidColorBrush(color);
        }
    }
}
