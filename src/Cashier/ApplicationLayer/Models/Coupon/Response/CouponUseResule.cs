/*
 * Defines the result of using group-buy coupons and the result of the per-channel group-buy
 * statistics query. CouponUseResule and QueryGroupByListResule each wrap the inherited Data in a
 * CachedProperty. On the first read of ActualData, Data is converted in Direct mode into
 * ClintGroupByUseResp or ClientGroupByListResp, whose arrays hold one bean per coupon or per
 * channel.
 */
using Newtonsoft.Json;
using Cashier.Common.Http;
using Cashier.Model;
namespace Cashier.ApplicationLayer.Models.Coupon.Response
{
    //团购券使用结果请求
    public class CouponUseResule:ApiResponse
    {
        /// <summary>
        /// Conversion is deferred to the first ActualData read. A null result is not cached, so
        /// each later read retries the conversion until Data yields an object.
        /// </summary>
        private readonly CachedProperty<ClintGroupByUseResp> _actualData;
        public ClintGroupByUseResp ActualData { get => _actualData.Value; }
        public CouponUseResule()
        {
            _actualData = new CachedProperty<ClintGroupByUseResp>(() => Data);
        }
    }
    /// <summary>
    /// Both members stay null when the server omits them or sends null.
    /// </summary>
    public class  ClintGroupByUseResp
    {
        /// <summary>
        /// 核销信息列表
        /// </summary>
        [JsonProperty("couponInfoList", NullValueHandling = NullValueHandling.Ignore)]
        public CouponUseReBean[] CouponInfoList { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        [JsonProperty("productName", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductName { get; set; }
    }

    /// <summary>
    /// ActPrice and OrgPrice are non-nullable decimals. Because nulls are ignored on read, a
    /// missing or null amount stays 0 and cannot be told apart from a real 0.
    /// </summary>
    public class CouponUseReBean
    {
        /// <summary>
        /// 实付金额
        /// </summary>
        [JsonProperty("actPrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal ActPrice { get; set; }

        /// <summary>
        /// 券码
        /// </summary>
        [JsonProperty("couponNo", NullValueHandling = NullValueHandling.Ignore)]
        public string CouponNo { get; set; }

        /// <summary>
        /// 原价
        /// </summary>
        [JsonProperty("orgPrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal OrgPrice { get; set; }

        /// <summary>
        /// 收银流水号
        /// </summary>
        [JsonProperty("terminalTrace", NullValueHandling = NullValueHandling.Ignore)]
        public string TerminalTrace { get; set; }

        /// <summary>
        /// 核销流水
        /// </summary>
        [JsonProperty("verifyNo", NullValueHandling = NullValueHandling.Ignore)]
        public string VerifyNo { get; set; }
    }
    //团购查询
public class  QueryGroupByListResule :ApiResponse
    {
         private readonly CachedProperty<ClientGroupByListResp> _actualData;
        public ClientGroupByListResp ActualData { get => _actualData.Value; }
        public QueryGroupByListResule()
        {
            _actualData = new CachedProperty<ClientGroupByListResp>(() => Data);
        }
    }
    public class ClientGroupByListResp
    {
        ///  <summary>
        ///  折线数据列表
        ///  </summary>
        [JsonProperty("channelStatList", NullValueHandling = NullValueHandling.Ignore)]
        public ChannelStatBean[] ChannelStatList { get; set; }
    }

    /// <summary>
    /// ChannelType and the counts are long?, so unlike the price fields, an absent value stays null
    /// and can be distinguished from a real 0.
    /// </summary>
    public  class ChannelStatBean
    {
        /// <summary>
        /// 渠道名称
        /// </summary>
        [JsonProperty("channelName", NullValueHandling = NullValueHandling.Ignore)]
        public string ChannelName { get; set; }

        /// <summary>
        /// 渠道类型
        /// </summary>
        [JsonProperty("channelType", NullValueHandling = NullValueHandling.Ignore)]
        public long? ChannelType { get; set; }

        /// <summary>
        /// 撤销人数
        /// </summary>
        [JsonProperty("revokeNum", NullValueHandling = NullValueHandling.Ignore)]
        public long? RevokeNum { get; set; }

        /// <summary>
        /// 验证人数
        /// </summary>
        [JsonProperty("verifyNum", NullValueHandling = NullValueHandling.Ignore)]
        public long? VerifyNum { get; set; }
    }

}
