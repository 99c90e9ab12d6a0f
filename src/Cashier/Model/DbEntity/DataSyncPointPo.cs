using System;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 数据同步点，每个数据编码一行
    /// </summary>
    public class DataSyncPointPo
    {
        public long Id { get; set; }

        /// <summary>
        /// 数据编码
        /// </summary>
        public string DataCode { get; set; }

        /// <summary>
        /// 上次同步时间（服务端时间）
        /// </summary>
        public DateTime LastSync { get; set; }

        /// <summary>
        /// 上次同步数据内容的hash
        /// </summary>
        public string LastHash { get; set; }

        public DateTime CreateTime { get; set; }

        public DateTime ModifyTime { get; set; }
    }
}
