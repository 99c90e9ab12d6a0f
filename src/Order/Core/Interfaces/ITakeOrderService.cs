using Cashier.Common.Http;
using Order.Core.Models.TakeOrder;
using Order.Core.Models.TakeOrder.Request;
using Order.Core.Models.TakeOrder.Response;

namespace Order.Core.Interfaces;

/// <summary>
/// 第三方线上订单接单服务
/// </summary>
public interface ITakeOrderService
{

    /// <summary>
    /// 获取线上订单详情
    /// </summary>
    Task<OrderCashierDetailResp> GetOrderDetailAsync(string orderNo);

    /// <summary>
    /// 获取线上售后订单详情
    /// </summary>
    Task<AfterSaleOrderDetailResp> GetAfterOrderDetailAsync(string aflterId,string orderNo);
    #region 自动接单开关
    /// <summary>
    /// 当前门店的接单配置
    /// </summary>
    Task<StoreTakeWayConfigResp> GetTakeWayConfig();

    /// <summary>
    /// 更新门店的接单配置
    /// </summary>
    Task<ApiResponse> UpdateTakeWayConfig(StoreTakeWayConfig storeTakeWayConfig);

    /// <summary>
    /// 接单操作
    /// </summary>
    Task<bool> UpdateTakeStatusTakeWay(string orderno, int orderStatus);
    #endregion

    #region 自动售后开关
    /// <summary>
    /// 售后列表
    /// </summary>
    Task<AfterSaleListResp> GetAfterSaleList(AfterSaleListReq req);

    /// <summary>
    /// 同意售后
    /// </summary>
    Task<AgreeAfterResp> AgreeAfterSale(string orderno, string reason);


    /// <summary>
    /// 取消订单
    /// </summary>
    Task<bool> CancelOrder(string orderno);
    /// <summary>
    ///拒绝售后
    /// </summary>
    Task<bool> RejectAfterSale(string orderno,string reason);

    /// <summary>
    /// 获取待处理数量
    /// </summary>
    Task<AfterSaleCountResp> GetAfterSaleCount();


    /// <summary>
    /// 获取生产看板需要的数据
    /// </summary>
    Task<LsOrderTakeViewResp> GetTakeOrderList(string orderNo);


    /// <summary>
    /// 叫号系统获取商品总数展示
    /// </summary>
    CallNumberTotalOrderAndFood GetOrderAndFoodCount();

    /// <summary>
    /// Synchronous, unlike the remote calls above. It takes the board search parameters with their
    /// start and end hour fields.
    /// </summary>
    CallNumOrderCount GetTakeOrderCount(TakeOrderSearchParam param);

    /// <summary>
    /// Same parameter type as GetTakeOrderCount, but the result covers orders and refunds together
    /// for that window.
    /// </summary>
    CallNumOrderCount GetOrderAndRefundCount(TakeOrderSearchParam param);
    #endregion

    Task<DeviceFunctionQueryStatusResp> QueryTakeStatus();

    bool ClearOpenTake();
}
