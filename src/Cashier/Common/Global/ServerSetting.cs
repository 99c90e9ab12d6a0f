namespace Cashier.Common.Global;

/// <summary>
/// 门店配置（store/getStoreConfig）
/// </summary>
public class ServerSetting
{
    /// <summary>
    /// 钱箱备用金控制，1 为开启
    /// </summary>
    public int openCashboxControl { get; set; }

    /// <summary>
    /// 退款验证，1 为开启
    /// </summary>
    public int refundVerifyStatus { get; set; }
}
