namespace Member.Share.Models
{
    /// <summary>
    /// One payment method as configured for a store. PmReception, PmBackstage and PmRecharge choose
    /// where it may be offered: checkout, back office or member recharge. PmIntegral and
    /// PmNetReceipts choose whether paying with it counts toward points and account balance. Some
    /// notes below describe T/F or 0/1 codes, but BuiltIn, DeleteFlag, Enabled and Pro are bools
    /// here and hold only two states. There are no JsonProperty attributes, so JSON keys are
    /// matched by property name.
    /// </summary>
    public class MemberPosPayMode
    {
        /// <summary>
        /// ID
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 品牌集团id
        /// </summary>
        public long BrandGroupId { get; set; }
        /// <summary>
        /// 租户ID
        /// </summary>
        public long TenantId { get; set; }
        /// <summary>
        /// 品牌id
        /// </summary>
        public long MasterId { get; set; }
        /// <summary>
        /// 门店ID
        /// </summary>
        public long StoreId { get; set; }
        /// <summary>
        /// 支付方式编码
        /// </summary>
        public string PmSign { get; set; }
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PmName { get; set; }
        /// <summary>
        /// 应用于前台收银
        /// </summary>
        public bool PmReception { get; set; }
        /// <summary>
        /// 应用于后台
        /// </summary>
        public bool PmBackstage { get; set; }
        /// <summary>
        /// 应用于会员储值
        /// </summary>
        public bool PmRecharge { get; set; }
        /// <summary>
        /// 计算积分
        /// </summary>
        public bool PmIntegral { get; set; }
        /// <summary>
        /// 计算账户余额
        /// </summary>
        public bool PmNetReceipts { get; set; }
        /// <summary>
        /// 支付方式图片
        /// </summary>
        public string PmImg { get; set; }
        /// <summary>
        /// 是否内置(T是F否)
        /// </summary>
        public bool BuiltIn { get; set; }
        /// <summary>
        /// 是否已删除(T是F否)
        /// </summary>
        public bool DeleteFlag { get; set; }
        /// <summary>
        /// 是否启用(T是F否)
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// 是否打开钱箱(T是F否)
        /// </summary>
        public bool OpenCashBox { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// 支付模式。false:直连模式，0：public_key直连,1:平台模式true：平台模式 设为不可见
        /// </summary>
        public bool Pro { get; set; }
        /// <summary>
        /// 副卡支付方式,false:非副卡,true:副卡
        /// </summary>
        public bool SecondaryCard { get; set; }
        /// <summary>
        /// 顺序
        /// </summary>
        public int Sort { get; set; }
        /// <summary>
        /// 全部门店是否同步应用(0-全部门店不应用，1-全部门店应用)
        /// </summary>
        public int StandId { get; set; }
        /// <summary>
        /// 门店适用范围: 0-部分门店, 1-全部门店
        /// </summary>
        public int StoreScope { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUser { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateDate { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifyUser { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public string ModifyDate { get; set; }
        /// <summary>
        /// 可收金额
        /// </summary>
        public decimal ReceivableMoney { get; set; }
    }
}
