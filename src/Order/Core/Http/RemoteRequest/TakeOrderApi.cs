using Order.Core.Models.TakeOrder;
using Order.Core.Models.TakeOrder.Response;
using System.Diagnostics;
using WebApiClientCore;
using WebApiClientCore.Attributes;
using Order.Core.Infrastructure.WebApiClientCore;
using Microsoft.Extensions.Logging;

namespace Order.Core.Http.RemoteRequest;

/// <summary>
/// 第三方接单的相关api接口
/// </summary>
public interface TakeOrderApi
{
    /// <summary>
    /// 订单详情
    /// </summary>
    [HttpPost("/api/v1/mconsole/ext/order/detail")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "OrderCashierDetail")]
    [Timeout(6000)]
    Task<RemoteCashierResp<OrderCashierDetailResp>> OrderCashierDetail([AliasAs("orderno")] string orderNo);
    /// <summary>
    /// 本地的线上售后订单详情
    /// </summary>
    [HttpPost("/api/v1/mconsole/ext/order/after/detail/cashier")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "OrderAfterDetailCashier")]
    [Timeout(6000)]
    Task<RemoteCashierResp<AfterSaleOrderDetailResp>> OrderAfterDetailCashier([AliasAs("aflterId")] string aflterId,string orderNo);


    /// <summary>
    /// 获取打印小票的信息 请求m端的接口,根据订单号查询详情
    /// </summary>

    [HttpPost("/api/v1/mconsole/ext/order/detail/ticket")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "PrintOrderTicket")]
    [Timeout(3000)]
    Task<RemoteCashierResp<OrderCashierDetailResp>> PrintOrderTicket([AliasAs("req")] OrderDetailCashierReq request);


    /// <summary>
    /// 获取超级接单的配置
    /// </summary>
    [HttpPost("/api/v1/mconsole/ext/order/getTakeType")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "StoreTakeWayConfig")]
    [Timeout(7000)]
    Task<RemoteCashierResp<StoreTakeWayConfigResp>> StoreTakeWayConfig();

    /// <summary>
    /// 更新超级接单配置
    /// </summary>
    [HttpPost("/api/v1/mconsole/ext/order/updateTakeType")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "UpdateStoreTakeWayConfig")]
    [Timeout(7000)]
    Task<RemoteCashierResp> UpdateStoreTakeWayConfig([AliasAs("req")] StoreTakeWayConfigResp req);

    /// <summary>
    /// 线上产看看板状态变化接口
    /// </summary>
    [HttpPost("/api/v1/mconsole/ext/order/update/status/takeAway")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "UpdateTakeStatusTakeWay")]
    [Timeout(7000)]
    Task<RemoteCashierResp> UpdateTakeStatusTakeWay([AliasAs("takeOrder")] Take_OrderMain takeOrder);


}
