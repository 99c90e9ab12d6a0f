/*
 * Request data pairing a list of product ids with one ProductStatusType value for a batch status
 * change.
 */
using Product.Core.Enums;
using System.Collections.Generic;

namespace Product.Core.Models.Request
{
    public class OpenBatchUpdateStatusReq
    {
        /// <summary>
        /// 商品Id列表
        /// </summary>
        public List<long> productIds;
        public ProductStatusType pStatus;
    }
}
