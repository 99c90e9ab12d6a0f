using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Cashier.UIPro.Controls
{
    /// <summary>
    /// Roller of the date picker: draws its current value centred in the main brush.
    /// </summary>
    public class RollPriker : FrameworkElement
    {
        private int currentValue;

        /// <summary>
        /// 设置当前值
        /// </summary>
        public void Update(int value)
        {
            currentValue = value;
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var text = new FormattedText(currentValue.ToString(), CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), 20, ThemeBrushLocator.GetMainBrush(), VisualTreeHelper.GetDpi(this).PixelsPerDip);
            drawingContext.DrawText(text, new Point((ActualWidth - text.Width) / 2, (ActualHeight - text.Height) / 2));
            base.OnRender(drawingContext);
        }
    }
}
