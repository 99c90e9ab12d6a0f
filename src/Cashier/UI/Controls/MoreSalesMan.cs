/*
 * A RadioButton that carries a salesperson's salesName and salesNo as string dependency
 * properties, both defaulting to an empty string. Templates and bindings can show these values,
 * and grouped buttons allow only one salesperson to be selected.
 */
using System.Windows;

namespace Cashier.UI.Controls
{
    public class MoreSalesMan : System.Windows.Controls.RadioButton
    {
        #region 属性
        public string salesName
        {
            get { return (string)GetValue(salesNameProperty); }
            set { SetValue(salesNameProperty, value); }
        }
        /// <summary>
        /// The registered names match the CLR property names exactly, so XAML bindings on salesName
        /// and salesNo resolve to these properties.
        /// </summary>
        public static readonly DependencyProperty salesNameProperty =
            DependencyProperty.Register("salesName", typeof(string), typeof(Cashier.UI.Controls.MoreSalesMan), new PropertyMetadata(""));

        public string salesNo
        {
            get { return (string)GetValue(salesNoProperty); }
            set { SetValue(salesNoProperty, value); }
        }


        public static readonly DependencyProperty salesNoProperty =
            DependencyProperty.Register("salesNo", typeof(string), typeof(Cashier.UI.Controls.MoreSalesMan), new PropertyMetadata(""));
        #endregion
    }
}
