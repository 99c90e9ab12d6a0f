namespace Cashier.Dtos.Order
{
    /// <summary>
    /// One points change for a member. ChangeScore is signed and RemainScore is the balance after
    /// the change, so the earlier balance is RemainScore minus ChangeScore: 100 left after a change
    /// of +20 means 80 before. ScoreType codes 10, 20 and 30 are stored as 0 in the database, per
    /// its comment. ReturnStatus stays 0 until the record is sent back to the server. Scores are
    /// decimals here but an int on SymeDorOrderDto.MemberPoints.
    /// </summary>
    public class TMemberScoreDto : OrderBaseEntityDto
    {
        /// <summary>
        /// 超2LCPAY 商户号
        /// </summary>
        public string LcpayMerchantNo { get; set; }

        /// <summary>
        /// 商户终端机号
        /// </summary>
        public string LcpayTerminalNo { get; set; }

        /// <summary>
        /// 会员账号
        /// </summary>
        public string MemberNo { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string ConsumerPhone { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string ConsumerName { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 流水编号
        /// 使用积分兑换时为Null
        /// </summary>
        public string PayFlowNo { get; set; }

        /// <summary>
        /// 退单流水号
        /// 退货时取 退单流水号
        /// 否则为Null
        /// </summary>
        public string RefundPayFlowNo { get; set; }

        /// <summary>
        /// 积分类型: 消费积分(10),兑换专区积分(20),注册积分(30)注:数据库中为0
        /// </summary>
        public int ScoreType { get; set; }

        /// <summary>
        /// 积分变更类型: 消费增加(1),账户兑换(4),注册积分(5),三期抵扣积分返还(6)
        /// </summary>
        public int ChangeType { get; set; }

        /// <summary>
        /// 实际增加或减少的积分
        /// </summary>
        public decimal ChangeScore { get; set; }

        /// <summary>
        /// 当前积分:更新后的积分
        /// </summary>
        public decimal RemainScore { get; set; }

        /// <summary>
        /// 抵扣金额
        /// </summary>
        public decimal DeductAmt { get; set; }

        /// <summary>
        /// 退单扣积分
        /// 如果整单退货，包含使用积分抵扣的退款及整订单兑换的积分退款
        /// </summary>
        public decimal RefundScore { get; set; }

        /// <summary>
        /// 积分变更时间
        /// </summary>
        public string ChangeDate { get; set; }

        /// <summary>
        /// 积分变更时间
        /// </summary>
        public string ChangeTime { get; set; }

        /// <summary>
        ///备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 是否已传回超值通服务端: 未回传(0) 已回传(1)
        /// </summary>
        public int ReturnStatus { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUser { get; set; }

        /// <summary>
        /// 更新人
        /// </summary>
        public string CreateDate { get; set; }

        /// <summary>
        /// ModifyUser and ModifyDate are plain strings, like the other audit fields.
        /// </summary>
        public string ModifyUser { get; set; }

        public string ModifyDate { get; set; }
    }
}
