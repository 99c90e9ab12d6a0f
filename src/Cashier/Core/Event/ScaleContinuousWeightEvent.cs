using Prism.Events;

namespace Cashier.Core.Event
{
    /// <summary>
    /// 电子秤连续称重开关变更，参数为是否开启连续称重
    /// </summary>
    public class ScaleContinuousWeightEvent : PubSubEvent<bool>
    { }
}
