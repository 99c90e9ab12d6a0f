using System.ComponentModel;
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     盘点商品：盘点后数量或进价改变时调用 Changed 重新计算盈亏
/// </summary>
public class ProductInventoryDto : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("productId")]
    public long ProductId { get; set; }

    [JsonProperty("specId")]
    public long SpecId { get; set; }

    [JsonProperty("pName")]
    public string PName { get; set; }

    [JsonProperty("barCode")]
    public string BarCode { get; set; }

    [JsonProperty("puName")]
    public string PuName { get; set; }

    [JsonProperty("coverImageAddress")]
    public string CoverImageAddress { get; set; }

    [JsonProperty("weightWay")]
    public int WeightWay { get; set; }

    /// <summary>
    ///     盘点前库存
    /// </summary>
    [JsonProperty("invNum")]
    public decimal InvNum { get; set; }

    [JsonProperty("avgPurchasePrice")]
    public decimal AvgPurchasePrice { get; set; }

    [JsonProperty("lastPurchasePrice")]
    public decimal LastPurchasePrice { get; set; }

    /// <summary>
    ///     盘点后库存
    /// </summary>
    [JsonProperty("afterInventory")]
    public string AfterInventory { get; set; }

    /// <summary>
    ///     盘点后进价
    /// </summary>
    [JsonProperty("afterPurchasePrice")]
    public string AfterPurchasePrice { get; set; }

    /// <summary>
    ///     盘点前进价
    /// </summary>
    [JsonProperty("purchasePrice")]
    public string PurchasePrice { get; set; }

    [JsonProperty("profitLossCount")]
    public decimal ProfitLossCount { get; set; }

    [JsonProperty("profitLossAmount")]
    public decimal ProfitLossAmount { get; set; }

    [JsonIgnore]
    public bool IsChecked { get; set; }

    /// <summary>
    ///     行数据改变时的回调
    /// </summary>
    [JsonIgnore]
    public Action<ProductInventoryDto> Changed { get; set; }

    public void OnAfterInventoryChanged() => Changed?.Invoke(this);

    public void OnAfterPurchasePriceChanged() => Changed?.Invoke(this);
}
