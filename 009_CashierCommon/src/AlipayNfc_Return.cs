namespace Cashier.Common
{
    /// <summary>
    /// 支付宝 NFC 收银台回调结果
    /// </summary>
    public class AlipayNfc_Return
    {
        public ResultInfo result { get; set; }

        public class ResultInfo
        {
            /// <summary>
            /// 1000 为成功
            /// </summary>
            public int code { get; set; }

            /// <summary>
            /// 扩展信息（AlipayNfc_ExtInfo 的 json）
            /// </summary>
            public string extInfo { get; set; }
        }
    }
}
