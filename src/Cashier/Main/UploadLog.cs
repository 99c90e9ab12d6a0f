/*
 * Gathers recent application logs, all local database files and the scale plugin's recent logs,
 * copies them to a temporary folder, zips them and uploads the archive to OSS, then reports a
 * download link or a failure through the warning notice service. Upload picks the files on the
 * caller's thread and hands copying, zipping and uploading to a background task, so it returns
 * before they finish. The _isUploading flag covers both parts: it is set before the task starts
 * and cleared on each early return and in the task's finally block, so a call made while an upload
 * runs is ignored.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Main;
using Cashier.Main.Models;
using Infrastructure;
using Infrastructure.DTO.OSS;
using Infrastructure.Interfaces;
using Microsoft.Extensions.Configuration;
using NLog;
using Shared.Util.IO;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Cashier.Main
{
    public class UploadLog
    {
        private bool _isUploading = false;
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IWaringNotice _waringNotice;
        private readonly IOssService _ossService;
        /// <summary>
        /// The three source folders are resolved once, when the object is built, and logDir depends
        /// on the process working directory at that moment.
        /// </summary>
        private string logDir = Path.Combine(Directory.GetCurrentDirectory(), "logs");
        private string dbDir = FileUtil.GetAppDataPath(@"data\db");
        private string sfaiDir = Path.Combine(PathUtil.ApplicationDataRoaming(), "SFScalePlugin\\log");

        public UploadLog(IWaringNotice waringNotice, IOssService ossService)
        {
            _waringNotice     = waringNotice;
            _ossService    = ossService;
        }
        public void Upload(int day = 3)
        {
            if (_isUploading)
            {
                _logger.Warn("当前日志正在上传，忽略当前消息");
                return;
            }
            _logger.Warn("开始执行日志上传");

            _isUploading = true;

            // The scale plugin folder is not part of this check; below, it is simply skipped when
            // it is missing.
            if (!Directory.Exists(logDir) && !Directory.Exists(dbDir))
            {
                _logger.Info("无法上传日志，原因：日志目录和数据库目录都不存在: {0}, {1}", logDir, dbDir);
                _isUploading = false;
                return;
            }
            string[] logFiles            = Directory.Exists(logDir) ? Directory.GetFiles(logDir, "*.*", SearchOption.AllDirectories) : new string[0];
            string[] db                  = Directory.Exists(dbDir) ? Directory.GetFiles(dbDir, "*.*", SearchOption.AllDirectories) : new string[0];
            string[] sfai                = Directory.Exists(sfaiDir) ? Directory.GetFiles(sfaiDir, "*.*", SearchOption.AllDirectories) : new string[0];
            // Application logs count when written within the last day days counted back from now:
            // with day = 3 at 10:00, anything written after 10:00 three days earlier qualifies.
            // Database files have no age filter, and plugin logs must be newer than midnight at
            // the start of yesterday.
            string[] allFilesLog         = logFiles.Where(file => File.GetLastWriteTime(file) > DateTime.Now.AddDays(-day)).ToArray();
            string[] allFilesToday       = sfai.Where(file => File.GetLastWriteTime(file) > DateTime.Today.AddDays(-1)).ToArray();
            string[] allFiles            = allFilesLog.Concat(db).Concat(allFilesToday).ToArray();

            if (!allFiles.Any())
            {
                _logger.Info("日志目录和数据库目录下没有文件: {0}, {1}", logDir, dbDir);
                _isUploading = false;
                return;
            }

            Task.Run(async () =>
            {
                string tempDir = Path.Combine(Path.GetTempPath(), "MiveDorLogs");
                // Clearing first removes leftovers from an earlier run that stopped before its own
                // cleanup at the end.
                ClearTempDirectory(tempDir);

                try
                {
                    if (!Directory.Exists(tempDir)) Directory.CreateDirectory(tempDir);
                    foreach (string originalFile in allFiles)
                    {
                        string fileName = Path.GetFileName(originalFile);
                        // Copies are flattened to bare file names, so same-named files from
                        // different folders overwrite each other and only the last one copied is
                        // kept.
                        string tempFile = Path.Combine(tempDir, fileName);
                        // A file that cannot be copied right now is skipped without any log entry.
                        try
                        { File.Copy(originalFile, tempFile, true); }
                        catch { }
                    }
                    // The archive is built from what actually landed in the temporary folder, so
                    // skipped files are left out.
                    string[] allTempFiles = Directory.GetFiles(tempDir, "*.*", SearchOption.AllDirectories);

                    string zipName = string.Empty;
                    if (!string.IsNullOrEmpty(Global.UserInfo?.user_info?.posNo))//有门店号
                    {
                        zipName += Global.UserInfo.user_info.posNo;
                    }
                    else
                    {
                        zipName += "unknow_" + PosInfo.AppVersion;
                    }
                    // The archive is written to the working directory, and FileMode.Create in
                    // CreateZipFile overwrites an earlier archive with the same name.
                    string zipPath = Path.Combine(Directory.GetCurrentDirectory(), $"{zipName}.zip");
                    CreateZipFile(allTempFiles, zipPath);
                    if (!File.Exists(zipPath))
                    {
                        _logger.Error("压缩包不存在，无法上传", zipPath);
                        return;
                    }

                    OssRequestContext ossRequestContext = new OssRequestContext().Build(OemParameters.Instance.FileBucket, "OSS000012");
                    string zipFileName = await _ossService.UploadFileToOssAsync(ossRequestContext, zipPath);
                    // An empty or whitespace object name from the upload counts as failure and
                    // gives the failure notice instead of a link.
                    if (!string.IsNullOrWhiteSpace(zipFileName))
                    {
                        string content = "日志文件上传成功！下载地址：" + UrlHelper.CreateUrl(OemParameters.Instance.OSSPath, zipFileName);
                        await _waringNotice.NoticeMSgAsync(content,true);
                    }
                    else
                    {
                        await _waringNotice.NoticeMSgAsync("oss返回空,日志文件上传失败！",true);
                    }
                    ClearTempDirectory(tempDir);
                }
                catch (Exception ex)
                {
                    // Exceptions are only logged and no notice is shown; the temporary folder is
                    // left for the next run to clear.
                    _logger.Error(ex, "日志上传失败: " + ex.Message);
                }
                finally
                {
                    _isUploading = false;
                }
            });
        }
        /// <summary>
        /// Deletes the folder recursively and logs any error instead of throwing it, so a failed
        /// cleanup does not stop an upload.
        /// </summary>
        private void ClearTempDirectory(string tempDir)
        {
            if (Directory.Exists(tempDir))
            {
                try
                {
                    Directory.Delete(tempDir, true);
                    _logger.Info("临时目录已清理: {0}", tempDir);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "清理临时目录失败: {0}", tempDir);
                }
            }
        }

        /// <summary>
        /// 创建压缩包
        /// </summary>
        private void CreateZipFile(string[] files, string zipPath)
        {
            // Each entry is named by file name only, compressed at the optimal level, and read
            // with FileShare.ReadWrite so that a file another process still has open for writing
            // can be read.
            using (var zipStream = new FileStream(zipPath, FileMode.Create))
            using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create, true))
            {
                foreach (var file in files)
                {
                    var fileName = Path.GetFileName(file);
                    var entry = archive.CreateEntry(fileName, CompressionLevel.Optimal);
                    using (var entryStream = entry.Open())
                    using (var fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        fileStream.CopyTo(entryStream);
                    }
                }
            }
            _logger.Info("压缩包创建成功: {0}", zipPath);
        }
    }
}
