using System.Collections.Generic;

namespace Product.Model.Stock
{
    /// <summary>
    /// 批次的时候盘点请求类
    /// </summary>
    public class BatchWarehouseCheckPara
    {
        /// <summary>
        /// 盘点类型
        /// </summary>
        public string checkType { get; set; }
        /// <summary>
        /// The memo is free text. It is sent as null when unset, because no null handling is
        /// configured.
        /// </summary>
        public string invCheckMemo { get; set; }
        public List<InvCheckVo> invCheckList { get; set; }
    }
    /// <summary>
    /// One counted product. The counted amount and quantity are text, while the loss fields are
    /// nullable decimals and go out as JSON null when unset.
    /// </summary>
    public class InvCheckVo
    {
        /// <summary>
        /// 实际盘点金额
        /// </summary>
        public string checkAmount { get; set; }
        /// <summary>
        /// 实际盘点数量
        /// </summary>
        public string checkQuantity { get; set; }
        /// <summary>
        /// 亏损金额
        /// </summary>
        public decimal? lossAmount { get; set; }
        /// <summary>
        /// 亏损数量
        /// </summary>
        public decimal? lossNumber { get; set; }
        /// <summary>
        /// Both ids are non-nullable, so 0 is sent if they are unset.
        /// </summary>
        public long productId { get; set; }
        public long productSpecId { get; set; }
    }
}
