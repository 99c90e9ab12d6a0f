using Cashier.Model.Enums;
using System.Collections.Generic;

namespace Cashier.Model.Pay
{
    /// <summary>
    /// ChannelSign and Channel both name the channel. Nothing here keeps the string and the enum in
    /// agreement, so callers set both.
    /// </summary>
    public class ChannelPayConfig
    {
        /// <summary>
        /// 渠道
        /// </summary>
        public string ChannelSign { get; set; }

        /// <summary>
        /// 渠道
        /// </summary>
        public PayChannelEnum Channel { get; set; }

        /// <summary>
        /// 渠道中文名称
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// 配置项
        /// </summary>
        [System.Obsolete("全部改为扫呗参数")]
        public IDictionary<string, string> ConfigItems { get; set; }
    }
}
