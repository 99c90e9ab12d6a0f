using System;

namespace Product.Infrastructure.Attr
{
    /// <summary>
    /// 商品库实体对应的数据表及下载文件
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class DownloadDataMetaAttribute : Attribute
    {
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 下载文件名
        /// </summary>
        public string FileName { get; set; }
    }
}
