using System.ComponentModel;

namespace Cashier.Model
{
    /// <summary>
    /// 退单处理状态
    /// </summary>
    public enum EnumRefStatus
    {
        /// <summary>
        /// 未处理
        /// </summary>
        [Description("待处理")]
        NOTHANDLED = 0,
        /// <summary>
        /// 部分处理
        /// </summary>
        [Description("部分处理")]
        PART = 1,
        /// <summary>
        /// 全部处理
        /// </summary>
        [Description("已处理")]
        HANDLED = 2,
        /// <summary>
        /// STOP is 3, after HANDLED, so a higher value does not mean more was handled.
        /// </summary>
        [Description("终止")]
        STOP = 3
    }
}
