/*
 * A Prism event that carries a MessageBase payload to subscribers when a device is activated.
 */
using Cashier.Common.Model;

using Prism.Events;

namespace Cashier.Common.Event
{
    public class DeviceActiveEvent : PubSubEvent<MessageBase>
    {
        public DeviceActiveEvent() : base()
        {
        }
    }
}
