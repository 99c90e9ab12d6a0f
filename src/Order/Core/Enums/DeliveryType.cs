namespace Order.Core.Enums
{
    /// <summary>
    /// 外卖配送方式：3 平台配送，4 商家（门店）自送
    /// </summary>
    public enum DeliveryType
    {
        平台配送 = 3,
        商家自送 = 4,
    }
}
