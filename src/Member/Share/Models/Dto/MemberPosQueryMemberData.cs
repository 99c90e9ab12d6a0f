using Newtonsoft.Json;

namespace Member.Share.Models.Dto
{
    /// <summary>
    /// 会员基本信息和会员权益信息
    /// </summary>
    public class MemberPosQueryMemberData
    {
        /// <summary>
        /// 储值总金额
        /// </summary>
        [JsonProperty("balance")]
        public string Balance { get; set; }

        /// <summary>
        /// 会员权益记录唯一标识（自增）
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// 会员级别（10001：普通会员等，以此类推
        /// </summary>
        [JsonProperty("level")]
        public int Level { get; set; }

        /// <summary>
        /// 会员级别名称
        /// </summary>
        [JsonProperty("level_desc")]
        public string LevelDesc { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonProperty("member_card_no")]
        public string MemberCardNo { get; set; }

        /// <summary>
        /// 会员唯一编号
        /// </summary>
        [JsonProperty("member_no")]
        public string MemberNo { get; set; }

        /// <summary>
        /// 会员状态（0-未激活，1-正常，2-禁用，3-删除）
        /// </summary>
        [JsonProperty("member_status")]
        public int MemberStatus { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        [JsonProperty("nick_name")]
        public string NickName { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty("phone")]
        public string Phone { get; set; }

        /// <summary>
        /// 积分
        /// </summary>
        [JsonProperty("score")]
        public int Score { get; set; }

        /// <summary>
        /// 性别（0-未知，1-男，2-女）
        /// </summary>
        [JsonProperty("sex")]
        public int Sex { get; set; }
    }
}
