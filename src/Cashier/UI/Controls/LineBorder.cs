/*
 * Paints a grid of tiny dots every 10 units across Width (inclusive) and Height (exclusive) in
 * place of Border's own rendering; if Width or Height is unset (NaN), no dots are drawn.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UI.Controls;

public class LineBorder : Border
{
    protected override void OnRender(DrawingContext dc)
    {
        Brush brush = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#FFC0C0C0"));
        var pen = new Pen {Brush = brush, Thickness = 0.5};
        for (double pointerWidth = 0; pointerWidth <= Width; pointerWidth += 10)
        for (var pointerHeight = 0; pointerHeight < Height; pointerHeight += 10)
            dc.DrawEllipse(brush, pen, new Point(pointerWidth, pointerHeight), 0.5, 0.5);
    }
}
