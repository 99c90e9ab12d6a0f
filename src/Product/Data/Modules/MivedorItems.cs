/*
 * An ItemsControl subclass with three integer dependency properties: Rows (default 3), Columns
 * (default 6) and ItemHeight (default 150), which styles, templates and bindings can set or read.
 * The class only stores these values through GetValue and SetValue and does no layout with them
 * itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace Product.Data.Modules
{
    public class MivedorItems : ItemsControl
    {

        /// <summary>
        /// Bindings, styles and XAML write through this registration, not the CLR wrapper, so any
        /// logic added to the Rows setter would be skipped for them.
        /// </summary>
        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register("Rows", typeof(int), typeof(MivedorItems), new PropertyMetadata(3));


        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof(int), typeof(MivedorItems), new PropertyMetadata(6));


        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        /// <summary>
        /// 每项显示的高度
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(int), typeof(MivedorItems), new PropertyMetadata(150));

        /// <summary>
        /// This is an int, not a double, so fractional heights are not possible, and the value is
        /// 150 until something sets it.
        /// </summary>
        public int ItemHeight
        {
            get { return (int)GetValue(ItemHeightProperty); }

            set { SetValue(ItemHeightProperty, value); }
        }
    }
}
