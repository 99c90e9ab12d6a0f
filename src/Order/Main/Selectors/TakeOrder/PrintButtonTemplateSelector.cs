/*
 * Gives print buttons PrintTemplate and every other item NormalTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using Order.Main.Models.TakeOrder;

namespace Order.Main.Selectors.TakeOrder
{
    public class PrintButtonTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NormalTemplate { get; set; }
        public DataTemplate PrintTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The type test and the flag are in one condition, so null, other types and non-print
            // buttons all fall through to NormalTemplate.
            if (item is TakeOrderOperateButton button && button.IsPrintButton)
            {
                return PrintTemplate;
            }
            return NormalTemplate;
        }
    }
}
