using ServiceMark.Main.Enums;

namespace ServiceMark.Main.Model
{
    /// <summary>
    /// 支付结果弹窗的内容，以 JSON 传给 SMPayResultView
    /// </summary>
    public class SMPayResultModel
    {
        /// <summary>
        /// 确定按钮文字
        /// </summary>
        public string OKBtnText { get; set; }

        /// <summary>
        /// 取消按钮文字
        /// </summary>
        public string CancelBtnText { get; set; }

        /// <summary>
        /// 主提示
        /// </summary>
        public string MainText { get; set; }

        /// <summary>
        /// 其他说明
        /// </summary>
        public string OtherText { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// 状态图标
        /// </summary>
        public StatusIconType StatusImg { get; set; }

        /// <summary>
        /// 是否显示订单金额
        /// </summary>
        public bool IsShowOrderAmt { get; set; }

        /// <summary>
        /// 是否重新支付
        /// </summary>
        public bool IsRefreshPay { get; set; }
    }
}
