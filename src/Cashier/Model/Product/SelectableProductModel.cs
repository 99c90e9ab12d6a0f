/*
 * Product DTO with a check flag for list selection plus a separately held display name and price.
 */
using Infrastructure.DTO.Product;

namespace Cashier.Model.Product
{
    /// <summary>
    /// 用于商品列表选择, 继承ProductDto后续用不到转会
    /// </summary>
    public class SelectableProductModel : PosProductModelDto
    {
        public bool IsChecked { get; set; }

        public string RightName { get; set; }

        public decimal RightPrice { get; set; }
    }
}
