/*
 * Lists the kinds of print template, each tagged with a Chinese display name through
 * DescriptionAttribute.
 */
using System.ComponentModel;

namespace Printer.Core.Enums
{
    public enum TemplatePrintType
    {
        [Description("收银小票 ")]
        CheckOut = 1,
        [Description("货架标签")]
        ShelfLable = 2,
        [Description("预包装标签")]
        PrepackagedLabel = 3,
        [Description("其他")]
        Other=99,
        [Description("订单信息")]
        订单信息,
        [Description("退款小票")]
        退款小票
    }
}
