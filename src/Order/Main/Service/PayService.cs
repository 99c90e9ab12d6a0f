/*
 * Queries a payment's state over three HTTP routes and turns each reply into a ResponsePayDto,
 * returning null when a call throws or the reply cannot be classified. QueryAsync and QueryPrePay
 * sign a flat parameter map with KeySignUtil and the terminal token. GetSchoolOrderAsync instead
 * builds a SchoolPayQueryParam from an order's stored third-party parameter string and passes it
 * to SchoolQueryAsync. SchoolQueryAsync wraps that parameter in a signed envelope and sends the
 * logged-in user's token. IsN7Order and GetThridPayContent read the isN7 flag and that stored
 * string from symedor_order_ext.
 */
using Newtonsoft.Json;
using Cashier.Common.Config;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Net.Http;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Dtos.Pay;
using Cashier.Dtos.Order;
using Cashier.Common.Util;
using Order.Core.Models.OrderEntitys;
using Infrastructure.Interfaces;
using DBHelper = Order.Data.Helper.DBHelper;
using Order.Main.Models.Http.Request;
using System.Data;
using System.Linq;
using Cashier.Common.Global;
using Cashier.Dtos.Pay;
using Order.Main.Http;
using Order.Main.Models.pay;

namespace Order.Main.Service
{
    /// <summary>
    /// Asks the payment platform for the state of a payment, over the general, bank-card and school
    /// canteen query paths, and maps each answer to ResponsePayDto. It also reads per-order
    /// extension rows from symedor_order_ext.
    /// </summary>
    public class PayService
    {
        private readonly ILsLogger _logger;

        private readonly DBHelper _db;
        public PayService(ILsLogger logger, DBHelper db)
        {
            _logger = logger;
            _db = db;
        }


        /// <summary>
        /// 查询订单
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<ResponsePayDto> QueryAsync(RequestQueryPay request)
        {

            // Any exception from signing, the HTTP call or deserialization is logged, and the
            // method then falls through to return null.
            try
            {
                // pay_ver 201 and service_id 020 select the query service. terminal_trace is a
                // fresh 32-hex-digit GUID on every call, so it identifies this query request, not
                // the payment being looked up.
                var param = new Dictionary<string, string>()
                {
                    {"pay_ver","201"},
                    {"pay_type","000" },
                    {"service_id","020" },
                    {"merchant_no",PosInfo.MerchantNo },
                    {"terminal_id",PosInfo.TerminalNo },
                    {"terminal_trace",Guid.NewGuid().ToString("N") },
                    {"terminal_time",DateTime.Now.FormatyyyyMMddHHmmss() },
                };
                // A platform trade number, when present, identifies the payment by itself.
                // Otherwise the payment is looked up by the terminal trace and time that the
                // request carries.
                if (!string.IsNullOrWhiteSpace(request.out_trade_no))
                {
                    param.Add("out_trade_no", request.out_trade_no);
                }
                else
                {
                    param.Add("pay_trace", request.terminal_trace);
                    param.Add("pay_time", request.terminal_time);
                }
                // The signature covers every entry added above, so key_sign must be added last;
                // any parameter added after this line would be sent outside the signature.
                param.Add("key_sign", KeySignUtil.KeySign(param, PosInfo.Token));
                // The reply is deserialized as-is, without checking return_code, so a
                // platform-side error still comes back as a ResponsePayDto carrying that code.
                return JsonConvert.DeserializeObject<ResponsePayDto>(await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.Pay, "/pay/open/query"), JsonConvert.SerializeObject(param)));
            }
            catch (Exception ex)
            {
                _logger.Error(ex,"查询订单异常");
            }

            return null;
        }

        /// <summary>
        /// Queries a payment by terminal trace and time over the middleware route, then copies the
        /// N7Query reply field by field into a ResponsePayDto.
        /// </summary>
        public async Task<ResponsePayDto> QueryPrePay(RequestQueryPay request)
        {

            try
            {
                // Starts as an empty instance rather than null. If the HTTP call returns null,
                // this blank object passes the check below, and the caller receives a
                // ResponsePayDto with every field at its default.
                Models.Http.Response.N7Query N7resonponse = new();
                // Unlike QueryAsync, this uses pay_ver 200, the key terminal_no and a trace built
                // by OrderNoHelper for a sale. It always sends pay_trace and pay_time and never
                // sends out_trade_no.
                var param = new Dictionary<string, string>()
                {
                    {"pay_ver","200" },
                    {"pay_type","000" },
                    {"merchant_no",PosInfo.MerchantNo },
                    {"terminal_no",PosInfo.TerminalNo },
                    {"terminal_trace",OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Sale) },
                    {"terminal_time",DateTime.Now.FormatyyyyMMddHHmmss() },
                    {"pay_trace",request.terminal_trace },
                    {"pay_time",request.terminal_time },


                };
                param.Add("key_sign", KeySignUtil.KeySign(param, PosInfo.Token));
                //原接口地址:/open/middleware/query
                var front_pay_url = UrlHelper.CreateUrl(ApplicationConfig.Pay, "/open/middleware/query");//银行卡查询接口
                var queryReply = await MiveDorHttpClient.SendAsync(HttpMethod.Post, front_pay_url, JsonConvert.SerializeObject(param));
                if (queryReply != null)
                {
                    N7resonponse = JsonConvert.DeserializeObject<Models.Http.Response.N7Query>(queryReply);
                }
                if (N7resonponse != null)
                {
                    // out_trade_no fills both channel_order_no and out_trade_no, and total_fee
                    // fills both receipt_fee and total_fee. The reply's terminal_trace and
                    // terminal_time become pay_trace and pay_time.
                    ResponsePayDto responsePay = new ResponsePayDto()
                    {
                        return_code = N7resonponse.return_code,
                        result_code = N7resonponse.result_code,
                        return_msg = N7resonponse.return_msg,
                        channel_order_no = N7resonponse.out_trade_no,
                        receipt_fee = N7resonponse.total_fee,
                        pay_type = N7resonponse.pay_type,
                        out_trade_no = N7resonponse.out_trade_no,
                        end_time = N7resonponse.end_time,
                        pay_trace = N7resonponse.terminal_trace,
                        pay_time = N7resonponse.terminal_time,
                        total_fee = N7resonponse.total_fee
                    };
                    return responsePay; 
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "n7查询失败");

            }

            // Reached when deserialization yields null or after a logged exception.
            return null;
        }

        /// <summary>
        /// 订单查询
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public async Task<ResponsePayDto> GetSchoolOrderAsync(RequestQueryPay order, string thridPayContent)
        {
            //调用学校小吧查询

            try
            {
                // Default result. Every branch below either replaces it or returns null, so this
                // empty instance is never returned unchanged.
                var payResponse = new ResponsePayDto();
                // Without stored third-party parameters, no request is sent and null is returned.
                if (string.IsNullOrEmpty(thridPayContent))
                {
                    return null;
                }
                else
                {
                   // The stored string is parsed as a JSON object of string values; its keys are
                   // matched below.
                   var paramObj = thridPayContent.ToObject<Dictionary<string,string>>();
                    // payVer 300 and a fresh GUID terminalTrace belong to this query request, not
                    // to the payment being looked up.
                    var param = new SchoolPayQueryParam
                    {
                        payVer = "300",
                        payType = "000",
                        terminalTrace = Guid.NewGuid().ToString("N"),
                        terminalTime = DateTime.Now.FormatyyyyMMddHHmmss()
                    };

                    //查询只需要，订单号和支付流水跟支付时间 签名参数在http请求层添加
                    param.payTrace = order.terminal_trace;
                    param.payTime = order.terminal_time;
                   
                    // When parsing yields null, groupId, merchantNo and terminalNo stay unset and
                    // the query is still sent.
                    if(paramObj != null)
                    {
                        var paramList = paramObj.ToList();
                        // Keys are compared in upper case, so schoolCode matches in any letter
                        // case, and its value feeds groupId. When a key is absent, FirstOrDefault
                        // returns a default pair whose Value is null, so the field becomes null
                        // without throwing.
                        param.groupId = paramList.Where(x => x.Key.ToUpper() == "schoolCode".ToUpper()).FirstOrDefault().Value;
                        // nameof yields merchantNo and terminalNo, so the stored keys must use
                        // those names, in any letter case.
                        param.merchantNo = paramList.Where(x => x.Key.ToUpper() == nameof(param.merchantNo).ToUpper()).FirstOrDefault().Value;
                        param.terminalNo = paramList.Where(x => x.Key.ToUpper() == nameof(param.terminalNo).ToUpper()).FirstOrDefault().Value;
                    }
                    
                    // SchoolQueryAsync returns null on bad input or on an exception. Reading
                    // Success on a null reply then throws, and the catch below turns that into a
                    // null result.
                    var payRespones =await SchoolQueryAsync(param);

                    if (payRespones.Success && payRespones.ReturnData != null)
                    {
                        // respCode 10000 with success set means the query ran. Only the first
                        // entry of trade_list is examined, and a missing data object or an empty
                        // list returns null.
                        if (payRespones.ReturnData.respCode == "10000" && payRespones.ReturnData.success)
                        {
                            if (payRespones.ReturnData.data == null || payRespones.ReturnData.data.trade_list.IsNullOrEmpty())
                            {
                                return null;
                            }
                            var orderInfo = payRespones.ReturnData.data.trade_list[0];
                            // SUCCESS maps to return_code 01 and result_code 01.
                            if (orderInfo.orderState == "SUCCESS")
                            {
                                payResponse = new ResponsePayDto()
                                {
                                    return_code = "01",
                                    result_code = "01",
                                    out_trade_no = orderInfo.outTradeNo,
                                    pay_type = orderInfo.tradeType,
                                    total_fee = orderInfo.totalFee,
                                    end_time = orderInfo.endTime
                                };
                            }
                            else if (orderInfo.orderState == "REFUND" || orderInfo.orderState == "CLOSED" || orderInfo.orderState == "REVOKED" || orderInfo.orderState == "PAYERROR")
                            {
                                // Refunded, closed, revoked and errored payments all map to
                                // result_code 02. Any other orderState returns null.
                                payResponse = new ResponsePayDto()
                                {
                                    return_code = "01",
                                    result_code = "02",
                                    out_trade_no = orderInfo.outTradeNo,
                                    pay_type = orderInfo.tradeType,
                                    total_fee = orderInfo.totalFee,
                                    end_time = orderInfo.endTime
                                };
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else if (payRespones.ReturnData.respCode == "20000")
                        {
                            // respCode 20000 also yields result_code 02, but with an empty trade
                            // number, pay type and end time, and with no total_fee.
                            payResponse = new ResponsePayDto()
                            {
                                return_code = "01",
                                result_code = "02",
                                out_trade_no = "",
                                pay_type = "",
                                end_time = ""
                            };
                        }
                        else
                        {
                            return null;
                        }
                    }

                    else
                    {
                        return null;
                    }

                    return payResponse;
                }

               
            }
            catch (Exception ex)
            {
                // Any exception, including the null-reply case above, ends in null, and nothing is
                // logged.
                return null;
            }
        }

        /// <summary>
        /// 学校小吧订单查询
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<OrderResponseBase<SchoolPayResponseQuery>> SchoolQueryAsync(SchoolPayQueryParam request)
        {
            // Overwritten by the parsed reply below.
            var orderResponseBase = new OrderResponseBase<SchoolPayResponseQuery>();
            try
            {
                // Null input is logged and returns null, as does any exception, so callers must
                // check for null before reading Success.
                if (request == null)
                {
                    _logger.Info("查询请求参数为null");
                    return null;
                }
                // The request is rejected only when all three values are blank; any single
                // non-blank value lets it pass.
                if (string.IsNullOrWhiteSpace(request.outTradeNo) && string.IsNullOrWhiteSpace(request.payTrace) && string.IsNullOrWhiteSpace(request.payTime))
                {
                    _logger.Info("查询参数错误,退款订单号，终端，流水不可同时为空");
                    return null;
                }
                // The request is an envelope: the SchoolPayQueryParam goes in as a JSON string
                // under data, alongside api_ver 100, sign_type 2, the terminal, a fresh trace and
                // the logged-in user id.
                var param = new Dictionary<string, string>
                {
                    { "api_ver", "100" },
                    { "sign_type", "2" },
                    { "terminal_no", PosInfo.TerminalNo },
                    { "trace_no", Guid.NewGuid().ToString("N") },
                    { "user_id", Global.UserInfo.userId },
                    { "data", request.ToJson() }
                };
                // The current user's login token is sent as the Authorization header.
                var headers = new Dictionary<string, string>
                {
                    { "Authorization", Global.UserInfo.loginToken }
                };
                // UnifyAddSign's result replaces param, so the map it returns is what gets
                // serialized and sent.
                param = UnifySignTool.UnifyAddSign(param);
                var requestResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/school/order/orderQuery"), JsonConvert.SerializeObject(param), headers);
                // The reply's data field holds a JSON string, which is parsed a second time into
                // ReturnData. When data is empty, ReturnData stays unset, and GetSchoolOrderAsync
                // then returns null.
                orderResponseBase = requestResult.GetObject<OrderResponseBase<SchoolPayResponseQuery>>();
                if (orderResponseBase != null && !string.IsNullOrEmpty(orderResponseBase.data))
                {
                    orderResponseBase.ReturnData = orderResponseBase.data.ToObject<SchoolPayResponseQuery>();
                }
                return orderResponseBase;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        //是否n7端订单
        public bool IsN7Order(string orderNo)
        {
            // Counts the extension rows for the order that have isN7 = 1. The order number has its
            // quotes doubled before it goes into the literal.
            string sql = $@" select count(*) from symedor_order_ext where OrderNo='{EscapeSql(orderNo)}' AND isN7 = 1";
            // True only when exactly one such row exists; zero rows, or two or more for the same
            // order, give false.
            return _db.SelectCount(sql) == 1;
        }

        /// <summary>
        /// Returns the stored thridPayContent string, which is the form that GetSchoolOrderAsync
        /// parses for school code, merchant and terminal.
        /// </summary>
        public  string GetThridPayContent(string orderNo)
        {
            string sql = $@" select thridPayContent from symedor_order_ext where OrderNo='{EscapeSql(orderNo)}'";
            return _db.SelectOne<string>(sql);
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside its quoted SQL literal; for
        /// example, a'b becomes a''b. Null stays null, which interpolates as an empty string and
        /// gives ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }


    }
}
