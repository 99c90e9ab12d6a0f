namespace Product.Model.Stock
{
    /// <summary>
    /// 单商品入库返回数据
    /// </summary>
    public class BatchWarehouseInData
    {
        /// <summary>
        /// 入库单
        /// </summary>
        public InvStockin InvStockin { get; set; }
    }
}
