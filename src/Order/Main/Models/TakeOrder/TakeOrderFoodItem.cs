namespace Order.Main.Models.TakeOrder;

/// <summary>
/// Quantity and Price are held as display strings. IsRefund is true only when RefundStatus is 1 or
/// 2, so the default 0 or any other value reads as not refunded.
/// </summary>
public class TakeOrderFoodItem
{
    /// <summary>
    /// 排序
    /// </summary>
    public int Sort { get; set; }

    /// <summary>
    /// 菜品名称
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 菜品数量
    /// </summary>
    public string Quantity { get; set; }

    /// <summary>
    /// 菜品价格
    /// </summary>
    public string Price { get; set; }

    /// <summary>
    /// 加料加辣
    /// </summary>
    public List<string> Ingredients { get; set; }

    /// <summary>
    /// 退菜 (1 退菜 或 2 退菜中)
    /// </summary>
    public int RefundStatus { get; set; }

    /// <summary>
    /// 是否是退菜
    /// </summary>
    public bool IsRefund => 1 == RefundStatus || 2 == RefundStatus;

    /// <summary>
    /// 合并后的属性集合
    /// </summary>
    public List<string> MergeAttrs { get; set; }

    /// <summary>
    /// 称重商品标识
    /// </summary>
    public bool IsWeigh { get; set; }
}
