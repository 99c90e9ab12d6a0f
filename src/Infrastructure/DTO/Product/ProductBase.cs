namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 商品基类
    /// </summary>
    public class ProductBase
    {
        /// <summary>
        /// 租户
        /// </summary>
        public long TenantId { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public string? CreateUser { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public string ModifyUser { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime ModifyDate { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public int Source { get; set; }
    }
}
