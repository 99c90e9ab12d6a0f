using System.ComponentModel.DataAnnotations;

namespace Order.Core.Models.TakeOrder;

/// <summary>
/// 叫号系统展示数据查询
/// </summary>
public class TakeOrderThirdSearchParam
{
    public string StoreCode { get; set; }
    public int TimeEffect { get; set; } = 0b00001;
    /// <summary>
    /// Same bit layout as the other search parameters, so hour 4 maps to 0b10000, which is 16.
    /// </summary>
    public int StartHour { get; set; } // 逢1点则为 0b00010 , 逢2点则为 0b00100 , 逢3点则是 0b01000 逢4点则为 0b10000

    public int EndHour { get; set; }
}
