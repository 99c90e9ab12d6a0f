using System.Collections.Generic;
using Infrastructure.DTO.Product;

namespace Product.Model.Stock
{
    /// <summary>
    /// 单商品入库请求：Products 中的每个商品按相同的数量和价格入库
    /// </summary>
    public class BatchWarehouseInRequest
    {
        /// <summary>
        /// 入库数量
        /// </summary>
        public string StoreInNum { get; set; }
        /// <summary>
        /// 单据号
        /// </summary>
        public string DocNo { get; set; }
        /// <summary>
        /// 入库类型（所选类型的Id）
        /// </summary>
        public string SelectedItem { get; set; }
        /// <summary>
        /// 其他原因
        /// </summary>
        public string ortherReson { get; set; }
        /// <summary>
        /// 生产日期 yyyy-MM-dd
        /// </summary>
        public string ProduceDate { get; set; }
        /// <summary>
        /// 进价
        /// </summary>
        public decimal purPrice { get; set; }
        /// <summary>
        /// 供应商
        /// </summary>
        public ComboxItemModel Supplier { get; set; }
        /// <summary>
        /// 入库商品
        /// </summary>
        public List<ProductStockExtendDto> Products { get; set; }
    }
}
