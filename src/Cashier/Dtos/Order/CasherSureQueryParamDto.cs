/*
 * Query filter for cashier-confirmed orders, with an order number, a string creation-time range
 * and paging values.
 */
namespace Cashier.Dtos.Order
{
    public class CasherSureQueryParamDto
    {
        public string OrderNo { get; set; }
        public bool IsAcceptResults { get; set; }
        public string OrderCreateStart { get; set; }
        public string OrderCreateEnd { get; set; }
        /// <summary>
        /// pageSize and pageIndex have no defaults, so values left unset arrive as 0.
        /// </summary>
        public int pageSize { get; set; }
        public int pageIndex { get; set; }
        /// <summary>
        /// 只在第一页查询总数据数量
        /// </summary>
        public bool countAtFirstPageOnly { get; set; }
        /// <summary>
        /// 增加QueryAll参数，true=包括已收款和撤销订单 false=仅未收款 
        /// </summary>
        public bool QueryAll { get; set; }
    }
}
