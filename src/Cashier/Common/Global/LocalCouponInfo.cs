using Cashier.Common.Model;

namespace Cashier.Common.Global;

/// <summary>
/// 团购核销的本地状态：下载数据时按服务端的团购开通信息设置（DownDataViewModel）
/// </summary>
public static class LocalCouponInfo
{
    /// <summary>
    /// 团购开通状态（1 已开通）
    /// </summary>
    public static int OpenStatus { get; set; }

    /// <summary>
    /// 已授权的团购渠道（服务端返回的渠道项）
    /// </summary>
    public static List<object> AuthorizationPlatform { get; set; } = new List<object>();

    /// <summary>
    /// 界面展示的团购方（按渠道去重）
    /// </summary>
    public static List<CouponCompanyInfo> CouponCompanyInfos { get; set; } = new List<CouponCompanyInfo>();
}
