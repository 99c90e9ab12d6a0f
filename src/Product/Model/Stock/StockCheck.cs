/*
 * Models a stock-check result delivered through the shared ApiResponse type. StockCheckResponse
 * hides the base ActualData with a typed InvCheckListResp, which it converts from Data on first
 * read and then caches. InvCheckListResp holds the check header and its per-product InvCheckListVo
 * lines, each mapped to JSON keys through JsonProperty, with quantities and prices kept as
 * strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Cashier.Common.Http;

namespace Product.Model.Stock
{
    /// <summary>
    /// 库存盘点
    /// </summary>
    public class StockCheckResponse : ApiResponse
    {
        private InvCheckListResp _actualData;
        /// <summary>
        /// Because it is declared with new, this member is used only through a StockCheckResponse
        /// reference; an ApiResponse reference reaches the base member instead.
        /// </summary>
        public new InvCheckListResp ActualData
        {
            // If Data is null, null is returned and nothing is cached, so the next read tries
            // again. Once a value is cached or assigned, later changes to Data are no longer
            // reflected.
            get => _actualData ?? (_actualData = Data?.ToDynamicObject<InvCheckListResp>());
            set => _actualData = value;
        }
    }

    public class InvCheckListResp
    {
        [JsonProperty("checkList")]
        public List<InvCheckListVo> CheckList { get; set; }

        [JsonProperty("checkNo")]
        public string CheckNo { get; set; }

        [JsonProperty("checkTypeConvert")]
        public string CheckTypeConvert { get; set; }

        [JsonProperty("createUser")]
        public string CreateUser { get; set; }

        /// <summary>
        /// Id is nullable, so a missing or null id in the payload stays null rather than becoming
        /// 0.
        /// </summary>
        [JsonProperty("id")]
        public long? Id { get; set; }

        [JsonProperty("operateTime")]
        public string OperateTime { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        [JsonProperty("total")]
        public string Total { get; set; }

        [JsonProperty("totalPrice")]
        public string TotalPrice { get; set; }

        //是否含有采购价查看权限
        public bool HidPurchasePrice { get; set; }
    }

    public class InvCheckListVo
    {
        [JsonProperty("avgPurchasePrice")]
        public string AvgPurchasePrice { get; set; }

        [JsonProperty("avgPurchasePriceAfter")]
        public string AvgPurchasePriceAfter { get; set; }

        [JsonProperty("checkAfterQuantity")]
        public string CheckAfterQuantity { get; set; }

        [JsonProperty("checkQuantity")]
        public string CheckQuantity { get; set; }

        [JsonProperty("checkUpAmount")]
        public string CheckUpAmount { get; set; }

        [JsonProperty("checkUpNum")]
        public string CheckUpNum { get; set; }

        [JsonProperty("coverImageAddress")]
        public string CoverImageAddress { get; set; }

        [JsonProperty("id")]
        public long? Id { get; set; }

        [JsonProperty("productBarCode")]
        public string ProductBarCode { get; set; }

        [JsonProperty("productName")]
        public string ProductName { get; set; }

        [JsonProperty("unitName")]
        public string UnitName { get; set; }
    }
}
