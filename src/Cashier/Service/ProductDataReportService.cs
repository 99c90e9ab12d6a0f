/*
 * Wraps the statistics backend's product and inventory report endpoints under /open/productInv as
 * typed async calls. Each method builds the address from ApplicationConfig.StatisticalAddress and
 * turns its model and the code "100" into a body and headers with RequestBuilder.BuildRequest. It
 * POSTs them through MiveDorHttpClient and reads the reply into the result type with GetObject.
 * The class holds no state.
 */
using System.Net.Http;
using Cashier.Common.Config;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Data.DAL;
using Shared.Model.Request;
using Shared.Model.Response;
using Cashier.Service.Interface;

namespace Cashier.Service;

/// <summary>
/// Every method here runs the same three steps; only the path, the request model and the result
/// type change.
/// </summary>
public class ProductDataReportService: IProductDataReportService
{

    /// <summary>
    /// 查询品类销售排行列表
    /// </summary>
    public async Task<ProductCategoryRankResultModel> GetProductCategoryRank(ProductCategoryRankReq model)
    {
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/productInv/categoryRank");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<ProductCategoryRankResultModel>();
    }
    
    /// <summary>
    /// 查询单品销售排行列表
    /// </summary>
    public async Task<ProductRankResultModel> GetProductRank(ProductRankReq model)
    {
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/productInv/productRank");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<ProductRankResultModel>();
    }
    
    /// <summary>
    /// 查询商品统计概览
    /// </summary>
    public async Task<ProductOverviewResultModel> GetProductOverView(ProductOverviewReq model)
    {
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/productInv/productOverView");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<ProductOverviewResultModel>();
    }
    
    
    /// <summary>
    /// 库存预警统计
    /// </summary>
    public async Task<InvOverViewResultModel> GetInvOverView(string storeId)
    {
        // The inventory overview takes no request class, so a dictionary with the single key
        // storeId is given to BuildRequest as the model.
        var model = new Dictionary<string, object>();
        // The storeId string is stored exactly as passed, with no check for null or empty.
        model.Add( "storeId", storeId );
        var address = UrlHelper.CreateUrl(ApplicationConfig.StatisticalAddress,
            "/open/productInv/invOverView");
        var (data, headers) = RequestBuilder.BuildRequest(model, "100");

        return (await MiveDorHttpClient.SendAsync(HttpMethod.Post, address, data, headers)).GetObject<InvOverViewResultModel>();
    }
}
