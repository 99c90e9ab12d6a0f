/*
 * Picks the item template for message notifications: order-food-count messages use
 * DefaultTemplate, any other message type uses NotifyTemplate, and items that are not
 * MessageNotifyModel also get DefaultTemplate.
 */
using Cashier.Main.Models;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Selectors.MessageNotify
{
    public class MessageNotifySelector : DataTemplateSelector
    {
        /// <summary>
        /// Both templates are set from outside; if one is left unset, the selector returns null for
        /// the items routed to it.
        /// </summary>
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate NotifyTemplate { get; set; }


        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is MessageNotifyModel message)
            {
                switch (message.MessageType)
                {
                    case OrderMessageType.OrderFoodNum:
                        return DefaultTemplate;
                    default:
                        return NotifyTemplate;
                }
            }
            return DefaultTemplate;
        }
    }
}
