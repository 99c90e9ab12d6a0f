using Product.Infrastructure.Enums;

namespace Product.Model.Stock
{
    /// <summary>
    /// 统计商品数据
    /// </summary>
    public class InOutStockTotalInfo
    {
        /// <summary>
        /// 库存商品ID 
        /// </summary>
        public string Id;

        /// <summary>
        /// 业务类型
        /// </summary>
        public BusinessTypeEnum businessTypeEnum;

        /// <summary>
        /// 商品数量
        /// </summary>
        public string ProductCategoryNum { get; set; } = "0";

        /// <summary>
        /// 商品数
        /// </summary>
        public string Total { get; set; } = "0";

        /// <summary>
        /// 出入库总成本
        /// </summary>
        public string TotalPrice { get; set; } = "0";
    }
}
