using Newtonsoft.Json;

namespace Member.Share.Models.Dto
{
	/// <summary>
	/// 会员详情查询响应模型
	/// </summary>
	public class RspQueryMemberDetail
	{
		/// <summary>
		/// 年龄
		/// </summary>
		[JsonProperty("age")]
		public string Age { get; set; }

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
		/// 消费次数
		/// </summary>
		[JsonProperty("consumptionTimes")]
		public int ConsumptionTimes { get; set; }

		/// <summary>
		/// 经验值
		/// </summary>
		[JsonProperty("experience")]
		public int Experience { get; set; }

		/// <summary>
		/// 赠送余额
		/// </summary>
		[JsonProperty("giveBalance")]
		public string GiveBalance { get; set; }

		/// <summary>
		/// 会员ID
		/// </summary>
		[JsonProperty("id")]
		public int Id { get; set; }

		/// <summary>
		/// 会员标签
		/// </summary>
		[JsonProperty("labels")]
		public object Labels { get; set; }

		/// <summary>
		/// 会员等级
		/// </summary>
		[JsonProperty("level")]
		public int Level { get; set; }

		/// <summary>
		/// 会员等级描述
		/// </summary>
		[JsonProperty("level_desc")]
		public string LevelDesc { get; set; }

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
		/// </summary>
		[JsonProperty("member_status")]
		public int MemberStatus { get; set; }

		/// <summary>
		/// 昵称
		/// </summary>
		[JsonProperty("nick_name")]
		public string NickName { get; set; }

		/// <summary>
		/// 消费总金额
		/// </summary>
		[JsonProperty("payBalance")]
		public string PayBalance { get; set; }

		/// <summary>
		/// 手机号
		/// </summary>
		[JsonProperty("phone")]
		public string Phone { get; set; }

		/// <summary>
		/// 真实姓名
		/// </summary>
		[JsonProperty("real_name")]
		public string RealName { get; set; }

		/// <summary>
		/// 注册时间
		/// </summary>
		[JsonProperty("register_time")]
		public string RegisterTime { get; set; }

		/// <summary>
		/// 注册类型
		/// </summary>
		[JsonProperty("register_type")]
		public int RegisterType { get; set; }

		/// <summary>
		/// 会员备注
		/// </summary>
		[JsonProperty("remark")]
		public string Remark { get; set; }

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
		/// 门店ID
		/// </summary>
		[JsonProperty("storeid")]
		public int StoreId{ get; set; }

		/// <summary>
		/// 门店名称
		/// </summary>
		[JsonProperty("storename")]
		public string StoreName { get; set; }

		/// <summary>
		/// 物理卡号
		/// </summary>
		[JsonProperty("physicalCardNo")]
		public string PhysicalCardNo { get; set; }
	}
}
