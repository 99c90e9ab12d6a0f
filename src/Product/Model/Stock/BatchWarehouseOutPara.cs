/*
 * Request model for a batch stock-out. One business type, operate type and remark cover every
 * entry in outboundList, and each entry names a product, spec, batch and quantity.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Product.Model.Stock
{
    public class BatchWarehouseOutPara
    {
        public int businessType { get; set; }
        public int operateType { get; set; }
        public string remark { get; set; }
        public List<OutboundVo> outboundList { get; set; }
    }

    public class OutboundVo
    {
        public string invBatchNo { get; set; }
        /// <summary>
        /// The quantity is carried as text, so any parsing or checking is left to whoever fills or
        /// reads it.
        /// </summary>
        public string outboundQuantity { get; set; }
        public long productId { get; set; }
        public long productSpecId { get; set; }
    }

}
