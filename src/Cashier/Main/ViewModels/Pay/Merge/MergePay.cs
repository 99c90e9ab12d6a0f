/*
 * Runs a mixed payment: the member-balance part is settled first, and the remaining payment modes
 * are then passed to PayCommandManager.OfflinePayment. The current ExecuteMergePayAsync sends the
 * member part through AggregatePayByMemberPay. That method saves the order, builds an aggregate
 * request that also carries the other non-group-buy modes, and records success or failure on
 * IAppOrderService. The older overload uses MemberPay, which calls IMemberService directly. In
 * both paths a failed member step returns before any offline payment is made, and two builders
 * fill the same result DTO, one from an amount and one from a pay mode.
 */
using Cashier.Common;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cashier.Interfaces;
using Cashier.Interfaces.Pay;
using Cashier.Model.RequestParam.Pay;
using Member.Share;
using Member.Share.Models;
using Member.Share.Models.Dto;
using Member.Share.Servers;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Converters;
using Cashier.Main.Extens;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Model.Pay;
using Cashier.Dtos.Order;
using Cashier.UIPro.Prompt;
using Order.Core.Interfaces;

namespace Cashier.Main.ViewModels.Pay.Merge
{
    /// <summary>
    /// 混合支付
    /// </summary>
    public class MergePay : IExecuteMergePay
    {
        /// <summary>
        /// Supplies the offline payment, the aggregate request model and the aggregate pay call.
        /// </summary>
        private readonly PayCommandManager _payCommandManager;
        /// <summary>
        /// Used only by MemberPay for the direct balance charge.
        /// </summary>
        private readonly IMemberService _memberService;
        /// <summary>
        /// The order-saving and order-state services are resolved from here on each call and are
        /// not held in fields.
        /// </summary>
        private readonly IContainerProvider _containerProvider;

        static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        public MergePay(PayCommandManager payCommandManager, IMemberService memberService, IContainerProvider containerProvider)
        {
            _payCommandManager = payCommandManager;
            _memberService = memberService;
            _containerProvider = containerProvider;
        }

        /// <summary>
        /// 废弃
        /// </summary>
        /// <param name="mergePayContext"></param>
        /// <param name="type"></param>
        /// <param name="successCallback"></param>
        [Obsolete("弃用")]
        public async void ExecuteMergePayAsync(MergePayContext mergePayContext, PmSignType type, Action successCallback)
        {
            var posPayModes = mergePayContext.PosPayModes;
            var memberInfo = mergePayContext.MemberInfo;
            if (posPayModes == null)
                return;

            List<Common.Model.SymeDorPayMode> _payModes = new List<Common.Model.SymeDorPayMode>(); 

            // Only the first mode that maps to Member is charged through MemberPay.
            var memberPayMode = posPayModes.FirstOrDefault(p => p.PmSign.PmsignToPaymentType() == PmSignType.Member);
            if (memberPayMode != null)
            {
                var result = await MemberPay(memberInfo, memberPayMode);
                if (!result)
                    return; // 会员支付失败，则不执行后续支付
            }

            // Excludes both the triggering type and Member, since the member part was already
            // charged above.
            _payModes.AddRange(posPayModes.Where(p => p.PmSign.PmsignToPaymentType() != type && p.PmSign.PmsignToPaymentType() != PmSignType.Member));

            _payCommandManager.OfflinePayment(_payModes, PaySource.Cashier);

            // Runs only after OfflinePayment returns and is skipped on every early return.
            successCallback?.Invoke();
        }

        public async Task ExecuteMergePayAsync(MergePayContext mergePayContext, PmSignType type, bool IsExcuteMemberPay = true, string memberOutTradeNo = null, int score = 0)
        {
            var posPayModes = mergePayContext.PosPayModes;
            var memberInfo = mergePayContext.MemberInfo;
            if (posPayModes == null)
                return;

            // Same first-Member-mode rule; that mode's ReceivableMoney is the amount charged by
            // the aggregate call.
            var memberPayMode = posPayModes.FirstOrDefault(p => p.PmSign.PmsignToPaymentType() == PmSignType.Member);
            if (memberPayMode != null)
            {
                // When IsExcuteMemberPay is false and memberOutTradeNo is non-empty, a member
                // payment made elsewhere is recorded and no new charge is made.
                var result = await AggregatePayByMemberPay(type, memberInfo, memberPayMode.ReceivableMoney, posPayModes, IsExcuteMemberPay, memberOutTradeNo);
                if (!result)
                    return; // 会员支付失败，则不执行后续支付
            }
            List<Common.Model.SymeDorPayMode> _payModes = new List<Common.Model.SymeDorPayMode>();
            // Only modes of the triggering type are removed here, so Member modes also reach
            // OfflinePayment unless type is Member.
            _payModes.AddRange(posPayModes.Where(p => p.PmSign.PmsignToPaymentType() != type));

            _payCommandManager.OfflinePayment(_payModes, PaySource.Cashier);
            mergePayContext = null;
        }

        /// <summary>
        /// 聚合支付：会员+其他支付
        /// </summary>
        private async Task<bool> AggregatePayByMemberPay(PmSignType type, MemberDetail curMemberInfo, decimal memberPayAmt, IList<Common.Model.SymeDorPayMode> posPayModes, bool IsExcuteMemberPay = true, string memberOutTradeNo = null)
        {
            // Returns before any order is saved, so with no member there is no order record and no
            // offline payment.
            if (curMemberInfo == null)
                return false;

            // An enum's GetHashCode returns its underlying value, and padding to two characters
            // gives a single-digit value a leading zero, e.g. 3 becomes "03".
            var pmSign = PmSignType.Member.GetHashCode().ToString().PadLeft(2, '0');
            var memberNo = curMemberInfo.member_no;
            var memberPointRatio = curMemberInfo.PointRatio;
            var member_balance = curMemberInfo.balance;
            var member_score = curMemberInfo.score;
            // traceNo identifies the saved order; a second trace built below identifies the pay
            // request and ends up in pay_trace.
            var traceNo = Common.Util.OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Sale);
            var payTime = DateTime.Now.FormatyyyyMMddHHmmss();
            var saveOrderCmd = _containerProvider.Resolve<ISaveOrderCmd>();
            var payParameter = new ISaveOrderCmd.PayParamter(PmSignType.Member, MiveDorSaleOrderType.Sale, memberPayAmt, memberPayAmt, 0, traceNo, payTime, "", "", PaySource.Cashier);
            // The order is saved before the member charge, and no later false return in this
            // method undoes that save.
            if (!saveOrderCmd.ExecuteSaveOrder(payParameter))
            {
                Toast.Show("订单保存失败！", IconTypeEnum.Warning);
                return false;
            }
            var _appOrderService = _containerProvider.Resolve<IAppOrderService>();

            var terminal_trace = Common.Util.OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Sale);
            var terminal_time = DateTime.Now.FormatyyyyMMddHHmmss();
            // The caller already holds the member trade number, so success is recorded with it and
            // no aggregate call is made.
            if (!IsExcuteMemberPay && !string.IsNullOrEmpty(memberOutTradeNo))
            {
                var resultData = BuliderPayResultData(traceNo, terminal_time, memberPayAmt, terminal_trace, pmSign);
                resultData.ResponseData.out_trade_no = memberOutTradeNo;
                _appOrderService.SetMobilePaySuccess(resultData);
                return true;
            }
            _logger.Info("组合支付+会员支付（不包括扫码支付）开始执行聚合接口");

            var reqBalancePay = new ReqBalancePay();
            // With a positive point ratio, score-activity discounts are added back to the fee and
            // converted to points. For example, memberPayAmt 50 with score discounts of 5 gives
            // TotalFee "55" and a Score from GetScore(5, ratio).
            if (memberPointRatio> 0)
            {
                decimal bonusPoint = _appOrderService.OrderDiscounts.Where(a => a.GetActivityTypeEnum() == Common.Enums.ActivityType.ScoreActivity).Sum(a => a.DiscAmt);

                reqBalancePay.TotalFee =(memberPayAmt+bonusPoint).ToString();
                reqBalancePay.Score = MemberManager.Instance.GetScore(bonusPoint, memberPointRatio);
            }else
            {
                reqBalancePay.TotalFee = memberPayAmt.ToString();
                reqBalancePay.Score = 0;
            }

            reqBalancePay.MemberNo = memberNo;
            reqBalancePay.TerminalTime = terminal_time;
            reqBalancePay.TerminalTrace = terminal_trace;
            reqBalancePay.OtherOrderNo = _appOrderService.OrderInfo.OrderNo;

            // isCombination is true only when type's underlying value is -999, and it is passed on
            // to GetAggregateRequestModel.
            var isCombination = (int)type == -999;
            var reqModel = _payCommandManager.GetAggregateRequestModel(null, null, 0, isCombination);
            // A null request model ends the payment as failed without a toast.
            if (reqModel == null)
                return false;

            // With a single mode there is nothing else to attach, so no BasePayInfo entries are
            // added here.
            if (posPayModes.Count > 1)
            {
                var payModes = new List<Common.Model.SymeDorPayMode>();
                payModes.AddRange(posPayModes.Where(p => p.PmSign.PmsignToPaymentType() != type));
                if (payModes.Any())
                {
                    foreach (var item in payModes)
                    {
                        if (item.PmSign.PmsignToPaymentType() == PmSignType.Member)
                        {
                            // The Member mode is not added as a BasePayInfo; its own PmSign
                            // replaces the padded sign, so the result's pay_type follows it.
                            pmSign = item.PmSign;
                        }
                        else if (!item.PmSign.IsGroupBuy())
                        {
                            // Only non-member, non-group-buy modes reach here, and each becomes a
                            // BasePayInfo carrying the member number and its own receivable
                            // amount.
                            var basePay = new BasePayInfo();
                            basePay.memberNo = memberNo;
                            basePay.pmSign = item.PmSign;
                            basePay.totalFee = item.ReceivableMoney.ToString();
                            reqModel.BasePayListInfoList.Add(basePay);
                        }
                    }
                }
            }


            bool isSuccess = false;
            // A null response leaves isSuccess false and records neither success nor failure.
            var resultModel = await _payCommandManager.GetMergePayByAggPayRespAsync(reqModel);
            if (resultModel != null)
            {
                var resultData = BuliderPayResultData(traceNo, terminal_time,memberPayAmt, terminal_trace, pmSign);
                // Only 0 and 1 are handled; any other payResult returns false without updating the
                // order state.
                switch (resultModel.payResult)
                {
                    case 0://0支付失败
                        Toast.Show("会员支付失败", IconTypeEnum.Warning);
                        _appOrderService.SetMobilePayFail(resultData);
                        break;
                    case 1://1支付成功
                        {
                            isSuccess = true;
                            resultData.ResponseData.out_trade_no = !string.IsNullOrEmpty(resultModel.outTradeNo) ? resultModel.outTradeNo : resultModel.memberOutTradeNo;
                            // The new balance is computed locally from the balance held before
                            // payment, e.g. 200 - 50 = 150; it is not read from the response.
                            var memberCurrBalance = member_balance - memberPayAmt;
                            // The new score is the prior score plus points earned minus points
                            // spent, e.g. 100 + 10 - 20 = 90.
                            var memberScore = member_score + resultModel.score - reqBalancePay.Score; 
                            _appOrderService.SetMobilePaySuccess(resultData);
                            _appOrderService.UpadteMemberInfo(_appOrderService.OrderInfo.OrderNo, memberCurrBalance, memberScore, reqBalancePay.Score, resultModel.score, resultModel.experience);
                            break;
                        }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// terminal_trace and cy_terminal_trace both take the order's traceNo, while pay_trace
        /// takes the request trace.
        /// </summary>
        private Dtos.Pay.PayResultDataDto BuliderPayResultData(string traceNo, string terminal_time, decimal memberPayAmt, string terminal_trace, string pmSign)
        {
            var resultData = new Dtos.Pay.PayResultDataDto();
            resultData.terminal_trace = traceNo;
            resultData.ResponseData = new Dtos.Pay.ResponsePayDto();
            resultData.ResponseData.cy_terminal_trace = traceNo;
            resultData.ResponseData.end_time = terminal_time;
            // The amount becomes whole cents as a string, e.g. 12.34 becomes "1234".
            resultData.ResponseData.total_fee = (memberPayAmt * 100).ToInt().ToString();
            resultData.ResponseData.pay_trace = terminal_trace;
            resultData.ResponseData.pay_type = PayTypeConverter.PayType(pmSign).ToString();

            return resultData;
        }
        

        /// <summary>
        /// Saves the order, then charges the balance through IMemberService.MemberPay and records
        /// the outcome, without attaching any other modes.
        /// </summary>
        [Obsolete("接口弃用")]
        async Task<bool> MemberPay(MemberDetail memberInfo, Common.Model.SymeDorPayMode memberPayMode)
        {
            var saveOrderCmd = _containerProvider.Resolve<ISaveOrderCmd>();
            // The trace built inline becomes parameter.TraceNo, which is reused below as the DTO's
            // order trace.
            var parameter = new ISaveOrderCmd.PayParamter(PmSignType.Member, MiveDorSaleOrderType.Sale, memberPayMode.ReceivableMoney, memberPayMode.ReceivableMoney, 0, Common.Util.OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Sale), DateTime.Now.FormatyyyyMMddHHmmss(), "", "", PaySource.Cashier);
            if (!saveOrderCmd.ExecuteSaveOrder(parameter))
            {
                Toast.Show("订单保存失败！", IconTypeEnum.Warning);
                return false;
            }
            var terminal_trace = Common.Util.OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Sale);
            var terminal_time = DateTime.Now.FormatyyyyMMddHHmmss();
            var _appOrderService = _containerProvider.Resolve<IAppOrderService>();
            var resultData = CreatePayResultData(memberPayMode, parameter.TraceNo, terminal_trace, terminal_time);
            var reqBalancePay = new ReqBalancePay();
            if (memberInfo.PointRatio > 0)
            {
                  decimal bonusPoint = _appOrderService.OrderDiscounts.Where(a => a.GetActivityTypeEnum() == ActivityType.ScoreActivity).Sum(a => a.DiscAmt);

                reqBalancePay.TotalFee = (memberPayMode.ReceivableMoney + bonusPoint).ToString();
                reqBalancePay.Score = MemberManager.Instance.GetScore(bonusPoint, memberInfo.PointRatio);
            } else
            {
                reqBalancePay.TotalFee = memberPayMode.ReceivableMoney.ToString();
                reqBalancePay.Score = 0;
            }
            reqBalancePay.MemberNo = memberInfo.member_no;
            reqBalancePay.TerminalTime = terminal_time;
            reqBalancePay.TerminalTrace = terminal_trace;
            reqBalancePay.OtherOrderNo = _appOrderService.OrderInfo.OrderNo;
            // The result tuple is read as a success flag, a message shown on failure, and the
            // payment detail.
            var result = await _memberService.MemberPay(reqBalancePay, false);
            if (!result.Item1)
            {
                Toast.Show(result.Item2, IconTypeEnum.Warning);
                _appOrderService.SetMobilePayFail(resultData);
                return false;
            }
            // If there is no detail object, out_trade_no is set to null and success is still
            // recorded.
            resultData.ResponseData.out_trade_no = result.Item3?.TradeNo;
            _appOrderService.SetMobilePaySuccess(resultData);
            // Member info is updated from the server-reported balance and score only when a
            // balance string is returned; earned points and experience are passed as 0.
            if (result.Item3 != null && !string.IsNullOrEmpty(result.Item3.CurrBalance))
            {
                _appOrderService.UpadteMemberInfo(_appOrderService.OrderInfo.OrderNo, result.Item3.CurrBalance.ToDecimal(0), result.Item3.CurrScore.ToInt(), reqBalancePay.Score, 0, 0);
            }
            return true;
        }

        /// <summary>
        /// Same shape as BuliderPayResultData, except that the amount and sign come from the pay
        /// mode.
        /// </summary>
        private static Dtos.Pay.PayResultDataDto CreatePayResultData(Common.Model.SymeDorPayMode memberPayMode, string traceNo, string terminal_trace, string terminal_time)
        {
            var resultData = new Dtos.Pay.PayResultDataDto();
            resultData.terminal_trace = traceNo;
            resultData.ResponseData = new Dtos.Pay.ResponsePayDto();
            resultData.ResponseData.cy_terminal_trace = traceNo;
            resultData.ResponseData.end_time = terminal_time;
            resultData.ResponseData.total_fee = (memberPayMode.ReceivableMoney * 100).ToInt().ToString();
            resultData.ResponseData.pay_trace = terminal_trace;
            resultData.ResponseData.pay_type = PayTypeConverter.PayType(memberPayMode.PmSign).ToString();

            return resultData;
        }
    }
}
