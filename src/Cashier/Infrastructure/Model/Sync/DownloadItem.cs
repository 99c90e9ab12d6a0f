namespace Cashier.Infrastructure.Model.Sync
{
    /// <summary>
    /// Base for downloaded rows. modifyDate is a string, so any ordering by it needs parsing.
    /// </summary>
    public class DownloadItem
    {
        /// <summary>
        /// 对应接口的Id
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public string modifyDate { get; set; }
    }
}
