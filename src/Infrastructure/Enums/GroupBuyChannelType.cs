/*
 * Group-buy channel codes with Description labels. The last three members are unlabelled and
 * implicitly numbered 9, 10 and 11.
 */
using System.ComponentModel;

namespace Infrastructure.Enums
{
    /// <summary>
    /// 团购商品渠道类型
    /// </summary>
    public enum GroupBuyChannelType
    {
        [Description("无")]
        None = 0,

        [Description("抖音")]
        DouYin = 2,
        [Description("淘宝")]
        TaoBao = 7,
        [Description("美团到综")]
        MeiTuan = 8,
        威易店,
        花生换购,
        飞猪
    }
}
