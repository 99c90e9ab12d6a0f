using System.Collections.Generic;

namespace Product.Model.Stock
{
    /// <summary>
    /// 批次的时候报损请求类
    /// </summary>
    public class BatchWarehouseCancelPara
    {
        /// <summary>
        /// 报损单类型
        /// </summary>
        public string wasteType { get; set; }
        /// <summary>
        /// 报损备注
        /// </summary>
        public string wasteMemo { get; set; }
        /// <summary>
        /// 报损的商品列表
        /// </summary>
        public List<WasteVo> wasteList { get; set; }
    }

    /// <summary>
    /// One product in a loss report. The lower-case names are sent as the JSON keys unchanged.
    /// </summary>
    public class WasteVo
    {
        /// <summary>
        /// 报损数量
        /// </summary>
        public decimal breakageQuantity { get; set; }
        /// <summary>
        /// 批次号
        /// </summary>
        public string invBatchNo { get; set; }
        /// <summary>
        /// productId and productSpecId are non-nullable, so 0 is sent when they are unset.
        /// </summary>
        public long productId { get; set; }
        public long productSpecId { get; set; }
    }
}
