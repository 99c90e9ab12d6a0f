/*
 * Sends a member aggregate payment, and its status query, to the order service and turns each JSON
 * reply into the shared pay-response JSON string. ExecutePayCore builds the request from the
 * payment parameters, the merchant number and the logged-in user's store, then posts it. It hands
 * the reply to PayResultToString along with the WeChat/Alipay share of the amount. QueryAsync
 * follows the same path with a query request and the member out trade number. PrePayCheck refuses
 * to start while the shared pay config says a payment is running or the terminal is offline.
 */
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Model.Pay;
using Cashier.Model.RequestParam.Pay;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Linq;
using Cashier.Common.Global;
using Cashier.Model.ResponseParam;
using Cashier.Service.Model.Pay;
using ResponsePay = Cashier.Service.Model.Pay.ResponsePay;

namespace Cashier.Service.Pay.PayProcess
{
    /// <summary>
    /// 聚合支付处理器
    /// </summary>
    public class AggregatePayProcessor : AbstractPayProcessor
    {
        private PaymentParamter _paramter;

        public AggregatePayProcessor(Interfaces.Pay.IPayament payament) : base(PayTypeEnums.AggregatePay, payament)
        {
        }

        public override async Task<string> ExecutePayCore(PaymentParamter paramter)
        {
            try
            {
                // paidAmt is total_fee passed through unchanged; AppPaymentService fills it from
                // AggregatePayReq.paidAmt. The cast of Global.UserInfo throws if the logged-in
                // data is not a LoginConfirmResultData, and the catch below turns that into an
                // empty string.
                var oaa = new AggregatePayReq()
                {
                    BasePayListInfoList = paramter.BasePayListInfoList,
                    memberNo = paramter.memberNo,
                    memberCardNo = paramter.memberCardNo,
                    orderNo = paramter.orderNo,
                    merchantNo = PosInfo.MerchantNo,
                    paidAmt = paramter.total_fee.ToString(),
                    storeId = ((LoginConfirmResultData)Global.UserInfo).user_info.storeId.ToString(),
                    terminalTime = paramter.terminal_time,
                    terminalTrace = paramter.terminal_trace
                };
                var url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/aggregate/pay");
                var (content, headers) = RequestBuilder.BuildRequest(oaa, "100");
                var paypostres = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
                // Sums only the list entries whose pmSign maps to Wechat_alipay. For example,
                // entries of 5.00 WeChat and 3.00 card give "5.00". The sum is used only when the
                // reply carries no totalFee of its own.
                var total_fee = paramter.BasePayListInfoList.Where(a => a.pmSign.PmsignToPaymentType() == PmSignType.Wechat_alipay).Sum(X =>X.totalFee.ToDecimal()).ToString();
                return PayResultToString(paypostres, paramter.terminal_time, paramter.terminal_trace, total_fee);
            }
            catch (Exception ex)
            {
                // Any exception, from the cast, the request building or the HTTP call, ends as an
                // empty string, whereas an unusable reply ends as null from PayResultToString.
                _logger.Error(ex, "登录会员聚合支付异常");
                return string.Empty;
            }
        }

        public override async Task<string> QueryAsync(QueryParamter paramter)
        {
            var req = new AggregatePayQueryReq()
            {
                orderNo = paramter.orderNo,
                terminalTime = paramter.terminal_time,
                terminalTrace = paramter.terminal_trace,
                memberCardNo = paramter.memberCardNo
            };
            var url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/aggregate/query");
            var (content, headers) = RequestBuilder.BuildRequest(req, "100");
            var queryRes = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
            // No fallback amount is passed here. The query's memberOutTradeNo fills the result
            // only when the reply has none.
            return PayResultToString(queryRes, paramter.terminal_time, paramter.terminal_trace, null, paramter.memberOutTradeNo);
        }
        public override (bool, string) PrePayCheck(PaymentParamter payment)
        {
            // IsPay is tested first, so a terminal that is both paying and offline reports the
            // in-progress message.
            if (Singleton.PayConfig.Instance.IsPay)
            {
                return (false, "正在支付中,请稍后再试");
            }
            else if (!Singleton.PayConfig.Instance.IsOnlineMode)
            {
                return (false, "离线模式不允许发起支付");
            }
            return (true, string.Empty);
        }

        /// <summary>
        /// 转换支付结果
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private string PayResultToString(string response, string terminal_time, string terminal_trace, string total_fee = null, string memberOutTradeNo = null)
        {
            // An empty reply, unparsable JSON, a null model, a missing ActualData or an unknown
            // payResult all give null. Callers therefore see "no usable answer" rather than a
            // failure code.
            if (string.IsNullOrEmpty(response))
            {
                return null;
            }
            AggregatePayResultModel payResult;
            try
            {
                payResult = JsonConvert.DeserializeObject<AggregatePayResultModel>(response);
            }
            catch (Exception exp)
            {
                _logger.Error($"解析聚合支付返回结果错误，错误原因{exp}");
                return null;
            }
            if (payResult == null)
            {
                _logger.Info("解析聚合支付返回结果为空");
                return null;
            }

            // A rejected request still yields a response: return_code "01" with result_code "02"
            // and the server's message.
            if (!payResult.Success)
            {
                var errData = new ResponsePay()
                {
                    return_code = "01",
                    result_code = "02",
                    return_msg = payResult.Message
                };
                return errData.ToJson();
            }
            // 实际结果为空本质是返回的数据异常
            if (payResult.ActualData == null)
            {
                _logger.Info("会员聚合支付接口返回无实际结果");
                return null;
            }

            // end_time falls back to the current time. The caller's terminal time and trace are
            // copied into the terminal_, cy_terminal_ and pay_ fields alike.
            var data = new ResponsePay()
            {
                score = payResult.ActualData.score,
                out_trade_no = payResult.ActualData.outTradeNo,
                channel_order_no = payResult.ActualData.channelOrderNo,
                memberOutTradeNo = string.IsNullOrEmpty(payResult.ActualData.memberOutTradeNo) ? memberOutTradeNo : payResult.ActualData.memberOutTradeNo,
                pay_type = payResult.ActualData.payType,
                end_time = payResult.ActualData.endTime ?? DateTime.Now.FormatyyyyMMddHHmmss(),
                total_fee = payResult.ActualData.totalFee ?? total_fee.ToDecimal().YuanToFen().ToString(),
                receipt_fee = payResult.ActualData.receiptFee,
                experience = payResult.ActualData.experience,
                terminal_time = terminal_time,
                terminal_trace = terminal_trace,
                cy_terminal_time = terminal_time,
                cy_terminal_trace = terminal_trace,
                pay_trace = terminal_trace,
                pay_time = terminal_time,
                return_code = "01"
            };
            // Maps the server's payResult: 0 becomes failure "02" with the server message, 1
            // becomes success "01", and 2 becomes "03". Any other value returns null, so no
            // response is built.
            switch (payResult.ActualData.payResult)
            {
                case 0:
                    data.result_code = "02";
                    data.return_msg = payResult.Message;
                    break;
                case 1:
                    data.result_code = "01";
                    break;
                case 2:
                    data.result_code = "03";
                    break;
                default:
                    return null;
            }
            return data.ToJson();
        }
    }
}
