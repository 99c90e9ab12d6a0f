using System.Collections.Generic;

namespace Product.Model.Stock
{
    /// <summary>
    /// 批次的时候提交采购单请求类
    /// </summary>
    public class BatchWarehouseInPara
    {
        /// <summary>
        /// 业务类型
        /// </summary>
        public int businessType { get; set; }
        /// <summary>
        /// 操作类型
        /// </summary>
        public int operateType { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 供应商Id
        /// </summary>
        public long supplierId { get; set; }
        /// <summary>
        /// Lines of the stock-in. Every InboundVo is posted as it stands.
        /// </summary>
        public List<InboundVo> inboundList { get; set; }
    }
    /// <summary>
    /// Quantity, produced date and purchase price are text, so the values reach the request in
    /// whatever format the caller supplies.
    /// </summary>
    public class InboundVo
    {
        /// <summary>
        /// 入库数量
        /// </summary>
        public string inboundQuantity { get; set; }
        /// <summary>
        /// 生产日期
        /// </summary>
        public string producedDate { get; set; }
        /// <summary>
        /// productId and productSpecId are non-nullable, so unset ids go out as 0.
        /// </summary>
        public long productId { get; set; }
        public long productSpecId { get; set; }
        /// <summary>
        /// 进价
        /// </summary>
        public string purchasePrice { get; set; }
    }
}
