namespace Cashier.Model.RequestParam.Pay;

/// <summary>
/// snake_case string fields that match the wire names. query_type defaults to null here, and per
/// its note an unset value counts as 0.
/// </summary>
public class MobilePayAuthReq
{
    public string merchant_no { get; set; }
    public string channel_type { get; set; }
    public string auth_type { get; set; }
    public string sub_mch_id { get; set; }
    public string channel_id { get; set; }
    public string smid { get; set; }
    public string pid { get; set; }

    /// <summary>
    /// 鉴权查询类型，0：未知状态，1：表示查询回调结果，2：表示查询是否有鉴权码，不传默认为0；鉴权码都是在10分钟有效，回调优先级大于鉴权码
    /// </summary>
    public string query_type { get; set; }
}

/// <summary>
/// authentication_status is a string while can_query_status is an int, so one is compared as text
/// and the other as a number.
/// </summary>
public class MobilePayAuthResult
{
    public string authentication_status { get; set; }
    public string qrcode_data { get; set; }
    public string sub_mch_id { get; set; }
    public string channel_id { get; set; }

    /// <summary>
    /// 支付渠道静态二维码url（A支付宝，V微信， P收钱吧）
    /// </summary>
    public string pay_channel_static_url { get; set; }

    /// <summary>
    /// 0不返回 1返回status field:3:代表是鉴权查询不需要继续进行鉴权查询;2:表示需要走父扫查询
    /// </summary>
    public int can_query_status { get; set; }
}
