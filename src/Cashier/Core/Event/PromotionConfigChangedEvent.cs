using Prism.Events;

namespace Cashier.Core.Event
{
    /// <summary>
    /// 智能促销配置状态变更
    /// </summary>
    public class PromotionConfigChangedEvent : PubSubEvent<PromotionConfigChangedEventParams>
    { }
}
