using Prism.Events;

namespace Cashier.Core.Event
{
    /// <summary>
    /// 电子秤面板显示/隐藏：true 显示
    /// </summary>
    public class ScaleIsShowEvent : PubSubEvent<bool>
    { }
}
