namespace Order.Main.Models.TakeOrder;

/// <summary>
/// 菜品类型；默认值 0 为普通菜品
/// </summary>
public enum FoodDetailType
{
    /// <summary>
    /// 套餐
    /// </summary>
    Package = 1,
}
