using System.Windows.Media;
using Infrastructure.Enums;

namespace Cashier.Common.Model;

/// <summary>
/// 团购方（美团、抖音、淘宝等）的展示信息
/// </summary>
public class CouponCompanyInfo
{
    public GroupBuyChannelType ChannelType { get; set; }

    public string CompanyName { get; set; }

    /// <summary>
    /// 图标地址
    /// </summary>
    public string ImageAddress { get; set; }

    public ImageSource Logo { get; set; }

    /// <summary>
    /// 按钮顺序：美团 1，抖音 2，淘宝 3
    /// </summary>
    public int DisplayOrder { get; set; }
}
