/*
 * An ItemsControl that adds two layout dependency properties, ItemHeight (default 58) and
 * ItemMargin, for its style or item template to bind to. The class adds no behaviour beyond
 * storing them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Modules.Resources.Assests
{
    /// <summary>
    /// pos分类项
    /// </summary>
    public class PosCategoryItems: ItemsControl
    {
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register(
          "ItemHeight", 
          typeof(int), 
          typeof(PosCategoryItems),
          new PropertyMetadata(58)
          );

        /// <summary>
        /// Thickness(0,0,8,0) means left, top, right and bottom, so each item gets an 8-unit gap on
        /// its right side only.
        /// </summary>
        public static readonly DependencyProperty ItemMarginProperty = DependencyProperty.Register(
           "ItemMargin",
           typeof(Thickness),
           typeof(PosCategoryItems),
           new PropertyMetadata(new Thickness(0,0,8,0))
           );

        public int ItemHeight
        {
            get { return (int)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        public Thickness ItemMargin
        {
            get { return (Thickness)GetValue(ItemMarginProperty); }
            set { SetValue(ItemMarginProperty, value); }
        }

        public PosCategoryItems()
        {
        }
    }
}
