/*
 * Models the exchange for revoking coupon use. CouponCancelRequest lists the verification serials
 * to revoke. CouponCancelUseResule exposes the outcome for each coupon, and
 * QueryVerifyNoStatusResule exposes status rows looked up by serial. Both response classes turn
 * the inherited Data into typed objects through CachedProperty, which converts the data when
 * ActualData is first read and keeps the result once it is non-null.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

using Cashier.Common.Http;
using Cashier.Model;
namespace Cashier.ApplicationLayer.Models.Coupon.Response
{
    public class CouponCancelUseResule:ApiResponse
    {
         /// <summary>
         /// The field is built from a lambda over Data, so the conversion runs when ActualData is
         /// first read, not in the constructor. A Data value assigned after construction is still
         /// picked up, but once a non-null result is cached, later changes to Data are not seen.
         /// </summary>
         private readonly CachedProperty<ClientGroupCancelUseResp> _actualData;
        public ClientGroupCancelUseResp ActualData { get => _actualData.Value; }
        public CouponCancelUseResule()
        {
            _actualData = new CachedProperty<ClientGroupCancelUseResp>(() => Data);
        }
    }
    /// <summary>
    /// This is converted from Data in Direct mode. With NullValueHandling.Ignore, a missing or null
    /// list leaves CancelUseReBeanList null, so check it before iterating.
    /// </summary>
    public class ClientGroupCancelUseResp
    {
        /// <summary>
        /// 撤回使用列表
        /// </summary>
        [JsonProperty("cancelUseReBeanList", NullValueHandling = NullValueHandling.Ignore)]
        public CancelUseReBean[] CancelUseReBeanList { get; set; }
    }

    public class CancelUseReBean
    {
        /// <summary>
        /// 券码
        /// </summary>
        [JsonProperty("couponNo", NullValueHandling = NullValueHandling.Ignore)]
        public string CouponNo { get; set; }

        /// <summary>
        /// 验券结果码
        /// </summary>
        [JsonProperty("resultCode", NullValueHandling = NullValueHandling.Ignore)]
        public string ResultCode { get; set; }

        /// <summary>
        /// 验券结果信息
        /// </summary>
        [JsonProperty("resultMsg", NullValueHandling = NullValueHandling.Ignore)]
        public string ResultMsg { get; set; }

        /// <summary>
        /// 撤券时间
        /// </summary>
        [JsonProperty("revokeTime", NullValueHandling = NullValueHandling.Ignore)]
        public string RevokeTime { get; set; }

        /// <summary>
        /// 撤券核销流水
        /// </summary>
        [JsonProperty("verifyCancelNo", NullValueHandling = NullValueHandling.Ignore)]
        public string VerifyCancelNo { get; set; }

        /// <summary>
        /// 原券核销流水
        /// </summary>
        [JsonProperty("verifyNo", NullValueHandling = NullValueHandling.Ignore)]
        public string VerifyNo { get; set; }
    }

    /// <summary>
    /// This is a serialized request body; a null CancelList is left out of the JSON entirely rather
    /// than written as null.
    /// </summary>
    public class CouponCancelRequest
    {
        [JsonProperty("cancelList", NullValueHandling = NullValueHandling.Ignore)]
        public List<CouponCancelItem> CancelList { get; set; }
    }

    public class CouponCancelItem
    {
        /// <summary>
        /// 核销流水
        /// </summary>
        [JsonProperty("verifyNo", NullValueHandling = NullValueHandling.Ignore)]
        public string VerifyNo { get; set; }
    }
    public class QueryVerifyNoStatusResule:ApiResponse
    {
         /// <summary>
         /// The target is an array, so Data must hold a JSON array, or a string whose text is one,
         /// for the direct conversion to succeed.
         /// </summary>
         private readonly CachedProperty<ClientVerifyNoQueryResp[]> _actualData;
        public ClientVerifyNoQueryResp[] ActualData { get => _actualData.Value; }
        public QueryVerifyNoStatusResule()
        {
            _actualData = new CachedProperty<ClientVerifyNoQueryResp[]>(() => Data);
        }
    }
    public class ClientVerifyNoQueryResp
    {
        /// <summary>
        /// 验券结果码
        /// </summary>
        [JsonProperty("resultCode", NullValueHandling = NullValueHandling.Ignore)]
        public string ResultCode { get; set; }

        /// <summary>
        /// 验券结果信息
        /// </summary>
        [JsonProperty("resultMsg", NullValueHandling = NullValueHandling.Ignore)]
        public string ResultMsg { get; set; }

        /// <summary>
        /// 核销流水
        /// </summary>
        [JsonProperty("verifyNo", NullValueHandling = NullValueHandling.Ignore)]
        public string VerifyNo { get; set; }
    }
}
