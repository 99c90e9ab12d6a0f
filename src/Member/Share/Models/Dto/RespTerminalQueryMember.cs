using Newtonsoft.Json;

namespace Member.Share.Models.Dto
{
	/// <summary>
	/// 终端查询会员响应模型
	/// </summary>
	public class RespTerminalQueryMember
	{
		/// <summary>
		/// 余额
		/// </summary>
		[JsonProperty("balance")]
		public decimal Balance { get; set; }

		/// <summary>
		/// 生日
		/// </summary>
		[JsonProperty("birthday")]
		public string Birthday { get; set; }

		/// <summary>
		/// 累计消费金额
		/// </summary>
		[JsonProperty("consume_amt")]
		public string ConsumeAmt { get; set; }

		/// <summary>
		/// 会员ID
		/// </summary>
		[JsonProperty("id")]
		public int Id { get; set; }

		/// <summary>
		/// 会员等级
		/// </summary>
		[JsonProperty("level")]
		public string Level { get; set; }

		/// <summary>
		/// 会员等级描述
		/// </summary>
		[JsonProperty("level_desc")]
		public string LevelDesc { get; set; }

		/// <summary>
		/// 会员等级经验值
		/// </summary>
		[JsonProperty("level_experience")]
		public string LevelExperience { get; set; }

		/// <summary>
		/// 会员卡号
		/// </summary>
		[JsonProperty("member_card_no")]
		public string MemberCardNo { get; set; }

		/// <summary>
		/// 会员编号
		/// </summary>
		[JsonProperty("member_no")]
		public string MemberNo { get; set; }

		/// <summary>
		/// 会员状态
		/// 0-未激活，1-正常，2-禁用，99-删除
		/// </summary>
		[JsonProperty("member_status")]
		public int MemberStatus { get; set; }

		/// <summary>
		/// 昵称
		/// </summary>
		[JsonProperty("nick_name")]
		public string NickName { get; set; }

		/// <summary>
		/// 第三方会员编号
		/// </summary>
		[JsonProperty("out_member_no")]
		public string OutMemberNo { get; set; }

		/// <summary>
		/// 手机号
		/// </summary>
		[JsonProperty("phone")]
		public string Phone { get; set; }

		/// <summary>
		/// 累计充值金额
		/// </summary>
		[JsonProperty("recharge_amt")]
		public string RechargeAmt { get; set; }

		/// <summary>
		/// 注册时间
		/// </summary>
		[JsonProperty("register_time")]
		public string RegisterTime { get; set; }

		/// <summary>
		/// 积分
		/// </summary>
		[JsonProperty("score")]
		public int Score { get; set; }

		/// <summary>
		/// 性别
		/// </summary>
		[JsonProperty("sex")]
		public int Sex { get; set; }

		/// <summary>
		/// 更新时间
		/// </summary>
		[JsonProperty("update_time")]
		public string UpdateTime { get; set; }

		/// <summary>
		/// 单笔订单可使用积分额度
		/// </summary>
		[JsonProperty("use_threshold")]
		public int UseThreshold { get; set; }

		/// <summary>
		/// 积分抵扣可用金额
		/// </summary>
		[JsonProperty("amt_value")]
		public decimal AmtValue { get; set; }

		/// <summary>
		/// 单笔积分抵扣额度
		/// </summary>
		[JsonProperty("score_use_limit")]
		public int ScoreUseLimit { get; set; }

		/// <summary>
		/// 积分抵扣订单金额叠加上限
		/// </summary>
		[JsonProperty("superpose_limit")]
		public int SuperposeLimit { get; set; }

		/// <summary>
		/// 积分抵扣门槛
		/// </summary>
		[JsonProperty("threshold")]
		public int Threshold { get; set; }

		/// <summary>
		/// 赠送积分
		/// </summary>
		[JsonProperty("give_score")]
		public int GiveScore { get; set; }


		/// <summary>
		/// 经验叠加上限
		/// </summary>
		[JsonProperty("experience_superpose_limit")]
		public int ExperienceSuperposeLimit { get; set; }

		/// <summary>
		/// 经验抵扣门槛
		/// </summary>
		[JsonProperty("experience_threshold")]
		public int ExperienceThreshold { get; set; }

		/// <summary>
		/// 赠送经验
		/// </summary>
		[JsonProperty("give_experience")]
		public int GiveExperience { get; set; }


		/// <summary>
		/// 物理卡号
		/// </summary>
		[JsonProperty("physicalCardNo")]
		public string PhysicalCardNo { get; set; }
	}
}
