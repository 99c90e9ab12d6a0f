/*
 * Declares the product detail contract. Async calls cover user lists, price change history,
 * deletion, delisting, price updates and stock queries. Synchronous methods look up details, child
 * products, tags, bar codes and supplier contacts by id.
 */
using Infrastructure.DTO.Product;
using Product.Core.Models.Request;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Product.Core.Interfaces
{
    public interface IProductDetailInfoService
    {
        Task<List<string>> UserListAsync();

        Task<ProductPriceChangeModel> PriceChangeListAsync(OpenPriceChangeReq model);

        Task<ProductResBase<ProductDeleteResultModel>> DeleteProductsAsync(OpenProductIdsReq model);

        Task<ProductResBase> UndercarriageProductAsync(OpenBatchUpdateStatusReq model);

        Task<bool> UpdateProductInfoPrice(UpdateProductPriceReq updateProductPriceReq);

        /// <summary>
        /// Overload of the request-based price update that takes raw values instead. VipPrice is
        /// nullable here, while the sale and purchase prices are required.
        /// </summary>
        Task<bool> UpdateProductInfoPrice(long productId, decimal SalePrice, decimal PurPrice, decimal? VipPrice);

        Task<ProductResBase<string>> QueryStockQuantity(OpenQueryQuantityReq model);

        /// <summary>
        /// The ids here are strings, whereas SelectBarCode and GetContactedProductsBySpecIds take
        /// long spec ids.
        /// </summary>
        ProductDetailInfo GetProductDetailInfo(string ProductId, string specId);

        List<ProductInfoDto> GetChildProductInfo(string partentProductId, string specId);

        List<string> GetTagsById(string productId, string specId);

        List<string> SelectBarCode(long spedId);

        List<PosProductContactDto> GetContactedProductsBySpecIds(IEnumerable<long> parentSpecIds);
    }
}
