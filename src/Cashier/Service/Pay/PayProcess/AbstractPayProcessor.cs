/*
 * Runs one payment attempt and, while the result is not final, polls a query endpoint until it
 * gets a final state, a cancellation or the retry limit. ExecutePayAsync checks the input through
 * the subclass's PrePayCheck, builds the shared _queryParamter, calls the subclass's
 * ExecutePayCore, and passes the raw response to ParsePayResponse. The same parser handles each
 * poll response from QueryAsync. It maps every response to a (keep polling, PollingState) pair and
 * raises PayResultDataReceived with a Success, Fail, Paying, UnAnswer, TimeOut or Cancel result.
 * For the 银联, 微信支付 and 支付宝 pay types, the global PayConfig.Instance.IsPay flag is set before the
 * pay call and cleared by SetIsPayFinal on success, failure, timeout or cancellation.
 */
using Cashier.Infrastructure;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Http;
using Cashier.Infrastructure.Model.Pay;
using Cashier.Interfaces.Pay;
using Cashier.Service.Enums;
using Cashier.Service.Model.Pay;
using Cashier.Service.Singleton;
using Newtonsoft.Json;
using NLog;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Cashier.Service.Pay.PayProcess
{
    /// <summary>
    /// 支付请求抽象化
    /// </summary>
    public abstract class AbstractPayProcessor : IPaymentProcessor
    {
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly PayTypeEnums _payType;
        /// <summary>
        /// 支付基类接口
        /// </summary>
        private readonly IPayament _payament;

        /// <summary>
        /// Rebuilt at the start of each ExecutePayAsync and then updated by ParsePayResponse
        /// (out_trade_no, memberOutTradeNo). Every event payload reads its ids from it, so it must
        /// be set before ParsePayResponse or any result method runs.
        /// </summary>
        private QueryParamter _queryParamter { get; set; }

        /// <summary>
        /// Exposes the current query object itself, so callers see the later changes
        /// ParsePayResponse makes to it.
        /// </summary>
        public QueryParamter QueryParamter => _queryParamter;

        /// <summary>
        /// 最大轮询的时候
        /// </summary>
        private const int MaxRetries = 15;

        /// <summary>
        /// 订单信息不存在计数的数量
        /// </summary>
        private int _orderNoExistCount = 0;

        /// <summary>
        /// 订单信息不存在计数最大值
        /// </summary>
        private const int MaxOrderNoExistCount = 3;

        /// <summary>
        /// Raised synchronously from the parse and poll flow, possibly several times per payment:
        /// Paying or UnAnswer on each non-final response, then one final result.
        /// </summary>
        public virtual event Action<PayResultData> PayResultDataReceived;

        /// <summary>
        /// A false result makes ExecutePayAsync throw with the returned message before any state is
        /// reset or any request is sent.
        /// </summary>
        public abstract (bool, string) PrePayCheck(PaymentParamter payment);
        /// <summary>
        /// Substrings looked for in return_msg by CheckOrderIsNotExist; a match sends a failure to
        /// OrderNotExists instead of ending the payment at once.
        /// </summary>
        private string[] whiltList = { "订单信息不存在", "ORDER_NOT_EXIST" };
        public AbstractPayProcessor(PayTypeEnums payType, IPayament payament)
        {
            _payament = payament;
            _payType = payType;
        }


        public virtual async Task ExecutePayAsync(PaymentParamter paramter, CancellationToken cancellationToken)
        {
            var (isSuccess, message) = PrePayCheck(paramter);
            if (!isSuccess)
            {
                throw new Exception(message);
            }
            // The not-exist counter starts from zero for every payment, so the limit in
            // OrderNotExists counts per payment.
            _orderNoExistCount = 0;
            _queryParamter = new QueryParamter
            {
                merchant_no = paramter.merchant_no,
                terminal_no = paramter.terminal_no,
                terminal_trace = paramter.terminal_trace,
                terminal_time = paramter.terminal_time,
                url = paramter.url,
                orderNo = paramter.orderNo,
                memberCardNo = paramter.memberCardNo,
            };

            // ParsePayResponse only sets out_trade_no when return_code is "01", so this preset
            // lets queries carry an id even after an empty or unparseable pay response.
            if (_payType == PayTypeEnums.微信_支付宝)
            {
                _queryParamter.out_trade_no = paramter.terminal_trace;
            }

            // Used below to measure how long the pay call took.
            var startTime = DateTime.Now;
            if (_payType == PayTypeEnums.银联 ||
                _payType == PayTypeEnums.微信支付 ||
                _payType == PayTypeEnums.支付宝)
            {
                PayConfig.Instance.IsPay = true;
                _logger.Info("设置支付标志位:true");
            }
            string response = await ExecutePayCore(paramter);
            // isPay true makes the parser take cy_ fields from terminal_trace and terminal_time.
            var (isSendQueryRequest, state) = ParsePayResponse(response: response, isPay: true);
            if (isSendQueryRequest)
            {
                if (state == PollingState.Empty)
                {
                    // Only the Empty state (empty response or order not found) gets this pause.
                    // For example, a pay call answered in 300 ms waits 800 ms more, and then the
                    // first poll adds its own interval.
                    if ((DateTime.Now - startTime).TotalMilliseconds < 1000)
                    {
                        //间隔时间太短的话，有可能支付请求还没建立，这时候查询的话也会返回订单信息不存在的问题
                        await Task.Delay(800);
                    }
                }
                // ExecutePayAsync completes only after polling reaches a final result, a
                // cancellation or a timeout.
                await PollPaymentStatusAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Default does nothing and returns an empty string; subclasses that support cancelling a
        /// pre-payment override it.
        /// </summary>
        public virtual Task<string> CancelPrePay()
        {
            return Task.FromResult("");
        }

        /// <summary>
        /// 预支付接口
        /// </summary>
        /// <param name="paramter"></param>
        /// <returns></returns>
        public abstract Task<string> ExecutePayCore(PaymentParamter paramter);

        /// <summary>
        /// Throws on a null argument; otherwise passes url, out_trade_no, terminal_trace and
        /// terminal_time to the injected payment interface.
        /// </summary>
        public virtual Task<string> QueryAsync(QueryParamter paramter)
        {
            if (paramter == null)
            {
                throw new Exception("查询对象为空");
            }
            return _payament.QueryAsync(
                  paramter.url,
                   paramter.out_trade_no,
                   paramter.terminal_trace,
                   paramter.terminal_time
               );
        }

        /// <summary>
        /// 关闭订单
        /// </summary>
        /// <param name="paramter"></param>
        /// <returns></returns>
        public Task<string> Close(QueryParamter paramter)
        {
            return _payament.Close(paramter.url, paramter.terminal_trace, paramter.terminal_time);
        }

        public virtual (bool, PollingState) ParsePayResponse(string response, bool isPay)
        {
            // An empty response counts as no answer yet. It raises UnAnswer and keeps polling with
            // the Empty state. For 微信_支付宝 only the log line is skipped.
            if (string.IsNullOrEmpty(response))
            {
                //兼容无数据返回，微信和支付宝，走微信接口，显示正在支付，轮询支付结果接口，而不是弹出支付失败的提示信息
                if (this._payType != PayTypeEnums.微信_支付宝)
                {
                    _logger.Info("返回结果为空，进入轮询");
                }
                UnAnswer();
                return (true, PollingState.Empty);
            }

            ResponsePay payResponse = null;

            try
            {
                payResponse = JsonConvert.DeserializeObject<ResponsePay>(response);
            }
            catch (Exception e)
            {
                // A deserialization error is only logged; the null check below then treats it like
                // an unreadable response.
                _logger.Error(e, "支付请求响应数据反序列化ResponsePay失败");
            }

            if (payResponse == null)
            {
               
                UnAnswer();
                // Polling continues, but ExecutePayAsync adds no extra pause because the state is
                // not Empty.
                return (true, PollingState.DesializationFailed);
            }
            // Pay responses carry terminal_trace and terminal_time, while query responses carry
            // pay_trace and pay_time. Both are copied into the cy_ fields so consumers read one
            // pair.
            if (isPay)
            {
                payResponse.cy_terminal_trace = payResponse.terminal_trace;
                payResponse.cy_terminal_time = payResponse.terminal_time;
            }
            else
            {
                payResponse.cy_terminal_trace = payResponse.pay_trace;
                payResponse.cy_terminal_time = payResponse.pay_time;
            }
            // Overwritten by every parsed response, failures included.
            _queryParamter.memberOutTradeNo = payResponse.memberOutTradeNo;
            // Any return_code other than "01" ends the payment as failed, unless return_msg
            // matches the whiltList.
            if (payResponse.return_code != "01")
            {
                if (CheckOrderIsNotExist(payResponse))
                {
                    return OrderNotExists(payResponse);
                }
                PayFail(payResponse);
                return (false, PollingState.Final);
            }

            // From here on, queries use the out_trade_no returned by the server.
            _queryParamter.out_trade_no = payResponse.out_trade_no;
            // result_code "01" is final success, "03" keeps polling, "02" goes to OrderNotExists
            // on a whiltList match and otherwise falls through to the failure below, and any other
            // code fails with the Unknown state.
            switch (payResponse.result_code)
            {
                case "01":
                    //支付成功
                    Success(payResponse);
                    return (false, PollingState.Final);

                case "02":

                    //支付失败
                    if (CheckOrderIsNotExist(payResponse))
                    {
                        return OrderNotExists(payResponse);
                    }
                    break;

                case "03":
                    // Raised again on each poll that still returns "03".
                    InPayment(payResponse);
                    return (true, PollingState.Paying);

                default:
                    PayFail(payResponse);
                    return (false, PollingState.Unknown);
            }
            // Reached only from "02" without a whiltList match in return_msg.
            PayFail(payResponse);
            return (false, PollingState.Final);
        }

        /// <summary>
        /// 检查订单信息是否存在
        /// </summary>
        /// <param name="payResponse"></param>
        /// <returns></returns>
        private bool CheckOrderIsNotExist(ResponsePay payResponse)
        {
            if (payResponse == null)
            {
                return false;
            }
            // A case-sensitive substring test; a null or empty return_msg never matches.
            return !string.IsNullOrEmpty(payResponse.return_msg) && whiltList.Any(item => payResponse.return_msg.Contains(item));
        }

        /// <summary>
        /// Makes up to MaxRetries (15) queries. Each waits PollingInterval.GetPollValue of the
        /// attempt number (1 to 15) first, and polling stops at the first response the parser marks
        /// as not needing another query.
        /// </summary>
        private async Task PollPaymentStatusAsync(CancellationToken cancellationToken)
        {
            try
            {
                for (int i = 0; i < MaxRetries; i++)
                {
                    // Checked before each wait, so a token already cancelled raises Cancel without
                    // any query.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        _logger.Info("轮询已取消");
                        SetIsPayFinal();
                        Cancel();
                        return;
                    }
                    _logger.Info($"轮询第 {i + 1} 次...");
                    // Passing the token makes a cancel during the wait throw
                    // OperationCanceledException, which is handled by the catch below.
                    await Task.Delay(PollingInterval.GetPollValue(i + 1), cancellationToken);

                    // Cancellation seen after the wait clears the flag and returns without raising
                    // Cancel.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        SetIsPayFinal();
                        _logger.Info("轮询已取消");
                        return;
                    }

                    // QueryAsync is virtual, so subclasses can change how the status query is
                    // sent. Any exception other than OperationCanceledException passes out of
                    // ExecutePayAsync.
                    var response = await QueryAsync(_queryParamter);
                    var (isSendQueryRequest, state) = ParsePayResponse(response, false);
                    if (isSendQueryRequest == false)
                    {
                        return;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Handles a cancel thrown by Task.Delay or by the query itself.
                _logger.Info("触发OperationCanceledException异常，轮询被取消");
                SetIsPayFinal();
                Cancel();
                return;
            }
            // Reached only when all 15 responses asked for another query.
            TimeOut();
        }

        /// <summary>
        /// Success, PayFail and TimeOut each clear the pay flag after raising their event.
        /// </summary>
        private void Success(ResponsePay payResponse)
        {
            PayResultDataReceived?.Invoke(new PayResultData()
            {
                PayResult = Cashier.Common.Enums.PayEnums.PaymentResult.Success,
                ResponseData = payResponse,
                out_trade_no = _queryParamter.out_trade_no,
                terminal_time = _queryParamter.terminal_time,
                terminal_trace = _queryParamter.terminal_trace,
            });
            SetIsPayFinal();
        }

        private void PayFail(ResponsePay payResponse)
        {
            PayResultDataReceived?.Invoke(new PayResultData()
            {
                PayResult = Cashier.Common.Enums.PayEnums.PaymentResult.Fail,
                ResponseData = payResponse,
                out_trade_no = _queryParamter.out_trade_no,
                terminal_time = _queryParamter.terminal_time,
                terminal_trace = _queryParamter.terminal_trace,
            });
            SetIsPayFinal();
        }

        /// <summary>
        /// Does not clear the pay flag, because polling goes on after a Paying result.
        /// </summary>
        private void InPayment(ResponsePay payResponse)
        {
            PayResultDataReceived?.Invoke(new PayResultData()
            {
                PayResult = Cashier.Common.Enums.PayEnums.PaymentResult.Paying,
                ResponseData = payResponse,
                out_trade_no = _queryParamter.out_trade_no,
                terminal_time = _queryParamter.terminal_time,
                terminal_trace = _queryParamter.terminal_trace,
            });
        }

        /// <summary>
        /// Carries no ResponseData, since no usable response was received.
        /// </summary>
        private void UnAnswer()
        {
            PayResultDataReceived?.Invoke(new PayResultData()
            {
                PayResult = Cashier.Common.Enums.PayEnums.PaymentResult.UnAnswer,
                out_trade_no = _queryParamter.out_trade_no,
                terminal_time = _queryParamter.terminal_time,
                terminal_trace = _queryParamter.terminal_trace,
            });
        }

        private void TimeOut()
        {
            PayResultDataReceived?.Invoke(new PayResultData()
            {
                PayResult = Cashier.Common.Enums.PayEnums.PaymentResult.TimeOut,
                out_trade_no = _queryParamter.out_trade_no,
                terminal_time = _queryParamter.terminal_time,
                terminal_trace = _queryParamter.terminal_trace,
            });
            SetIsPayFinal();
        }

        /// <summary>
        /// Does not clear the pay flag itself; its callers call SetIsPayFinal first.
        /// </summary>
        private void Cancel()
        {
            PayResultDataReceived?.Invoke(new PayResultData()
            {
                PayResult = Cashier.Common.Enums.PayEnums.PaymentResult.Cancel,
                out_trade_no = _queryParamter.out_trade_no,
                terminal_time = _queryParamter.terminal_time,
                terminal_trace = _queryParamter.terminal_trace,
            });
        }

        /// <summary>
        /// Checks the same three pay types that ExecutePayAsync used to set the flag; other types
        /// never touch it.
        /// </summary>
        private void SetIsPayFinal()
        {
            if (_payType == PayTypeEnums.银联 ||
                _payType == PayTypeEnums.微信支付 ||
                _payType == PayTypeEnums.支付宝)
            {
                PayConfig.Instance.IsPay = false;
                _logger.Info("设置支付标志位:false");
            }
        }

        /// <summary>
        /// 订单信息不存在的特殊处理
        /// </summary>
        private (bool, PollingState) OrderNotExists(ResponsePay payResponse)
        {
            // For 微信_支付宝 a missing order never counts toward the limit, so only MaxRetries ends
            // its polling.
            if (_payType == PayTypeEnums.微信_支付宝)
            {
                return (true, PollingState.Empty);
            }
            // For example, the first and second not-exist responses in a payment keep polling, and
            // the third ends it as failed.
            _orderNoExistCount++;
            if (_orderNoExistCount >= MaxOrderNoExistCount)
            {
                // The counter is reset here, when the limit is reached, and at the start of each payment.
                _orderNoExistCount = 0;
                _logger.Info($"订单信息不存在次数超过最大重试次数，按照正常的失败逻辑处理");
                PayFail(payResponse);
                return (false, PollingState.Final);
            }
            _logger.Warn($"订单信息不存在第{_orderNoExistCount}次，开始轮询...");
            return (true, PollingState.Empty);
        }
    }
}
