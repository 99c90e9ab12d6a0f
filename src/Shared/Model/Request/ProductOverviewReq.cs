namespace Shared.Model.Request
{
    /// <summary>
    /// Times are passed as text; nothing here validates their format or order.
    /// </summary>
    public class ProductOverviewReq
    {
        /// <summary>
        /// 自然日的开始时间 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string startTime { get; set; }
        /// <summary>
        /// 自然日的结束时间 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string endTime { get; set; }
        /// <summary>
        /// 門店ID
        /// </summary>
        public string storeId { get; set; }
    }
}
