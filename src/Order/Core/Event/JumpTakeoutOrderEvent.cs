/*
 * Prism pub-sub event for jumping to a takeout order, carrying an int payload.
 */
using Prism.Events;

namespace Order.Core.Event
{
    public class JumpTakeoutOrderEvent : PubSubEvent<int>
    {
    }
}
