using Prism.Events;

namespace Member.Share.Event
{
    /// <summary>
    /// 右边显示状态切换事件调度（总）
    /// </summary>
    public class MemberRightShowSwitchEvent : PubSubEvent<bool>
    {

    }
}
