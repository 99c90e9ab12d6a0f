namespace Product.Model.Stock
{
    /// <summary>
    /// 单商品入库结果. Code "00" means the stock-in was accepted.
    /// </summary>
    public class BatchWarehouseInResult
    {
        public string Code { get; set; }
        public string Msg { get; set; }
        public BatchWarehouseInData Data { get; set; }
    }
}
