/*
 * Holds the response to a barcode query. CloudGoodsLibraryResponseDto carries the success flag,
 * message, trace number, key_sign and the raw payload string data. It also has a typed ObjData
 * slot, which this class does not fill from data. QueryCloudGoodsLibDto extends TaxInfoDto, so
 * each record also carries a tax code, rate and goods name.
 */
using Infrastructure.DTO.TaxCategories;
using System;

namespace Infrastructure.DTO.Product
{
    public class CloudGoodsLibraryResponseDto
    {
        public string data { get; set; }
        public QueryCloudGoodsLibDto? ObjData { get; set; }
        public string key_sign { get; set; }
        public string message { get; set; }
        public bool success { get; set; }
        public string trace_no { get; set; }
    }

    /// <summary>
    /// 通过条码
    /// </summary>
    public class QueryCloudGoodsLibDto : TaxInfoDto
    {
        public string barcode { get; set; }
        public string brand { get; set; }
        public bool? checkCorrect { get; set; }
        public DateTimeOffset? created_at { get; set; }
        public long? id { get; set; }
        public string made_in { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Nullable, so a record without a price stays null instead of becoming zero.
        /// </summary>
        public decimal? price { get; set; }
        public string spec { get; set; }
        public string supplier { get; set; }
        public string unit { get; set; }
        public DateTime? updated_at { get; set; }
        /// <summary>
        /// 商品分类
        /// </summary>
        public string category { get; set; }
    }
}
