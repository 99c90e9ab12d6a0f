using Prism.Events;

namespace Cashier.Core.Event
{
    /// <summary>
    /// 称重单位变更：携带新单位的显示名称
    /// </summary>
    public class ScaleUnitEvent : PubSubEvent<string>
    { }
}
