/*
 * Draws a horizontal ruler on a TickBar: a baseline at y 41, one tick per TickFrequency, longer
 * ticks at multiples of 5 and 10, and a Verdana label above each multiple of 10.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Cashier.UI.Controls;

/// <summary>
///     采用TickBar类，实现横向的标尺，使用索引
/// </summary>
public class HorizontalScale : TickBar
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
            // Reduces to val * ActualWidth / rangeValue; range 100 and width 500 put val 10 at x
            // 50. Labels count from 0, not from Minimum.
            position = val / TickFrequency * (ActualWidth / (rangeValue / TickFrequency));
            if (val % 10 == 0)
            {
                // Shifts the label 2 units left per character, so "20" starts 4 units before its
                // tick.
                var deviation = val.ToString().Length * 2;
                formattedText = new FormattedText(val.ToString(), System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Verdana"), 10, brush);
                dc.DrawText(formattedText, new Point(position - deviation, 10));
                dc.DrawLine(pen, new Point(position, y), new Point(position, 27));
            }

            // Multiples of 10 reach here too, so they get both the line to 27 and one to 29.
            if (val % 5 == 0)
                dc.DrawLine(pen, new Point(position, y), new Point(position, 29));
            else
                dc.DrawLine(pen, new Point(position, y), new Point(position, 32));
        }
    }
}
