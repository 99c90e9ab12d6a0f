namespace Cashier.Model.Enums
{
    /// <summary>
    /// 订单业务类型（数据库 businessType 字段，生成单号时补足两位）
    /// </summary>
    public enum TradeOrderType
    {
        /// <summary>
        /// 全部（仅用于查询，不写入订单）
        /// </summary>
        All = -1,
        /// <summary>
        /// 销售
        /// </summary>
        Sale = 0
    }
}
