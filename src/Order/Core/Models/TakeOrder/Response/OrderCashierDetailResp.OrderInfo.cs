using Order.Core.Models.OrderEntitys;
using Order.Core.Models.TakeOrder.Dao;

namespace Order.Core.Models.TakeOrder.Response;

/// <summary>
/// 数据中心的线上订单详情,订单详情抽屉页需要
/// </summary>
public partial class OrderCashierDetailResp
{
    #region 主表信息
    /// <summary>
    /// 订单号
    /// </summary>
    public string orderNo {get;set;}

    /// <summary>
    ///  店铺名称
    /// </summary>
    public string shopName {get;set;}


    /// <summary>
    /// 订单平台,美团,饿了么,抖音
    /// </summary>
    public string configType {get;set;}

    /// <summary>
    /// 打印状态   1是未打印,2是在打印中,3是已打印
    /// </summary>
    public int? printStatus {get;set;}

    /// <summary>
    /// 订单配送运送标识 1-平台运送方式  2 商家自送
    /// </summary>
    public int? deliverType {get;set;}

    /// <summary>
    /// 订单第三方状态
    /// </summary>
    public int orderStatus {get;set;}

    /// <summary>
    /// 订单来源渠道
    /// </summary>
    public string appSource {set;get;}

    /// <summary>
    /// 用配送开始时间/发货时间区分已接单/已发货未配送 
    /// </summary>
    /// <remarks>
    /// 美团: 在美团状态8已发货时有值
    /// 淘宝: 暂无
    /// 饿了: 在配送状态 distributed 为 true 时有值
    /// 拼多多: 在发货时有值
    /// 抖音: 收到发货信息时有值
    /// 支付宝: 配送开始时间
    /// </remarks>
    public string postStartTime {get;set;}
    /// <summary>
    /// 用配送结束时间/完成时间区分已发货未配送/已完成
    /// </summary>
    public string deliverTime {get;set;}

    /// <summary>
    /// 骑手名称
    /// </summary>
    public string riderName {get;set;}

    /// <summary>
    /// 骑手电话
    /// </summary>
    public string riderPhone {get;set;}

    #endregion 主表信息


    /// <summary>
    /// When the response omits goodsList it stays null, not empty, so check for null before
    /// iterating. A missing orderStatus reads as 0, because that field is not nullable.
    /// </summary>
    public List<OnlineOrderItem> goodsList { get; set; }


    /// <summary>
    /// 金额信息
    /// </summary>
    public OrderMainExtForCashier orderPrice {get;set;}


    public Take_OrderMain_OldDto TakeOrderInfo { get; set; }

    /// <summary>
    /// Same SymeDorOrderExt type that IOrderService exposes, so the detail can carry the order's
    /// extension info in that shape.
    /// </summary>
    public SymeDorOrderExt ExtInfo{set;get;}
}
