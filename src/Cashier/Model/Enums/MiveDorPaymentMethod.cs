/*
 * Payment methods with explicit values, most of them tagged with an EnumMeta Name and Code. Other
 * through Merge use zero-padded codes, e.g. Cash = 2 has Code "02". SchoolPay and GroupMealPay use
 * codes "10" and "15", and N7 = 16 uses Code "N7".
 */
using Cashier.Common.Enums;

namespace Cashier.Model.Enums;

public enum MiveDorPaymentMethod
{
    None = -1,

    [EnumMeta(Name = "其他", Code = "00")]
    Other = 0,

    [EnumMeta(Name = "扫码支付", Code = "01")]
    Scan = 1,

    [EnumMeta(Name = "现金支付", Code = "02")]
    Cash = 2,

    [EnumMeta(Name = "会员支付", Code = "03")]
    Member = 3,

    [EnumMeta(Name = "离线码支付", Code = "04")]
    QrCode = 4,

    [EnumMeta(Name = "组合支付", Code = "05")]
    Merge = 5,


    [EnumMeta(Name = "扫呗校园通", Code = "10")]
    SchoolPay = 10,

    [EnumMeta(Name = "扫呗团餐通", Code = "15")]
    GroupMealPay = 15,

    [EnumMeta(Name = "N7支付", Code = "N7")]
    N7 = 16,
    /// <summary>
    /// The untagged members after N7 continue implicitly from 16: AliPay is 17, and the run ends
    /// with 印花支付 at 21.
    /// </summary>
    AliPay,
    PhoneScanCardPay,
    UnionAllinPass,
    WeChatPay,
    印花支付
}
