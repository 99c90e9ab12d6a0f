using Prism.Events;

namespace Order.Core.Event
{
    /// <summary>
    /// 刷新待处理订单
    /// </summary>
    public class RefreshPendingOrderEvent : PubSubEvent
    {
    }
}
