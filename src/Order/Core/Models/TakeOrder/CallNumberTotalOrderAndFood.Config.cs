namespace Order.Core.Models.TakeOrder;

/// <summary>
/// 叫号系统配置接单单量和菜品数量
/// </summary>

public partial class CallNumberTotalOrderAndFood
{
    /// <summary>
    /// 配置接单数
    /// </summary>
    public int ConfigCount { get; set; }
    /// <summary>
    /// 配置的菜品数
    /// </summary>
    public int ConfigFoodCount { get; set; }
}
