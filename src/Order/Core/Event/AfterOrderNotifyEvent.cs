/*
 * Prism pub-sub event raised after an order notification, carrying a string payload.
 */
using Prism.Events;

namespace Order.Core.Event
{
    public class AfterOrderNotifyEvent : PubSubEvent<string>
    {
    }
}
