/*
 * A RadioButton that stands for one product specification. It carries name, price and unitName as
 * string dependency properties, each defaulting to an empty string. Because these are radio
 * buttons, options in the same group are mutually exclusive, so the user picks exactly one.
 */
using System.Windows;

namespace Cashier.UI.Controls
{
    public class MoreSpecProduct : System.Windows.Controls.RadioButton
    {
        #region 属性
        /// <summary>
        /// The lowercase name is a separate property from FrameworkElement.Name; C# names are
        /// case-sensitive, so setting one does not affect the other.
        /// </summary>
        public string name
        {
            get { return (string)GetValue(nameProperty); }
            set { SetValue(nameProperty, value); }
        }
        public static readonly DependencyProperty nameProperty =
            DependencyProperty.Register("name", typeof(string), typeof(Cashier.UI.Controls.MoreSpecProduct), new PropertyMetadata(""));

        /// <summary>
        /// The price is kept as display text; nothing here parses it or checks it as a number.
        /// </summary>
        public string price
        {
            get { return (string)GetValue(priceProperty); }
            set { SetValue(priceProperty, value); }
        }

        public static readonly DependencyProperty priceProperty =
            DependencyProperty.Register("price", typeof(string), typeof(Cashier.UI.Controls.MoreSpecProduct), new PropertyMetadata(""));

        public string unitName
        {
            get { return (string)GetValue(unitNameProperty); }
            set { SetValue(unitNameProperty, value); }
        }

        public static readonly DependencyProperty unitNameProperty =
            DependencyProperty.Register("unitName", typeof(string), typeof(Cashier.UI.Controls.MoreSpecProduct), new PropertyMetadata(""));
        #endregion
    }
}
