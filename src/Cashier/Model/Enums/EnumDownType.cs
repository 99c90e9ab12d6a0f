namespace Cashier.Model.Enums;

/// <summary>
/// Implicit values run 0 to 10 up to DownloadMemberLevel. DownloadWorker is pinned at 12, leaving
/// 11 unused, and every later member counts on from 13, so DownMemberPointRule is 18.
/// </summary>
public enum EnumDownType
{
    /// <summary>
    /// 门店
    /// </summary>
    DownloadStore,

    /// <summary>
    /// 仓库
    /// </summary>
    DownloadWarehouse,

    /// <summary>
    /// 商品类别
    /// </summary>
    DownloadProductCategory,

    /// <summary>
    /// 品牌
    /// </summary>
    DownloadProductBrand,

    /// <summary>
    /// 单位
    /// </summary>
    DownloadProductUnit,

    /// <summary>
    /// 供应商
    /// </summary>
    DownloadSupplier,

    /// <summary>
    /// 商品绑定关系
    /// </summary>
    DownloadProductBinding,

    /// <summary>
    /// 商品编码
    /// </summary>
    DownloadProductCode,

    /// <summary>
    /// 商品增量数据
    /// </summary>
    DownloadProductIncremental,

    /// <summary>
    /// 促销
    /// </summary>
    DownloadPromotion,

    /// <summary>
    /// 会员等级
    /// </summary>
    DownloadMemberLevel,

    /// <summary>
    /// 业务员
    /// </summary>
    DownloadWorker = 12,

    /// <summary>
    /// 业务职位
    /// </summary>
    DownloadWorkerRole,

    DownloadPayments,
    DownloadSystemSetting,
    DownloadViceScreen,

    /// <summary>
    /// 活动信息
    /// </summary>
    DownActivity,

    /// <summary>
    /// 会员积分满赠
    /// </summary>
    DownMemberPointRule,
}
