/*
 * Two plain data shapes: a parent id with its list of contacted child products, and a minimal bar
 * code and name pair that AiProduct inherits.
 */
using Infrastructure.DTO.Product;
using Prism.Mvvm;
using System.Collections.Generic;

namespace Cashier.Model.Product
{
    public class ChildrenContactedProduct
    {
        /// <summary>
        /// 自增id
        /// </summary>
        public long ParentId { get; set; }

        /// <summary>
        /// 子节点商品
        /// </summary>
        public List<ContactedProductDto> Children { get; set; }
    }

    public class CodeNameProduct
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string BarCode { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string ProductName { get; set; }
    }
}
