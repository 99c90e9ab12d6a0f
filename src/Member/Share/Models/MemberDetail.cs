namespace Member.Share.Models
{
    /// <summary>
    /// 会员信息
    /// </summary>
    public class MemberDetail
    {
        /// <summary>
        /// 会员权益记录唯一标识（自增）
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 会员唯一编号
        /// </summary>
        public string member_no { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string member_card_no { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string phone { get; set; }
        /// <summary>
        /// 会员状态（0-未激活，1-正常）
        /// </summary>
        public int member_status { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        public string nick_name { get; set; }
        /// <summary>
        /// 性别（0-未知，1-男，2-女）
        /// </summary>
        public int sex { get; set; }
        /// <summary>
        /// 积分
        /// </summary>
        public int score { get; set; }
        /// <summary>
        /// 会员级别ID
        /// </summary>
        public string level { get; set; }
        /// <summary>
        /// 会员级别名称
        /// </summary>
        public string level_desc { get; set; }
        /// <summary>
        /// 储值总金额
        /// </summary>
        public decimal balance { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public string birthday { get; set; }
        /// <summary>
        /// 会员注册时间（格式：yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public string register_time { get; set; }
        /// <summary>
        /// 会员最近一次更新时间（格式：yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public string update_time { get; set; }

        /// ------------------------------------------------
        /// 会员级别
        /// ------------------------------------------------
        /// <summary>
        /// 脱敏-手机号
        /// </summary>
        public string MaskedUniqueNo { get; set; }
        /// <summary>
        /// 会员积分比例 例如：1元=1积分
        /// </summary>
        public decimal PointRatio { get; set; }
        /// <summary>
        /// 会员积分金额
        /// </summary>
        public decimal PointAmt { get; set; }
        /// <summary>
        /// 按消费金额计算积分时使用0：表示不限制
        /// </summary>
        public int UseThreshold { get; set; }
        /// <summary>
        /// /积分抵现金额
        /// </summary>
        public decimal AmtValue { get; set; }
        /// <summary>
        /// 积分抵现使用上限0：表示不设使用上限
        /// </summary>
        public int ScoreUseLimit { get; set; }
        /// <summary>
        /// 积分叠加上限0:不设上限
        /// </summary>
        public int SuperposeLimit { get; set; }
        /// <summary>
        /// 按消费金额计算积分时使用
        /// </summary>
        public int Threshold { get; set; }
        /// <summary>
        /// 首次注册赠送积分数，0:不赠送积分
        /// </summary>
        public int GiveScore { get; set; }
        /// <summary>
        /// 经验值叠加上限0:不设上限
        /// </summary>
        public int ExperienceSuperposeLimit { get; set; }
        /// <summary>
        /// 按消费金额计算会员经验时使用
        /// </summary>
        public int ExperienceThreshold { get; set; }
        /// <summary>
        /// 首次注册赠送经验值0:不赠送经验
        /// </summary>
        public int GiveExperience { get; set; }

        /// ------------------------------------------------
        /// 会员卡信息【暂时由会员账户代替，除非同一个用户绑定N张实体卡】
        /// ------------------------------------------------
        public string PhysicalCardNo { get; set; }
    }
}
