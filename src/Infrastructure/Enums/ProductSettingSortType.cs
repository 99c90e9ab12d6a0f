namespace Infrastructure.Enums;

/// <summary>
/// 商品管理页面排序类型
/// </summary>
public enum ProductSettingSortType
{
    /// <summary>
    /// 价格  升序
    /// </summary>
    PriceAsc,
    /// <summary>
    /// 价格  降序
    /// </summary>
    PriceDesc,
    /// <summary>
    /// 首拼 升序
    /// </summary>
    FirstPinyinAsc,
    /// <summary>
    /// 首拼  降序
    /// </summary>
    FirstPinyinDesc,
    
}
