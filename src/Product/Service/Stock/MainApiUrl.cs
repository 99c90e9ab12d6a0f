namespace Product.Service.Stock
{
    /// <summary>
    /// Goods-server paths of the stock calls, joined to ApplicationConfig.GoodsAddress.
    /// </summary>
    public static class MainApiUrl
    {
        /// <summary>
        /// 供应商列表
        /// </summary>
        public const string MainApiUrl_Supplier = "/open/inventory/supplier/list";

        /// <summary>
        /// 创建供应商
        /// </summary>
        public const string MainApiUrl_SupplierCreate = "/open/inventory/supplier/save";

        /// <summary>
        /// 批量入库
        /// </summary>
        public const string MainApiUrl_InboundStock = "/open/inventory/inbound/batch";

        /// <summary>
        /// 批量出库
        /// </summary>
        public const string MainApiUrl_OutboundStock = "/open/inventory/outbound/batch";

        /// <summary>
        /// 批量报损
        /// </summary>
        public const string MainApiUrl_InvWaste = "/open/inventory/waste/batch";

        /// <summary>
        /// 批量盘点
        /// </summary>
        public const string MainApiUrl_InventoryCheck = "/open/inventory/check/batch";

        /// <summary>
        /// 库存批次列表
        /// </summary>
        public const string MainApiUrl_InventoryBatch = "/open/inventory/batch/list";

        /// <summary>
        /// 商品上次供应商
        /// </summary>
        public const string MainApiUrl_LastSupplier = "/open/inventory/supplier/last";
    }
}
