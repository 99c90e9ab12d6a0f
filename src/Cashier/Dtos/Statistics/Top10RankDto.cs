namespace Cashier.Dtos.Statistics
{
    /// <summary>
    /// One ranking row. The row may stand for a product or a category, so RankId alone does not say
    /// which.
    /// </summary>
    public class Top10RankDto
    {
        /// <summary>
        /// 商品/品类Id
        /// </summary>
        public long RankId { get; set; }
        /// <summary>
        /// 商品/品类全称
        /// </summary>
        public string RankName { get; set; }
        /// <summary>
        /// 销售量
        /// </summary>
        public decimal Quantity { get; set; }
        /// <summary>
        /// 销售额
        /// </summary>
        public decimal Amount { get; set; }
    }
}
