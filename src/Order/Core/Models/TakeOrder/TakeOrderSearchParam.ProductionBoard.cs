using System.ComponentModel.DataAnnotations;

namespace Order.Core.Models.TakeOrder;
/// <summary>
/// 生产看板查询
/// </summary>
public partial class TakeOrderSearchParam
{
    public string StoreCode { get; set; }
    public int TimeEffect { get; set; } = 0b00001;
    /// <summary>
    /// Per the note, hour n sets bit n. For example, 3 gives 1 &lt;&lt; 3 = 0b01000 = 8.
    /// </summary>
    public int StartHour { get; set; } // 逢1点则为 0b00010 , 逢2点则为 0b00100 , 逢3点则是 0b01000 逢4点则为 0b10000

    public int EndHour { get; set; }
}
