namespace Shared.Model.Request
{
    /// <summary>
    /// storeId and tenantId are long here, while the product requests carry storeId as a string.
    /// </summary>
    public class BusinessReq
    {
        /// <summary>
        /// 营业日开始时间
        /// </summary>
        public string startDateTime { get; set; }
        /// <summary>
        /// 营业日结束时间
        /// </summary>
        public string endDateTime { get; set; }
        /// <summary>
        /// 门店id
        /// </summary>
        public long storeId { get; set; }
        /// <summary>
        /// 租户Id
        /// </summary>
        public long tenantId { get; set; }
       /// <summary>
       /// 接口列表
       /// </summary>
        public string included { get; set; }
    }
}
