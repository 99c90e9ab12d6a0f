namespace Cashier.Common.Enums
{
    /// <summary>
    /// 支付流水的支付方式编码（Code 即流水的 PmSign，与 PmSignType 的两位编码一致）
    /// </summary>
    public enum PmsignEnum
    {
        /// <summary>
        /// 空PmSign
        /// </summary>
        [EnumMeta(Name = "空", Code = "")]
        Charge,

        /// <summary>
        /// 现金支付
        /// </summary>
        [EnumMeta(Name = "现金支付", Code = "02")]
        Cash,

        /// <summary>
        /// 大麦卡
        /// </summary>
        [EnumMeta(Name = "大麦卡", Code = "17")]
        TheCard
    }
}
