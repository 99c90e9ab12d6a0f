/*
 * Carries one product line with refund amount and quantity as plain Newtonsoft.Json-bound
 * properties, with no change notification or computed members. Every numeric member is a nullable
 * double, so a value the JSON omits or sends as null stays null instead of 0, and null members are
 * left out when the object is serialized. ChildProductInfoList uses the same ChildProductInfo type
 * as ProdDetail.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Order.Main.Models.Http.Response;

public class ProdDetailForBack
{
    /// <summary>
    /// 商品金额
    /// </summary>
    [JsonProperty("amount", NullValueHandling = NullValueHandling.Ignore)]
    public double? Amount { get; set; }

    /// <summary>
    /// barCode
    /// </summary>
    [JsonProperty("barCode", NullValueHandling = NullValueHandling.Ignore)]
    public string? BarCode { get; set; }

    /// <summary>
    /// 优惠金额
    /// </summary>
    [JsonProperty("discAmt", NullValueHandling = NullValueHandling.Ignore)]
    public double? DiscAmt { get; set; }

    /// <summary>
    /// paidAmount
    /// </summary>
    [JsonProperty("paidAmount", NullValueHandling = NullValueHandling.Ignore)]
    public double? PaidAmount { get; set; }

    /// <summary>
    /// price
    /// </summary>
    [JsonProperty("price", NullValueHandling = NullValueHandling.Ignore)]
    public double? Price { get; set; }

    /// <summary>
    /// productName
    /// </summary>
    [JsonProperty("productName", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductName { get; set; }

    /// <summary>
    /// refundAmount
    /// </summary>
    [JsonProperty("refundAmount", NullValueHandling = NullValueHandling.Ignore)]
    public double? RefundAmount { get; set; }

    /// <summary>
    /// RefundQuantity is a double like SaleQuantity, so fractional quantities such as 1.5 are
    /// accepted. Nothing here ties its value to SaleQuantity.
    /// </summary>
    [JsonProperty("refundQuantity", NullValueHandling = NullValueHandling.Ignore)]
    public double? RefundQuantity { get; set; }

    /// <summary>
    /// saleQuantity
    /// </summary>
    [JsonProperty("saleQuantity", NullValueHandling = NullValueHandling.Ignore)]
    public double? SaleQuantity { get; set; }

    /// <summary>
    /// unitName
    /// </summary>
    [JsonProperty("unitName", NullValueHandling = NullValueHandling.Ignore)]
    public string? UnitName { get; set; }
    
    /// <summary>
    /// 子商品信息(仅选配类型商品有值)
    /// </summary>
    [JsonProperty("childProductInfoList", NullValueHandling = NullValueHandling.Ignore)]
    public List<ChildProductInfo>? ChildProductInfoList { get; set; }
}
