/*
 * Search filter for the product list: text, label, category and level, sort column, status,
 * default types, and category-id and barcode lists.
 */
using Infrastructure.Enums;
using System.Collections.Generic;

namespace Cashier.Dtos.Param
{
    public class ProductMainSearchParam
    {
        public string SearchText { get; set; }
        public string LabelId { get; set; }
        public long TypeId { get; set; }
        public int CategoryLevel { get; set; }
        public int SortName { get; set; }
        /// <summary>
        /// Nullable, so a request can leave the sort direction unset.
        /// </summary>
        public bool? Sort { get; set; }
        public ProductStatus ProductStatus { get; set; }
        public PrudouctDefultType PrudouctDefultType { get; set; }
        public List<PrudouctDefultType> PrudouctDefultTypes { get; set; }
        public List<long> CategoryIds { get; set; }
        public List<string> ProductBarCodes { get; set; }
    }
}
