using Newtonsoft.Json;


namespace Shared.Model.Request
{
    /// <summary>
    /// Dates are plain strings; nothing here checks their format or that start precedes end.
    /// </summary>
    public class CashierSaleReq
    {
        /// <summary>
        /// 门店Id
        /// </summary>
        public long storeId { get; set; }
        /// <summary>
        /// 租户Id
        /// </summary>
        public long tenantId { get; set; }
        /// <summary>
        /// 收银员id
        /// </summary>
        public string cashierId { get; set; }
        /// <summary>
        /// 自然日开始时间
        /// </summary>
        public string startDateTime { get; set; }
        /// <summary>
        /// 自然日结束时间
        /// </summary>
        public string endDateTime { get; set; }
        /// <summary>
        /// Left unset, pageNum and pageSize go out as 0.
        /// </summary>
        public int pageNum { get; set; }
        /// <summary>
        /// 每页显示多少条记录
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 接口列表
        /// </summary>
        public string included { get; set; }
    }
}
