/*
 * Prism pub-sub event for pending after-sales requests; it carries no payload.
 */
using Prism.Events;

namespace Order.Core.Event
{
    public class AfterSalesPendingEvent : PubSubEvent
    {
    }
}
