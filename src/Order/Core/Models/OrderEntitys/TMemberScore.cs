using CsvHelper.Configuration.Attributes;
using Order.Infrastructure.Attr;

namespace Order.Core.Models.OrderEntitys
{
    /// <summary>
    /// 会员积分变动表
    /// </summary>
    [DownloadDataMetaAttribute(TableName = "t_member_score")]
    public class TMemberScore : OrderBase
    {
        /// <summary>
        /// ID
        /// </summary>
        [Name("id")]
        public long Id { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        [Name("storeCode")]
        public string StoreCode { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        [Name("storeName")]
        public string StoreName { get; set; }
        /// <summary>
        /// 收钱吧商户编码
        /// </summary>
        [Name("lcpayMerchantNo")]
        public string LcpayMerchantNo { get; set; }
        /// <summary>
        /// 收钱吧终端编码
        /// </summary>
        [Name("lcpayTerminalNo")]
        public string LcpayTerminalNo { get; set; }
        /// <summary>
        /// 终端机号
        /// </summary>
        [Name("posNo")]
        public string PosNo { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        [Name("memberNo")]
        public string MemberNo { get; set; }
        /// <summary>
        /// 消费者手机号
        /// </summary>
        [Name("consumerPhone")]
        public string ConsumerPhone { get; set; }
        /// <summary>
        /// 消费者姓名
        /// </summary>
        [Name("consumerName")]
        public string ConsumerName { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        [Name("orderNo")]
        public string OrderNo { get; set; }
        /// <summary>
        /// 支付流水号
        /// </summary>
        [Name("payFlowNo")]
        public string PayFlowNo { get; set; }
        /// <summary>
        /// 退款支付流水号
        /// </summary>
        [Name("refundPayFlowNo")]
        public string RefundPayFlowNo { get; set; }
        /// <summary>
        /// 积分类型
        /// </summary>
        [Name("scoreType")]
        public int ScoreType { get; set; }
        /// <summary>
        /// 变动类型
        /// </summary>
        [Name("changeType")]
        public int ChangeType { get; set; }
        /// <summary>
        /// 变动积分
        /// </summary>
        [Name("changeScore")]
        public decimal ChangeScore { get; set; }
        /// <summary>
        /// 变动后剩余积分
        /// </summary>
        [Name("remainScore")]
        public decimal RemainScore { get; set; }
        /// <summary>
        /// 积分抵扣金额
        /// </summary>
        [Name("deductAmt")]
        public decimal DeductAmt { get; set; }
        /// <summary>
        /// 退积分
        /// </summary>
        [Name("refundScore")]
        public decimal RefundScore { get; set; }
        /// <summary>
        /// 变动日期
        /// </summary>
        [Name("changeDate")]
        public string ChangeDate { get; set; }
        /// <summary>
        /// 变动时间
        /// </summary>
        [Name("changeTime")]
        public string ChangeTime { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [Name("remark")]
        public string Remark { get; set; }
        /// <summary>
        /// 是否归还（0：未归还、1：已归还、2：部分归还）
        /// </summary>
        [Name("returnStatus")]
        public int ReturnStatus { get; set; }
        /// <summary>
        /// 创建者
        /// </summary>
        [Name("createUser")]
        public string CreateUser { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [Name("createDate")]
        public string CreateDate { get; set; }
        /// <summary>
        /// 更新者
        /// </summary>
        [Name("modifyUser")]
        public string ModifyUser { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        [Name("modifyDate")]
        public string ModifyDate { get; set; }
    }
}
