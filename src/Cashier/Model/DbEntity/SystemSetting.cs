using Cashier.Infrastructure.Attr;
using Cashier.Infrastructure.Model.Sync;
using System;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 系统配置数都是小数据类，直接采用直接更新方式，不能增量数据
    /// </summary>
    [DownloadDataMeta(DataCode = "SystemSetting", DataName = "系统配置", ApiPath = "system/setting/incremental/upload/list")]
    public class SystemSetting : DownloadItem
    {
        /// <summary>
        /// 租户Id
        /// </summary>
        public string tenantId { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 系统类型
        /// </summary>
        public string markId { get; set; }

        /// <summary>
        /// 父级Id
        /// </summary>
        public string parentId { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public int sysType { get; set; }

        /// <summary>
        /// 基础名称
        /// </summary>
        public string baseName { get; set; }

        /// <summary>
        /// 基础编码
        /// </summary>
        public string baseKey { get; set; }

        /// <summary>
        /// 基础值
        /// </summary>
        public string baseValue { get; set; }

        /// <summary>
        /// 展示顺序
        /// </summary>
        public int showNumber { get; set; }

        /// <summary>
        /// 标记类型
        /// </summary>
        public int markType { get; set; }

        /// <summary>
        /// 删除标识
        /// </summary>
        public Boolean DeleteFlag { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string createuser { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createDate { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string modifyuser { get; set; }
    }
}
