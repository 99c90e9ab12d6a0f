using System;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// Key/value detail row with an optional link. Rows sharing a masterId form one set, and
    /// DeleteFlag marks a row as removed.
    /// </summary>
    public class PosPayModelDetail
    {
        /// <summary>
        /// 租户ID
        /// </summary>
        public string tenantId { get; set; }
        /// <summary>
        /// 关键字
        /// </summary>
        public string masterId { get; set; }
        /// <summary>
        /// key关键字
        /// </summary>
        public string pdKey { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public string pdValue { get; set; }
        /// <summary>
        /// 链接
        /// </summary>
        public string pdUrl { get; set; }
        /// <summary>
        /// 删除标识
        /// </summary>
        public Boolean DeleteFlag { get; set; }
    }
}
