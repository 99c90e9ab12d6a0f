/*
 * Prism pub/sub event whose subscribers receive a single integer value as payload.
 */
using Prism.Events;

namespace Member.Share.Event
{
    public class OnPointDeductEvent : PubSubEvent<int>
    {

    }
}
