namespace Cashier.Model
{
    /// <summary>
    /// 经营分析饼图】收款方式分布/数——model
    /// </summary>
    public class DistributionOfReceipts
    {/// <summary>
     /// 付款方式
     /// </summary>
        public string Way { get; set; }
        /// <summary>
        /// 销售金额
        /// </summary>
        public string SalesAmount { get; set; }

        /// <summary>
        /// 退货金额(不含储值)
        /// </summary>
        public string ReturnAmount { get; set; }

        /// <summary>
        /// 净销售额
        /// </summary>
        public string NetRevenue { get; set; }

        /// <summary>
        /// 会员充值金额 == 储值卡
        /// </summary>
        public string MemberRechargeAmount { get; set; }
    }
    /// <summary>
    /// 【经营分析饼图】排行榜 model
    /// </summary>
    public class RankingModel
    {
        /// <summary>
        /// 排行
        /// </summary>
        public int Ranking { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 数量(重量)
        /// </summary>
        public string NumberOrWeight { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public string Amount { get; set; }

        /// <summary>
        /// 金额占比
        /// </summary>
        public string ProportionOfAmount { get; set; }
    }
}
