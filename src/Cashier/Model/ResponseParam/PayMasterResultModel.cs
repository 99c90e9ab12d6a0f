/*
 * Wraps an ApiResponse whose Data holds payment-method records and converts it, on first read,
 * into a kept list of PayMasterListResp. Each record maps camelCase JSON keys through
 * JsonProperty.
 */
using Cashier.Common.Http;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Cashier.Model.ResponseParam
{
    public class PayMasterResultModel: ApiResponse
    {
        /// <summary>
        /// Cached list; it stays null while Data is null, so a later read tries the conversion
        /// again.
        /// </summary>
        private List<PayMasterListResp> _actualData;

        public List<PayMasterListResp> ActualData
        {
            get
            {
                // Unlike AggregatePayResultModel, only the cache is tested here; the
                // null-conditional call leaves the cache null when Data is null.
                if (_actualData == null)
                {
                    _actualData = Data?.ToDynamicObject<List<PayMasterListResp>>();
                }

                return _actualData;
            }
            // Assigning any list, even an empty one, stops conversion from Data until the cache is
            // set back to null.
            set { _actualData = value; }
        }
    }

    /// <summary>
    /// Every property uses NullValueHandling.Ignore. When Newtonsoft.Json reads a JSON null it
    /// skips the member, so value-type fields such as Id or Enabled keep 0 and do not fail. When
    /// writing, null strings are left out.
    /// </summary>
    public class PayMasterListResp
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public long Id { get; set; }
        [JsonProperty("brandGroupId", NullValueHandling = NullValueHandling.Ignore)]
        public long BrandGroupId { get; set; }
        /// <summary>
        /// BuiltIn, DeleteFlag, Enabled and the other flag-like fields are ints, not bools, so
        /// whatever number arrives is kept.
        /// </summary>
        [JsonProperty("builtIn", NullValueHandling = NullValueHandling.Ignore)]
        public int BuiltIn { get; set; }
        [JsonProperty("createDate", NullValueHandling = NullValueHandling.Ignore)]
        public string CreateDate { get; set; }
        [JsonProperty("createUser", NullValueHandling = NullValueHandling.Ignore)]
        public string CreateUser { get; set; }
        [JsonProperty("deleteFlag", NullValueHandling = NullValueHandling.Ignore)]
        public int DeleteFlag { get; set; }
        [JsonProperty("enabled", NullValueHandling = NullValueHandling.Ignore)]
        public int Enabled { get; set; }
        /// <summary>
        /// 金蝶主数据支付方式ID
        /// </summary>
        [JsonProperty("masterId", NullValueHandling = NullValueHandling.Ignore)]
        public int MasterId { get; set; }
        [JsonProperty("memo", NullValueHandling = NullValueHandling.Ignore)]
        public string Memo { get; set; }
        [JsonProperty("modifyDate", NullValueHandling = NullValueHandling.Ignore)]
        public string ModifyDate { get; set; }
        [JsonProperty("modifyUser", NullValueHandling = NullValueHandling.Ignore)]
        public string ModifyUser { get; set; }
        [JsonProperty("openCashBox", NullValueHandling = NullValueHandling.Ignore)]
        public int OpenCashBox { get; set; }
        /// <summary>
        /// 是否可以添加子应用
        /// </summary>
        [JsonProperty("pmBackstage", NullValueHandling = NullValueHandling.Ignore)]
        public int PmBackstage { get; set; }
        /// <summary>
        /// 图片信息
        /// </summary>
        [JsonProperty("pmImg", NullValueHandling = NullValueHandling.Ignore)]
        public string PmImg { get; set; }
        /// <summary>
        /// 参与积分活动
        /// </summary>
        [JsonProperty("pmIntegral", NullValueHandling = NullValueHandling.Ignore)]
        public int PmIntegral { get; set; }
        /// <summary>
        /// 录入方式名称
        /// </summary>
        [JsonProperty("pmName", NullValueHandling = NullValueHandling.Ignore)]
        public string PmName { get; set; }
        /// <summary>
        /// 参与净收款条码
        /// </summary>
        [JsonProperty("pmNetReceipts", NullValueHandling = NullValueHandling.Ignore)]
        public int PmNetReceipts { get; set; }
        /// <summary>
        /// 参与接待活动
        /// </summary>
        [JsonProperty("pmReception", NullValueHandling = NullValueHandling.Ignore)]
        public int PmReception { get; set; }
        /// <summary>
        /// 参与充值活动
        /// </summary>
        [JsonProperty("pmRecharge", NullValueHandling = NullValueHandling.Ignore)]
        public int PmRecharge { get; set; }
        /// <summary>
        /// 录入方式标识
        /// </summary>
        [JsonProperty("pmSign", NullValueHandling = NullValueHandling.Ignore)]
        public string PmSign { get; set; }
        /// <summary>
        /// 参与促销
        /// </summary>
        [JsonProperty("pro", NullValueHandling = NullValueHandling.Ignore)]
        public int Pro { get; set; }
        /// <summary>
        /// This key starts with a capital letter, unlike the others. Newtonsoft.Json matches names
        /// without regard to case when reading, but writes this exact spelling.
        /// </summary>
        [JsonProperty("SecondaryCard", NullValueHandling = NullValueHandling.Ignore)]
        public int SecondaryCard { get; set; }
        /// <summary>
        /// Sort is read as sent; this class does not order the list by it.
        /// </summary>
        [JsonProperty("sort", NullValueHandling = NullValueHandling.Ignore)]
        public int Sort { get; set; }
        [JsonProperty("standId", NullValueHandling = NullValueHandling.Ignore)]
        public long StandId { get; set; }
        /// <summary>
        /// StoreId is a string while the other ids are long, so comparing it with numeric ids needs
        /// a conversion.
        /// </summary>
        [JsonProperty("storeId", NullValueHandling = NullValueHandling.Ignore)]
        public string StoreId { get; set; }
        [JsonProperty("storeScope", NullValueHandling = NullValueHandling.Ignore)]
        public int StoreScope { get; set; }
        /// <summary>
        /// The C# name tenantId stays lower-case, unlike the other properties; the JSON key is the
        /// same.
        /// </summary>
        [JsonProperty("tenantId", NullValueHandling = NullValueHandling.Ignore)]
        public long tenantId { get; set; }
    }
}
