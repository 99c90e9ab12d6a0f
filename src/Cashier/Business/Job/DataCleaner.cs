/*
 * Deletes old files left by upgrades, backups, logs, receipt-print images and barcode-scale
 * transfers. Start logs and queues Clean on a background task. Clean calls CleanDir for each
 * directory and then walks the barcode-scale folders. CleanDir and the scale cleanup catch their
 * own errors, so one failing directory does not stop the others. The service reports itself as
 * started at all times and does nothing on restart or stop.
 */
using Cashier.Common.Extens;
using Cashier.Common.Util;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Invocation;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Cashier.Business.Job
{
    /// <summary>
    /// 数据清理器
    /// </summary>
    public class DataCleaner : IServiceManager
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public ServiceStatus Status => ServiceStatus.Started;

        public void Restart(Action onRestarted)
        {
        }

        public void Start(Action onStarted)
        {
            _logger.Info("数据清理器已启动");
            Task.Factory.StartNew(Clean);
        }

        private void Clean()
        {
            try
            {
                //清理输出目录上、下次更新增量包与备份
                CleanDir("upgrade", 1);
                CleanDir("UpgradeBackup", 1);
                CleanDir("data\\backup", 1);
                // Logs keep their 30 most recent files; the other directories keep only the newest
                // one.
                CleanDir("logs", 30);
                //清理图片打印图片目录
                CleanDir(@"temp\ReceiptPrint", 1);
                //清理条码秤数据
                CleanBarcodeScaleFiles();
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, "清理数据出错");
            }
        }
        
        /// <summary>
        /// Relative paths are resolved against the application directory. Files, not
        /// subdirectories, are ordered newest first by last write time, and all but the first
        /// keepLatestCount are deleted; a negative count is treated as zero. Example: five files
        /// and a count of 1 delete the four older ones. A missing directory is skipped.
        /// </summary>
        private static void CleanDir(string dir, int keepLatestCount)
        {
            try
            {
                var dirAbsolutePath = Path.IsPathRooted(dir) ? dir : FileUtil.GetAppAbsolutePath(dir);
                if (!Directory.Exists(dirAbsolutePath))
                {
                    return;
                }
                var info = new DirectoryInfo(dirAbsolutePath);
                var orderFiles = info
                    .GetFiles()
                    .OrderByDescending(o => o.LastWriteTime).ToList()
                    ;
                //start with index = keepLatestCount for skip latest files, only remove left
                for (var i = keepLatestCount >= 0 ? keepLatestCount : 0; i < orderFiles.Count(); i++)
                {
                    var file = orderFiles.ElementAt(i);
                    if (file.Exists)
                    {
                        file.Delete();
                        _logger.Info($"数据清理-删除文件：{file.FullName}，修改时间：{file.LastWriteTime.ToDateTimeString()}");
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, $"清理目录[{dir}]出错");
            }
        }

        public void Stop(Action onStopped)
        {
        }

        /// <summary>
        /// 清理条码秤目录下的历史数据
        /// </summary>
        private void CleanBarcodeScaleFiles()
        {
            try
            {
                //查找所有条码秤目录：$appDir\BarcodeScale\$regionIndex\
                var appPath = FileUtil.GetAppAbsolutePath("BarcodeScale");
                if (!Directory.Exists(appPath))
                {
                    return;
                }
                var scaleConfigAbsoluteDirs = Directory.GetDirectories(appPath);
                foreach (var scaleDir in scaleConfigAbsoluteDirs)
                {
                    //清理传秤数据，清理：$BarcodeScaleRegionDir\data 目录
                    var scaleDataDir = Path.Combine(scaleDir, "data");
                    // Log cleanup for a scale folder runs only when that folder has a data
                    // directory; the logs then keep their three newest files.
                    if (Directory.Exists(scaleDataDir))
                    {
                        // Data folders are ordered by name, not by date, and only the last three
                        // names are kept: five folders named 01 to 05 lose 01 and 02 together with
                        // their contents.
                        var dataDirs = Directory.GetDirectories(scaleDataDir).OrderBy(o => o).ToList();
                        if (dataDirs.Count > 3)
                        {
                            foreach (var item in dataDirs.Take(dataDirs.Count - 3))
                            {
                                Directory.Delete(item, true);
                                _logger.Debug("已删除条码秤传秤历史数据项：" + item);
                            }
                        }
                        //清理日志，清理：$BarcodeScaleRegionDir\log 目录
                        CleanDir(FileUtil.GetAppAbsolutePath(scaleDir, "log"), 3);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, "清理条码秤目录数据出错");
            }
        }
    }
}
