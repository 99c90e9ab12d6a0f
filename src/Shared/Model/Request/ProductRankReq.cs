namespace Shared.Model.Request
{
    /// <summary>
    /// Shares ProductCategoryRankReq's paging and sort fields but has no categoryLevel.
    /// </summary>
    public class ProductRankReq
    {
        /// <summary>
        /// 門店ID
        /// </summary>
        public string storeId { get; set; }
        /// <summary>
        /// 自然日的开始时间 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string startTime { get; set; }
        /// <summary>
        /// 自然日的结束时间 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string endTime { get; set; }
        /// <summary>
        /// Defaults to false when unset; orderColumn is a free string, unchecked against the listed
        /// columns.
        /// </summary>
        public bool isAsc { get; set; }
        /// <summary>
        /// 各字段说明： productName：商品名称 netSalesAmt:实收金融 refundNum:退货数量 saleNum:商品数量
        /// </summary>
        public string orderColumn { get; set; }
        /// <summary>
        /// 当前页数
        /// </summary>
        public int pageNum { get; set; }
        /// <summary>
        /// 每一页的数量
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 商品类型 product-商品 activity-活动
        /// </summary>
        public string productType { get; set; }
        
    }
}
