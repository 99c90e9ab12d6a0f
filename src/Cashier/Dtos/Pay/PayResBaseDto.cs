namespace Cashier.Dtos.Pay
{
    /// <summary>
    /// Fields shared by every gateway reply. Renaming one of these lowercase, underscored
    /// properties changes the key it serializes to.
    /// </summary>
    public class PayResBaseDto
    {
        /// <summary>
        /// 通信标识
        /// </summary>
        public string return_code { get; set; }
        /// <summary>
        /// 错误描述
        /// </summary>
        public string return_msg { get; set; }
        /// <summary>
        /// 业务结果
        /// </summary>
        public string result_code { get; set; }
        /// <summary>
        /// 跟踪号
        /// </summary>
        public string trace_no { get; set; }
        /// <summary>
        /// 验签
        /// </summary>
        public string key_sign { get; set; }
    }
}
