namespace Cashier.Common.Enums;

/// <summary>
/// 打印机品牌如下含如下几种：
/// 1）无：代表通用打印机
/// 2）中科云图
/// 3）倍洋
/// 4）耐克丝
/// 5）脱力多
/// 6）1+1
///  7）大宇
/// </summary>
public enum PrinterBrand
{
    /// <summary>
    /// CommonBrand is 0, the value an unset brand field holds.
    /// </summary>
    CommonBrand = 0,
    //已经在硬件规范中枚举，后续兼容，不要覆盖
    /// <summary>
    /// 中科云图
    /// </summary>
    Zkyt = 1,
    /// <summary>
    /// 倍洋
    /// </summary>
    BeiYang = 2,
    /// <summary>
    /// 耐克丝|奈可视
    /// </summary>
    NaiKesi = 3,
    /// <summary>
    /// 脱力多| turning (该品牌对应的打印机型号都是48mm)
    /// </summary>
    Tuoliduo_plus = 4,
    /// <summary>
    /// 1+1
    /// </summary>
    OnePlusOne = 5,
    /// <summary>
    /// 大宇 (注：: 新大宇打印机支持48mm,大宇的打印机都支持字体放大)
    /// </summary>
    TuoLiDuo_BigFont = 6,
    /// <summary>
    /// This takes 7 by position, following TuoLiDuo_BigFont = 6.
    /// </summary>
    WinPlatform,//windows打印机, ps:poscloud说用不到
}
