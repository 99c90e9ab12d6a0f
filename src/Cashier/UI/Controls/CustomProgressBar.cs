/*
 * Adds a product name, a product quantity and a background brush to the standard ProgressBar as
 * dependency properties. Value, Minimum and Maximum are left to the base class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// 自定义进度条控件
    /// </summary>
   public class CustomProgressBar:ProgressBar
    {
        public static readonly DependencyProperty ProductNameProperty = DependencyProperty.Register("ProductName", typeof(string), typeof(CustomProgressBar), new PropertyMetadata(""));
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get { return (string)GetValue(ProductNameProperty); }
            set { SetValue(ProductNameProperty, value); }
        }


        /// <summary>
        /// The default 0.0 is a double literal to match the registered type. ProductQuantity is
        /// separate from the bar's own Value and is not linked to it here.
        /// </summary>
        public static readonly DependencyProperty ProductQuantityProperty = DependencyProperty.Register("ProductQuantity", typeof(double), typeof(CustomProgressBar), new PropertyMetadata(0.0));
        public double ProductQuantity
        {
            get { return (double)GetValue(ProductQuantityProperty); }
            set { SetValue(ProductQuantityProperty, value); }
        }

        /// <summary>
        /// The default is null, so this property supplies no brush until one is set.
        /// </summary>
        public static readonly DependencyProperty ProgressBackgroundProperty = DependencyProperty.Register("ProgressBackground", typeof(Brush), typeof(CustomProgressBar), new PropertyMetadata(null));
        public Brush ProgressBackground
        {
            get { return(Brush) GetValue(ProgressBackgroundProperty); }
            set { SetValue(ProgressBackgroundProperty, value); }
        }
    }
}
