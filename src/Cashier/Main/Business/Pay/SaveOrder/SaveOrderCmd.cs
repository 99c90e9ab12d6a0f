/*
 * Saves an order from a finished payment. ExecuteSaveOrder checks the parameters and picks the
 * payment sign and name, taken from the parameters for points deduction or from the cached pay
 * mode otherwise. It uses the caller's trace number and time or generates them. It fills an
 * OrderParamter with flags, memo, take number and member data. It then builds one pay flow through
 * BuildOrder, adds it to IAppOrderService, and returns the result of Save.
 */
using System;
using System.Linq;
using System.Windows;
using Cashier.Business.Context;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.OrderEnums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Dtos.Param;
using Cashier.Interfaces.Pay;
using Cashier.Main.Converters;
using Cashier.Main.ViewModels;
using Cashier.Model.Pay;
using Cashier.UIPro.Prompt;
using Infrastructure.DTO.Paramter;
using Mapster;
using Member.Share;
using NLog;
using Order.Core.Interfaces;
using Prism.Events;
using Prism.Ioc;
using Shared.Util.Helper;

namespace Cashier.Main.Business.Pay.SaveOrder
{
    /// <summary>
    /// 保存订单
    /// </summary>
    public class SaveOrderCmd : ISaveOrderCmd
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;

        public SaveOrderCmd(IContainerProvider provider, IEventAggregator eventAggregator)
        {
            _containerProvider = provider;
            _eventAggregator = eventAggregator;
        }

        public bool ExecuteSaveOrder(ISaveOrderCmd.PayParamter paramter)
        {
            // Bad input throws instead of returning false. A false return only comes from a
            // missing pay mode or from Save.
            if (paramter == null) throw new Exception("参数不能为空");
            if (paramter.PayType == PmSignType.None) throw new Exception("支付类型不能为空");
            // An amount of zero passes this check; only network payments reject zero, in the next
            // block.
            if (paramter.PaymentAmt < 0) throw new Exception("支付金额必须大于0");
            //流水号和终端时间
            if (paramter.PayType.IsNetWorkPay())
            {
                if (paramter.PaymentAmt <= 0) throw new Exception("移动支付金额必须大于0");
                if (string.IsNullOrWhiteSpace(paramter.TraceNo) || string.IsNullOrWhiteSpace(paramter.TraceTime))
                    throw new Exception("移动支付流水号和终端时间不能为空");
            }
            else if (paramter.PayType == PmSignType.DEDUCT_POINTS)
            {
                // Points deduction is not looked up from the cache, so its sign and name must come
                // with the parameters.
                if (string.IsNullOrWhiteSpace(paramter.PmSign) || string.IsNullOrWhiteSpace(paramter.PmName))
                    throw new Exception("记账支付方式不能为空");
            }
            string PmSign = "";
            string PmName = "";
            if (paramter.PayType == PmSignType.DEDUCT_POINTS)
            {
                PmSign = paramter.PmSign;
                PmName = paramter.PmName;
            }
            else
            {
                var pmtyp = paramter.PayType;
                // Non-zero settlement is saved under the cash pay mode. The IsN7 flag set below is
                // what marks it.
                if (paramter.PayType == PmSignType.Non_Zero_Settle)
                {
                    pmtyp = PmSignType.Cash;
                }
                var posPayMode = CacheDataProvider.GetCurPayMode(pmtyp, false);
                if (posPayMode == null)
                {
                    // The only early false return: a toast is shown and no flow or order is saved.
                    Toast.Show("支付方式不存在", IconTypeEnum.Error);
                    return false;
                }

                PmSign = posPayMode.PmSign;
                PmName = posPayMode.PmName;
            }
            IAppOrderService appOrderService = _containerProvider.Resolve<IAppOrderService>();
            var orderParamter = new OrderParamter();
            string TraceNo = "";
            string TraceTime = "";

            // The caller's trace number and time take priority. Network payments are already
            // required to supply both; other payment types get a generated sale trace.
            if (!string.IsNullOrWhiteSpace(paramter.TraceNo))
            {
                TraceNo = paramter.TraceNo;
            }
            else
            {
                TraceNo = OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.Sale, false);
            }

            if (!string.IsNullOrWhiteSpace(paramter.TraceTime))
            {
                TraceTime = paramter.TraceTime;
            }
            else
            {
                TraceTime = OrderNoHelper.BuildTraceTime();

            }


            orderParamter.TraceNo = TraceNo;
            orderParamter.TraceTime = TraceTime;

            // These order-pay sources save the BagPay sign padded to two digits (a single-digit
            // value such as 5 becomes "05") rather than the resolved pay-mode sign. The flow built
            // below still uses the resolved sign.
            if (paramter.PaySource == PaySource.OrderPay || paramter.PaySource == PaySource.FlatOrderPay)//平板订单支付和PC订单支付
            {
                //用于保存其他支付方式
                orderParamter.PmSign = ((int)(PmSignType.BagPay)).ToString().PadLeft(2, '0'); ;
            }
            else
            {
                orderParamter.PmSign = PmSign;
            }
            orderParamter.FoodType = 1;
            orderParamter.OrderType = (int)paramter.OrderType;
            orderParamter.IsQuickPay = 0;//设置是不是快餐 如果订单中 所有购物车没有食品类型
            orderParamter.Memo = appOrderService.OrderInfo?.Memo;
            orderParamter.IsN7 = paramter.PayType == PmSignType.Non_Zero_Settle ? 1 : 0;
            //IsQuickPay 是POS挂单 -- 快速结算中携带的标志 1代表快速结算
            //IsN7 N7优化和FoodType标志和IsQuickPay标志 共同决定最后生成食品类型标志位
            //FoodType==1 && IsQuickPay==0 && IsN7==0   FoodType标志生成1 --- FoodType==1 普通商品
            //FoodType==1 && IsQuickPay==0 && IsN7==1   FoodType标志生成4 ---- IsN7 N7优化一级折
            //FoodType==1 && IsQuickPay==1 && IsN7==0   FoodType标志生成8 ----   FoodType==1 且 存在POS挂单 -- 快速结算
            //FoodType==1 && IsQuickPay==1 && IsN7==1   FoodType标志生成12
            //FoodType==3 && IsQuickPay==0 && IsN7==0   FoodType标志生成3 ----   FoodType==3 无菜码商品反记账模式
            //FoodType==3 && IsQuickPay==0 && IsN7==1   FoodType标志生成6 ----  FoodType==3 且 IsN7 N7优化一级折
            //FoodType==3 && IsQuickPay==1 && IsN7==0   FoodType标志生成10
            //FoodType==3 && IsQuickPay==1 && IsN7==1   FoodType标志生成14
            //FoodType==2 && IsQuickPay==0 && IsN7==0   FoodType标志生成2 ----  FoodType==2 餐厅模式
            //FoodType==2 && IsQuickPay==0 && IsN7==1   FoodType标志生成6
            //FoodType==2 && IsQuickPay==1 && IsN7==0   FoodType标志生成10
            //FoodType==2 && IsQuickPay==1 && IsN7==1   FoodType标志生成14

            if (paramter.PaySource != PaySource.MedifySale)
            {
                // Every source except MedifySale takes the current order's take number. MedifySale
                // uses an empty one and forces IsQuickPay to 1.
                orderParamter.TakeNo = appOrderService.OrderInfo?.TakeNo;
            }
            else
            {
                orderParamter.TakeNo = string.Empty;
                orderParamter.IsQuickPay = 1;
            }
            //设置结算会员信息
            var memberDetail = MemberManager.Instance.GetMember();
            //设置会员价结算的相关会员信息
            if (paramter.PayType == PmSignType.Member)
            {
                // The assignment under the next condition repeats this whenever a member is bound,
                // so this branch adds nothing when a member exists.
                orderParamter.MemberInfo = memberDetail.Adapt<MemberDetailDto>();
            }

            //不管什么支付 只要绑定会员就把会员信息传进来
            if (memberDetail != null)
            {
                orderParamter.MemberInfo = memberDetail.Adapt<MemberDetailDto>();
            }
            //是否核销了团餐券
            CreteFlowParam creteFlowParam = BuildOrder(TraceNo, TraceTime, paramter.PayType, paramter, PmSign, PmName, orderParamter.MemberInfo, paramter.VoucherInfo);
            //传入是否是N7的参数 如果是补发银联卡 IsN7=0
            creteFlowParam.IsN7 = orderParamter.IsN7 == 1;
            // The flow is handed to the order service before Save is called.
            appOrderService.AddPayFlow(creteFlowParam);
            return appOrderService.Save(orderParamter);
        }

        /// <summary>
        /// 构建 订单流水对象
        /// </summary>
        /// <param name="TraceNo"></param>
        /// <param name="TraceTime"></param>
        /// <param name="payType"></param>
        /// <param name="paramter"></param>
        /// <param name="PmSign"></param>
        /// <param name="PmName"></param>
        /// <returns></returns>
        private CreteFlowParam BuildOrder(string TraceNo, string TraceTime, PmSignType payType, ISaveOrderCmd.PayParamter paramter, string PmSign,
             string PmName, MemberDetailDto memberInfo, GroupVoucherInfo groupVoucherInfo = null)
        {
            var creteFlowParam = new CreteFlowParam();
            creteFlowParam.traceNo = TraceNo;
            creteFlowParam.traceTime = TraceTime;
            creteFlowParam.memberInfo = memberInfo;
            // The flow's payType string comes from the resolved PmSign, not from the payType enum.
            var payTypeStr = PayTypeConverter.PayType(PmSign);
            creteFlowParam.payType = payTypeStr;
            creteFlowParam.originAmt = paramter.OriginAmt;
            if (groupVoucherInfo != null)
            {
                // Type 1 uses the voucher's product sum and type 2 its original price. Any other
                // type leaves paymentAmt unset, but discAmt is still taken from the voucher.
                switch (groupVoucherInfo.VoucherType)
                {
                    case 1://部分核销
                        creteFlowParam.paymentAmt = groupVoucherInfo.VoucherProductSumAmt;//核销金额
                        break;
                    case 2://全额核销
                        creteFlowParam.paymentAmt = groupVoucherInfo.VoucherOrigPrce;//核销金额
                        break;
                }
                creteFlowParam.discAmt = groupVoucherInfo.VoucherDiscAmt;

            }
            else
            {
                // Without a voucher the caller's amount is used with no discount.
                creteFlowParam.paymentAmt = paramter.PaymentAmt;
                creteFlowParam.discAmt = 0;
            }

            // Null when no voucher was used.
            creteFlowParam.OutTradeNo = groupVoucherInfo?.VerifyNo;

            creteFlowParam.PmSign = PmSign;
            creteFlowParam.PmSignName = PmName;
            // Negative change is clamped, so -3 is saved as 0.
            creteFlowParam.changeAmt = Math.Max(paramter.GiveChange, 0);
            // The listed types are recorded as already paid when the flow is created; every other
            // type starts as Unpaid.
            if (payType == PmSignType.SGYH_POINT
                || payType == PmSignType.Cash
                || payType == PmSignType.Other
                || payType == PmSignType.DEDUCT_POINTS
                || payType == PmSignType.GroupVoucher
                || payType == PmSignType.CTC
                 || payType == PmSignType.Gift_Point_Redeeming
                || payType == PmSignType.Gift_Amount_Redemption)
            {
                //针对全员惠省分期--可以商品退款目前无法实现
                if (payType == PmSignType.SGYH_POINT)
                {
                    // This overrides both the voucher amount and PaymentAmt.
                    creteFlowParam.paymentAmt = paramter.OriginAmt;
                }
                creteFlowParam.FlowPayStatus = FlowPayStatus.Paid;
            }
            else
            {
                creteFlowParam.FlowPayStatus = FlowPayStatus.Unpaid;
            }

            return creteFlowParam;
        }
    }
}
