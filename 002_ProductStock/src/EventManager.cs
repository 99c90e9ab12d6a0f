using Cashier.Infrastructure;
using Prism.Events;

namespace Product.Stock
{
    /// <summary>
    /// 业务事件总线. A published BusEventType goes out through the application's event aggregator,
    /// where subscribers listen on PubSubEvent&lt;BusEventType&gt;.
    /// </summary>
    public class EventManager
    {
        public static EventManager Current { get; } = new EventManager();

        public void Publish(BusEventType eventType)
        {
            GlobalContainer.Resolve<IEventAggregator>().GetEvent<PubSubEvent<BusEventType>>().Publish(eventType);
        }
    }
}
