using Prism.Events;

namespace Product.Stock
{
    /// <summary>
    /// 收银台输出提示消息事件，参数为消息文字
    /// </summary>
    public class CashierOutputMessageEvent : PubSubEvent<string>
    {
    }
}
