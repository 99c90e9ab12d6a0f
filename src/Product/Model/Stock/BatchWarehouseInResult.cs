/*
 * Reply to a single-product stock-in, with the created stock-in record wrapped in Data.
 */
namespace Product.Model.Stock
{
    /// <summary>
    /// 单商品入库结果：Code 为 "00" 表示入库成功
    /// </summary>
    public class BatchWarehouseInResult
    {
        public string Code { get; set; }
        public string Msg { get; set; }
        /// <summary>
        /// The new receipt's id is reached through Data.InvStockin.Id; Data may be absent when Code
        /// is not "00".
        /// </summary>
        public BatchWarehouseInData Data { get; set; }
    }
}
