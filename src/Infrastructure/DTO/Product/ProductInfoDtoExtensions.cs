using System.Collections.Generic;
using System.Linq;

namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 商品信息转POS商品模型
    /// </summary>
    public static class ProductInfoDtoExtensions
    {
        /// <summary>
        /// Same conversion as the product service's; a null info gives null.
        /// </summary>
        public static PosProductModelDto ToPosProductModel(this ProductInfoDto info, bool showSpec)
        {
            return global::Product.Service.ProductService.ToPosProductModel(info, showSpec);
        }

        public static List<PosProductModelDto> ToPosProductModels(this List<ProductInfoDto> infos, bool showSpec)
        {
            return infos.Select(o => o.ToPosProductModel(showSpec)).ToList();
        }
    }
}
