/*
 * Front-end service that starts, cancels, closes and queries payments. Pay fills a PaymentParamter
 * from the screen's parameters and gets a processor for the pay type from the factory. It rewires
 * that processor's result event to this service and starts it with a fresh cancellation token.
 * Results come back through PayResultDataReceived and are re-raised as AppPayResultDataReceived
 * DTOs. Pay, CancelPay, Close and PayResultDataReceived share the current processor and token
 * source, so Close can only reach a payment whose processor is still held. The query methods use
 * processors of their own, and the two member aggregate methods post straight to the order
 * service.
 */
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Dtos.Pay;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model.Pay;
using Cashier.Model.Pay.New;
using Cashier.Model.RequestParam.Pay;
using Cashier.Model.ResponseParam;
using Cashier.Service.Interface;
using Cashier.Service.Model.Pay;
using Infrastructure;
using Newtonsoft.Json;
using NLog;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Cashier.Interfaces.Pay;
using ResponsePay = Cashier.Service.Model.Pay.ResponsePay;
using Mapster;
using IPaymentProcessor = Cashier.Interfaces.Pay.IPaymentProcessor;

namespace Cashier.Service.Pay.PayProcess
{
    /// <summary>
    /// 支付业务服务
    /// </summary>
    public class AppPaymentService 
    {
        private static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IPayProcessorFactory _payProcessorFactory;
        /// <summary>
        /// Processor of the payment in progress. It is replaced on each Pay and set to null once a
        /// complete result arrives.
        /// </summary>
        private IPaymentProcessor paymentProcessor;
        /// <summary>
        /// A new source is made for each Pay after the previous one is disposed; CancelPay cancels
        /// it.
        /// </summary>
        private CancellationTokenSource? cancellationTokenSource;
        public event Action<PayResultDataDto>? AppPayResultDataReceived;

        public AppPaymentService(IPayProcessorFactory payProcessorFactory)
        {
            _payProcessorFactory = payProcessorFactory;
        }

        /// <summary>
        /// 发起支付
        /// </summary>
        /// <param name="paramter"></param>
        /// <returns></returns>
        public Task Pay(PayParamter paramter)
        {
            // The check applies to every pay type, even aggregate pay, whose total_fee comes from
            // paidAmt instead of Amount.
            if (paramter.Amount <= 0)
            {
                throw new Exception("应收金额为0无法支付");
            }
            // Adapt copies matching properties. Merchant and terminal numbers are then always
            // overwritten from PosInfo.
            var paymentParamter = paramter.Adapt<PaymentParamter>();
            paymentParamter.merchant_no = PosInfo.MerchantNo;
            paymentParamter.terminal_no = PosInfo.TerminalNo;
            // A trace and time are generated only when the caller did not supply them, so a retry
            // can reuse the same pair.
            if (string.IsNullOrWhiteSpace(paymentParamter.terminal_trace))
            {
                paymentParamter.terminal_trace = OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Sale);
            }
            if (string.IsNullOrWhiteSpace(paymentParamter.terminal_time))
            {
                paymentParamter.terminal_time = DateTime.Now.FormatyyyyMMddHHmmss();
            }

            // For aggregate pay the amount is taken from paidAmt as is, and no pay url or operator
            // is set. Every other type converts Amount from yuan to fen and uses the pay service
            // url.
            if (paramter.PayTypeEnum == PayTypeEnumsDto.AggregatePay)
            {
                paymentParamter.BasePayListInfoList = paramter.AggregatePayReq.BasePayListInfoList;
                paymentParamter.memberNo = paramter.AggregatePayReq.memberNo;
                paymentParamter.memberCardNo = paramter.AggregatePayReq.memberCardNo;
                paymentParamter.orderNo = paramter.AggregatePayReq.orderNo;
                paymentParamter.total_fee = paramter.AggregatePayReq.paidAmt;
            }
            else
            {
                if (paramter.PayTypeEnum == PayTypeEnumsDto.N7)
                {
                    paymentParamter.n7TerminalId = GlobalObject.SaleConfig.N7TerminalId;
                }
                paymentParamter.total_fee = MoneyHelper.YuanToFen(paramter.Amount).ToString();
                paymentParamter.url = ApplicationConfig.Pay;
                paymentParamter.operator_id = ((LoginConfirmResultData)Global.UserInfo).userId;
            }
            // The cast keeps the numeric value, so each PayTypeEnumsDto value has to equal the
            // PayTypeEnums member it stands for.
            var paytype = (PayTypeEnums)paramter.PayTypeEnum;
            // The old processor is unsubscribed before being replaced, so a leftover payment
            // cannot push results into this service.
            if (this.paymentProcessor is not null)
            {
                this.paymentProcessor.PayResultDataReceived -= this.PayResultDataReceived;
            }
            this.paymentProcessor = this._payProcessorFactory.CreatePayProcessor(paytype);
            this.paymentProcessor.PayResultDataReceived += PayResultDataReceived;
            // The previous source is disposed without being cancelled.
            this.cancellationTokenSource?.Dispose();
            this.cancellationTokenSource = new();
            // The returned task only tracks the run; the outcome arrives through
            // PayResultDataReceived.
            return this.paymentProcessor.ExecutePayAsync(paymentParamter, this.cancellationTokenSource.Token);
        }

        /// <summary>
        /// 取消支付
        /// </summary>
        public async void CancelPay(bool manualVerification = false)
        {
            if (this.cancellationTokenSource is not null && this.paymentProcessor is not null)
            {
                // Waits 500 ms, asks the processor to cancel its pre-pay, and only then cancels
                // the token.
                await Task.Delay(500);
                await (this.paymentProcessor?.CancelPrePay() ?? Task.FromResult(string.Empty));
                this.cancellationTokenSource?.Cancel();
                _logger.Info($"收到取消支付消息，手动核销={(manualVerification ? '是' : '否')}");
            }
            // Runs whether or not the cancellation block ran. It reports success (PayResult 1),
            // built from the processor's QueryParamter, as if the payment had gone through.
            if (manualVerification && this.paymentProcessor is not null)
            {
                /*收到手动核销通知*/
                //手动核销结果封装
                var queryParamter = this.paymentProcessor.QueryParamter;
                var dto = new Dtos.Pay.PayResultDataDto
                {
                    PayResult = 1,
                    terminal_time = queryParamter.terminal_time,
                    terminal_trace = queryParamter.terminal_trace,
                    ResponseData = new()
                    {
                        total_fee = queryParamter.total_fee,
                        terminal_time = queryParamter.terminal_time,
                        terminal_trace = queryParamter.terminal_trace,
                        out_trade_no = queryParamter.out_trade_no
                    }
                };
                _logger.Info("商家主动确认收款构建结果：" + dto.ToJson());
                this.AppPayResultDataReceived?.Invoke(dto);
            }
        }

        /// <summary>
        /// 关闭订单
        /// </summary>
        /// <param name="terminal_trace"></param>
        /// <param name="terminal_time"></param>
        /// <returns></returns>
        public async Task<bool> Close(string terminal_trace, string terminal_time)
        {
            // Log prefix, keyed by the terminal time.
            string name = $"订单[{terminal_time}]";

            QueryParamter req = new QueryParamter
            {
                url = ApplicationConfig.Pay,
                terminal_trace = terminal_trace,
                terminal_time = terminal_time,
                merchant_no = PosInfo.MerchantNo,
                terminal_no = PosInfo.TerminalNo
            };
            // Sent through the current payment's processor; with none current, nothing is sent.
            if (paymentProcessor is null)
            {
                _logger.Warn(name + "无可用支付处理器，无法关单");
                return false;
            }
            string resData = await paymentProcessor.Close(req);

            if (string.IsNullOrWhiteSpace(resData))
            {
                _logger.Warn(name + "关单接口返回数据为空");
                return false;
            }
            var resModel = resData.GetObject<PayResBase>();

            if (resModel == null)
            {
                _logger.Info(name + "关闭结果未知");
                return false;
            }
            // The order counts as closed only when both return_code and result_code are "01"; any
            // other combination returns false.
            if (resModel.return_code == "01" && resModel.result_code == "01")
            {
                _logger.Info(name + "已关闭");
                return true;
            }
            else
            {
                _logger.Info(name + "关闭失败：" + resModel.return_msg);
                return false;
            }
        }

        /// <summary>
        /// 主动查询支付结果
        /// </summary>
        /// <param name="out_trade_no"></param>
        /// <param name="terminal_trace"></param>
        /// <param name="terminal_time"></param>
        /// <param name="payTypeEnums"></param>
        /// <returns></returns>
        public async Task<string> QueryPay(string out_trade_no, string terminal_trace, string terminal_time, PayTypeEnums payTypeEnums)
        {
            // Uses its own processor for this pay type and leaves the current payment's processor
            // in place.
            var queryProcessor = _payProcessorFactory.CreatePayProcessor(payTypeEnums);
            // Only url, trade number, trace and time are set; merchant and terminal numbers are
            // left unset here.
            QueryParamter queryParamter = new QueryParamter
            {
                url = ApplicationConfig.Pay,
                out_trade_no = out_trade_no,
                terminal_trace = terminal_trace,
                terminal_time = terminal_time
            };
            string resultStr = await queryProcessor.QueryAsync(queryParamter);
            return resultStr;
        }
        /// <summary>
        /// 主动查询支付结果
        /// </summary>
        /// <param name="queryParamter"></param>
        /// <param name="payTypeEnums"></param>
        /// <returns></returns>
        public async Task<ResponsePay> QueryPay(QueryParamter queryParamter, PayTypeEnums payTypeEnums)
        {
            // Stays null when the processor returns null or the JSON cannot be deserialized. The
            // result is null-checked, not checked for an empty string.
            ResponsePay? payResult = null;
            var queryProcessor = _payProcessorFactory.CreatePayProcessor(payTypeEnums);
            var res = await queryProcessor.QueryAsync(queryParamter);
            if (res != null)
            {
                try
                {
                    payResult = JsonConvert.DeserializeObject<ResponsePay>(res);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "支付请求响应数据反序列化ResponsePay失败");
                }
            }
            return payResult;
        }

        /// <summary>
        /// 会员聚合扣款
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<AggregatePayResultModel> MemberAggregatePay(AggregatePayReq model)
        {
            // Same endpoint and request building as AggregatePayProcessor.ExecutePayCore, but the
            // parsed model is returned without being converted to ResponsePay.
            var url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/aggregate/pay");
            var (content, headers) = RequestBuilder.BuildRequest(model, "100");
            var response = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
            return response.GetObject<AggregatePayResultModel>();
        }

        /// <summary>
        /// 会员聚合扣款查询
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<AggregatePayResultModel> AggregateQuery(AggregatePayQueryReq model)
        {
            // Same endpoint as AggregatePayProcessor.QueryAsync, returning the parsed model
            // directly.
            var url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/aggregate/query");
            var (content, headers) = RequestBuilder.BuildRequest(model, "100");
            var response = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
            return response.GetObject<AggregatePayResultModel>();
        }

        /// <summary>
        /// Handler for the current processor's result event. It converts the data before any
        /// unsubscribing, so the DTO is raised even for the final result.
        /// </summary>
        private void PayResultDataReceived(PayResultData data)
        {
            var payResultDataDto = data.Adapt<PayResultDataDto>();
            //完成支付时取消事件订阅
            if (data.PayResult.IsComplete())
            {
                this.paymentProcessor.PayResultDataReceived -= this.PayResultDataReceived;
                this.paymentProcessor = null;
            }
            this.AppPayResultDataReceived?.Invoke(payResultDataDto);
        }
    }
}
