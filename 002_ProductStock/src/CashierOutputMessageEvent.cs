using Prism.Events;

namespace Product.Stock
{
    /// <summary>
    /// 收银台输出提示消息事件, carrying the message text.
    /// </summary>
    public class CashierOutputMessageEvent : PubSubEvent<string>
    {
    }
}
