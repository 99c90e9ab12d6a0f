/*
 * Outcome of one payment status poll: Empty, DesializationFailed and Paying mean keep polling,
 * while Final and Unknown both end polling.
 */
using System.ComponentModel;

namespace Cashier.Service.Enums
{
    public enum PollingState
    {
        [Description("返回为空，需要继续轮询")]
        Empty,
        [Description("解析失败，结果未知，需要继续轮询")]
        DesializationFailed,
        [Description("03，支付中，需要继续轮询")]
        Paying,
        [Description("终态，无需轮询")]
        Final,        
        [Description("未知的状态，无需轮询，直接返回提示信息,也属于终态，无需轮询")]
        Unknown
    }
}
