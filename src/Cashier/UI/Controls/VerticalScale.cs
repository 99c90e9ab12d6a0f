/*
 * Draws the same horizontal ruler as HorizontalScale, with a baseline at y 41 and ticks of three
 * lengths, but labels each multiple of 10 counting down from the range to 0, left to right.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Cashier.UI.Controls;

/// <summary>
///     采用TickBar类，实现横向的标尺，使用索引
/// </summary>
public class VerticalScale : TickBar
{
    protected override void OnRender(DrawingContext dc)
    {
        var y = 41d;
        var rangeValue = Maximum - Minimum;
        FormattedText formattedText = null;
        var position = 0.0;
        Brush brush = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#FFC0C0C0"));
        var pen = new Pen {Brush = brush, Thickness = 0.5};
        Point startMainLine = new Point(0, y), endMainLine = new Point(ActualWidth + 4, y);
        dc.DrawLine(pen, startMainLine, endMainLine);
        for (double val = 0; val <= rangeValue; val += TickFrequency)
        {
            // Same as val * ActualWidth / rangeValue; range 100 and width 500 put val 10 at x 50.
            position = val / TickFrequency * (ActualWidth / (rangeValue / TickFrequency));
            if (val % 10 == 0)
            {
                // The left shift uses the digit count of val while the label shows rangeValue -
                // val; with range 100, val 10 prints "90" shifted 4 units left.
                var deviation = val.ToString().Length * 2;
                formattedText = new FormattedText((rangeValue - val).ToString(), System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Verdana"), 10, brush);
                dc.DrawText(formattedText, new Point(position - deviation, 10));
                dc.DrawLine(pen, new Point(position, y), new Point(position, 27));
            }

            if (val % 5 == 0)
                dc.DrawLine(pen, new Point(position, y), new Point(position, 29));
            else
                dc.DrawLine(pen, new Point(position, y), new Point(position, 32));
        }
    }
}
