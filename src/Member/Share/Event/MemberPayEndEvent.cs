/*
 * Prism pub/sub event with no payload, published and subscribed through the event aggregator.
 */
using Prism.Events;

namespace Member.Share.Event
{
    public class MemberPayEndEvent : PubSubEvent
    {
    }
}
