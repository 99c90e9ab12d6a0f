/*
 * A Prism event with no payload. Subscribers are only told that the event was published.
 */
using Prism.Events;

namespace Cashier.Common.Event
{
    public class PermissionEvent :PubSubEvent
    {
        public PermissionEvent():base()
        {
        }
    }
}
