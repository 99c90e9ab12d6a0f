/*
 * Receipt template kinds, each with its display name as Description; the numbers are explicit,
 * running 1 to 5 and then 7.
 */
using System.ComponentModel;

namespace Order.Core.Enums
{
    public enum TemplatePrintType
    {
        [Description("结账单")]
        CheckOut = 1,
        [Description("退款单")]
        Refund = 2,
        [Description("后厨单")]
        Kitchen = 3,
        [Description("退菜单")]
        ReturnDish = 4,
        [Description("标签单")]
        Lable = 5,
        [Description("外卖单")]
        TakeOut = 7,
    }
}
