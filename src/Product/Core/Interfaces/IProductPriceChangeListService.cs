/*
 * Declares the price change record contract: an async user list and price change history with the
 * same signatures as in IProductDetailInfoService, plus a synchronous detail lookup by one string
 * product id.
 */
using Product.Model;
using Product.Model.Request;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Product.Core.Interfaces
{
    /// <summary>
    /// 价格变动记录串口入口
    /// </summary>
    public interface IProductPriceChangeListService
    {
        Task<List<string>> UserListAsync();

        Task<ProductPriceChangeModel> PriceChangeListAsync(OpenPriceChangeReq model);


        /// <summary>
        /// 获取商品标签
        /// </summary>
        /// <param name="ProductId"></param>
        /// <returns></returns>
        ProductDetailInfo GetProductDetailInfo(string ProductId);
    }
}
