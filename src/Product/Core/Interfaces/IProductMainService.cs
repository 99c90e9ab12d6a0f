/*
 * Declares paged product search, where each search returns one page and reports a total through an
 * out parameter. It also declares a product type list filtered by a weight flag.
 */
using Cashier.Dtos;
using Infrastructure.DTO.Product;
using Cashier.Dtos.Param;
using Cashier.Common.Model;
using Product.Infrastructure.Enums;
using Product.Model;
using System.Collections.Generic;

namespace Product.Core.Interfaces
{
   public interface IProductMainService
   {
      /// <summary>
      /// pageSize and pageIndex select the page, and the out totalCount is returned alongside the
      /// page list.
      /// </summary>
      List< ProductListInfo> SearchProductsPaging(int pageSize, int pageIndex, ProductMainSearchParam searchParam, out int totalCount);

      List<ProductListInfo> SearchProductsPageing(int pageSize, int pageIndex, ProductMainSearchParam searchParam, out int totalCount);
      /// <summary>
      /// The AI search variant, taking the same paging parameters and out total.
      /// </summary>
      List<ProductListInfo> SearchAIProductsPageing(int pageSize, int pageIndex, ProductMainSearchParam searchParam, out int totalCount);

      List<ProductTypeItem> GetProductTypeList(bool isWeight);
    }
}
