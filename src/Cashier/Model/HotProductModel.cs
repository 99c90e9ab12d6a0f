/*
 * Holds a store's hot-product settings as a bindable model. Each setter ignores a value equal to
 * the current one; otherwise it stores the value and raises a change notification through
 * BaseModel's OnPropertyChanged. HotProductData below is a plain carrier for one product's fields
 * and has no notification.
 */
using System.Collections.Generic;
using Cashier.Infrastructure.Model;
using Infrastructure.DTO.Product;

namespace Cashier.Model;

/// <summary>
/// 热销商品配置model
/// </summary>
public class HotProductModel : BaseModel
{
    /// <summary>
    /// 租户id
    /// </summary>
    private long tenantId;
    public long TenantId
    {
        get => tenantId;
        set
        {
            // Returning early on an equal value means bindings only hear about real changes, and a
            // two-way binding that writes the same value back raises nothing.
            if (tenantId == value) return;

            tenantId = value;
            OnPropertyChanged(nameof(TenantId));
        }
    }
    /// <summary>
    /// 门店id
    /// </summary>
    private string? storeId;
    public string? StoreId
    {
        get => storeId;
        set
        {
            // Ordinal comparison treats two nulls as equal, so clearing an already-null id raises
            // nothing, while a difference only in letter case counts as a change and notifies.
            if (string.Equals(storeId, value, StringComparison.Ordinal))
            {
                return;
            }
            storeId = value;
            OnPropertyChanged(nameof(StoreId));
        }
    }
    /// <summary>
    /// 是否启用
    /// </summary>
    private bool enable;
    public bool Enable
    {
        get => enable;
        set
        {
            if (enable == value)
            {
                return;
            }
            enable = value;
            OnPropertyChanged(nameof(Enable));
        }
    }
    /// <summary>
    /// 是否自定义商品
    /// </summary>
    private bool customHotProduct = true;
    /// <summary>
    /// Defaults to true, while Enable and SalesVolume default to false, so a new model starts with
    /// only this flag on.
    /// </summary>
    public bool CustomHotProduct
    {
        get => customHotProduct;
        set
        {
            if (customHotProduct == value)
            {
                return;
            }
            customHotProduct = value;
            OnPropertyChanged(nameof(CustomHotProduct));
        }
    }
    /// <summary>
    /// 统计销量
    /// </summary>
    private bool salesVolume;
    public bool SalesVolume
    {
        get => salesVolume;
        set
        {
            if (salesVolume == value)
            {
                return;
            }
            salesVolume = value;
            OnPropertyChanged(nameof(SalesVolume));
        }
    }
    /// <summary>
    /// 统计天数
    /// </summary>
    private int days = 30;
    /// <summary>
    /// Defaults to 30; the setter stores any int, including zero or a negative count, without
    /// checking it.
    /// </summary>
    public int Days
    {
        get => days;
        set
        {
            if (days == value)
            {
                return;
            }
            days = value;
            OnPropertyChanged(nameof(Days));
        }
    }

    /// <summary>
    /// 商品
    /// </summary>
    private List<PosProductModelDto>? products;
    public List<PosProductModelDto>? Products
    {
        get => products;
        set
        {
            // List<T> does not override Equals, so this is a reference check. Adding or removing
            // items in the same list raises nothing; only assigning a different list instance, or
            // null, notifies.
            if (Equals(products, value))
            {
                return;
            }
            products = value;
            OnPropertyChanged(nameof(Products));
        }
    }
}

/// <summary>
/// Plain auto-properties with no change notification. The ids and price default to 0 and the
/// strings to null until something assigns them.
/// </summary>
public class HotProductData
{
    /// <summary>
    /// 条码
    /// </summary>
    public string? barCode { get; set; }
    
    /// <summary>
    /// 商品名称
    /// </summary>
    public string? pname { get; set; }
    /// <summary>
    /// 商品id
    /// </summary>
    public long productId { get; set; } 

    /// <summary>
    /// 单位
    /// </summary>
    public string? puName { get; set; }
    
    /// <summary>
    /// 售价
    /// </summary>
    public decimal salePrice { get; set; }
    /// <summary>
    /// 单品id
    /// </summary>
    public long specId { get; set; }
    
    /// <summary>
    /// 名称
    /// </summary>
    public string? specName { get; set; }
    
    /// <summary>
    /// 分拣货位
    /// </summary>
    public string? subNo { get; set; }
    
}
