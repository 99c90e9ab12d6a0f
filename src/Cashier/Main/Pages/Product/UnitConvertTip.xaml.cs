/*
 * User control whose code-behind only defines two string dependency properties, Weight and Unit,
 * each defaulting to an empty string, so its XAML and its hosts can bind to them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Pages.Product
{
    public partial class UnitConvertTip : UserControl
    {
        public UnitConvertTip()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty WeightProperty =
            DependencyProperty.Register("Weight", typeof(string), typeof(UnitConvertTip), new PropertyMetadata(""));

        /// <summary>
        /// Bindings and styles write the dependency property directly and skip this wrapper, so
        /// logic added to the setter would not run for them.
        /// </summary>
        public string Weight
        {
            get { return (string)GetValue(WeightProperty); }
            set { SetValue(WeightProperty, value); }
        }

        public static readonly DependencyProperty UnitProperty =
            DependencyProperty.Register("Unit", typeof(string), typeof(UnitConvertTip), new PropertyMetadata(""));

        public string Unit
        {
            get { return (string)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }
    }
}
