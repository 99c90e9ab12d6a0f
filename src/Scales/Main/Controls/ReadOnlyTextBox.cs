/*
 * Extends TextBox with three dependency properties: CornerRadius (default 4 on every corner),
 * Watermark (default empty string) and a decimal Value (default 0). None of them is read by code
 * in this class, so they take effect only through styles, templates or bindings. The inherited
 * TextBox behavior is left unchanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace Scales.Main.Controls
{
    public class ReadOnlyTextBox : TextBox
    {
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(
                nameof(CornerRadius),
                typeof(CornerRadius),
                typeof(ReadOnlyTextBox),
                new PropertyMetadata(new CornerRadius(4)));

        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register(
                nameof(Watermark),
                typeof(string),
                typeof(ReadOnlyTextBox),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Value is separate from the inherited Text property; nothing here keeps the two in step.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                nameof(Value),
                typeof(decimal),
                typeof(ReadOnlyTextBox),
                new PropertyMetadata(0.0M));

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
