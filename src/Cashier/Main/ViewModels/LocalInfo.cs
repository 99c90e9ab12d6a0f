/*
 * Reports the free space on drive C in whole megabytes, or -1 when the drive cannot be read.
 */
using System;
using System.IO;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// 本机信息
    /// </summary>
    public static class LocalInfo
    {
        /// <summary>
        /// C 盘剩余空间（MB），读取失败返回 -1
        /// </summary>
        public static long GetDriveCFreeSpaceMB()
        {
            try
            {
                // Integer division truncates, e.g. 1,610,612,736 bytes gives 1536.
                return new DriveInfo("C").AvailableFreeSpace / 1024 / 1024;
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
