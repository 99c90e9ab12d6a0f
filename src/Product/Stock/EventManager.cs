/*
 * Process-wide publisher of BusEventType values; each Publish resolves IEventAggregator from
 * GlobalContainer again instead of keeping a reference.
 */
using Cashier.Infrastructure;
using Prism.Events;

namespace Product.Stock
{
    /// <summary>
    /// 业务事件总线：发布的 BusEventType 经应用程序的事件聚合器发出，
    /// 订阅方订阅 PubSubEvent&lt;BusEventType&gt;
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
