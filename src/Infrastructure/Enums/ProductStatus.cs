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
        InApproval,
        Lower,
        None,
        UnStepDone,
        StatusInit = PurchaseDisabled
    }
}
