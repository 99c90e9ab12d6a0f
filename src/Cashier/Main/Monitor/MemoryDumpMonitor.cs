/*
 * Captures a full memory dump of the running process with the ProcDump tool, zips it, uploads the
 * zip to OSS and announces the download link through the warning notice. Everything runs
 * synchronously on the calling thread: it waits first for ProcDump to exit and then for the
 * upload. Each failing step either logs and returns or is caught by the outer handler, so the
 * caller never receives an exception. The raw .dmp is deleted once it has been zipped, but the zip
 * stays in the dump folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Cashier.Common;
using Cashier.Common.Share;
using Infrastructure.DTO.OSS;
using Infrastructure.Interfaces;
using NLog;

namespace Cashier.Main.Monitor
{
    /// <summary>
    /// 内存转储：用ProcDump生成当前进程的完整dump，压缩后上传OSS并发送下载地址
    /// </summary>
    public class MemoryDumpMonitor
    {
        /// <summary>
        /// One static logger is shared by all instances.
        /// </summary>
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IWaringNotice _waringNotice;
        private readonly IOssService _ossService;

        public MemoryDumpMonitor(IWaringNotice waringNotice, IOssService ossService)
        {
            _waringNotice = waringNotice;
            _ossService = ossService;
        }

        /// <summary>
        /// 生成并上传dump，currentMemoryMB 写入文件名；任何失败只记录日志
        /// </summary>
        public void CreateDumpUpload(long currentMemoryMB)
        {
            // All exceptions are caught below and only logged, so a failed dump never reaches the
            // caller.
            try
            {
                var procDump = ProcDumpHelper.GetProcDumpFileName();
                // Without the tool nothing is created, and the method stops before making the
                // folder.
                if (!File.Exists(procDump))
                {
                    _logger.Warn("ProcDump工具不存在，无法生成dump：{0}", procDump);
                    return;
                }

                var dumpFolder = ProcDumpHelper.GetDumpFolder();
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(dumpFolder);
                using var currentProcess = Process.GetCurrentProcess();
                // Example name: process name, then PID, then e.g. "850MB", then the local time to
                // the second, ending in .dmp. Seconds-level time keeps names apart between runs.
                var dumpPath = Path.Combine(dumpFolder, $"{currentProcess.ProcessName}_{currentProcess.Id}_{currentMemoryMB}MB_{DateTime.Now:yyyyMMddHHmmss}.dmp");
                // -accepteula skips ProcDump's license prompt and -ma requests a full memory dump.
                // The path is quoted so folders containing spaces survive as one argument.
                var startInfo = new ProcessStartInfo(procDump, $"-accepteula -ma {currentProcess.Id} \"{dumpPath}\"")
                {
                    CreateNoWindow = true,
                    UseShellExecute = false
                };
                using (var dumpProcess = Process.Start(startInfo))
                {
                    // Process.Start can return null, hence the null check; WaitForExit blocks
                    // until the dump is written.
                    dumpProcess?.WaitForExit();
                }
                // ProcDump's exit code is not read, so the file's existence is the only success
                // check.
                if (!File.Exists(dumpPath))
                {
                    _logger.Error("dump文件生成失败：{0}", dumpPath);
                    return;
                }

                // Same folder and base name, e.g. x.dmp becomes x.zip.
                var zipPath = Path.ChangeExtension(dumpPath, ".zip");
                // The dump is stored under its bare file name, without folders, at optimal
                // compression.
                using (var archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
                {
                    archive.CreateEntryFromFile(dumpPath, Path.GetFileName(dumpPath), CompressionLevel.Optimal);
                }
                // The dump is deleted only after the archive is disposed, so the zip is complete
                // before its source goes.
                File.Delete(dumpPath);

                var ossRequestContext = new OssRequestContext().Build(OemParameters.Instance.FileBucket, "OSS000012");
                // GetAwaiter().GetResult() blocks until the upload finishes, and any failure
                // surfaces as the original exception rather than an AggregateException.
                var zipFileName = _ossService.UploadFileToOssAsync(ossRequestContext, zipPath).GetAwaiter().GetResult();
                // A blank name from OSS is treated as a failed upload.
                if (string.IsNullOrWhiteSpace(zipFileName))
                {
                    // The notice call is not awaited.
                    _waringNotice.NoticeMSgAsync("oss返回空,dump文件上传失败！", true);
                    return;
                }
                // The link is the OEM OSS base path joined with the returned object name.
                _waringNotice.NoticeMSgAsync("dump文件上传成功！下载地址：" + UrlHelper.CreateUrl(OemParameters.Instance.OSSPath, zipFileName), true);
            }
            catch (Exception ex)
            {
                // Logs the exception with its message; nothing is rethrown.
                _logger.Error(ex, "dump生成上传失败: " + ex.Message);
            }
        }
    }
}
