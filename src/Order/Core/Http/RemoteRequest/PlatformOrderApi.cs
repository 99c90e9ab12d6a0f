/*
 * Declares a WebApiClientCore HTTP client for the platform's shop and order endpoints. The library
 * supplies the implementation, so each method's path, verb, log level, trace name, cache and
 * timeout live only in its attributes. GET methods send their simple arguments as query-string
 * values, with AliasAs renaming a key, and the two POST methods carry a request object. Where set,
 * timeouts range from 3000 to 7000 milliseconds, and only GetwmOrder and StoreTakeWayConfig carry
 * a Cached attribute. Some endpoints share a path: StoreTakeWayConfig reads and
 * UpdateStoreTakeWayConfig writes the same config route. AfterSaleOrderCount and GetAfterSaleCount
 * both call the after-sale count route, the first with an order_id and the second without.
 */
using Cashier.Common.Http;
using Microsoft.Extensions.Logging;
using Order.Core.Infrastructure.WebApiClientCore;
using Order.Core.Models.TakeOrder;
using Order.Core.Models.TakeOrder.Request;
using Order.Core.Models.TakeOrder.Response;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using WebApiClientCore;
using WebApiClientCore.Attributes;


namespace Order.Core.Http.RemoteRequest;
/// <summary>
/// 全渠道订单api
/// </summary>
public interface PlatformOrderApi
{
    /// <summary>
    /// 获取一个接单小程序的二维码
    /// 返回二维码的base64编码
    /// </summary>
    [HttpGet("/shop/takeappQrUrl")]
    Task<ApiResponse> GetTakeAppQR([Required] string appType);
    /// <summary>
    /// 打印小票记录
    /// </summary>
    [HttpGet("/orderInfo/getwmOrder")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "getwmOrder")]
    [Cached(Expiration = 1)]
    [Timeout(3000)]
    Task<ApiResponse> GetwmOrder([Required] string orderNo);

    /// <summary>
    /// 获取自动售后负责
    /// </summary>
    [HttpGet("/orderInfo/auto/afters/sales/config")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "StoreTakeWayConfig")]
    [Cached(Expiration = 1)]
    [Timeout(7000)]
    Task<ApiResponse> StoreTakeWayConfig();
    /// <summary>
    /// 设置门店配置
    /// </summary>
    [HttpPost("/orderInfo/auto/afters/sales/config")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "UpdateStoreTakeWayConfig")]
    [Timeout(7000)]
    Task<ApiResponse> UpdateStoreTakeWayConfig([AliasAs("req")] StoreTakeWayConfig req);
    /// <summary>
    /// 接单
    /// </summary>
    [HttpGet("/orderInfo/order/auto/confirm")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "TakeAutoOrder")]
    [Timeout(7000)]
    Task<ApiResponse> TakeAutoOrder(string order_id);

    /// <summary>
    /// 售后订单数量
    /// </summary>
    [HttpGet("/orderInfo/after/sale/count")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "AfterSaleOrderCount")]
    [Timeout(7000)]
    Task<ApiResponse> AfterSaleOrderCount(string order_id);

    /// <summary>
    /// 售后订单列表
    /// </summary>

    [HttpPost("/orderInfo/after/sales")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "AfterSaleOrder")]
    [Timeout(3000)]
    Task<ApiResponse<AfterSaleListResp>> AfterSaleOrder(AfterSaleListReq request);

    /// <summary>
    /// 自动同意售后
    /// </summary>
    [HttpGet("/orderInfo/order/afters/sales/auto/confirm")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "AgreeAfterSaleAuto")]
    [Timeout(6000)]
    Task<ApiResponse<AgreeAfterResp>> AgreeAfterSaleAuto(string orderno, string reason);

    /// <summary>
    /// 拒绝售后
    /// </summary>
    [HttpGet("/orderInfo/order/afters/sales/refuse")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "RejectAfterSale")]
    [Timeout(6000)]
    Task<ApiResponse> RejectAfterSale(string orderno, string reason);


    /// <summary>
    /// 取消订单
    /// </summary>
    [HttpGet("/orderInfo/order/cancel")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "CancelThirdOrder")]
    [Timeout(6000)]
    Task<ApiResponse> CancelThirdOrder(string orderno);

    /// <summary>
    /// 获取订单详情
    /// </summary>
    [HttpGet("/orderInfo/order/detail/cashier")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "OrderDetail")]
    [Timeout(6000)]
    Task<ApiResponse<OrderCashierDetailResp>> OrderDetail([AliasAs("orderno")] string orderNo);


    /// <summary>
    /// 获取待处理数量
    /// </summary>
    [HttpGet("/orderInfo/after/sale/count")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "GetAfterSaleCount")]
    [Timeout(6000)]
    Task<ApiResponse<AfterSaleCountResp>> GetAfterSaleCount();
    /// <summary>
    /// Looks up the production-board data for one order by sending orderNo under the query key
    /// "orderNo". The trace name is LsOrderTakeViewResp rather than the method name, so its trace
    /// entries appear under that name. Its route includes a /store segment, which QueryTakeStatus's
    /// msgdevice query route does not.
    /// </summary>
    [HttpGet("/orderInfo/store/msgdevice/query")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "LsOrderTakeViewResp")]
    [Timeout(6000)]
    Task<ApiResponse<LsOrderTakeViewResp>> QueryLsOrder([AliasAs("orderNo")] string orderNo);

    /// <summary>
    /// 自动叫号获取接口
    /// </summary>
    [HttpGet("/orderInfo/order/info/config/count")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "GetOrderFoodCount")]
    [Timeout(7000)]
    Task<ApiResponse<CallNumberTotalOrderAndFood>> GetOrderFoodCount();

    /// <summary>
    /// 查询门店的TAKE状态
    /// </summary>
    [HttpGet("/orderInfo/msgdevice/query")]
    [LogFilter(LogLevel.Trace)]
    [TraceFilter(Name = "QueryTakeStatus")]
    [Timeout(7000)]
    Task<ApiResponse<DeviceFunctionQueryStatusResp>> QueryTakeStatus();
}
