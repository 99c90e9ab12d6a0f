namespace Infrastructure.DTO.Paramter
{
    /// <summary>
    /// Member profile with its points and growth-value rules. Example from the AmtValue rule: at 50
    /// points per yuan, 100 points deduct 2 yuan, and at 0 points cannot deduct at all. Status, sex
    /// and level are codes; see their own comments for the values.
    /// </summary>
    public class MemberDetailDto
    {
        public int Id { get; set; }

        /// <summary>
        /// member_no, member_card_no and PhysicalCardNo are three separate strings, and none is
        /// derived from another here.
        /// </summary>
        public string member_no { get; set; }

        public string member_card_no { get; set; }

        /// <summary>
        /// 会员手机号
        /// </summary>
        public string phone { get; set; }

        /// <summary>
        /// 会员状态 1正常 2临时冻结 3黑名单 4注销
        /// </summary>
        public int member_status { get; set; }

        public string nick_name { get; set; }


        /// <summary>
        /// 会员性别 1男 2女
        /// </summary>
        public int sex { get; set; }

        /// <summary>
        /// 会员积分
        /// </summary>
        public int score { get; set; }

        /// <summary>
        /// 会员等级代码
        /// </summary>
        public string level { get; set; }

        /// <summary>
        /// 会员等级描述
        /// </summary>
        public string level_desc { get; set; }
        
        /// <summary>
        /// 储值余额
        /// </summary>
        public decimal balance { get; set; }
        
        /// <summary>
        /// Birthday and both timestamps stay strings, so parsing and format checks fall to whoever
        /// reads them.
        /// </summary>
        public string birthday { get; set; }

        public string register_time { get; set; }
        public string update_time { get; set; }

        /// <summary>
        /// 脱敏 验证码
        /// </summary>
        public string MaskedUniqueNo { get; set; }
        
        /// <summary>
        /// 积分比例，设置为20：表示消费20元能够兑换1个积分。
        /// </summary>
        public decimal PointRatio { get; set; }
        /// <summary>
        /// 每次抵扣的积分换算为金额后的显示金额
        /// </summary>
        public decimal PointAmt { get; set; }
        /// <summary>
        /// 使用门槛积分
        /// </summary>
        public int UseThreshold { get; set; }
        /// <summary>
        /// 积分抵扣 1元对应的积分数，取值为0-100之间。若设置为50，表示1元等于50积分，可用于抵扣；该值为0时表示积分不可用于抵扣。
        /// </summary>
        public decimal AmtValue { get; set; }
        /// <summary>
        /// 积分抵扣 单笔可用积分数
        /// </summary>
        public int ScoreUseLimit { get; set; }
        /// <summary>
        /// 积分叠加数倍数
        /// </summary>
        public int SuperposeLimit { get; set; }
        /// <summary>
        /// 积分赠送 金额数门槛，取值为0-10000之间
        /// </summary>
        public int Threshold { get; set; }
        /// <summary>
        /// 积分赠送 金额数门槛，取值为0-10000之间
        /// </summary>
        public int GiveScore { get; set; }

        /// <summary>
        /// 成长值叠加数倍数
        /// </summary>
        public int ExperienceSuperposeLimit { get; set; }
        /// <summary>
        /// 消费满足成长值赠送门槛
        /// </summary>
        public int ExperienceThreshold { get; set; }
        /// <summary>
        /// 成长值赠送值
        /// </summary>
        public int GiveExperience { get; set; }
        /// <summary>
        /// 实体卡
        /// </summary>
        public string PhysicalCardNo { get; set; }

    }
}
