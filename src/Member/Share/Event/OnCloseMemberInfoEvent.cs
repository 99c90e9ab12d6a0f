/*
 * Prism pub/sub event with no payload, used only as a signal to subscribers.
 */
using Prism.Events;

namespace Member.Share.Event
{
    public class OnCloseMemberInfoEvent : PubSubEvent
    {

    }
}
