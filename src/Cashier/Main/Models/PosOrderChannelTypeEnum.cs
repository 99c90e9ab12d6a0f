namespace Cashier.Main.Models;

/// <summary>
/// 外卖订单渠道（与订单详情的渠道编码一致）
/// </summary>
public enum PosOrderChannelTypeEnum
{
    /// <summary>自营外卖</summary>
    SELF_MALL = 0,
    /// <summary>美团</summary>
    MT = 1,
    /// <summary>抖音</summary>
    DY = 2,
    /// <summary>饿了么</summary>
    ELEME = 3,
    /// <summary>京东</summary>
    JD = 4,
    /// <summary>扫贝外卖</summary>
    SHB = 5,
    /// <summary>淘宝闪购</summary>
    TAOBAO_FLASH = 6,
    /// <summary>本地自营</summary>
    LOCAL,
}
