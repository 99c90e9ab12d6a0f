using Cashier.Common.Enums;

namespace System;

public static class StringExtensions
{
    /// <summary>
    /// Extension form that can be called on a null reference; null and empty both return true.
    /// </summary>
    public static bool IsNullOrEmpty(this string str) => string.IsNullOrEmpty(str);

    /// <summary>
    /// 不为 null 且不为空字符串
    /// </summary>
    public static bool IsNotNullAndEmpty(this string str) => !string.IsNullOrEmpty(str);

    /// <summary>
    /// 金额文字按货币格式显示，如 "2.10" 为货币符号加 "2.1"；无法解析时按 0
    /// </summary>
    public static string FormatCurrency(this string money) => money.ToDecimal().FormatCurrency();

    /// <summary>
    /// 去掉输入到一半的末尾小数点后转为数值，如 "12." 为 12；空或无法解析时为 0
    /// </summary>
    public static decimal TrimTrailingDot(this string value) => (value ?? string.Empty).TrimEnd('.').ToDecimal();

    /// <summary>
    /// 支付方式编码转支付方式：编码即 PmSignType 的值（如 "01" 扫码、"02" 现金、"03" 会员），"N7" 与 "-999"（PayConsts.N7PmSign，支付方式列表补入的碰一碰）为碰一碰；空为未选中，其余为其他
    /// </summary>
    public static PmSignType PmsignToPaymentType(this string pmSign)
    {
        if (string.IsNullOrEmpty(pmSign))
            return PmSignType.None;
        if (pmSign == "N7" || pmSign == Cashier.Infrastructure.Global.PayConsts.N7PmSign)
            return PmSignType.N7;
        return int.TryParse(pmSign, out var code) && code >= 0 && Enum.IsDefined(typeof(PmSignType), code) ? (PmSignType)code : PmSignType.Other;
    }

    /// <summary>
    /// 是否团购券支付（团购券、美团/抖音/淘宝闪购团购）
    /// </summary>
    public static bool IsGroupBuy(this PmSignType pmSign) => pmSign is PmSignType.GroupVoucher or PmSignType.GroupVoucher_MeiTuan
        or PmSignType.GroupVoucher_DouYin or PmSignType.GroupVoucher_TaoBao;

    /// <summary>
    /// 支付方式转编码（PmsignToPaymentType 的反向）：碰一碰为 "N7"，其余为两位数字，如 Member 为 "03"
    /// </summary>
    public static string PmTypeToPmSign(this PmSignType pmSign) => pmSign == PmSignType.N7 ? "N7" : ((int)pmSign).ToString("00");

    /// <summary>
    /// 是否移动（网络）支付：扫码、分享付、小程序、扫呗校园通/团餐通、碰一碰，需流水号且金额大于0
    /// </summary>
    public static bool IsNetWorkPay(this PmSignType pmSign) => pmSign is PmSignType.Scan or PmSignType.SharePay or PmSignType.MiniPro
        or PmSignType.SchoolPay or PmSignType.GroupMealPay or PmSignType.N7;

    /// <summary>
    /// 当前时间与 time 的时间差（time 在过去为正）
    /// </summary>
    public static TimeSpan CalculateTimeDifference(DateTime time) => DateTime.Now - time;

    /// <summary>
    /// 支付方式编码是否团购券支付
    /// </summary>
    public static bool IsGroupBuy(this string pmSign) => pmSign.PmsignToPaymentType().IsGroupBuy();

    /// <summary>
    /// 支付方式编码是否扫呗校园通（"10"）或扫呗团餐通（"15"）
    /// </summary>
    public static bool IsSchoolPayPmsign(this string pmSign) => pmSign is "10" or "15";

    /// <summary>
    /// 取末尾 length 个字符；不足 length 时为整个字符串
    /// </summary>
    public static string SubstringFromLast(this string str, int length) =>
        str == null || str.Length <= length ? str : str.Substring(str.Length - length);

    /// <summary>
    /// 不为 null 且不全是空白
    /// </summary>
    public static bool IsNotNullAndWhiteSpace(this string str) => !string.IsNullOrWhiteSpace(str);

    /// <summary>
    /// 非空且全是数字 0-9
    /// </summary>
    public static bool IsNumber(this string str) => !string.IsNullOrEmpty(str) && str.All(c => c >= '0' && c <= '9');

    /// <summary>
    /// 去掉首尾空白；null 为空字符串
    /// </summary>
    public static string SafeTrim(this string str) => str?.Trim() ?? string.Empty;

    /// <summary>
    /// 金额文字去掉小数末尾的 0，如 "12.50" 为 "12.5"、"3.00" 为 "3"；无法解析时按 0
    /// </summary>
    public static string RemoveLastZero(this string value) => value.ToDecimal().RemoveLastZero().ToString();

    /// <summary>
    /// 时间文字转显示的日期（见 CommonMethods.ConvertStringToData）
    /// </summary>
    public static string ConvertStringToData(this string time) => Cashier.Infrastructure.Helper.CommonMethods.ConvertStringToData(time);

    /// <summary>
    /// 时间文字按 format 重新格式化，如 "MM-dd HH:mm"；无法解析时原样返回
    /// </summary>
    public static string DateTimeConvertor(this string value, string format) =>
        DateTime.TryParse(value, out var time) ? time.ToString(format) : value;

    /// <summary>
    /// 全角转半角（见 DefaultConvert.ToDBC）
    /// </summary>
    public static string ToDBC(this string str) => Shared.Util.Helper.DefaultConvert.ToDBC(str);

    /// <summary>
    /// 16进制文字转字节，如 "0A1B" 为 { 0x0A, 0x1B }；空为空数组
    /// </summary>
    public static byte[] HexStringToBytes(this string hex) => string.IsNullOrEmpty(hex) ? Array.Empty<byte>() : Convert.FromHexString(hex);

    /// <summary>
    /// 服务端订单流水的支付方式转本地支付方式（支付通道的 pay_type，如 10 微信、20 支付宝）：
    /// 服务端字典 2 微信为 10，3 支付宝、4 支付宝刷卡、5 支付宝二维码为 20；其余值两边相同，原样保留
    /// </summary>
    public static int ServicePayTypeToLocal(int payType) => payType switch
    {
        2 => 10,
        3 or 4 or 5 => 20,
        _ => payType,
    };

    /// <summary>
    /// 团购券支付方式编码转团购渠道（与团购商品的 ProductTag 同值）：美团、抖音、淘宝团购券为对应渠道，其余为 None
    /// </summary>
    public static global::Infrastructure.Enums.GroupBuyChannelType PmSignToChannelType(this string pmSign) => pmSign.PmsignToPaymentType() switch
    {
        PmSignType.GroupVoucher_MeiTuan => global::Infrastructure.Enums.GroupBuyChannelType.MeiTuan,
        PmSignType.GroupVoucher_DouYin => global::Infrastructure.Enums.GroupBuyChannelType.DouYin,
        PmSignType.GroupVoucher_TaoBao => global::Infrastructure.Enums.GroupBuyChannelType.TaoBao,
        _ => global::Infrastructure.Enums.GroupBuyChannelType.None,
    };
}
