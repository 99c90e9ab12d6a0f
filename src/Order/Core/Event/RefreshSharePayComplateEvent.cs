using Prism.Events;

namespace Order.Core.Event
{
    /// <summary>
    /// 刷新分享付看板
    /// </summary>
    public class RefreshSharePayComplateEvent : PubSubEvent<string>
    {
    }
}
