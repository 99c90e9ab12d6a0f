/*
 * Paged response to a tax category query. The raw payload arrives as the string data, while
 * ActualData holds a typed TaxRateEnumResponseData whose rateDictList lists TaxRateGoodsItem
 * entries alongside paging counts. Nothing here parses data into ActualData.
 */
using System.Collections.Generic;

namespace Infrastructure.DTO.TaxCategories
{
    /// <summary>
    /// 查询商品税收分类响应
    /// </summary>
    
    public class TaxRateEnumResponse
    {
       public bool success { get; set; }
       public string trace_no { get; set; }
       public string data { get; set; }

        public TaxRateEnumResponseData ActualData { get; set; }
    }

    public class TaxRateEnumResponseData
    { 
        /// <summary>
        /// No default is set, so this stays null when nothing assigns it.
        /// </summary>
        public List<TaxRateGoodsItem> rateDictList { get; set; }
        public int totalCount { get; set; }

        public int totalPage { get; set; }

        public int isLastPage { get; set; }
    }

    public class TaxRateGoodsItem
    {
        public string taxRate { get; set; }
        public int goodsCategoryId { get; set; }
        public string rate { get; set; }
        public string invoiceGoodsName { get; set; }
        public string taxCode { get; set; }

        public string invoiceGoodsNameFormat { get; set; }
    }
}
