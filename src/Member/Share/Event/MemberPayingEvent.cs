/*
 * Prism pub/sub event whose payload pairs an integer member id with a decimal cost.
 */
using Prism.Events;

namespace Member.Share.Event
{
    public class MemberPayingEvent : PubSubEvent<(int memberId, decimal cost)>
    {

    }
}
