using Newtonsoft.Json;

namespace Member.Share.Models.Dto
{
    /// <summary>
    /// 查询会员退款渠道及账户信息
    /// </summary>
    public class ReqMemberBalanceRefundQueryInfo
    {
        /// <summary>
        /// 会员编号
        /// </summary>
        [JsonProperty("memberNo")]
        public string MemberNo { get; set; } = null!;
    }
}
