/*
 * Wraps the group-buying coupon HTTP endpoints: querying active deals and coupons, redeeming and
 * reversing coupons, listing and totaling redemption records, checking coupon status and binding
 * group-buy products. Each endpoint method follows the same path. It builds a URL from a
 * configured base address and a fixed path, lets RequestBuilder.BuildRequest produce the body and
 * headers from the request object, posts through MiveDorHttpClient and maps the reply with
 * GetObject. Any exception along that path is logged and turned into a null result, so callers
 * must check for null. CouponUse holds the real logic: it turns a queried coupon into a redemption
 * request, generates one terminal trace per coupon and folds the server reply into a success flag,
 * a message and a list.
 */
using Cashier.ApplicationLayer.Models.Coupon.Response;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Model.Pay.Coupon;
using NLog;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Cashier.Service.Pay.Coupon
{
    public class CouponService
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IEventAggregator _ea;

        public CouponService(IEventAggregator ea)
        {
            _ea = ea;
        }

        /// <summary>
        /// 查询团购优惠券
        /// </summary>
        /// <returns></returns>
        public async Task<GroupByActiveResule> QueryGroupByActive()
        {
            // Unlike the other calls, this one goes to CoreAddress and sends no payload object.
            try
            {
                //请求地址
                string url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/groupby/queryGroupByActive");
                //构建请求报文
                (string content, Dictionary<string, string> headers) = RequestBuilder.BuildRequest(null, "100");

                //发送请求
                var httpResponse = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
                // Exceptions from sending or from GetObject land in the catch below and yield
                // null.
                var res = httpResponse.GetObject<GroupByActiveResule>();
                return res;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 优惠券查询
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<QueryCouponResp> QueryCoupon(QueryCouponRequest data)
        {
            try
            {
                //请求地址
                string url = UrlHelper.CreateUrl(ApplicationConfig.GroupBuyingAddress, "/pos/group/open/querycoupon");
                //构建请求报文
                (string content, Dictionary<string, string> headers) = RequestBuilder.BuildRequest(data, "100");


                // Same request path as QueryGroupByActive, but sent to GroupBuyingAddress with the
                // caller's request as the payload.
                var httpResponse = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
                var res = httpResponse.GetObject<QueryCouponResp>();
                return res;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 团购券核销
        /// </summary>
        /// <returns></returns>
        async Task<CouponUseResule> ICouponUse(VerifyCouponBaseReq data)
        {
            // This private step sits behind CouponUse. Its null return on any exception is what
            // CouponUse reports as a plain redemption failure.
            try
            {
                //请求地址
                string url = UrlHelper.CreateUrl(ApplicationConfig.GroupBuyingAddress, "/pos/group/open/couponUse");
                //构建请求报文
                (string content, Dictionary<string, string> headers) = RequestBuilder.BuildRequest(data, "100");

                var httpResponse = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
                var res = httpResponse.GetObject<CouponUseResule>();
                return res;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 核销团购券
        /// </summary>
        /// <param name="couponInfo"></param>
        /// <param name="useCount"></param>
        /// <returns></returns>
        public async Task<(bool IsSuccess, string ErrorMessage, List<CouponUseReBean> CouponInfoList)> CouponUse(GroupBuyQueryCouponResp couponInfo, int useCount = 1)
        {
            // The result starts as a failure with an empty list, so every early return carries
            // IsSuccess false and a non-null list.
            bool isSuccess = false;
            string errorMessage = string.Empty;
            List<CouponUseReBean> CouponInfoList = new List<CouponUseReBean>();
            // Both CouponNum and the TerminalTrace length follow useCount, so the request asks for
            // exactly useCount redemptions.
            VerifyCouponBaseReq data = new VerifyCouponBaseReq()
            {
                ChannelType = couponInfo.ChannelType,
                CouponEndTime = couponInfo.CouponEndTime,
                CouponNum = useCount,
                CouponType = couponInfo.CouponType,
                OrgPrice = couponInfo.OrgPrice,
                ProductName = couponInfo.ProductName,
                SalePrice = couponInfo.SalePrice,
                Memo = couponInfo.Memo,
                VerifyToken = couponInfo.VerifyToken,
                TerminalTrace = new string[useCount],
            };

            //处理券号
            List<string> couponNos = couponInfo.CouponInfos?.Select(c => c.CouponNo).ToList() ?? new List<string>();
            List<string> processedCouponNos;
            // The coupon numbers end up as one comma-separated string, and the three branches
            // decide how many numbers it holds.
            if (couponNos.Count == 0)
            {
                // 无券号时，传空列表（某些平台不需要券号）
                processedCouponNos = new List<string>();
            }
            else if (couponInfo.ChannelType == 8)
            {
                //大众点评字符串只能传1个
                processedCouponNos = new List<string> { couponNos[0] };
            }
            else
            {
                //其他渠道，<useCount的话，最后一个补全
                processedCouponNos = new List<string>();
                // Example: numbers [A,B] with useCount 3 give "A,B,B", and numbers [A,B,C] with
                // useCount 2 give "A,B", dropping the extra one. For channel 8, [A,B] gives "A"
                // whatever useCount is.
                for (int i = 0; i < useCount; i++)
                {
                    if (i < couponNos.Count)
                    {
                        processedCouponNos.Add(couponNos[i]);
                    }
                    else
                    {
                        // 不足时用最后一个券号补全
                        processedCouponNos.Add(couponNos.Last());
                    }
                }
            }
            // With no coupon numbers, this field becomes an empty string rather than null.
            data.CouponNo = string.Join(",", processedCouponNos);

            for (int i = 0; i < useCount; i++)
            {
                // Each trace joins a yyMMddHHmmss timestamp, the literal 031, the POS number and a
                // two-digit index, so indexes 0 and 1 end in 00 and 01. The index keeps traces
                // created in the same second distinct. DateTime.Now is read on every iteration, so
                // entries can fall on either side of a second boundary.
                data.TerminalTrace[i] = DateTime.Now.ToString("yyMMddHHmmss") + "031" + PosInfo.PosNo + i.ToString("00");
            }

            // ICouponUse swallows exceptions, so network errors arrive here as null.
            var couponUseResult = await ICouponUse(data);
            if (couponUseResult == null)
            {
                errorMessage = $"核销失败";
                return (IsSuccess: isSuccess, ErrorMessage: errorMessage, CouponInfoList);
            }

            if (!couponUseResult.Success)
            {
                errorMessage = $"核销失败 {couponUseResult.Message}";
                return (IsSuccess: isSuccess, ErrorMessage: errorMessage, CouponInfoList);
            }

            if (couponUseResult.ActualData == null)
            {
                errorMessage = $"核销结果为空 {couponUseResult.Message}";
                return (IsSuccess: isSuccess, ErrorMessage: errorMessage, CouponInfoList);
            }
            // The list is copied before the count check, so both the partial and the full success
            // paths return the server's entries.
            CouponInfoList = couponUseResult.ActualData.CouponInfoList.ToList();
            // A count mismatch still reports IsSuccess true, because the server did redeem some
            // coupons. The message and the list tell the caller how many; for example, useCount 3
            // with 2 returned entries yields a message naming 2.
            if (couponUseResult.ActualData.CouponInfoList.Count() != useCount)
            {
                errorMessage = $"核销数量错误,服务端已核销{couponUseResult.ActualData.CouponInfoList.Count()}份";
                isSuccess = true;
                return (IsSuccess: isSuccess, ErrorMessage: errorMessage, CouponInfoList);
            }
            // On full success, ErrorMessage stays empty.
            isSuccess = true;
            return (IsSuccess: isSuccess, ErrorMessage: errorMessage, CouponInfoList);
        }

        /// <summary>
        /// 团购券冲正核销
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<CouponCancelUseResule> CouponCancelUse(CouponCancelRequest data)
        {
            try
            {
                //请求地址
                string url = UrlHelper.CreateUrl(ApplicationConfig.GroupBuyingAddress, "/pos/group/open/couponCancelUse");
                //构建请求报文
                (string content, Dictionary<string, string> headers) = RequestBuilder.BuildRequest(data, "100");

                // Reversal uses the same request envelope; null here only means the request or the
                // mapping threw.
                var httpResponse = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
                var res = httpResponse.GetObject<CouponCancelUseResule>();
                return res;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 查询团购订单核销明细
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<ResponseDataListCouponVerifyInfoResule> QueryGroupByList(ClientGroupByStstsReq data)
        {
            try
            {
                // QueryGroupByList and QueryGroupStatistic take the same ClientGroupByStstsReq and
                // differ only in their path and response type.
                string url = UrlHelper.CreateUrl(ApplicationConfig.GroupBuyingAddress, "/pos/group/open/queryGroupByList");
                (string content, Dictionary<string, string> headers) = RequestBuilder.BuildRequest(data, "100");


                var httpResponse = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
                var res = httpResponse.GetObject<ResponseDataListCouponVerifyInfoResule>();
                return res;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 查询团购订单统计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<QueryGroupByListResule> QueryGroupStatistic(ClientGroupByStstsReq data)
        {
            try
            {
                string url = UrlHelper.CreateUrl(ApplicationConfig.GroupBuyingAddress, "/pos/group/open/queryGroupStatistic");
                (string content, Dictionary<string, string> headers) = RequestBuilder.BuildRequest(data, "100");


                var httpResponse = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
                var res = httpResponse.GetObject<QueryGroupByListResule>();
                return res;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 查询团购券状态
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<QueryVerifyNoStatusResule> QueryVerifyNoStatus(ClientVerifyNoReq data)
        {
            try
            {
                // The status lookup takes a ClientVerifyNoReq and keeps the same null-on-error
                // contract.
                string url = UrlHelper.CreateUrl(ApplicationConfig.GroupBuyingAddress, "/pos/group/open/queryVerifyNoStatus");
                (string content, Dictionary<string, string> headers) = RequestBuilder.BuildRequest(data, "100");


                var httpResponse = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
                var res = httpResponse.GetObject<QueryVerifyNoStatusResule>();
                return res;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 绑定团购商品到收银
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<ApiResponse> BindTgProduct(TgProductBindReqTgProductBindReq data)
        {
            try
            {
                // Product binding goes to GoodsAddress instead of the group-buying service and
                // maps its reply to the generic ApiResponse.
                string url = UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/bindTgProduct");
                (string content, Dictionary<string, string> headers) = RequestBuilder.BuildRequest(data, "100");


                var httpResponse = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
                var res = httpResponse.GetObject<ApiResponse>();
                return res;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }
    }
}
