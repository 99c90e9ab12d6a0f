/*
 * Defines a radio button whose look comes from a theme style keyed to its own type, and which
 * carries two extra values for that style to bind. The first is a count kept as a string,
 * defaulting to "0". The second is a corner radius that is registered as inherited, so it flows
 * down to elements inside the control.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UIPro.Controls
{
    public class CounterRadioButton : RadioButton
    {
        static CounterRadioButton()
        {
            // Sets the default style key to this type, so WPF looks for a CounterRadioButton style
            // in the theme resources instead of reusing the RadioButton one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CounterRadioButton), new FrameworkPropertyMetadata(typeof(CounterRadioButton)));
        }

        /// <summary>
        /// 右上角计数次数
        /// </summary>
        public static readonly DependencyProperty CountProperty = DependencyProperty.Register(
            "Count", typeof(string), typeof(CounterRadioButton), new PropertyMetadata("0"));

        /// <summary>
        /// 右上角计数次数
        /// </summary>
        public string Count
        {
            get { return (string)GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }
        /// <summary>
        /// 获取临时的 左上角和右上角的 CornerRadius
        /// </summary>
        public static readonly DependencyProperty TempCornerRadiusProperty = DependencyProperty.Register(
            "TempCornerRadius", typeof(CornerRadius), typeof(CounterRadioButton), new FrameworkPropertyMetadata(new CornerRadius(), FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// 获取临时的 左上角和右上角的 CornerRadius
        /// </summary>
        public CornerRadius TempCornerRadius
        {
            get { return (CornerRadius)GetValue(TempCornerRadiusProperty); }
            set { SetValue(TempCornerRadiusProperty, value); }
        }
    }
}
