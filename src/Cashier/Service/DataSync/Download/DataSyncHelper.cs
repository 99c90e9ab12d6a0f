/*
 * Reads the DownloadDataMetaAttribute declared directly on a download entity type, not counting
 * inherited attributes; the download storer uses it for data codes and names. A type without the
 * attribute makes GetDataMeta throw ArgumentException.
 */
using Cashier.Infrastructure.Attr;
using System;

namespace Cashier.Service.DataSync.Download
{
    /// <summary>
    /// 数据同步助手
    /// </summary>
    public static class DataSyncHelper
    {
        /// <summary>
        /// 获取类指定的数据下载注解元数据
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static DownloadDataMetaAttribute GetDataMeta(Type type)
        {
            var attrs = type.GetCustomAttributes(typeof(DownloadDataMetaAttribute), false);
            if (attrs.Length == 0)
                throw new ArgumentException("下载的数据类型错误，缺少DataDownloadAttribute标识");

            return attrs[0] as DownloadDataMetaAttribute;
        }
    }
}
