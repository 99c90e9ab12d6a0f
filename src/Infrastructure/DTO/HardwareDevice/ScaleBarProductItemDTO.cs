/*
 * A flat row for one product placed on a scale, tied to that scale by BalanceId.
 */
namespace Infrastructure.DTO.HardwareDevice;

public class ScaleBarProductItemDTO
{
    public int Id { get; set; }
    /// <summary>
    /// The product service reads, saves, clears and checks these rows one BalanceId at a time.
    /// BatchAddScaleProducts instead relies on each row's own BalanceId.
    /// </summary>
    public long BalanceId { get; set; }
    public string HotKey { get; set; }
    public string ScaleBarCode { get; set; }
    public string BarCode { get; set; }
    public string SteelyardCode { get; set; }
    public string pName { get; set; }
    public long CategoryId { get; set; }
    public long SpecId { get; set; }
    public string puName { get; set; }
    public decimal SalePrice { get; set; }
    /// <summary>
    /// VipPrice and WeightWay are nullable, so a row may leave the member price or the weighing
    /// mode unset.
    /// </summary>
    public decimal? VipPrice { get; set; }
    public decimal ExpireDays { get; set; }
    public int? WeightWay { get; set; }
    public string CoverImageAddress { get; set; }
}
