/*
 * Extracts the Updater folder of an upgrade zip into the Updater folder beside the running
 * program, overwriting existing files, and reports whether any file was written. Entry paths are
 * normalised to forward slashes, filtered by prefix, and each target is resolved to a full path
 * and checked against the destination root. Any exception is logged and turned into false.
 */
using MiveDor.Cashier.Common;
using NLog;
using System;
using System.IO;
using System.IO.Compression;

namespace Cashier.Service.Common.Upgrade
{
    /// <summary>
    /// 升级包解压：先把升级包里的升级程序（Updater 目录）解压出来，替换本地的升级程序，
    /// 再由新的升级程序完成主程序的升级
    /// </summary>
    public class UpgradeDecompression
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 把升级包（zip）中 Updater 目录下的文件解压到程序目录下的 Updater 目录，覆盖已有文件。
        /// 包里没有升级程序或解压失败时返回 false
        /// </summary>
        /// <param name="zipPath">升级包路径</param>
        public bool DecompressUpdate(string zipPath)
        {
            try
            {
                if (!File.Exists(zipPath))
                {
                    _logger.Info($"升级包不存在：{zipPath}");
                    return false;
                }

                var destRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GlobalConst.UpdaterDirectory));
                // The trailing separator keeps the StartsWith check from accepting a sibling
                // folder whose name merely begins with the same text.
                if (!destRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    destRoot += Path.DirectorySeparatorChar;
                }
                // Forward slash because entry keys are normalised to '/' just below.
                var prefix = GlobalConst.UpdaterDirectory + "/";
                var count = 0;
                using (var archive = ZipFile.OpenRead(zipPath))
                {
                    foreach (var entry in archive.Entries)
                    {
                        var key = entry.FullName.Replace('\\', '/');
                        // Skips entries outside the folder and the bare folder entry itself, whose
                        // key equals the prefix exactly.
                        if (!key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || key.Length == prefix.Length)
                        {
                            continue;
                        }

                        // Entries that would land outside the Updater folder (e.g. "Updater/../x") are skipped.
                        var destPath = Path.GetFullPath(Path.Combine(destRoot, key.Substring(prefix.Length)));
                        if (!destPath.StartsWith(destRoot, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        // Directory entries end with '/' and only create folders; they are not
                        // counted.
                        if (key.EndsWith("/"))
                        {
                            Directory.CreateDirectory(destPath);
                            continue;
                        }

                        // The parent folder must exist before ExtractToFile can write the file.
                        Directory.CreateDirectory(Path.GetDirectoryName(destPath));
                        entry.ExtractToFile(destPath, true);
                        count++;
                    }
                }

                _logger.Info($"升级包中解压出升级程序文件{count}个");
                // Only extracted files count, so a zip holding just empty folders returns false.
                return count > 0;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "解压升级程序失败");
                return false;
            }
        }
    }
}
