namespace Order.Main.Enums
{
    /// <summary>
    /// 订单来源（筛选菜单用）
    /// </summary>
    public enum OrderSourceType
    {
    }
}
