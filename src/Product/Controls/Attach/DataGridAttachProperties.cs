/*
 * Supplies attached properties for a DataGrid's header styling (corner radius, background and
 * border thickness) plus one free text value, so they can be set per element and picked up by
 * templates through bindings. Nothing here reacts to changes: each property only stores a value
 * with a default, and the static Get/Set pairs are what XAML uses to read and write them.
 */
using System.Windows;
using System.Windows.Media;

namespace Product.Controls.Attach
{
    public class DataGridAttachProperties
    {
        /// <summary>
        /// A default of zero on every corner gives square header corners unless a radius is set.
        /// </summary>
        public static readonly DependencyProperty DataGridHeaderCornerRadiusProperty =
        DependencyProperty.RegisterAttached("DataGridHeaderCornerRadius",
            typeof(CornerRadius),
            typeof(DataGridAttachProperties),
               new PropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// Defaults to null, so templates reading it see no value until one is set.
        /// </summary>
        public static readonly DependencyProperty DefaultGraphProperty = DependencyProperty.RegisterAttached("DefaultGraph", typeof(string), typeof(DataGridAttachProperties), new PropertyMetadata(null));
        /// <summary>
        /// Headers are white unless overridden, and the default brush object is shared by every
        /// element that has not set its own.
        /// </summary>
        public static readonly DependencyProperty DataGridHeaderBackgroundProperty = DependencyProperty.RegisterAttached("DataGridHeaderBackground", typeof(Brush), typeof(DataGridAttachProperties), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// Defaults to zero on all four sides.
        /// </summary>
        public static readonly DependencyProperty DataGridHeaderBorderThicknessProperty =
    DependencyProperty.RegisterAttached(
        "DataGridHeaderBorderThickness",
        typeof(Thickness),
        typeof(DataGridAttachProperties),
        new PropertyMetadata(new Thickness(0)));

        public static string GetDefaultGraph(DependencyObject obj)
        {
            return (string)obj.GetValue(DefaultGraphProperty);
        }

        public static void SetDefaultGraph(DependencyObject obj, string value)
        {
            obj.SetValue(DefaultGraphProperty, value);
        }

        public static CornerRadius GetDataGridHeaderCornerRadius(DependencyObject obj)
        {
            return (CornerRadius)obj.GetValue(DataGridHeaderCornerRadiusProperty);
        }

        public static void SetDataGridHeaderCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(DataGridHeaderCornerRadiusProperty, value);
        }
        public static Brush GetDataGridHeaderBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(DataGridHeaderBackgroundProperty);
        }

        public static void SetDataGridHeaderBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(DataGridHeaderBackgroundProperty, value);
        }

        public static Thickness GetDataGridHeaderBorderThickness(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(DataGridHeaderBorderThicknessProperty);
        }
        public static void SetDataGridHeaderBorderThickness(DependencyObject obj, Thickness value)
        {
            obj.SetValue(DataGridHeaderBorderThicknessProperty, value);
        }
    }
}
