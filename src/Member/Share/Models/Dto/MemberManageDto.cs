using Newtonsoft.Json;
using System.Collections.Generic;

namespace Member.Share.Models.Dto
{

    /// <summary>
    /// 会员列表查询-返回
    /// </summary>
    public class MemberManageDto
    {
        /// <summary>
        /// Page counters here are int, while the balance, score and recharge pages use long for
        /// Pages, Size and Total.
        /// </summary>
        [JsonProperty("total")]
        public int Total { get; set; }

        /// <summary>
        /// 当前页
        /// </summary>
        [JsonProperty("current")]
        public int Current { get; set; }

        [JsonProperty("hitCount")]
        public bool HitCount { get; set; }

        /// <summary>
        /// 总页数
        /// </summary>
        [JsonProperty("pages")]
        public int Pages { get; set; }

        /// <summary>
        /// 每页查询数量
        /// </summary>
        [JsonProperty("size")]
        public int Size { get; set; }

        [JsonProperty("optimizeCountSql")]
        public bool OptimizeCountSql { get; set; }

        [JsonProperty("searchCount")]
        public bool SearchCount { get; set; }

        /// <summary>
        /// Orders is typed as object, unlike the List&lt;OrderItem&gt; in the other page shapes.
        /// Newtonsoft therefore fills it with the raw JSON token, such as a JArray, and readers
        /// must cast it themselves.
        /// </summary>
        [JsonProperty("orders")]
        public object Orders { get; set; }

        /// <summary>
        /// 返回会员列表记录
        /// </summary>
        [JsonProperty("records")]
        public List<Record> Records { get; set; }
    }

    /// <summary>
    /// One member row in the list. Balance is a decimal, but GiveBalance and PayBalance are strings
    /// and need parsing. Level is a string code, whereas MemberPosQueryMemberData reads level as an
    /// int. A member without a card gets "0" in MemberCardNo rather than an empty value, so an
    /// empty check does not detect a missing card.
    /// </summary>
    public class Record
    {
        /// <summary>
        /// 生日
        /// </summary>
        [JsonProperty("birthday")]
        public string Birthday { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        [JsonProperty("sex")]
        public int Sex { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [JsonProperty("remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 注册时间
        /// </summary>
        [JsonProperty("register_time")]
        public string Register_Time { get; set; }

        /// <summary>
        /// 积分
        /// </summary>
        [JsonProperty("score")]
        public int Score { get; set; }
        /// <summary>
        /// 注册来源
        /// </summary>
        [JsonProperty("register_type")]
        public int Register_Type { get; set; }

        /// <summary>
        /// 余额
        /// </summary>
        [JsonProperty("balance")]
        public decimal Balance { get; set; }

        /// <summary>
        /// 赠送余额
        /// </summary>
        [JsonProperty("giveBalance")]
        public string GiveBalance { get; set; }

        /// <summary>
        /// 记录唯一标识（自增）
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        /// 会员级别(1-普通会员,2-铜牌会员)
        /// </summary>
        [JsonProperty("level")]
        public string Level { get; set; }

        /// <summary>
        /// 会员级别名称
        /// </summary>
        [JsonProperty("level_desc")]
        public string LevelDesc { get; set; }

        /// <summary>
        /// 会员卡号(若无，赋值0)
        /// </summary>
        [JsonProperty("member_card_no")]
        public string MemberCardNo { get; set; }

        /// <summary>
        /// 会员编号
        /// </summary>
        [JsonProperty("member_no")]
        public string MemberNo { get; set; }

        /// <summary>
        /// 会员状态(0-未激活, 1-正常,2-禁用,3-删除)
        /// </summary>
        [JsonProperty("member_status")]
        public int MemberStatus { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        [JsonProperty("nick_name")]
        public string NickName { get; set; }

        /// <summary>
        /// 余额
        /// </summary>
        [JsonProperty("payBalance")]
        public string PayBalance { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty("phone")]
        public string Phone { get; set; }
    }

    /// <summary>
    /// 会员列表查询-请求
    /// </summary>
    public class MemberManageReq
    {
        /// <summary>
        /// 手机号或者会员名称或者会员编号
        /// </summary>
        [JsonProperty("phoneOrNameOrNo")] public string PhoneOrNameOrNo { get; set; }

        /// <summary>
        /// 状态(0-未激活, 1-正常,2-禁用,3-删除)
        /// </summary>
        [JsonProperty("status")] public string Status { get; set; }

        /// <summary>
        /// 等级(10001-普通会员,20001,钻石等级,以此类推)
        /// </summary>
        [JsonProperty("level")] public string Level { get; set; }

        /// <summary>
        /// 页码，从0开始
        /// </summary>
        [JsonProperty("page_number")] public int Page_Number { get; set; }

        /// <summary>
        /// 每页大小
        /// </summary>
        [JsonProperty("page_size")] public int Page_Size { get; set; }
    }
}
