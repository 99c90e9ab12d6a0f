/*
 * Builds and sends signed HTTP POST requests for payment operations. Barcode payment, payment
 * query and close go to a caller-supplied base URL; school-pay enabling, payment-list retrieval,
 * sort upload, payment authentication and school order query go to configured addresses. Each
 * method fills a string dictionary with fixed version and type fields, terminal or POS identity
 * from PosInfo and Global.UserInfo, and a fresh GUID trace. It adds a signature last, through
 * KeySign or UnifySignTool.UnifyAddSign, then serializes the dictionary to JSON and posts it
 * through MiveDorHttpClient. The first three calls return raw response text; the others
 * deserialize it and need Global.UserInfo loaded beforehand.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Http.Request;
using Cashier.Model.RequestParam.Pay;
using Cashier.Model.ResponseParam;
using Cashier.Service.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cashier.Service
{
    /// <summary>
    /// 扫呗支付服务
    /// </summary>
    public class MiveDorPayService : BaseService, IMiveDorPayService
    {
        #region 条码支付
        /// <summary>
        /// 条码支付
        /// </summary>
        public async Task<string> BarcodePaAsync(RequestPay request)
        {
            try
            {
                // terminal_trace, terminal_time, auth_no and total_fee come straight from the
                // request, whereas QueryAsync and Close generate their own trace and time;
                // service_id is the field that differs between the barcode, query and close calls
                // (010, 020, 041).
                var data = new Dictionary<string, string>
                {
                    {"pay_ver","201"},
                    {"pay_type", "000"},
                    {"service_id","010" },
                    {"merchant_no" , PosInfo.MerchantNo },
                    {"terminal_id" , PosInfo.TerminalNo },
                    {"terminal_trace" , request.terminal_trace },
                    {"terminal_time" , request.terminal_time },
                    {"auth_no" , request.auth_no },
                    {"total_fee" , request.total_fee }
                };

                //设备编号,对方扫码产生的订单号,停车场需要传递此参数
                if (!string.IsNullOrEmpty(request.operator_id))
                {
                    data.Add("operator_id", request.operator_id);
                }

                //附加信息,附加信息
                if (!string.IsNullOrEmpty(request.attach))
                {
                    data.Add("attach", request.attach);
                }

                //商品描述,订单的商品描述
                if (!string.IsNullOrEmpty(request.order_body))
                {
                    data.Add("order_body", request.order_body);
                }

                // The signature is computed over the dictionary as it stands here, so it must come
                // after every optional field; a field added later would be posted but not be part
                // of what KeySign received. Optional fields skipped for being empty are absent
                // from both the body and the signature input.
                data.Add("key_sign", KeySign(data, PosInfo.Token));

                // The dictionary, key_sign included, is serialized as a flat JSON object and
                // posted with no extra headers; the response text is returned unparsed.
                string resp = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post,
                    UrlHelper.CreateUrl(request.Url, @"pay/open/barcodepay"), Newtonsoft.Json.JsonConvert.SerializeObject(data), null, ""
                    );

                return resp;
            }
            catch (System.Exception ex)
            {
                // Any exception from building, signing or sending is handed to
                // ExceptionHandler.Handle and turned into string.Empty, so callers of this method
                // get an empty string rather than an exception on failure.
                ExceptionHandler.Handle(ex, "条码支付异常");
                return string.Empty;
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        public async Task<string> QueryAsync(RequestQueryPay request)
        {
            // Unlike BarcodePaAsync, validation failures throw ServiceException and send errors
            // are not caught here, so callers must handle both.
            if (request == null)
            {
                throw new ServiceException("查询对象为空");
            }

            // At least one of out_trade_no, terminal_time or terminal_trace must be non-blank; for
            // example a request with only terminal_trace set passes this check.
            if (string.IsNullOrWhiteSpace(request.out_trade_no)
                && string.IsNullOrWhiteSpace(request.terminal_time)
                && string.IsNullOrWhiteSpace(request.terminal_trace))
            {
                throw new ServiceException("查询参数错误");
            }

            // This call gets its own terminal_trace (a 32-character GUID in N format) and the
            // current time; the request's terminal_trace and terminal_time identify the original
            // payment and are sent as pay_trace and pay_time instead.
            var data = new Dictionary<string, string>
            {
                {"pay_ver","201"},
                {"pay_type", "000"},
                {"service_id","020" },
                {"merchant_no" , PosInfo.MerchantNo },
                {"terminal_id" , PosInfo.TerminalNo },
                {"terminal_trace", Guid.NewGuid().ToString("N") },
                {"terminal_time", DateTime.Now.FormatyyyyMMddHHmmss()}
            };

            // out_trade_no takes priority: when it is present, the original trace and time are not
            // sent even if they are set.
            if (!string.IsNullOrWhiteSpace(request.out_trade_no))
            {
                data.Add("out_trade_no", request.out_trade_no); 
            }
            else
            {
                //原交易流水
                data.Add("pay_trace", request.terminal_trace);
                //原交易时间
                data.Add("pay_time", request.terminal_time);
            }

            // Signed only after the branch above, so whichever identifying fields were chosen are
            // included in the signature input.
            data.Add("key_sign", KeySign(data, PosInfo.Token));

            return await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post
                                   , UrlHelper.CreateUrl(request.Url, @"/pay/open/query")
                                   , Newtonsoft.Json.JsonConvert.SerializeObject(data), null
                                   , "");
        }
        #endregion

        #region 关闭
        /// <summary>
        /// 关闭
        /// </summary>
        public async Task<string> Close(RequestQueryPay request)
        {
            // Close repeats QueryAsync's validation, field layout and out_trade_no priority; only
            // service_id and the endpoint path differ, so keep the two in step when changing
            // either.
            if (request == null)
            {
                throw new ServiceException("查询对象为空");
            }

            if (string.IsNullOrWhiteSpace(request.out_trade_no)
                && string.IsNullOrWhiteSpace(request.terminal_time)
                && string.IsNullOrWhiteSpace(request.terminal_trace))
            {
                throw new ServiceException("查询参数错误");
            }

            var data = new Dictionary<string, string>
            {
                {"pay_ver","201"},
                {"pay_type", "000"},
                {"service_id","041" },
                {"merchant_no" , PosInfo.MerchantNo },
                {"terminal_id" , PosInfo.TerminalNo },
                {"terminal_trace", Guid.NewGuid().ToString("N") },
                {"terminal_time", DateTime.Now.FormatyyyyMMddHHmmss()}
            };

            if (!string.IsNullOrWhiteSpace(request.out_trade_no))
            {
                data.Add("out_trade_no", request.out_trade_no);
            }
            else
            {
                //原交易流水
                data.Add("pay_trace", request.terminal_trace);
                //原交易时间
                data.Add("pay_time", request.terminal_time);
            }

            data.Add("key_sign", KeySign(data, PosInfo.Token));

            return await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post
                                   , UrlHelper.CreateUrl(request.Url, @"/pay/open/close")
                                   , Newtonsoft.Json.JsonConvert.SerializeObject(data), null
                                   , "");
        }
        #endregion

        /// <summary>
        /// 校验学缴费已开启
        /// </summary>
        public async Task OpenSchoolPay()
        {
            //开启微信 210  ；开启支付宝 215；
            var payType = 210;
            // Any EduPayType other than 支付宝 keeps the default value 210.
            if (GlobalData.Instance.CurEduPayType == EduPayType.支付宝)
                payType = 215;


            // payType is wrapped in its own object and serialized to a string under the data key,
            // so the signature covers that serialized text rather than a nested object.
            var ds = new Dictionary<string, object>()
            {
                { "payType", payType }
            };

            #region 验签数据
            var dic = new Dictionary<string, string>()
            {
                { "api_ver", "132" },
                { "sign_type", "4" },
                { "pos_no", Global.UserInfo.user_info.posNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() },
                { "data", ds.ToIgnoreJsn() },
            };
            // Signed with PosInfo.PosToken through the dictionary extension, not with the base
            // KeySign and PosInfo.Token used by the barcode, query and close calls.
            dic.Add("key_sign", dic.KeySign(PosInfo.PosToken));
            #endregion

            // Posted to ApplicationConfig.CoreAddress without headers; the response text is not
            // read, so the task only reflects completion of the send.
            await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post,
                        UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, @"/open/pay/master/open/schoolpay"),
                        dic.ToIgnoreJsn(), null, "");
        }

        #region 支付大师
        /// <summary>
        /// 获取支付列表
        /// </summary>
        public async Task<PayMasterResultModel> GetPayMasterList()
        {
            #region 验签数据
            // Same signed envelope as OpenSchoolPay but with api_ver 140 and no data field; pos_no
            // and user_id are read from Global.UserInfo, which must be loaded first.
            var dic = new Dictionary<string, string>()
            {
                { "api_ver", "140" },
                { "sign_type", "4" },
                { "pos_no", Global.UserInfo.user_info.posNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() },
            };
            dic.Add("key_sign", dic.KeySign(PosInfo.PosToken));
            #endregion

            // Unlike OpenSchoolPay, this sends the login token and current language as
            // Authorization and Language headers and serializes with JsonConvert.
            var req = MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post,
                     UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, @"/open/pay/master/pay/getPayMasterList"), Newtonsoft.Json.JsonConvert.SerializeObject(dic), new Dictionary<string, string>()
                     {
                   { "Authorization",Global.UserInfo.loginToken },
                   { "Language", Global.Language}
                     }, "");

            // The response text is deserialized directly into PayMasterResultModel by GetObject.
            return (await req).GetObject<PayMasterResultModel>();
        }
        #endregion

        #region 上传排序列表
        /// <summary>
        /// 上传排序列表
        /// </summary>
        public async Task<PaySortResponse> UploadPaySortList(PaySortRequest request)
        {
            #region 验签数据
            // The sort request is serialized to JSON and carried as a string under data inside the
            // signed envelope.
            var dic = new Dictionary<string, string>()
            {
                { "api_ver", "140" },
                { "sign_type", "4" },
                { "pos_no", Global.UserInfo.user_info.posNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() },
                { "data", request.ToJson() },
            };
            dic.Add("key_sign", dic.KeySign(PosInfo.PosToken));
            #endregion

            var req = MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, @"/open/pay/master/pay/updatePaySort"), Newtonsoft.Json.JsonConvert.SerializeObject(dic),
                    new Dictionary<string, string>()
                    {
                   { "Authorization",Global.UserInfo.loginToken },
                   { "Language", Global.Language}
                    }, "");

            return (await req).GetObject<PaySortResponse>();
        }
        #endregion

        #region 付款鉴权
        /// <summary>
        /// 付款鉴权
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<SaasProductResponseBase<MobilePayAuthResult>> QueryAuthentication(MobilePayAuthReq model)
        {
            #region 验签数据
            // This envelope identifies the device by terminal_no from PosInfo instead of pos_no,
            // and the authentication model travels as JSON under data.
            var dic = new Dictionary<string, string>()
            {
                { "api_ver", "100" },
                { "sign_type", "4" },
                { "terminal_no", PosInfo.TerminalNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId },
                { "data", model.ToJson() },
            };
            var headers = new Dictionary<string, string>()
            {
                { "Authorization",Global.UserInfo.loginToken }
            };
            #endregion
            // UnifyAddSign returns the dictionary that is actually sent, replacing dic, so signing
            // happens here instead of through KeySign.
            dic = UnifySignTool.UnifyAddSign(dic);
            // Sent to ApplicationConfig.ServerLoginAddress with only the Authorization header.
            var request = MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress, @"/open/authentication/query"), Newtonsoft.Json.JsonConvert.SerializeObject(dic), headers, "");

            var resp = System.JsonExtensions.GetObject<SaasProductResponseBase<MobilePayAuthResult>>(await request);

            // The payload arrives as a JSON string in data and is parsed into ReturnData only when
            // data is non-empty; on a null response or empty data, ReturnData is not assigned
            // here.
            if (resp != null && !string.IsNullOrEmpty(resp.data))
            {
                resp.ReturnData = resp.data.ToObject<MobilePayAuthResult>();
            }
            return resp;
        }
        #endregion

        #region 校验支付是否已成功

        /// <summary>
        /// 校验支付是否已成功(单期缴费,单次支付)
        /// </summary>
        public async Task<SaasProductResponseBase<SchoolPayResponseQuery>> SchoolQueryAsync(SchoolPayQueryParam request)
        {
            // Invalid input is logged and answered with null rather than thrown, unlike QueryAsync
            // and Close.
            if (request == null)
            {
                _logger.Info("查询请求参数为null");
                return null;
            }

            // At least one of outTradeNo, payTrace or payTime must be non-blank.
            if (string.IsNullOrWhiteSpace(request.outTradeNo)
                && string.IsNullOrWhiteSpace(request.payTrace)
                && string.IsNullOrWhiteSpace(request.payTime))
            {
                _logger.Info("查询参数错误,退款订单号，终端，流水不可同时为空");
                return null;
            }
            var respSaas = new SaasProductResponseBase<SchoolPayResponseQuery>();

            #region 验签数据
            // sign_type is 2 here against 4 in the other signed envelopes; the whole query
            // parameter object is carried as JSON under data.
            var dic = new Dictionary<string, string>()
            {
                { "api_ver", "100" },
                { "sign_type", "2" },
                { "terminal_no", PosInfo.TerminalNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId },
                { "data", request.ToJson() },
            };
            var headers = new Dictionary<string, string>()
            {
                { "Authorization",Global.UserInfo.loginToken }
            };
            #endregion
            dic = UnifySignTool.UnifyAddSign(dic);
            // Posted to ApplicationConfig.OrderAddress with the Authorization header after
            // UnifyAddSign has added the signature.
            var httpResp = MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post
                         , UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, @"/open/school/order/orderQuery")
                         , Newtonsoft.Json.JsonConvert.SerializeObject(dic), headers, "");

            respSaas = System.JsonExtensions.GetObject<SaasProductResponseBase<SchoolPayResponseQuery>>(await httpResp);

            // As in QueryAuthentication, the JSON string in data is parsed into ReturnData only
            // when the response exists and data is non-empty.
            if (respSaas != null && !string.IsNullOrEmpty(respSaas.data))
            {
                respSaas.ReturnData = respSaas.data.ToObject<SchoolPayResponseQuery>();
            }
            return respSaas;

        }

        #endregion 
    }
}
