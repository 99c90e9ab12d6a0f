/*
 * An ItemsControl adding two bindable dependency properties, ItemHeight (default 58) and
 * ItemMargin, which item templates or styles can read.
 */
using System.Windows;
using System.Windows.Controls;

namespace Product.Controls.Controls
{
   public class PosCategoryItems : ItemsControl
    {
        public int ItemHeight
        {
            get { return (int)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(int), typeof(PosCategoryItems), new PropertyMetadata(58));

        public Thickness ItemMargin
        {
            get { return (Thickness)GetValue(ItemMarginProperty); }
            set { SetValue(ItemMarginProperty, value); }
        }

        /// <summary>
        /// Thickness arguments are left, top, right, bottom, so the default puts 8 units of space
        /// only on each item's right side.
        /// </summary>
        public static readonly DependencyProperty ItemMarginProperty = DependencyProperty.Register("ItemMargin", typeof(Thickness), typeof(PosCategoryItems), new PropertyMetadata(new Thickness(0, 0, 8, 0)));

    }
}
