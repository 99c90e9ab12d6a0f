
namespace Cashier.Common.Enums;
/// <summary>
/// 标签打印机-品牌等级
/// <para>此处标签打印机驱动品牌等级，默认展示排序为由上至下</para>
/// <para>后续的标签打印机-指令类型 先不做后续迭代，避免和现有小票打印类型的混淆</para>
/// 应满足如下需求：
/// 默认通用打印指令
///默认打印机名称为模糊匹配，如果不设置置灰
///默认只支持打印标签，小票打印机指令不支持
/// </summary>
public enum LabelPrinterBrand
{
    /// <summary>
    /// 0：通用(TSPL指令)
    /// </summary>
    [EnumMeta(Name = "通用(TSPL指令)")]
    TsplGeneral = 0,
    /// <summary>
    /// 1：汉印(TSPL指令)
    /// </summary>
    [EnumMeta(Name = "汉印(TSPL指令)")]
    HanyinWithTspl = 1,
    /// <summary>
    /// 2：立象/PPLB指令(M系列)
    /// </summary>
    [EnumMeta(Name = "立象PPLB")]
    ArgoxPPLB = 2,
    /// <summary>
    /// 3：立象/PPLZ指令(X系列)
    /// </summary>
    [EnumMeta(Name = "立象PPLZ")]
    ArgoxPPLZ = 3,
    /// <summary>
    /// 4：立象/PPLA指令(F系列)
    /// </summary>
    [EnumMeta(Name = "立象PPLA")]
    ArgoxPPLA = 4,
    /// <summary>
    /// 5. 佳博(TSPL指令)
    /// </summary>
    [EnumMeta(Name = "佳博(TSPL指令)")]
    GprinterWithTspl = 5,
    /// <summary>
    /// 6. TSC(TSPL指令)
    /// </summary>
    [EnumMeta(Name = "TSC(TSPL指令)")]
    TscWithTspl = 6,
    /// <summary>
    /// 7. 斑马(CPCL指令)
    /// </summary>
    [EnumMeta(Name = "斑马ZEBRA(CPCL指令)")]
    ZebraWithCpcl = 7,
    /// <summary>
    /// 8.  美恒通（MHT-CPCL指令）
    /// </summary>
    [EnumMeta(Name = "美恒通")]
    MeiHengTong = 8,
    /// <summary>
    /// 9：通用(CPCL指令)
    /// </summary>
    [EnumMeta(Name = "通用(CPCL指令)")]
    CpclGeneral = 9,
    /// <summary>
    /// 10：佳博(CPCL指令)
    /// </summary>
    [EnumMeta(Name = "佳博(CPCL指令)")]
    GprinterWithCpcl = 10,
    /// <summary>
    /// 11: 汉印（CPCL指令）
    /// </summary>
    [EnumMeta(Name = "汉印(CPCL指令)")]
    HanyinWithCpcl = 11,
    /// <summary>
    /// 12: 博思得(PPLE指令)
    /// </summary>
    [EnumMeta(Name = "博思得(PPLE指令)")]
    Postek = 12,
    /// <summary>
    /// 13：斑马(ZPL指令) 
    /// </summary>
    [EnumMeta(Name = "斑马ZEBRA(ZPL指令)")]//斑马(ZPL指令) 
    ZebraWithZPL = 13,
    /// <summary>
    /// 14：汉印（ZPL指令） 
    /// </summary>
    [EnumMeta(Name = "汉印（ZPL指令）")]//汉印（ZPL指令） 
    HanyinWithZpl = 14,
    /// <summary>
    /// 15.通用（ZPL指令） 
    /// </summary>
    [EnumMeta(Name = "通用（ZPL指令）")]//通用（ZPL指令） 
    ZplGeneral = 15,
    /// <summary>
    /// 16：通用驱动
    /// </summary>
    [EnumMeta(Name = "通用驱动")]
    Common = 16,
}
