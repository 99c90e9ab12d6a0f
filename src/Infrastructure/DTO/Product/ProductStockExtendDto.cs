namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 扩展商品info返回对象
    /// </summary>
    public class ProductStockExtendDto : ProductInfoDto
    {
        /// <summary>
        /// 平均采购价
        /// </summary>
        public decimal AvgPurchasePrice { get; set; }

        /// <summary>
        /// 最新采购价
        /// </summary>
        public decimal LastPurchasePrice { get; set; }

        /// <summary>
        /// 批号
        /// </summary>
        public string BatchNo { get; set; }
    }
}
