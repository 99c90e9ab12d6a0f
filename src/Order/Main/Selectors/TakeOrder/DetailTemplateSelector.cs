/*
 * Chooses the detail template for a take-order item: ThirdOrderTemplate for takeout items and
 * InStoreTemplate for everything else.
 */
using System.Windows;
using System.Windows.Controls;
using Order.Main.Models.TakeOrder;

namespace Order.Main.Selectors.TakeOrder
{
    // 明细模板选择器
    public class DetailTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ThirdOrderTemplate { get; set; }
        public DataTemplate InStoreTemplate { get; set; }
        
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is TakeOrderItem takeOrderItem)
            {
                return takeOrderItem.IsTakeout ? ThirdOrderTemplate : InStoreTemplate;
            }
            // Null and any item type other than TakeOrderItem fall back to the in-store template.
            return InStoreTemplate;
        }
    }
}
