namespace Printer.Model.Enums;

/// <summary>
/// 支付状态
/// </summary>
public static class PayStatusEnum
    {
        /// <summary>
        /// 支付成功
        /// </summary>
        public const string PAY_SUCCESS = "PAY_SUCCESS";
    
        /// <summary>
        /// 支付失败
        /// </summary>
        public const string PAY_FAILURE = "PAY_FAILURE";
    
    
        /// <summary>
        /// 未支付
        /// </summary>
        public const string UNPAID = "UNPAID";
    
    
        /// <summary>
        /// 支付已撤销
        /// </summary>
        public const string REVOKED = "REVOKED";
    
    
        /// <summary>
        /// 退款成功
        /// </summary>
        public const string REFUNDED = "REFUNDED";
    
    
        /// <summary>
        /// 退款失败
        /// </summary>
        public const string REFUND_FAILURE = "REFUND_FAILURE";
    
    
        /// <summary>
        /// 冲正
        /// </summary>
        public const string CORRECTED = "CORRECTED";
    
    
        /// <summary>
        /// 申请退款
        /// </summary>
        public const string REFUND_APPLY = "REFUND_APPLY";

    }
