using System.Collections.Generic;
using Cashier.UIPro.Windows;

namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// 退款流水
    /// </summary>
    public class RefundFlowItem
    {
        /// <summary>
        /// 支付时间
        /// </summary>
        public string PayTime { get; set; }

        /// <summary>
        /// 已退金额
        /// </summary>
        public decimal PaidAmt { get; set; }

        /// <summary>
        /// 退款原因
        /// </summary>
        public string RefundReason { get; set; }

        /// <summary>
        /// 可显示的【退款原因】
        /// </summary>
        public List<CyMessagePart> RefundReason_Display { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PmSignName { get; set; }

        /// <summary>
        /// 已退金额（字符串）
        /// </summary>
        private string _paidAmtStr;

        /// <summary>
        /// 已退金额（字符串）
        /// </summary>
        public string PaidAmtStr
        {
            // Every read rebuilds the text from PaidAmt and overwrites the field, so anything
            // given to the setter is replaced on the next read. Abs means the text always carries
            // a minus sign: 12.50 and -12.50 both give "-￥12.5", and 0 gives "-￥0".
            get => _paidAmtStr = "-￥" + System.Math.Abs(PaidAmt).ToString("0.##");
            set => _paidAmtStr = value;
        }

        /// <summary>
        /// 收款单号
        /// </summary>
        public string PayFlowNo { get; set; }

        /// <summary>
        /// 操作员工姓名
        /// </summary>
        public string OperatorName { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; }
    }
}
