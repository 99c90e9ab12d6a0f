namespace Cashier.Service.DataSync.Download
{
    /// <summary>
    /// 下载回调结果
    /// </summary>
    public class DownloadCallbackArgs
    {
        /// <summary>
        /// 下载数据名
        /// </summary>
        public string DataName { get; set; }

        /// <summary>
        /// 是否下载成功
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// 下载完成的数量
        /// </summary>
        public int CompletedCount { get; set; }

        /// <summary>
        /// 下载总数量
        /// </summary>
        public int TotalCount { get; set; }

        /// <summary>
        /// （当下载数量超过上传下载数量限制时，)当前批次索引（从1开始)
        /// </summary>
        public int BatchIndex { get; set; }

        /// <summary>
        /// （当下载数量超过上传下载数量限制时，)需要多少批次才能下载完一个原始批次
        /// </summary>
        public int Batches { get; set; }

        /// <summary>
        /// （当下载数量超过上传下载数量限制时，)是不是多批次下载
        /// </summary>
        public bool IsMultiBatch => Batches > 1;

        /// <summary>
        /// 本次下载总耗时（单位:ms）
        /// </summary>
        public int EllapsedMilliseconds { get; set; }
    }
}
