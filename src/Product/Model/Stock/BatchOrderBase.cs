/*
 * Generic header shared by batch stock documents: Data carries a per-document summary of type T
 * beside the creator, creation time, a quantity and a text total.
 */
using Cashier.Common.Share;
using System;

namespace Product.Model.Stock
{
    public class BatchOrderBase<T>
    {
        /// <summary>
        /// 入库单Id
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 表头统计数据
        /// </summary>
        public T Data { get; set; }
        public string CreateUserName { get; set; }
        public DateTime CreateDateTime { get; set; }
        public decimal Numb { get; set; }
        public string TotalPrice { get; set; }
    }
}
