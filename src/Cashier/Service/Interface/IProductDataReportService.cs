/*
 * Asynchronous product report queries: category and product sales rankings, a product overview,
 * and an inventory overview for one store id. Each query takes a request model or id and returns
 * its own result model.
 */
using Cashier.Infrastructure.Http.Request;
using Shared.Model.Request;
using Shared.Model.Response;

namespace Cashier.Service.Interface
{
    /// <summary>
    /// Unlike several service interfaces here, this one does not extend IService.
    /// </summary>
    public interface IProductDataReportService
    {
        /// <summary>
        /// 商品品类销售排行
        /// </summary>
        public Task<ProductCategoryRankResultModel> GetProductCategoryRank(ProductCategoryRankReq model);

        /// <summary>
        /// 商品销售排行
        /// </summary>
        public Task<ProductRankResultModel> GetProductRank(ProductRankReq model);

        /// <summary>
        /// 获取制单商品概况
        /// </summary>
        public Task<ProductOverviewResultModel> GetProductOverView(ProductOverviewReq model);

        /// <summary>
        /// 获取网仓商品概况
        /// </summary>
        public Task<InvOverViewResultModel> GetInvOverView(string storeId);
    }
}
