using Cashier.Common.Config;
using Cashier.Infrastructure.Global;
using Cashier.Service.Sys;

namespace Cashier.Service.SaleOrder.PlaceOrder;

/// <summary>
/// Remembers the sale price last entered for a volatile-priced product, per store and spec, as a
/// store-scoped dictionary_table value.
/// </summary>
public class VolatilePricer
{
    private const string KeyPrefix = "volatilePrice_";

    private readonly DictionaryService _dictionaryService = new DictionaryService();

    /// <summary>
    /// 获取记录的售价，没有记录时返回null
    /// </summary>
    public decimal? GetSalePrice(long storeId, long specId)
    {
        return _dictionaryService.GetConfigModel<decimal?>(ConfigKeys.GetStoreKey(storeId, KeyPrefix + specId));
    }

    /// <summary>
    /// 记录当前门店该规格的售价
    /// </summary>
    public void RecordSalePrice(long specId, decimal salePrice)
    {
        _dictionaryService.SaveStoreConfigJson(ShareData.StoreId, KeyPrefix + specId, salePrice);
    }
}
