namespace Cashier.Common.Model;

/// <summary>
/// 设备激活状态，加密后保存在本地配置 "ActiveStatus" 中；只对同一设备和终端有效
/// </summary>
public class DeviceActiveInfo
{
    /// <summary>
    /// 激活状态，1 或 2 为已激活（2 带有效期）
    /// </summary>
    public int activeStatus { get; set; }

    /// <summary>
    /// 设备有效期
    /// </summary>
    public string deviceExpireDate { get; set; }

    /// <summary>
    /// 保存时的设备号
    /// </summary>
    public string deviceId { get; set; }

    /// <summary>
    /// 保存时的终端号（旧模式）
    /// </summary>
    public string terminalNo { get; set; }

    /// <summary>
    /// 保存时的 POS 号（新模式）
    /// </summary>
    public string posNo { get; set; }

    /// <summary>
    /// 每次保存时新生成的令牌
    /// </summary>
    public string token { get; set; }
}
