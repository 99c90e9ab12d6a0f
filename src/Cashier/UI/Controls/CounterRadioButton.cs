/*
 * Radio button that carries a text counter and a corner radius for its template to use.
 */
using System.Windows.Controls;
using System.Windows;

namespace Cashier.UI.Controls
{
    public class CounterRadioButton : RadioButton
    {
        /// <summary>
        /// The counter is kept as a string starting at "0", so a template can show it as it is.
        /// </summary>
        public static readonly DependencyProperty CountProperty =
         DependencyProperty.Register("Count", typeof(string), typeof(CounterRadioButton),
            new PropertyMetadata("0"));
        public string Count
        {
            get { return (string)GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }

        /// <summary>
        /// The Inherits flag passes the radius down to child elements that do not set their own.
        /// </summary>
        public static readonly DependencyProperty TempCornerRadiusProperty = DependencyProperty.Register("TempCornerRadius", typeof(CornerRadius), typeof(CounterRadioButton), new FrameworkPropertyMetadata(default(CornerRadius), FrameworkPropertyMetadataOptions.Inherits));
        public CornerRadius TempCornerRadius
        {
            get { return (CornerRadius)GetValue(TempCornerRadiusProperty); }
            set { SetValue(TempCornerRadiusProperty, value); }
        }
        /// <summary>
        /// Points the default style key at this type, so WPF looks up a theme style keyed by
        /// CounterRadioButton rather than by RadioButton.
        /// </summary>
        static CounterRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CounterRadioButton), new FrameworkPropertyMetadata(typeof(CounterRadioButton)));
        }
    }
}
