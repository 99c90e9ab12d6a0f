using Prism.Events;

namespace Cashier.Core.Event
{
    /// <summary>
    /// 购物车超标（超出允许的范围），参数为提示信息
    /// </summary>
    public class CartOverBorderEvent : PubSubEvent<string>
    { }
}
