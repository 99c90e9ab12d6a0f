/*
 * JSON contracts for a batch product add: BatchAddProductParam is the outer envelope with
 * signature, terminal, trace and user fields, while OpenProductCommonAddReq and its
 * ProductCommonAddBatch items describe the products themselves. Data in the envelope is typed as a
 * string rather than an object, so the product list has to be turned into text before it is placed
 * there.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Product.Model
{
    public class BatchAddProductParam
    {
        [JsonProperty("api_ver")]
        public string ApiVer { get; set; }

        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("key_sign")]
        public string KeySign { get; set; }

        [JsonProperty("sign_type")]
        public long SignType { get; set; }

        [JsonProperty("sys_no")]
        public string SysNo { get; set; }

        [JsonProperty("terminal_no")]
        public string TerminalNo { get; set; }

        [JsonProperty("trace_no")]
        public string TraceNo { get; set; }

        [JsonProperty("user_id")]
        public long UserId { get; set; }
    }

    /// <summary>
    /// Holds the product list sent under the key productCommonAddBatchDtos.
    /// </summary>
    public class OpenProductCommonAddReq
    {
        /// <summary>
        /// 店内通用商品批量添加参数
        /// </summary>
        [JsonProperty("productCommonAddBatchDtos")]
        public List<ProductCommonAddBatch> ProductCommonAddBatchDtos { get; set; }
    }

    /// <summary>
    /// One product row; the nullable category, unit and price members are written as JSON null when
    /// unset, since no null-handling setting is declared here.
    /// </summary>
    public class ProductCommonAddBatch
    {
        /// <summary>
        /// 商品id
        /// </summary>
        [JsonProperty("id")]
        public Guid Id { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        [JsonProperty("barCode")]
        public string BarCode { get; set; }

        /// <summary>
        /// 分类id
        /// </summary>
        [JsonProperty("categoryId")]
        public long? CategoryId { get; set; }

        /// <summary>
        /// 商品图片
        /// </summary>
        [JsonProperty("coverImageAddress")]
        public string CoverImageAddress { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty("pName")]
        public string PName { get; set; }

        /// <summary>
        /// 商品零售价
        /// </summary>
        [JsonProperty("salePrice")]
        public decimal? SalePrice { get; set; }

        /// <summary>
        /// 单位id
        /// </summary>
        [JsonProperty("unitId")]
        public long? UnitId { get; set; }
    }
}
