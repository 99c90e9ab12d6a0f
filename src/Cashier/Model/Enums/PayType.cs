using System.ComponentModel;

namespace Cashier.Model.Enums;

public enum PayType
{
    /// <summary>
    /// Values 1 to 5 equal MiveDorPaymentMethod Scan through Merge. 0 is unused.
    /// </summary>
    [Description("扫码支付")]
    ScanCode = 1,
    [Description("现金支付")]
    Cash = 2,
    [Description("会员支付")]
    Member = 3,
    [Description("离线码支付")]
    QrCode = 4,
    [Description("组合支付")]
    Combination = 5
}
