using System.Collections.Generic;

namespace Shared.Model.Response
{
    /// <summary>
    /// isLastPage is an int rather than a bool; compare its value.
    /// </summary>
    public class ProductRankResp
    {
        public int count { get; set; }
        public int isLastPage { get; set; }
        /// <summary>
        /// 搜索结果集合
        /// </summary>
        public List<ProductRank> slideList { get; set; }
    }

    /// <summary>
    /// Quantities and their proportions are decimal and come ready-made from the server; nothing
    /// here checks that proportions across slideList add up.
    /// </summary>
    public class ProductRank
    {
        /// <summary>
        /// 商品id
        /// </summary>
        public string productId { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string productName { get; set; }
        /// <summary>
        /// 实收金额	
        /// </summary>
        public decimal netSalesAmt { get; set; }
        /// <summary>
        /// 营业额	
        /// </summary>
        public decimal  netSalesAmtProp { get; set; }
        /// <summary>
        /// 退货数量
        /// </summary>
        public decimal refundNum { get; set; }
        /// <summary>
        /// 退货数量占比
        /// </summary>
        public decimal refundNumProp { get; set; }
        /// <summary>
        /// 售出数量
        /// </summary>
        public decimal saleNum { get; set; }
        /// <summary>
        /// 售出数量占比	
        /// </summary>
        public decimal saleNumProp { get; set; }
        
    }
}
