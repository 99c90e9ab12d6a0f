using System.ComponentModel;

namespace Cashier.Common.Enums.Permissions;

/// <summary>
/// 资源权限ID
/// </summary>
public enum ResourceAuthKey
{
    #region 商品操作

    /// <summary>
    /// 单品改价
    /// </summary>
    [Description("单品改价")]
    ChangePriceView,

    /// <summary>
    /// 整单改价
    /// </summary>
    [Description("整单改价")]
    WholeSingleOfferView,

    /// <summary>
    /// 快速收银
    /// </summary>
    [Description("快速收银")]
    QuickCollectionView,

    /// <summary>
    /// 开钱箱
    /// </summary>
    [Description("开钱箱")]
    OpenTheCashBoxView,

    /// <summary>
    /// 激活终端
    /// </summary>
    [Description("激活终端")]
    POSCashRegisterInformationApply,

    /// <summary>
    /// 抹零
    /// </summary>
    [Description("抹零")]
    fullErase,

    /// <summary>
    /// 临时商品
    /// </summary>
    [Description("临时商品")]
    TemporaryGoodsView,

    /// <summary>
    /// 离线订单查看
    /// </summary>
    [Description("离线订单查看")]
    OfflineOrderView,

    /// <summary>
    /// 整单备注
    /// </summary>
    [Description("整单备注")]
    orderDetail,

    /// <summary>
    /// 凑整
    /// </summary>
    [Description("凑整")]
    keep_amount_majorView,

    /// <summary>
    /// 优惠券
    /// </summary>
    [Description("优惠券")]
    verify_couponView,

    #endregion

    #region 会员相关

    /// <summary>
    /// 登录/注册会员
    /// </summary>
    [Description("登录/注册会员")]
    MemberRegistrationAddedView,

    /// <summary>
    /// 查看
    /// </summary>
    [Description("查看")]
    cashierView,

    /// <summary>
    /// 卡操作
    /// </summary>
    [Description("卡操作")]
    memberPhysicalCardOperation,

    #endregion

    #region 库存相关

    /// <summary>
    /// 查看
    /// </summary>
    [Description("查看")]
    SalesStatisticsView,

    /// <summary>
    /// 详情
    /// </summary>
    [Description("详情")]
    inventoryRecord,

    /// <summary>
    /// 预警配置
    /// </summary>
    [Description("预警配置")]
    inventoryWarning,

    /// <summary>
    /// 入库
    /// </summary>
    [Description("入库")]
    inbound,

    /// <summary>
    /// 新增供应商
    /// </summary>
    [Description("新增供应商")]
    supplierAdd,

    /// <summary>
    /// 出库
    /// </summary>
    [Description("出库")]
    outbound,

    /// <summary>
    /// 盘点
    /// </summary>
    [Description("盘点")]
    checkInventory,

    /// <summary>
    /// 废弃
    /// </summary>
    [Description("废弃")]
    wasteInventory,

    /// <summary>
    /// 下次提醒
    /// </summary>
    [Description("下次提醒")]
    replenishIgnore,

    /// <summary>
    /// 设置
    /// </summary>
    [Description("设置")]
    replenishSetting,

    /// <summary>
    /// 修改
    /// </summary>
    [Description("修改")]
    expireSetting,

    /// <summary>
    /// 打印入库单
    /// </summary>
    [Description("打印入库单")]
    inboundPrint,

    /// <summary>
    /// 打印出库单
    /// </summary>
    [Description("打印出库单")]
    outboundPrint,

    /// <summary>
    /// 打印盘点单
    /// </summary>
    [Description("打印盘点单")]
    checkInvPrint,

    /// <summary>
    /// 打印废弃单
    /// </summary>
    [Description("打印废弃单")]
    wasteInvPrint,

    /// <summary>
    /// 库存设置
    /// </summary>
    [Description("库存设置")]
    InventoryAuthority,

    #endregion

    #region 会员管理

    /// <summary>
    /// 新增会员
    /// </summary>
    [Description("新增会员")]
    memberAdd,

    /// <summary>
    /// 查看
    /// </summary>
    [Description("查看")]
    memberList,

    /// <summary>
    /// 充值
    /// </summary>
    [Description("充值")]
    memberRecharge,

    /// <summary>
    /// 补录
    /// </summary>
    [Description("补录")]
    memberSupplementaryRegistration,

    /// <summary>
    /// 核销
    /// </summary>
    [Description("核销")]
    memberVerification,

    /// <summary>
    /// 停用/启用
    /// </summary>
    [Description("停用/启用")]
    memberForbidden,

    /// <summary>
    /// 会员充值流水
    /// </summary>
    [Description("会员充值流水")]
    memberRechargeDetails,

    /// <summary>
    /// 会员流水
    /// </summary>
    [Description("会员流水")]
    memberTransactionDetails,

    /// <summary>
    /// 会员积分
    /// </summary>
    [Description("会员积分")]
    memberPointsDetails,

    /// <summary>
    /// 查看详情
    /// </summary>
    [Description("查看详情")]
    memberDetail,

    #endregion

    #region 交班相关

    /// <summary>
    /// 交班
    /// </summary>
    [Description("交班")]
    shiftTicketUpload,

    /// <summary>
    /// 开钱箱
    /// </summary>
    [Description("开钱箱")]
    shiftTicketOpenCashBox,

    /// <summary>
    /// 备注
    /// </summary>
    [Description("备注")]
    shiftTicketRemarks,

    #endregion

    #region 订单相关

    /// <summary>
    /// 店内订单打印
    /// </summary>
    [Description("店内订单打印")]
    orderListPrint,

    /// <summary>
    /// 退货
    /// </summary>
    [Description("退货")]
    orderReturns,

    /// <summary>
    /// 查看
    /// </summary>
    [Description("查看")]
    orderList,

    /// <summary>
    /// 外卖订单打印
    /// </summary>
    [Description("外卖订单打印")]
    orderTakeWayPrint,

    /// <summary>
    /// 外卖订单退款
    /// </summary>
    [Description("外卖订单退款")]
    orderTakeWayReturns,

    /// <summary>
    /// 同意退款
    /// </summary>
    [Description("同意退款")]
    orderAgreeAfterSale,

    /// <summary>
    /// 拒绝退款
    /// </summary>
    [Description("拒绝退款")]
    orderRefuseAfterSale,


    /// <summary>
    /// 新增商品关系
    /// </summary>
    [Description("新增商品关系")]
    product_addProductContact,

    /// <summary>
    /// 新增商品
    /// </summary>
    [Description("新增商品")]
    retail_addProductView,

    /// <summary>
    /// 上/下架
    /// </summary>
    [Description("上/下架")]
    product_updateStatusView,

    /// <summary>
    /// 编辑
    /// </summary>
    [Description("编辑")]
    product_updateView,

    /// <summary>
    /// 打印标签
    /// </summary>
    [Description("打印标签")]
    product_printTag,

    /// <summary>
    /// 删除
    /// </summary>
    [Description("删除")]
    product_deleteView,

    /// <summary>
    /// 查看详情
    /// </summary>
    [Description("查看详情")]
    product_detailView,

    /// <summary>
    /// 改价
    /// </summary>
    [Description("改价")]
    updateProductPrice,

    /// <summary>
    /// 查看
    /// </summary>
    [Description("查看")]
    retail_productQueryView,

    /// <summary>
    /// 新增箱单关系
    /// </summary>
    [Description("新增箱单关系")]
    productContactCreate,

    /// <summary>
    /// 拆箱
    /// </summary>
    [Description("拆箱")]
    productContactUnpack,

    /// <summary>
    /// 合箱
    /// </summary>
    [Description("合箱")]
    productContactPack,

    /// <summary>
    /// 编辑
    /// </summary>
    [Description("编辑")]
    productContactUpdate,

    /// <summary>
    /// 删除
    /// </summary>
    [Description("删除")]
    productContactDelete,

    #endregion

    #region 外卖订单

    /// <summary>
    /// 接单
    /// </summary>
    [Description("接单")]
    OrderAcceptTakeWay,

    /// <summary>
    /// 取消接单
    /// </summary>
    [Description("取消接单")]
    OrderCancel,

    /// <summary>
    /// 备货完成
    /// </summary>
    [Description("备货完成")]
    OrderReadyTakeWay,

    /// <summary>
    /// 发起配送
    /// </summary>
    [Description("发起配送")]
    OrderDeliveryTakeWay,

    /// <summary>
    /// 确认送达
    /// </summary>
    [Description("确认送达")]
    OrderCompleteTakeWay,

    /// <summary>
    /// 打印外卖单
    /// </summary>
    [Description("打印外卖单")]
    PrintTakeawayOrder,

    #endregion

    #region 页面与按钮使用的资源

    Abnormal,
    MergeOrderButton,
    RefundPrintTA,

    #endregion
}
