namespace Order.Main.Models.Entities
{
    /// <summary>
    /// Plain property bag. Unlike the order models, it has no change-notification attribute.
    /// </summary>
    public class ChileProductModel
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// 实售数量
        /// </summary>
        public decimal SaleQuantity { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// 售卖商品码
        /// </summary>
        public string ProductSaleNo { get; set; }

        /// <summary>
        /// 商品id
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 规格id
        /// </summary>
        public string SpecId { get; set; }
    }
}
