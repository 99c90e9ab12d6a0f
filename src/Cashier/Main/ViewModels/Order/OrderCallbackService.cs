/*
 * Checks whether a school payment order was paid each time RefreshSchoolPayOrderEvent is
 * published, and reports the outcome through the callback carried in the event arguments.
 * OnPayType sends N7 payments to the N7 service's pre-pay query and all other payment types to the
 * generic pay query, whose JSON reply GetOrderAsync deserializes. Both branches invoke the
 * callback from a finally block with a status string and a dictionary holding payType, outTradeNo
 * and channelOrderNo. On a null reply, a rejected code or an exception, the status is empty and
 * the dictionary holds nothing.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Share;
using Cashier.Model.RequestParam.Pay;
using Cashier.Service.Interface;
using Newtonsoft.Json;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Order.Core.Models.OrderEntitys;
using NLog;
using Order.Core.Event;
using Cashier.Model.N7HD;

namespace Cashier.Main.ViewModels.Order
{
    public class OrderCallbackService
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IMiveDorPayService _miveDorPayService;
        private readonly IN7Service _n7Service;
        readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public OrderCallbackService(IEventAggregator eventAggregator,
            IMiveDorPayService miveDorPayService,
            IN7Service n7Service)
        {
            _eventAggregator = eventAggregator;
            _miveDorPayService = miveDorPayService;
            _n7Service = n7Service;

            // The handler reacts only to events published after construction, and
            // ThreadOption.BackgroundThread runs it on a background thread, so the callback is
            // also invoked off the UI thread.
            _eventAggregator.GetEvent<RefreshSchoolPayOrderEvent>().Subscribe(OnPayType, ThreadOption.BackgroundThread);
        }


        /// <summary>
        /// 预下单结果回调
        /// </summary>
        /// <param name="args"></param>
        private void OnPayType(RefreshSchoolPayOrderArgs args)
        {
            //判断是否为N7平台
            if (args.paymentType == global::Order.Core.Enums.PaymentType.N7)
            {
                //执行N7下单回调
                N7PayOrderRefresh(args);
            }
            else
            {
                //执行其他平台回调
                OtherPayOrderRefresh(args);
            }
        }



        /// <summary>
        /// 查询非N7平台订单支付结果并回调
        /// </summary>
        private async void OtherPayOrderRefresh(RefreshSchoolPayOrderArgs args)
        {
            SymeDorOrderFlow posOrderFlow = args.PosOrderFlow;
            SymeDorOrder orderToRefresh = args.OrderToRefresh;

            string isSuccess = "";
            Dictionary<string, string> dic = new Dictionary<string, string>();
            try
            {
                RequestQueryPay requestQueryPay = new RequestQueryPay()
                {
                    terminal_trace = posOrderFlow.PayFlowNo,
                    terminal_time = posOrderFlow.PayTime,
                    out_trade_no = posOrderFlow.OutTradeNo
                };
                requestQueryPay.Url = ApplicationConfig.Pay;
                // GetOrderAsync turns an undeserializable reply into null, but an exception thrown
                // by QueryAsync itself is not caught there; it propagates here and is logged
                // below.
                var response = await GetOrderAsync(requestQueryPay);
                if (response == null)
                {
                    isSuccess = "";
                    return;
                }
                // Only ResultCode "01" is accepted here, and the status passed on is then
                // ReturnCode, not ResultCode.
                if (response.ResultCode != "01")
                {
                    isSuccess = "";
                    return;
                }
                dic.Add("payType", response.pay_type);
                dic.Add("outTradeNo", response.out_trade_no);
                dic.Add("channelOrderNo", response.channel_order_no);
                isSuccess = response.ReturnCode;
                return;

            }
            catch (Exception ex)
            {
                _logger.Error(ex);

            }
            finally
            {
                // Runs on every path, including both early returns and a caught exception, so the
                // caller is answered unless the callback is null.
                args.RefreshCallback?.Invoke(isSuccess, dic);
            }
        }

        /// <summary>
        /// 获得订单
        /// </summary>
        /// <param name="requestQueryPay"></param>
        /// <returns></returns>
        private async Task<ResponsePay> GetOrderAsync(RequestQueryPay requestQueryPay)
        {
            var remoteOrder = await _miveDorPayService.QueryAsync(requestQueryPay);
            ResponsePay response = null;
            try
            {
                response = JsonConvert.DeserializeObject<ResponsePay>(remoteOrder);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "查询订单响应数据反序列化ResponsePay失败");
            }
            return response;
        }


        /// <summary>
        /// 查询N7平台订单支付结果并回调
        /// </summary>
        private async void N7PayOrderRefresh(RefreshSchoolPayOrderArgs args)
        {
            SymeDorOrderFlow posOrderFlow = args.PosOrderFlow;
            SymeDorOrder orderToRefresh = args.OrderToRefresh;

            string isSuccess = "";
            Dictionary<string, string> dic = new Dictionary<string, string>();
            try
            {
                // The query takes its time from the order rather than the flow, and sends the paid
                // amount converted by MoneyHelper.YuanToFen as a string.
                N7HDSendModel n7Post = new N7HDSendModel() { terminal_trace = posOrderFlow.PayFlowNo, terminal_time = orderToRefresh.PayTime, total_fee = MoneyHelper.YuanToFen(posOrderFlow.PaidAmt).ToString() };
                N7Query result = await _n7Service.QueryPrePay(n7Post);

                if (result == null)
                {
                    isSuccess = "";
                    return;
                }
                // In this branch return_code must be "01" and result_code becomes the status, the
                // reverse of the generic branch; any other return_code leaves both the status and
                // the dictionary empty.
                if (result.return_code == "01")
                {
                    isSuccess = result.result_code;
                    dic.Add("payType", result.pay_type);
                    dic.Add("outTradeNo", result.out_trade_no);
                    // The key is still added, with an empty value, so the callback sees the same
                    // three keys as in the generic branch.
                    dic.Add("channelOrderNo", "");
                }
                return;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            finally
            {
                args.RefreshCallback?.Invoke(isSuccess, dic);
            }
        }
    }
}
