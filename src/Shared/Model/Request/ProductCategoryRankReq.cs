namespace Shared.Model.Request
{
    /// <summary>
    /// storeId is a string here, unlike the long in BusinessReq and CashierSaleReq.
    /// </summary>
    public class ProductCategoryRankReq
    {
        /// <summary>
        /// 商品分类等级
        /// </summary>
        public string categoryLevel { get; set; }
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
        /// An unset isAsc sends false. orderColumn is a free string; nothing here checks it against
        /// the listed columns.
        /// </summary>
        public bool isAsc { get; set; }
        /// <summary>
        /// 各字段说明：  categoryName：商品名称 netSalesAmt:实收金融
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
