using System.Collections.ObjectModel;

namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// 售后单支付流水
    /// </summary>
    public class AfterSaleOrderPay
    {
        /// <summary>
        /// 订单时间
        /// </summary>
        public string OrderTime { get; set; }

        /// <summary>
        /// 备注 暂时不用了
        /// </summary>
        public string Memo { get; set; }

        /// <summary>
        /// 退款原因，这个不影响界面结构，提前写上。
        /// </summary>
        public string RefundReason { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        public string RefundPaidAmt { get; set; }

        /// <summary>
        /// 退款流水
        /// </summary>
        public ObservableCollection<PosRefundFlow> RefundFlows { get; set; } = new ObservableCollection<PosRefundFlow>() { };

        /// <summary>
        /// 退款流水展示
        /// </summary>
        public string RefundFlowTxt { get; set; }

        /// <summary>
        /// 支付流水号
        /// </summary>
        public string PayFlowNo { get; set; }

        /// <summary>
        /// 操作员ID
        /// </summary>
        public string OperatorId { get; set; }

        /// <summary>
        /// 操作员名
        /// </summary>
        public string OperatorName { get; set; }
    }

    /// <summary>
    /// 退款流水信息
    /// </summary>
    public class PosRefundFlow
    {
        /// <summary>
        /// 支付方式
        /// </summary>
        public string PmSign { get; set; }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PmSignName { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        public string RefundAmt { get; set; }
    }
}
