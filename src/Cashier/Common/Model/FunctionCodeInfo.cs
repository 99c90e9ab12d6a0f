namespace Cashier.Common.Model;

/// <summary>
/// Counts and times are strings. posNo may hold several terminal numbers joined by commas, so one
/// terminal has to be matched after splitting.
/// </summary>
public class FunctionCodeInfo
{
    public string productSpuCode { get; set; }

    /// <summary>
    /// 功能码
    /// </summary>
    public string functionCode { get; set; }

    public string expirationTime { get; set; }

    /// <summary>
    /// 累次收费可用次数
    /// </summary>
    public string funcResidualUsage { get; set; }

    /// <summary>
    /// 计费方式 1次 2按时长
    /// </summary>
    public int chargingMode { get; set; }

    /// <summary>
    /// 操作的收银机 多个的时候以逗号隔开
    /// </summary>
    public string posNo { get; set; }

    /// <summary>
    /// 功能码使用次数
    /// </summary>
    public string funcUsage { get; set; }
}
