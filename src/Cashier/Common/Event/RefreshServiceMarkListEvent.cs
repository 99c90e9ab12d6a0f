using Prism.Events;

namespace Cashier.Common.Event
{
    /// <summary>
    /// 购买服务后刷新服务市场列表；参数为所购服务的功能码
    /// </summary>
    public class RefreshServiceMarkListEvent : PubSubEvent<string>
    {
    }
}
