using Cashier.Common.Extens;
using Cashier.Infrastructure.Http.Request;

namespace Cashier.Model.RequestParam.Pay;

[RequestName("pay/open/barcodepay")]
public class RequestPay : RequestBase
{
    /// <summary>
    ///     支付流水号
    ///     主键
    /// </summary>
    public string terminal_trace { get; set; }

    /// <summary>
    ///     交易时间
    ///     交易时间
    /// </summary>
    public string terminal_time { get; set; }

    /// <summary>
    /// Sent as a number while the other codes are strings. These defaults go out unless a caller
    /// replaces them.
    /// </summary>
    public int pay_ver { get; set; } = 201;

    /// <summary>
    ///     支付类型
    ///     000 条码支付
    /// </summary>
    public string pay_type { get; set; } = "000";

    /// <summary>
    ///     业务类型
    ///     010 无密条码支付
    /// </summary>
    public string service_id { get; set; } = "010";

    /// <summary>
    ///     条码授权码
    /// </summary>
    public string auth_no { get; set; }

    /// <summary>
    /// The amount travels as a string, and this type never checks its format.
    /// </summary>
    public string total_fee { get; set; }

    /// <summary>
    ///     操作员号（10位数字，结算报表需要）
    /// </summary>
    public string operator_id { get; set; }

    public BarCodePayMemberInfo MemberInfo { get; set; }

    /// <summary>
    /// 订单备注
    /// </summary>
    public string attach { get; set; }
    public string order_body { get; set; }
}
