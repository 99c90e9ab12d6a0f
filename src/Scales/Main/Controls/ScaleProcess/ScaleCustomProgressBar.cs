/*
 * Extends ProgressBar with three dependency properties: a product name (default empty), a product
 * quantity (default 0.0) and a separate brush for the progress area (default null). They carry no
 * logic of their own and take effect only through styles, templates or bindings. The progress
 * value and range still come from the inherited ProgressBar members.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Scales.Main.Controls.ScaleProcess
{
    public class ScaleCustomProgressBar : ProgressBar
    {
        public static readonly DependencyProperty ProductNameProperty =
            DependencyProperty.Register(
                nameof(ProductName),
                typeof(string),
                typeof(ScaleCustomProgressBar),
                new PropertyMetadata(""));

        public static readonly DependencyProperty ProductQuantityProperty =
            DependencyProperty.Register(
                nameof(ProductQuantity),
                typeof(double),
                typeof(ScaleCustomProgressBar),
                new PropertyMetadata(0.0));

        /// <summary>
        /// This brush is kept apart from the inherited Background and Foreground and is null until
        /// something sets it.
        /// </summary>
        public static readonly DependencyProperty ProgressBackgroundProperty =
            DependencyProperty.Register(
                nameof(ProgressBackground), 
                typeof(Brush), 
                typeof(ScaleCustomProgressBar),
                new PropertyMetadata(null));

        public string ProductName
        {
            get { return (string)GetValue(ProductNameProperty); }
            set { SetValue(ProductNameProperty, value); }
        }

        public double ProductQuantity
        {
            get { return (double)GetValue(ProductQuantityProperty); }
            set { SetValue(ProductQuantityProperty, value); }
        }

        public Brush ProgressBackground
        {
            get { return (Brush)GetValue(ProgressBackgroundProperty); }
            set { SetValue(ProgressBackgroundProperty, value); }
        }
    }
}
