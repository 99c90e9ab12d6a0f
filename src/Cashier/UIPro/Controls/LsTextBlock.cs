/*
 * Shrinks a text block's font one point at a time until its rendered width fits within
 * TextMaxWidth or the font reaches MinFontSize. Changes to either property and every size change
 * call UpdateFontSize, with size changes deferred through the dispatcher.
 */
using System.Windows;

namespace Cashier.UIPro.Controls
{
    public class LsTextBlock : System.Windows.Controls.TextBlock
    {
        public LsTextBlock()
        {
            // BeginInvoke delays the resize until after the current layout pass, so it does not
            // run UpdateLayout from inside SizeChanged.
            SizeChanged += (s, e) => Dispatcher.BeginInvoke(new System.Action(UpdateFontSize));
        }

        /// <summary>
        /// 最小字体限制
        /// </summary>
        public double MinFontSize

        {
            get { return (double)GetValue(MinFontSizeProperty); }
            set { SetValue(MinFontSizeProperty, value); }
        }

        /// <summary>
        /// 文字最大宽度限制
        /// </summary>
        public double TextMaxWidth

        {
            get { return (double)GetValue(TextMaxWidthProperty); }
            set { SetValue(TextMaxWidthProperty, value); }
        }

        public static readonly DependencyProperty MinFontSizeProperty =
            DependencyProperty.Register("MinFontSize", typeof(double), typeof(LsTextBlock),
            new PropertyMetadata(14.0, OnMinFontSizeChanged));

        /// <summary>
        /// With the default of positive infinity no width exceeds the limit, so nothing shrinks
        /// until TextMaxWidth is set.
        /// </summary>
        public static readonly DependencyProperty TextMaxWidthProperty =
            DependencyProperty.Register("TextMaxWidth", typeof(double), typeof(LsTextBlock),
            new PropertyMetadata(double.PositiveInfinity, OnTextMaxWidthChanged));

        private static void OnMinFontSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBlock = (LsTextBlock)d;
            textBlock.UpdateFontSize();
        }

        private static void OnTextMaxWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBlock = (LsTextBlock)d;
            textBlock.UpdateFontSize();
        }

        /// <summary>
        /// Runs when MinFontSize or TextMaxWidth changes and after each size change of the control. It
        /// only ever shrinks the font and never grows it back.
        /// </summary>
        private void UpdateFontSize()
        {
            // Each step forces UpdateLayout so ActualWidth reflects the new size before the next
            // check. Starting from 20 with minimum 14, at most six steps run, and a start of 14.5
            // steps once to 13.5.
            var currentSize = FontSize;

            // 从当前字体大小开始，每次减少1
            while (currentSize > MinFontSize && ActualWidth > TextMaxWidth)
            {
                currentSize -= 1;

                // 设置新的字体大小
                FontSize = currentSize;

                // 更新布局以获取新的ActualWidth
                UpdateLayout();
            }
        }
    }
}
