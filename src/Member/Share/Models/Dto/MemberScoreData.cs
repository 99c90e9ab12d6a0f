/*
 * Deserialization target for one page of points transaction history. Newtonsoft maps each JSON key
 * named in JsonProperty onto its property; records arrive as ScoreRecord items and sort order as
 * OrderItem column and direction pairs. Pages, Size and Total are long while Current and MaxLimit
 * are int.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Member.Share.Models.Dto
{

    /// <summary>
    /// 积分交易明细-返回
    /// </summary>
    public class MemberScoreData
    {
        [JsonProperty("countId")]
        public string CountId { get; set; }

        /// <summary>
        /// 当前页
        /// </summary>
        [JsonProperty("current")]
        public int Current { get; set; }

        /// <summary>
        /// A missing key leaves this flag false, and the same holds for OptimizeCountSql and
        /// SearchCount.
        /// </summary>
        [JsonProperty("hitCount")]
        public bool HitCount { get; set; }

        /// <summary>
        /// 分页最多显示数量【默认10】，-1 不受限制
        /// </summary>
        [JsonProperty("maxLimit")]
        public int MaxLimit { get; set; }

        [JsonProperty("optimizeCountSql")]
        public bool OptimizeCountSql { get; set; }

        /// <summary>
        /// 缺凑
        /// </summary>
        [JsonProperty("orders")]
        public List<OrderItem> Orders { get; set; }

        /// <summary>
        /// 总页数
        /// </summary>
        [JsonProperty("pages")]
        public long Pages { get; set; }

        /// <summary>
        /// 返回会员积分交易明细记录
        /// </summary>
        [JsonProperty("records")]
        public List<ScoreRecord> Records { get; set; }

        [JsonProperty("searchCount")]
        public bool SearchCount { get; set; }

        /// <summary>
        /// 每页查询数量
        /// </summary>
        [JsonProperty("size")]
        public long Size { get; set; }

        /// <summary>
        /// 符合条件的记录总数
        /// </summary>
        [JsonProperty("total")]
        public long Total { get; set; }
    }

}
