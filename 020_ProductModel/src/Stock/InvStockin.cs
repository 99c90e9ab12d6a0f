namespace Product.Model.Stock
{
    /// <summary>
    /// 入库单. Deserialised from the stock-in reply, matching keys case-insensitively.
    /// </summary>
    public class InvStockin
    {
        /// <summary>
        /// 入库单Id
        /// </summary>
        public long Id { get; set; }
    }
}
