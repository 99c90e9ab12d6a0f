/*
 * Prism pub-sub event delivering a ThirdOrderNotify message to its subscribers.
 */
using Order.Core.Models.TakeOrder;
using Prism.Events;

namespace Order.Core.Event
{
    public class ThirdOrderMessageEvent : PubSubEvent<ThirdOrderNotify>
    {
    }
}
