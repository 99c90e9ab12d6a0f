/*
 * Holds one payment method record: its owning brand-group, tenant, master and store ids, boolean
 * flags for where it appears and how it counts, a sort order, audit fields kept as strings, and
 * two money amounts. PmName is the only property with logic.
 */
namespace Cashier.Common.Model;

public class SymeDorPayMode
{
    public long Id { get; set; }

    public long BrandGroupId { get; set; }

    public long TenantId { get; set; }

    public long MasterId { get; set; }

    public long StoreId { get; set; }

    public string PmSign { get; set; }

    private string pmName;

    public string PmName
    {
        get { return pmName; }
        // The assigned text is passed through the localization helper with the "zh-CN" culture,
        // and the helper's result is stored. Reading PmName back may therefore differ from what
        // was set, including when a deserializer fills it.
        set { pmName = Shared.Language.Helper.LocalizationHelper.GetStringByValue(value, "zh-CN"); }
    }

    /// <summary>
    /// 是否服务员当班日结是否存在此付款方式
    /// </summary>
    public bool PmReception { get; set; }

    /// <summary>
    /// 是否在后台日结查看是否存此付款方式
    /// </summary>
    public bool PmBackstage { get; set; }

    /// <summary>
    /// 是否为充值
    /// </summary>
    public bool PmRecharge { get; set; }

    public bool PmIntegral { get; set; }

    /// <summary>
    /// 是否为净收
    /// </summary>
    public bool PmNetReceipts { get; set; }

    /// <summary>
    /// 付款方式图片
    /// </summary>
    public string PmImg { get; set; }

    /// <summary>
    /// 系统内置付款方式
    /// </summary>
    public bool BuiltIn { get; set; }

    /// <summary>
    /// 是否删除方式
    /// </summary>
    public bool DeleteFlag { get; set; }

    public bool Enabled { get; set; }

    public bool OpenCashBox { get; set; }

    public string Memo { get; set; }

    public bool Pro { get; set; }

    public bool SecondaryCard { get; set; }

    public int Sort { get; set; }

    public int StandId { get; set; }

    public int StoreScope { get; set; }

    public string CreateUser { get; set; }

    public string CreateDate { get; set; }

    public string ModifyUser { get; set; }

    public string ModifyDate { get; set; }

    /// <summary>
    /// Decimal is used for both amounts, so sums of amounts like 0.10 add exactly without binary
    /// rounding.
    /// </summary>
    public decimal ReceivableMoney { get; set; }

    public decimal InputMoney { get; set; }
}
