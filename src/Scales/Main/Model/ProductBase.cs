using System;

namespace Scales.Main.Model
{
    /// <summary>
    /// 商品基类
    /// </summary>
    public class ProductBase
    {
        /// <summary>
        /// 租户ID
        /// </summary>
        public long TenantId { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUser { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// 更新人
        /// </summary>
        public string ModifyUser { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime ModifyDate { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 数据来源 1-总部，2-服务中心，3-门店
        /// </summary>
        public int Source { get; set; }
    }
}
