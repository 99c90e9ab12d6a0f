/*
 * Prism pub-sub event carrying OrderActionEventArgs; its empty constructor adds nothing to
 * PubSubEvent.
 */
using Order.Core.Enums;
using Prism.Events;

namespace Order.Core.Event
{
    public class OrderActionEvent : PubSubEvent<OrderActionEventArgs>
    {
        public OrderActionEvent()
        {
        }
    }
}
