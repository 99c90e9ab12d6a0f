using System.Collections.Generic;

namespace Shared.Model.Response
{
    /// <summary>
    /// One page of category ranks; isLastPage is an int, not a bool. slideList is null when the
    /// reply omits it.
    /// </summary>
    public class ProductCategoryRankResp
    {
        public int count { get; set; }
        public int isLastPage { get; set; }
        /// <summary>
        /// 搜索结果集合
        /// </summary>
        public List<ProductCategoryRank> slideList { get; set; }
    }

    /// <summary>
    /// Proportions arrive from the server; nothing here recomputes them.
    /// </summary>
    public class ProductCategoryRank
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        public string productName { get; set; }
        /// <summary>
        /// 商品分类id
        /// </summary>
        public string categoryId { get; set; }
        /// <summary>
        /// 商品分类名称
        /// </summary>
        public string categoryName { get; set; }
        /// <summary>
        /// 实收金额	
        /// </summary>
        public decimal netSalesAmt { get; set; }
        /// <summary>
        /// 营业额	
        /// </summary>
        public decimal netSalesAmtProp { get; set; }
    }
}
