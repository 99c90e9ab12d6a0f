/*
 * Product list preferences: sort order, the day count for treating products as new, and a switch
 * for searching the library when adding products.
 */
using Infrastructure.Enums;

namespace Cashier.Model.Sys.Setting
{
    public class ProductConfig
    {
        public ProductSortType SortType { get; set; }
        /// <summary>
        /// 新产品天数
        /// </summary>
        public int NewProductDays { get; set; }
        
        public bool SearchLibraryOnProdcutAdding { get; set; }
    }
}
