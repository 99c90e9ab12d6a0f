using System;

namespace Order.Infrastructure.Attr
{
    /// <summary>
    /// 订单库实体对应的数据表
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class DownloadDataMetaAttribute : Attribute
    {
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; }
    }
}
