using System.ComponentModel;

namespace Printer.Main.Enums;

/// <summary>
/// Only FreeText has an explicit value; the rest count up from 0, so StoreName is 0, Custom1 16 and
/// Quantity 30. Inserting a member mid-list renumbers every later field.
/// </summary>
public enum EnumLabelTemplateElement
{
    /// <summary>
    /// FreeText is the only member with no Description attribute, so it has no display text.
    /// </summary>
    FreeText=-1,//手动输入
    /// <summary>
    /// 店铺名
    /// </summary>
    [Description("店铺名")]
    StoreName,
    /// <summary>
    /// 生产日期
    /// </summary>
    [Description("生产日期")]
    ProduceDate,
    /// <summary>
    /// 品名
    /// </summary>
    [Description("品名")]
    Pname,
    /// <summary>
    ///保质期
    /// </summary>
    [Description("保质期")]
    LifeDate,
    /// <summary>
    /// 条码
    /// </summary>
    [Description("条码")]
    PBarCode,
    
    /// <summary>
    /// 货号
    /// </summary>
    [Description("货号")]
    BarCode,

    /// <summary>
    /// 产地
    /// </summary>
    [Description("产地")]
    Place,
    /// <summary>
    /// 单位
    /// </summary>
    [Description("单位")]
    Unit,
    /// <summary>
    /// 重量
    /// </summary>
    [Description("重量")]
    Weight,
    /// <summary>
    /// 包装日期
    /// </summary>
    [Description("包装日期")]
    PackageDate,
    /// <summary>
    /// logo
    /// </summary>
    [Description("上传logo")]
    UploadLogo,
    /// <summary>
    /// 规格
    /// </summary>
    [Description("规格")]
    Spec,
    /// <summary>
    /// 金额
    /// </summary>
    [Description("零售价")]
    Price,
    /// <summary>
    /// 小计
    /// </summary>
    [Description("小计")]
    Amount,
    /// <summary>
    /// 会员价
    /// </summary>
    [Description("会员价")]
    VipPrice,
    /// <summary>
    /// 上市日期
    /// </summary>
    [Description("上市日期")]
    LaunchDate,
    /// <summary>
    /// 添加到标签模板库后自己设置
    /// </summary>
    [Description("自定义1")]
    Custom1, 
    /// <summary>
    /// Custom2 and Custom3 have a Description but no summary; they are numbered 17 and 18.
    /// </summary>
    [Description("自定义2")]
    Custom2,
    /// <summary>
    /// Custom3 must stay directly before SpecialPrice to keep SpecialPrice at 19.
    /// </summary>
    [Description("自定义3")]
    Custom3,

    /// <summary>
    /// 特价
    /// </summary>
    [Description("特价")]
    SpecialPrice,

    /// <summary>
    /// 特价时间
    /// </summary>
    [Description("特价时间")]
    SpecialTime,

    /// <summary>
    /// 供应商编码
    /// </summary>
    [Description("供应商编码")]
    SupplierCode,

    /// <summary>
    /// 供应商名称
    /// </summary>
    [Description("供应商名称")]
    SupplierName,
    
    /// <summary>
    /// 类别
    /// </summary>
    [Description("类别")]
    CategoryName,
    
    /// <summary>
    /// 品牌
    /// </summary>
    [Description("品牌")]
    BrandName,
    
    /// <summary>
    /// 自编码
    /// </summary>
    [Description("自编码")]
    OwnCoding,
    
    /// <summary>
    /// 进货规格
    /// </summary>
    [Description("进货规格")]
    PurchaseSpec,
    
    /// <summary>
    /// 要货客户
    /// </summary>
    [Description("要货客户")]
    ProductRequester,
    
    /// <summary>
    /// 要货数量
    /// </summary>
    [Description("要货数量")]
    RequestQuantity,
    
    /// <summary>
    /// 拣货数量
    /// </summary>
    [Description("拣货数量")]
    PickedQuantity,
    
    /// <summary>
    /// 数量/重量
    /// </summary>
    [Description("数量/重量")]
    Quantity
}
