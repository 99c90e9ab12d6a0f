using System.ComponentModel;

namespace Infrastructure.Enums
{
    /// <summary>
    /// Values are explicit and 2 is unused, so stored or sent numbers map by value, not position.
    /// Description holds the shown name.
    /// </summary>
    public enum OrderChannel
    {
        /// <summary>
        /// 自营外卖
        /// #FFA500
        /// </summary>
        [Description("自营外卖")]
        ZiYing = 0,

        /// <summary>
        /// 美团
        ///#FFD700
        /// </summary>
        [Description("美团")]
        Meituan = 1,

        /// <summary>
        /// 饿了么
        ///#0080FF
        /// </summary>
        [Description("饿了么")]
        Eleme = 3,

        /// <summary>
        /// 京东发送时重复，用4
        ///#8A2BE2
        /// </summary>
        [Description("京东")]
        Jingdong = 4,

        /// <summary>
        /// 扫呗外卖
        ///#FF99CC
        /// </summary>
        [Description("扫贝外卖")]
        MiveDor = 5,

        /// <summary>
        ///  淘宝外卖类型
        /// </summary>
        [Description("淘宝闪购")]
        TaoBaoShanGou = 6,
        APP,
        FK,
        Mini,
        ShouYinJi,
        Warm,
        other
    }
}
