namespace Product.Model.Stock
{
    /// <summary>
    /// 入库单，由入库接口的返回反序列化得到，键名不区分大小写
    /// </summary>
    public class InvStockin
    {
        /// <summary>
        /// 入库单Id
        /// </summary>
        public long Id { get; set; }
    }
}
