namespace Infrastructure.Enums
{
    /// <summary>
    /// 主管类型
    /// </summary>
    public enum ManagerType
    {
        /// <summary>
        /// 销售\购物车交单
        /// </summary>
        Sale = 0,
        /// <summary>
        /// 代售交单
        /// </summary>
        Consignment = 1,
        /// <summary>
        /// 挂单操作
        /// </summary>
        Pool = 2,

        /// <summary>
        /// 修整折扣单操作
        /// </summary>
        DiscountRate = 3
    }
}
