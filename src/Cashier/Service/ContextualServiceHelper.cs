using System.Collections.Generic;
using Cashier.Model.Product.Item;
using Infrastructure.DTO.Product;
using Mapster;

namespace Cashier.Service
{
    /// <summary>
    /// 商品转换
    /// </summary>
    public static class ContextualServiceHelper
    {
        /// <summary>
        /// Copies each product into an ExtProduct. ProductInfoDto has no special price, so it and
        /// its dates stay unset and FinalSalePrice is the sale price.
        /// </summary>
        public static List<ExtProduct> ConvertToExtProductsWithSpecialPrice(List<ProductInfoDto> products)
        {
            return products.Adapt<List<ExtProduct>>();
        }
    }
}
