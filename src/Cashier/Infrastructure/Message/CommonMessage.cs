/*
 * Declares a payload-free Prism pub/sub event, nested in CommonMessage, that is published and
 * subscribed to through the event aggregator.
 */
using Prism.Events;

namespace Cashier.Infrastructure.Message;

public class CommonMessage
{
    public class DragDropCompleteEvent : PubSubEvent
    {
    }
}
