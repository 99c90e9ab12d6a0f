/*
 * Request body that pairs four numeric settings with a list of TgProductBean entries. JSON names
 * come from the attributes rather than from the property names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Cashier.Model.Pay.Coupon;

public class TgProductBindReqTgProductBindReq
{
    [JsonProperty("productList")]
    public List<TgProductBean> ProductList { get; set; }

    [JsonProperty("tgChannel")]
    public int TgChannel { get; set; }

    [JsonProperty("tgId")]
    public long TgId { get; set; }

    [JsonProperty("tgScopeType")]
    public int TgScopeType { get; set; }

    [JsonProperty("tgType")]
    public int TgType { get; set; }
}
/// <summary>
/// Entry in ProductList; prodNum is text while both ids are longs, so an unset id is sent as 0.
/// </summary>
public class TgProductBean
{
    [JsonProperty("prodNum")]
    public string ProdNum { get; set; }

    [JsonProperty("productId")]
    public long ProductId { get; set; }

    [JsonProperty("specId")]
    public long SpecId { get; set; }
}
