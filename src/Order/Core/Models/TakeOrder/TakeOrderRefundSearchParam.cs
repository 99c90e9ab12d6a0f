namespace Order.Core.Models.TakeOrder;

/// <summary>
/// Same fields and defaults as TakeOrderSearchParam.
/// </summary>
public class TakeOrderRefundSearchParam
{
    public string StoreCode { get; set; }
    /// <summary>
    /// Default is bit 0, 0b00001, which is 1.
    /// </summary>
    public int TimeEffect { get; set; } = 0b00001;
    public int StartHour { get; set; } // 逢1点则为 0b00010 , 逢2点则为 0b00100 , 逢3点则是 0b01000 逢4点则为 0b10000

    public int EndHour { get; set; }
}
