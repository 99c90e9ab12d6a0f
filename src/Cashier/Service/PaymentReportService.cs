/*
 * Wraps the statistics backend's business and payment report endpoints as typed async calls. Each
 * method joins ApplicationConfig.StatisticalAddress with a fixed /open/business or /open/payment
 * path. It then lets RequestBuilder.BuildRequest turn the request model and the code "100" into a
 * body and headers, POSTs them through MiveDorHttpClient, and converts the reply with GetObject
 * into the method's result type. The methods share no state and can be called in any order. A new
 * endpoint repeats the same three steps with its own path and result type.
 */
using System.Net.Http;
using Cashier.Common.Config;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Shared.Model.Request;
using Shared.Model.Response;
using Cashier.Service.Interface;

namespace Cashier.Service;

/// <summary>
/// Holds no fields, so every call depends only on its argument and on the static configuration and
/// helpers it reads.
/// </summary>
public class PaymentReportService : IPaymentReportService
{
    #region 品牌统计相关API接口

    /// <summary>
    /// 查询汇总数据
    /// </summary>
    public async Task<DataSummaryStaticResultModel> GetDataSummary(BusinessReq model)
    {
        // The base address is read at call time, so the request goes to whatever
        // ApplicationConfig.StatisticalAddress holds at that moment.
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/business/dataSummary");
        // The tuple is split into the serialized payload and the header set that SendAsync takes;
        // every method in this class passes the same "100" code.
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        // The awaited response is converted in the same expression, so whatever GetObject yields
        // for the reply is returned to the caller unchanged.
        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<DataSummaryStaticResultModel>();
    }

    /// <summary>
    /// 查询折扣统计
    /// </summary>
    public async Task<DiscountStatisResultModel> GetDiscountStatistics(BusinessReq model)
    {
        // This uses the same steps as GetDataSummary; only the path and the result type differ.
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/business/discountStatistics");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<DiscountStatisResultModel>();
    }

    /// <summary>
    /// 查询销售额统计信息
    /// </summary>
    public async Task<NetSalesAmtResultModel> GetNetSalesAmtStatistics(BusinessReq model)
    {
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/business/netSalesAmtStatistics");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<NetSalesAmtResultModel>();
    }

    /// <summary>
    /// 查询订单来源统计
    /// </summary>
    public async Task<OrderSourceStaticResultModel> GetOrderSourceStatistics(BusinessReq model)
    {
        // Order-source figures come from their own endpoint, and the request is built from the
        // same BusinessReq fields as the other business queries.
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/business/orderSourceStatistics");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<OrderSourceStaticResultModel>();
    }

    /// <summary>
    /// 订单标志统计
    /// </summary>
    public async Task<PmSignStaticResultModel> GetPmSignStatistics(BusinessReq model)
    {
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/business/pmSignStatistics");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<PmSignStaticResultModel>();
    }


    /// <summary>
    /// 查询收银员销售列表
    /// </summary>
    public async Task<CountSlideListCashierSaleResultModel> QueryCashierSaleList(CashierSaleReq model)
    {
        // This is the only method here whose model is a CashierSaleReq, so its body carries that
        // model's fields rather than BusinessReq's.
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/business/queryCashierSaleList");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<CountSlideListCashierSaleResultModel>();
    }
    #endregion

    #region 支付统计相关API接口

    /// <summary>
    /// 查询支付金额统计
    /// </summary>
    public async Task<PayAmountStaticResultModel> GetAmountStatistics(BusinessReq model)
    {
        // The payment endpoints sit under /open/payment on the same statistical host, but they are
        // built and sent exactly like the business ones above.
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/payment/amountStatistics");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<PayAmountStaticResultModel>();
    }

    /// <summary>
    /// 查询会员线上线下支付金额统计
    /// </summary>
    public async Task<MemberStataicResultModel> GetMemberAmtStatistics(BusinessReq model)
    {
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/payment/memberAmtStatistics");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<MemberStataicResultModel>();
    }

    /// <summary>
    /// 查询支付方式统计图表
    /// </summary>
    public async Task<PayTypeStaticResultModel> QueryPayTypeStatic(BusinessReq model)
    {
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/payment/queryPayTypeStatic");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<PayTypeStaticResultModel>();
    }


    /// <summary>
    /// 查询支付统计 支付方式占比
    /// </summary>
    public async Task<PaymentOrderSourceResultModel> QueryPaymentOrderSource(BusinessReq model)
    {
        // Unlike the other payment queries, the result is read into PaymentOrderSourceResultModel,
        // so changing the response shape means changing that model.
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/payment/queryPaymentOrderSource");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<PaymentOrderSourceResultModel>();
    }

    /// <summary>
    /// 查询支付统计
    /// </summary>
    public async Task<PayStatisticsResultModel> GetPayStatistics(BusinessReq model)
    {
        // This is the general payment statistics call, and it uses the same address, request and
        // conversion steps as the other methods in this region.
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/payment/payStatistics");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<PayStatisticsResultModel>();
    }
    #endregion
}
