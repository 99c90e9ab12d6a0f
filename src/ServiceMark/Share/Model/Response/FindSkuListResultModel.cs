/*
 * Wraps the SKU-list API response and turns its untyped Data into a typed SkuListResp on first
 * read of ActualData, caching the result in a backing field.
 */
using Cashier.Common.Http;
using System.Collections.Generic;

namespace ServiceMark.Share.Model.Response
{
    public class FindSkuListResultModel : ApiResponse
    {
        SkuListResp _actualData;

        public SkuListResp ActualData
        {
            get
            {
                // Converts only while nothing is cached and Data exists; if Data is null the
                // getter returns null and tries again on the next read.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<SkuListResp>();
                }
                return _actualData;
            }
            // Assigning a value replaces the cached object, so later reads return it instead of
            // converting Data.
            set => _actualData = value;
        }
    }

    public class SkuListResp
    {
        /// <summary>
        /// Each entry repeats its parent productSpuId alongside its own productSkuId.
        /// </summary>
        public List<SkuInfo> skuList { get; set; }
    }
    public class SkuInfo
    {
        /// <summary>
        /// spu ID
        /// </summary>
        public long productSpuId { get; set; }

        /// <summary>
        /// Sku ID
        /// </summary>
        public long productSkuId { get; set; }

        public string productName { get; set; }

        public string mainPicUrl { get; set; }

        public string introduction { get; set; }

        public decimal salePrice { get; set; }

        /// <summary>
        /// 规格数量套餐内数量
        /// </summary>
        public int number { get; set; }

        public string unitName { get; set; }

        /// <summary>
        /// 免费标记 0：非免费 1：限时免费 2：终身免费
        /// </summary>
        public int freeType { get; set; }

        /// <summary>
        /// 限时免费有效期（截止时间）：为空时，限时终身免费
        /// </summary>
        public string freeLimitEndTime { get; set; }

        /// <summary>
        /// 免费开关（ isFree=终身免费才有此属性）
        /// </summary>
        public string? isFreeSwitch { get; set; }
    }

}
