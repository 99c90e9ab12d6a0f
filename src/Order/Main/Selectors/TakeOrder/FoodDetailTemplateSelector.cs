/*
 * Chooses a food-detail template by checking the group-header flag first, then whether the item's
 * FoodDetailType is Package, and uses NormalTemplate otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using Order.Main.Models.TakeOrder;

namespace Order.Main.Selectors.TakeOrder
{
    public class FoodDetailTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NormalTemplate { get; set; }
        public DataTemplate PackageTemplate { get; set; }
        public DataTemplate GroupTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is DetailFoodItem foodDetailItem)
            {
                // Order matters: a group header gets GroupTemplate even when its type is Package.
                if (foodDetailItem.IsGroupHeader)
                {
                    return GroupTemplate;
                }
                if (foodDetailItem.FoodDetailType == FoodDetailType.Package)
                {
                    return PackageTemplate;
                }
                return NormalTemplate;
            }
            // Null and any item that is not a DetailFoodItem also get the normal template.
            return NormalTemplate;
        }
    }
}
