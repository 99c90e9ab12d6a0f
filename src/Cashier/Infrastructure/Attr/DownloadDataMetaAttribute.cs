/*
 * Class attribute that tags a download data type with its code, display name, web API path and
 * scope; the scope is MerchantLevel unless set.
 */
using System;
using Cashier.Common.Enums;

namespace Cashier.Infrastructure.Attr
{
    /// <summary>
    /// Only one per class and not inherited, so each derived data class must carry its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class DownloadDataMetaAttribute : Attribute
    {
        /// <summary>
        /// 数据代码
        /// </summary>
        public string DataCode { get; set; }

        /// <summary>
        /// 数据名称
        /// </summary>
        public string DataName { get; set; }
        /// <summary>
        /// 下载数据的webapi地址
        /// </summary>
        public string ApiPath { get; set; }

        /// <summary>
        /// 数据范围作用域：总部级或门店级
        /// </summary>
        public EnumDataScope DataScope { get; set; } = EnumDataScope.MerchantLevel;
    }
}
