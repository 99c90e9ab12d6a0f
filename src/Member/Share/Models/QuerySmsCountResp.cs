namespace Member.Share.Models
{
    /// <summary>
    /// 会员权益条目查询-响应类
    /// </summary>
    public class QuerySmsCountResp
    {
        /// <summary>
        /// 当月剩余短信量
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// 短信权益条目编码(101000001)
        /// </summary>
        public string productSpuCode { get; set; }
        /// <summary>
        /// 商品spu有权益(1:是 2:否)
        /// </summary>
        public int buyFlag { get; set; }
    }
}
