using Newtonsoft.Json;

namespace Member.Share.Models.Dto
{
    /// <summary>
    /// 会员级别集合返回
    /// </summary>
    public class LevelEnumDto
    {
        /// <summary>
        /// 过期规则(0-永不过期,1-自会员注册之日起，2-自最近一次成交之日起)
        /// </summary>
        [JsonProperty("expire_rule")]
        public int ExpireRule { get; set; }

        /// <summary>
        /// 等级主键id
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// 会员级别(1-普通会员,以此类推)
        /// </summary>
        [JsonProperty("level")]
        public int Level { get; set; }

        /// <summary>
        /// 升级所需经验值(用于判断会员升级)
        /// </summary>
        [JsonProperty("level_experience")]
        public int LevelExperience { get; set; }

        /// <summary>
        /// 会员级别名称
        /// </summary>
        [JsonProperty("level_name")]
        public string LevelName { get; set; }

        /// <summary>
        /// 过期后失效天数(expire_rule不为0时失效)
        /// </summary>
        [JsonProperty("limit_days")]
        public int LimitDays { get; set; }

        /// <summary>
        /// 会员类型id
        /// </summary>
        [JsonProperty("memberTypeId")]
        public int MemberTypeId { get; set; }

        /// <summary>
        /// 积分获取阈值
        /// </summary>
        [JsonProperty("threshold")]
        public int Threshold { get; set; }

        /// <summary>
        /// Read as a string, while Threshold is an int. The JSON key must stay spelled
        /// "threshold_scop" for Newtonsoft to fill it.
        /// </summary>
        [JsonProperty("threshold_scop")]
        public string ThresholdScop { get; set; }
    }

}
