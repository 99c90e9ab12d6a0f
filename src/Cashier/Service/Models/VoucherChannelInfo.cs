/*
 * Plain holder pairing a group-buy channel type with its image address.
 */
using Infrastructure.Enums;

namespace Cashier.Service.Models
{
    /// <summary>
    /// 渠道信息（辅助类，用于创建渠道对象）
    /// </summary>
    public class VoucherChannelInfo
    {
        public GroupBuyChannelType ChannelType { get; set; }
        public string ImageAddress { get; set; }
    }
}
