using Prism.Events;

namespace Order.Main.Events
{
    /// <summary>
    /// 订单列表刷新
    /// </summary>
    public class OrderListRefresh : PubSubEvent
    {

    }
}
