using Prism.Events;

namespace Order.Core.Event
{
    /// <summary>
    /// 刷新悬浮代付数量
    /// </summary>
    public class RefreshTopPendingPayCountEvent : PubSubEvent
    {
    }
}
