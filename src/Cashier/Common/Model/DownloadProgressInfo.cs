using System;

namespace Cashier.Common.Model
{
    /// <summary>
    /// The MB values divide by 1024*1024 and round to two places, so 1,572,864 bytes gives 1.5.
    /// Percentage is stored separately, not derived from the byte counts.
    /// </summary>
    public class DownloadProgressInfo
    {
        /// <summary>
        /// 已接收字节数
        /// </summary>
        public long BytesReceived { get; set; }

        /// <summary>
        /// 总字节数
        /// </summary>
        public long TotalBytes { get; set; }

        /// <summary>
        /// 进度百分比 (0-100)
        /// </summary>
        public int Percentage { get; set; }

        /// <summary>
        /// 已接收MB数
        /// </summary>
        public double ReceivedMB => Math.Round(BytesReceived / 1024.0 / 1024.0, 2);

        /// <summary>
        /// 总MB数
        /// </summary>
        public double TotalMB => Math.Round(TotalBytes / 1024.0 / 1024.0, 2);
    }
}
