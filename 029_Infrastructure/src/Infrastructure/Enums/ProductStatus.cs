namespace Infrastructure.Enums
{
    /// <summary>
    /// 商品状态
    /// </summary>
    public enum ProductStatus
    {
        /// <summary>
        /// 暂停
        /// </summary>
        Suspended = 0,
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 1,
        /// <summary>
        /// 淘汰
        /// </summary>
        Eliminated = 2,
        /// <summary>
        /// 新品
        /// </summary>
        New = 3,
        /// <summary>
        /// 禁止采购
        /// </summary>
        PurchaseDisabled = 4,
        /// <summary>
        /// 禁止销售
        /// </summary>
        SaleDisabled = 5,
        /// <summary>
        /// 删除
        /// </summary>
        Deleted = 99,
        Destroyed,
        Down,
        Eliminate,
        InApproval,
        Lower,
        None,
        On,
        Shelves,
        Suspension,
        UnStepDone,
        Up,
        /// <summary>
        /// 已淘汰，同 Eliminated
        /// </summary>
        StatusObso = Eliminated,
        /// <summary>
        /// 已停售，同 SaleDisabled
        /// </summary>
        StatusStop = SaleDisabled,
        /// <summary>
        /// 未上架或已下架，同 Suspended
        /// </summary>
        StatusDown = Suspended,
        StatusUp = Normal,
        StatusInit = PurchaseDisabled
    }
}
