/*
 * Wraps the group-buy activation response: on first read, ActualData converts Data into an open
 * status plus a list of channel entries.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
using Cashier.Common.Http;
using Cashier.Model;
namespace Cashier.ApplicationLayer.Models.Coupon.Response
{
    public class GroupByActiveResule:ApiResponse
    {
         private readonly CachedProperty<GroupByActiveResp> _actualData;
        public GroupByActiveResp ActualData { get => _actualData.Value; }
        public GroupByActiveResule()
        {
            _actualData = new CachedProperty<GroupByActiveResp>(() => Data);
        }
    }
/// <summary>
/// There are no JsonProperty attributes here, so Newtonsoft maps by the property names themselves
/// and matches incoming keys case-insensitively.
/// </summary>
public class GroupByActiveResp
{
    public int openStatus { get; set; }
    public List<TypeChannelListItem> typeChannelList { get; set; }
}

public class TypeChannelListItem
{
    public int businessType { get; set; }
    public int channel { get; set; }
    public string channelStoreName { get; set; }
}
}
