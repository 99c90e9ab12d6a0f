using System.Collections.Generic;

namespace Shared.Model.Response
{
    /// <summary>
    /// Counts such as lossInvProductNum and zeroInvProductNum are decimal, not int. invPropList is
    /// null when the reply omits it.
    /// </summary>
    public class InvOverViewResp
    {
        /// <summary>
        /// 库存成本
        /// </summary>
        public decimal invCost { get; set; }
        /// <summary>
        /// 商品库存属性查询
        /// </summary>
        public List<ProductInvPropDto> invPropList { get; set; }
        /// <summary>
        /// 库存数量
        /// </summary>
        public decimal invQuantity { get; set; }
        /// <summary>
        /// 亏损商品数
        /// </summary>
        public decimal lossInvProductNum { get; set; }
        /// <summary>
        /// 商品实时售价总价(售价合计)
        /// </summary>
        public decimal totalPrice { get; set; }
        /// <summary>
        /// 损耗数量
        /// </summary>
        public decimal wasteQuantity { get; set; }
        /// <summary>
        /// 零库存商品数
        /// </summary>
        public decimal zeroInvProductNum { get; set; }
    }

    /// <summary>
    /// productType is a string while ptype is an int, so compare productType codes as text.
    /// Proportions arrive ready-made and are never recomputed here.
    /// </summary>
    public class ProductInvPropDto
    {
        /// <summary>
        /// 库存数量
        /// </summary>
        public decimal invQuantity { get; set; }
        /// <summary>
        /// 库存数量占比
        /// </summary>
        public decimal invQuantityProp { get; set; }
        /// <summary>
        /// 库存属性 0出售库存,1损耗库存
        /// </summary>
        public string productType { get; set; }
        /// <summary>
        /// 库存属性说明
        /// </summary>
        public string productTypeName { get; set; }
        /// <summary>
        /// 传入的类型值
        /// </summary>
        public int ptype { get; set; }
    }
}
