/*
 * Records one cashier shift: who worked it, in which store and on which register, when it started
 * and ended, its float and totals, its return and discount sums, and its upload state. Every
 * member is a plain auto-property with no checks. Times, duration and ActualAmount are stored as
 * strings while the other amounts are decimals, so no parsing or formatting rule is enforced here.
 * Name is the only member with a non-default initial value.
 */
namespace Cashier.Infrastructure.Model;

public class PosShiftLog : PosBase
{
    /// <summary>
    /// Stays 0 until it is assigned; this type generates no id.
    /// </summary>
    public long ID { get; set; }

    //租户ID
    public long TenantID { get; set; }

    //店铺ID
    public long StoreID { get; set; }

    //店铺编号
    public string Storeno { get; set; }

    //收银员ID
    public long WorkerID { get; set; }

    //收银员编号
    public string Workerno { get; set; }

    //收银员姓名
    public string Workername { get; set; }

    //班次名称
    public string Name { get; set; }="默认班次";

    //班次编号
    public string No { get; set; }

    //开班开始时间
    public string Starttime { get; set; }

    //第一单交易时间
    public string Firstdealtime { get; set; }

    //结束时间
    public string Enddealtime { get; set; }

    //班次时长
    public string Shifttime { get; set; }

    //0进行中   1 关闭  2交接
    public int Status { get; set; }

    //收银机编号
    public string Posno { get; set; }

    //收银机标识
    public string DeviceId { get; set; }

    //设备名称(PC名称)
    public string DeviceName { get; set; }

    /// <summary>
    /// Kept as a free-form string, and no address format is checked.
    /// </summary>
    public string Ip { get; set; }

    //初始备用金
    public decimal Imprest { get; set; }

    //到付金额
    public string ActualAmount { get; set; }

    //班次金额
    public decimal ShiftAmount { get; set; }

    public string Memo { get; set; }

    /// <summary>
    /// A plain string with no length or content rules applied here.
    /// </summary>
    public string Err { get; set; }

    //上传状态
    public int Uploadstatus { get; set; }

    /// <summary>
    /// A plain counter with no upper bound enforced by this type.
    /// </summary>
    public int Trycount { get; set; }

    /// <summary>
    /// Stored as a string, like the other timestamps in this record.
    /// </summary>
    public string Uploadtime { get; set; }

    //交接班是否包含商城订单
    public bool MallIncluded { get; set; }

    //交接班是否包含线下订单
    public bool ProductIncluded { get; set; }

    //商品总件数 正片相加  退货相加
    public int Quantity { get; set; }

    //退货件数
    public int BackQuantity { get; set; }

    //退货总金额
    public decimal BackAmount { get; set; }

    //商品折扣金额
    public decimal DiscProdAmt { get; set; }

    //订单折扣金额
    public decimal DiscOrderAmt { get; set; }

    //支付折扣金额
    public decimal DiscPayAmt { get; set; }
}
