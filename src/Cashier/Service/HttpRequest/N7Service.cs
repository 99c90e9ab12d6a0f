/*
 * Talks to the N7 device over HTTP: it lists devices and sends, queries and cancels a prepay order
 * on the pay middleware. Each method builds a string dictionary of parameters, signs it, posts it
 * as JSON through MiveDorHttpClient and deserializes the reply. The device list is signed by
 * UnifySignTool; the pay calls use KeySign with PosInfo.Token. QueryPrePay and CancelPrePay send
 * the terminal_trace and terminal_time that SendPrePay used, as pay_trace and pay_time, with a
 * fresh trace and time of their own. Passing the same N7HDSendModel is what ties these calls to
 * one order.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Infrastructure;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Http.Request;
using Cashier.Model.N7DH;
using Cashier.Model.N7HD;
using Newtonsoft.Json;
using Cashier.Service.Interface;
using Cashier.Common.Http;
using Cashier.Common.Share;
using global::Infrastructure;
using Cashier.Common.Global;

namespace Cashier.Service.HttpRequest
{
    public class N7Service : BaseService, IN7Service
    {
        /// <summary>
        /// Returns an empty N7HDResponse when the reply fails or carries no data. Any exception is
        /// replaced by a ServiceException with a fixed message, so the caller does not see the
        /// underlying cause.
        /// </summary>
        public async Task<N7HDResponse> QueryN7HDCode()
        {
            try
            {
                // Page 1 with size 999 fetches the device list in a single call, as long as the
                // list fits in one page.
                var request = new N7DHRequest()
                {
                    pageNum = "1",
                    pageSize = "999"

                };
                // The request is nested as a JSON string under "data" and signed together with the
                // outer fields.
                var dirs = new Dictionary<string, string>
                {
                    {"api_ver","131" },
                    {"data",request.ToJson() },
                    {"trace_no",Guid.NewGuid().ToString("N") },
                    {"sign_type","4" },
                    {"terminal_no",PosInfo.TerminalNo },
                    { "user_id",Global.UserInfo.userId.ToString()}
                };
                var dic = new Dictionary<string, string>
                {
                    {  "Authorization",Global.UserInfo.loginToken}
                };
                // Signing happens after all fields are in place; a field added after this line
                // would not be covered by the signature.
                dirs = UnifySignTool.UnifyAddSign(dirs);
                var url = UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/base/device/getDeviceList");
                var str = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, JsonConvert.SerializeObject(dirs), dic, "");
                // Data is itself a JSON string, so it is parsed a second time into N7HDResponse.
                var response = JsonConvert.DeserializeObject<DistributedResponseBase<string>>(str);
                if (response != null && response.Success && !string.IsNullOrEmpty(response.Data))
                {
                    return response.Data.GetObject<N7HDResponse>();
                }
                else
                {
                    _logger.Error("获取N7设备异常");
                }
                return new N7HDResponse();
            }
            catch (Exception ex)
            {
                throw new ServiceException("查询N7设备码异常。");
            }
        }
        /// <summary>
        /// Sends the order to the N7 configured in SaleConfig.N7TerminalId. The caller's
        /// terminal_trace and terminal_time identify the order in later query and cancel calls.
        /// </summary>
        public async Task<PayBaseResponse> SendPrePay(N7HDSendModel request)
        {
            var N7resonponse = new PayBaseResponse();
            var dirs = new Dictionary<string, string>()
            {
                {"pay_ver","200"},
                {"pay_type","000"},
                {"pay_mode","1"},
                {"merchant_no", PosInfo.MerchantNo},
                {"send_mode", "1"},
                {"from_terminal_no",PosInfo.TerminalNo },
                {"to_terminal_no",   GlobalObject.SaleConfig.N7TerminalId },
                {"terminal_trace",   request.terminal_trace},
                {"terminal_time", request.terminal_time},
                {"total_fee",  request.total_fee},
                {"order_body", request.OrderInfo},
                {"goods_detail", request.GoodsDetail },
                {"goods_tag",request.GoodsTag },
                {"repeated_trace","1"}
            };
            // key_sign is added last so the signature covers every other field.
            dirs.Add("key_sign", KeySign(dirs, PosInfo.Token));
            var result =  await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.Pay, "/open/middleware/sendprepay"), JsonConvert.SerializeObject(dirs), null, "");
            // A null reply returns a blank PayBaseResponse and logs an error, so callers must
            // check the response fields themselves.
            if (result != null)
            {
                N7resonponse = JsonConvert.DeserializeObject<PayBaseResponse>(result);
            }
            else
            {
                _logger.Error("请求支付没有返回结果");
            }
            return N7resonponse;
        }
         
        /// <summary>
        /// Generates its own terminal trace and time for this request and points at the original
        /// order through pay_trace and pay_time. A null reply returns a blank N7Query without
        /// logging.
        /// </summary>
        public async Task<N7Query> QueryPrePay(N7HDSendModel request)//查询订单
        {
            var N7resonponse = new N7Query();
            var dirs = new Dictionary<string, string>()
            {
                {"pay_ver","200"},
                {"pay_type","000" },
                {"merchant_no" ,PosInfo.MerchantNo },
                {"terminal_no",  PosInfo.TerminalNo},
                {"terminal_trace",  OrderNoUtil.GetTerminalTrace(MiveDorSaleOrderType.Sale) },
                {"terminal_time",  DateTime.Now.FormatyyyyMMddHHmmss() },
                {"pay_trace", request.terminal_trace },
                {"pay_time", request.terminal_time }
            };
            dirs.Add("key_sign", KeySign(dirs, PosInfo.Token));
            var result =  await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.Pay, "/open/middleware/query"), JsonConvert.SerializeObject(dirs), null, "");
            if (result != null)
            {
                N7resonponse = JsonConvert.DeserializeObject<N7Query>(result);
            }
            return N7resonponse;
        }
         
        /// <summary>
        /// Rejects a null request with ServiceException before anything is sent; SendPrePay and
        /// QueryPrePay have no such check.
        /// </summary>
        public async Task<N7Query> CancelPrePay(N7HDSendModel request)//撤单
        {
            var N7resonponse = new N7Query();
            if (request == null)
            {
                throw new ServiceException("查询对象为空");
            }
            var dirs = new Dictionary<string, string>()
            {
                {"pay_ver","200"},
                {"pay_type","000" },
                {"merchant_no" , PosInfo.MerchantNo },
                {"terminal_no",  PosInfo.TerminalNo},
                {"terminal_trace",  OrderNoUtil.GetTerminalTrace(MiveDorSaleOrderType.Sale) },
                {"terminal_time",  DateTime.Now.FormatyyyyMMddHHmmss() },
                {"pay_trace", request.terminal_trace },
                {"pay_time", request.terminal_time },
            };
            dirs.Add("key_sign", KeySign(dirs, PosInfo.Token));
            // Same signing and reply handling as QueryPrePay, but posts to the cancel path.
            var result =  await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.Pay, "/open/middleware/cancel"), JsonConvert.SerializeObject(dirs), null, "");
            if (result != null)
            {
                N7resonponse = JsonConvert.DeserializeObject<N7Query>(result);
            }
            return N7resonponse;
        }


        #region 私有方法

        /// <summary>
        /// 生成签名(包装方法)
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private string SignByField(IDictionary<string, string> parameters, string token = "")
        {
            // Passes straight through to KeySign; the token defaults to an empty string.
            return KeySign(parameters, token);
        }
        #endregion
    }
}
