using System.ComponentModel;

namespace Member.Main.Models
{
    /// <summary>
    /// 轮询结果
    /// </summary>
    public enum PollingState
    {
        /// <summary>
        /// 返回为空，需要继续轮询
        /// </summary>
        [Description("返回为空，需要继续轮询")]
        Empty,
        /// <summary>
        /// 解析失败，结果未知，需要继续轮询
        /// </summary>
        [Description("解析失败，结果未知，需要继续轮询")]
        DesializationFailed,
        /// <summary>
        /// 03，支付中，需要继续轮询
        /// </summary>
        [Description("03，支付中，需要继续轮询")]
        Paying,
        /// <summary>
        /// 终态，无需轮询
        /// </summary>
        [Description("终态，无需轮询")]
        Final,
        /// <summary>
        ///未知的状态，无需轮询，直接返回提示信息,也属于终态，无需轮询
        /// </summary>
        [Description("未知的状态，无需轮询，直接返回提示信息,也属于终态，无需轮询")]
        Unknown
    }
}
