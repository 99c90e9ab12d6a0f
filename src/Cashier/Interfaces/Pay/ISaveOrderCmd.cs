/*
 * Saves an order from one payment: PayParamter gathers the payment details, and ExecuteSaveOrder
 * takes them and returns a bool.
 */
using Cashier.Common.Enums;
using Cashier.Model.Pay;

namespace Cashier.Interfaces.Pay;

public interface ISaveOrderCmd
{
    public class PayParamter
    {
        public PaySource PaySource { get; set; }

        public PmSignType PayType { get; set; }

        public MiveDorSaleOrderType OrderType { get; set; }

        public decimal OriginAmt { get; set; }

        public decimal PaymentAmt { get; set; }
        public decimal GiveChange { get; set; }

        /// <summary>
        /// The trace and payment-method strings start empty rather than null, so a caller that
        /// omits them still passes empty strings.
        /// </summary>
        public string TraceNo { get; set; } = "";

        public string TraceTime { get; set; } = "";

        public string PmSign { get; set; } = "";

        public string PmName { get; set; } = "";

        /// <summary>
        /// 团购券
        /// </summary>
        public GroupVoucherInfo VoucherInfo { get; set; }

        /// <summary>
        /// Only payType, orderType, originAmt and paymentAmt are required; giveChange defaults to
        /// 0, the four strings to empty, paySource to its enum default and voucherInfo to null.
        /// </summary>
        public PayParamter(
            PmSignType payType,
            MiveDorSaleOrderType orderType,
            decimal originAmt,
            decimal paymentAmt,
            decimal giveChange = 0,
            string traceNo = "",
            string traceTime = "",
         string pmSign = "",
         string pmName = "",PaySource paySource = default, GroupVoucherInfo voucherInfo = null)
        {
            PayType = payType;
            OrderType = orderType;
            OriginAmt = originAmt;
            PaymentAmt = paymentAmt;
            GiveChange = giveChange;
            TraceNo = traceNo;
            TraceTime = traceTime;
            PmSign = pmSign;
            PmName = pmName;
            PaySource = paySource;
            VoucherInfo = voucherInfo;
        }
    }

    bool ExecuteSaveOrder(PayParamter paramter);
}
