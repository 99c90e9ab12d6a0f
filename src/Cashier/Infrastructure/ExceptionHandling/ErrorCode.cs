/*
 * Error codes carried by ServiceException, each with a display description. ServiceException
 * defaults to SystemError (1000), and ExceptionHandler uses NetworkError's description for web
 * failures. ServerApiCodes.MapToLocal prefixes "99" to a server code, so server code 800 becomes
 * MemberBalanceNotEnough (99800), and a result with no matching member falls back to SystemError.
 * The values group by range: 1000s for system errors, 2000s for cloud center errors, and 3000s for
 * AI and order checks.
 */
using Cashier.Common.Enums;
using System.ComponentModel;

namespace Cashier.Infrastructure.ExceptionHandling
{
    /// <summary>
    /// 错误码
    /// </summary>
    /// <remarks>
    /// 错误码主要用于API，SERVICE层面
    /// </remarks>
    public enum ErrorCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        [EnumMeta(Description = "成功")]
        Success = 200,

        /// <summary>
        /// 未授权
        /// </summary>
        [EnumMeta(Description = "登录过期")]
        Unauthorized = 401,

        #region 系统级错误码 

        /// <summary>
        /// 系统错误
        /// </summary>
        [EnumMeta(Description = "系统错误")]
        SystemError = 1000,

        /// <summary>
        /// 网络错误
        /// </summary>
        [EnumMeta(Description = "网络错误")]
        NetworkError = 1001,

        [EnumMeta(Description = "未能找到打印机，请确保设备已正确连接并打开了电源")]
        PrinterNotFound = 1002,

        [EnumMeta(Description = "操作超时")]
        OperationTimeout = 1003,

        [EnumMeta(Description = "消息发送失败")]
        MessageNotSent = 1004,
        #endregion

        #region 云中心返回系统级错误码
        [EnumMeta(Description = "未配置移动支付参数，请前往后台【系统--移动支付】完善")]
        OnlinePayConfigMissing = 2001,
        [EnumMeta(Description = "当前为离线登录模式，不支持此操作，请重新在线登录后再执行此操作")]
        NotOnlineLoginMode = 2002,
        [EnumMeta(Description = "总部不支持此功能，若要使用，请切换为门店账号登录")]
        HeadquarterNotAllowed = 2003,
        /// <summary>
        /// Every PayApiFailedExceptiion constructor assigns this code, though the ErrorCode
        /// property stays settable afterwards.
        /// </summary>
        [EnumMeta(Description = "调用支付接口返回失败")]
        PayApiFailed = 2004,
        [EnumMeta(Description = "支付订单不存在")]
        PayApiOrderNotExists = 2005,
        #endregion

        #region AI相关错误
        [EnumMeta(Description = "AI未激活")]
        AiNotActivated = 3001,
        #endregion

        [Description("未找到无码商品或当前不可售，请前往商户后台添加条码为[999999]的无码商品或上架")]
        NoneBarcodeProductMissingOrUnsaleable = 3003,

        [Description("该付款方式不存在，建议重新下载数据后再试")]
        PaymentMethodMissing = 3004,

        [Description("当前未录入商品，请先扫描或选择商品")]
        OrderProductsRequire = 3005,

        /// <summary>
        /// Mobile payment needs an amount due above zero; this code reports a zero amount.
        /// </summary>
        [Description("当前订单待收金额为0，无法使用移动支付付款")]
        OrderMobilePayAmountShouldGreatorThanZero = 3006,

        [Description("无商品")]
        NoProducts = 3007,

        // 会员支付余额不足
        MemberBalanceNotEnough = 99800,
    }
}
