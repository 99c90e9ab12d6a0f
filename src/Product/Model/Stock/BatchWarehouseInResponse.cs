/*
 * Adds the InboundResponse payload to the ProductResBase fields of a batch purchase reply.
 */
using Product.Model.Response;

namespace Product.Model.Stock
{
    /// <summary>
    /// 批次的时候提交采购单返回类
    /// </summary>
    public class BatchWarehouseInResponse : ProductResBase
    {
        public InboundResponse InboundResponse { get; set; }
    }
}
