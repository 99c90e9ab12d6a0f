namespace ServiceMark.Share.Model.Request
{
    /// <summary>
    /// 生成二维码
    /// </summary>
    public class PayQrReq
    {
        /// <summary>
        /// 规格ID
        /// </summary>
        public long productSkuId { get; set; }

        /// <summary>
        /// 付款类型： 0，充值使用，扫码支付 1，测试使用，发短信（用于测试无网情况下 是否能发送短信，故意不限制频次）
        /// </summary>
        public int usage { get; set; }
    }
}
