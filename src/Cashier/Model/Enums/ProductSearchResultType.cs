/*
 * Product search outcomes, each with a Chinese Description: one exact hit 0, several exact hits 1,
 * and anything else 2.
 */
using System.ComponentModel;

namespace Cashier.Model.Enums;

/// <summary>
/// 商品搜索结果类型
/// </summary>
public enum ProductSearchResultType
{
    [Description("精确匹配到了一个结果")]
    OnlyOneExact,

    [Description("精确匹配到多个结果")]
    MultiSpecificationsExact, // 按照猜测，应该是多规格的


    [Description("其他结果（多个结果或无结果）")]
    OtherResult
}
