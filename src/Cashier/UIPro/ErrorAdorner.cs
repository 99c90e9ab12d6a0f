/*
 * Adorner that outlines an element with a red rounded border and shows a red, wrapping error
 * message beneath it. Its single visual child is a TextBlock, exposed through VisualChildrenCount
 * and GetVisualChild. Measuring limits the text to the element's width, and arranging places it
 * just below the element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Cashier.UIPro;

public class ErrorAdorner : Adorner
{
    private readonly TextBlock _errorTextBlock;
    public string _errorMessage { get; set; }

    public ErrorAdorner(UIElement adornedElement, string errorMessage) : base(adornedElement)
    {
        _errorMessage = errorMessage;
        // 创建错误提示的 TextBlock 元素
        _errorTextBlock = new TextBlock
        {
            Foreground = Brushes.Red,
            FontSize = 16,
            Text = _errorMessage,
            TextWrapping = TextWrapping.Wrap
        };

        // 将 _errorTextBlock 作为视觉子元素添加进来
        AddVisualChild(_errorTextBlock);
    }

    protected override int VisualChildrenCount => 1;

    protected override Visual GetVisualChild(int index)
    {
        if (index != 0)
            throw new ArgumentOutOfRangeException();

        return _errorTextBlock;
    }

    protected override Size MeasureOverride(Size constraint)
    {
        var adornedElement = AdornedElement;
        if (adornedElement == null)
            return new Size(0, 0); // 适配元素为空时返回零大小
        var adornedElementWidth = adornedElement.RenderSize.Width;
        // The text wraps at the adorned element's width, so a 200-wide text box gets a message
        // block at most 200 wide; the height comes from the available constraint.
        _errorTextBlock.Measure(new Size(adornedElementWidth, constraint.Height));
        return _errorTextBlock.DesiredSize;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        var adornedElement = AdornedElement;
        if (adornedElement == null)
            return finalSize; // 适配元素为空时直接返回最终大小

        var adornedElementSize = adornedElement.RenderSize;
        var errorTextBlockDesiredSize = _errorTextBlock.DesiredSize;

        // 在适配元素的下方显示错误文本
        var arrangePosition = new Point(0, adornedElementSize.Height);
        // With y set to the element's height, the message sits outside the element's bounds, below
        // its bottom edge: for a 30-high element the text starts at y = 30.
        _errorTextBlock.Arrange(new Rect(arrangePosition, errorTextBlockDesiredSize));
        return finalSize;
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        base.OnRender(drawingContext);
        // Copying _errorMessage here means a changed message appears on the next render.
        _errorTextBlock.Text = _errorMessage;

        var adornedElementRect = new Rect(AdornedElement.RenderSize);
        var cornerRadius = 4;
        var borderPen = new Pen(Brushes.Red, 1);
        // The null brush leaves the element unfilled, so only the 1-pixel outline with 4-unit
        // corners is drawn over its bounds.
        drawingContext.DrawRoundedRectangle(null, borderPen, adornedElementRect, cornerRadius, cornerRadius);
    }
}
