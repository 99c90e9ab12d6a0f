namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 库存商品信息
    /// </summary>
    public class ProductStockDto
    {
        /// <summary>
        /// 库存表名
        /// </summary>
        public const string TableName = "pos_product_inventory";

        /// <summary>
        /// 库存表编号
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 租户编号
        /// </summary>
        public long StoreId { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public long ProductId { get; set; }

        /// <summary>
        /// 规格编号
        /// </summary>
        public long SpecId { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// 商品覆盖图
        /// </summary>
        public string CoverImageAddress { get; set; }

        /// <summary>
        /// 库存数量
        /// </summary>
        public decimal InvQuantity { get; set; }

        /// <summary>
        /// 平均进价
        /// </summary>
        public decimal AvgPurchasePrice { get; set; }

        /// <summary>
        /// 上次进价
        /// </summary>
        public decimal LastPurchasePrice { get; set; }

        /// <summary>
        /// 数据状态 非零正常 0删除
        /// </summary>
        public int DataStatus { get; set; }
    }
}
