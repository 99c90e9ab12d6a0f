/*
 * Checks an OSS-hosted zip for a newer version and, when one exists, downloads and extracts it.
 * UpdateAsync validates the options, builds the URL, reads the version from a metadata header of a
 * HEAD response and compares it with the caller's stored version. Only after extraction succeeds
 * does it save the new version and run AfterUpdated, so a failed download or extraction leaves the
 * stored version unchanged for the next run. An OperationCanceledException reaching UpdateAsync is
 * rethrown; other errors are logged and reported as Failed.
 */
using Cashier.Common.Config;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using NLog;
using Shared.Util.Helper;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Cashier.Common.Util
{
    /// <summary>
    /// OSS 资源版本更新方式。
    /// </summary>
    public class OssUpdateOptions
    {
        /// <summary>
        /// OSS 资源相对路径，如 resource/GoodsInfo/version/zip_data.zip。
        /// </summary>
        public string OssRelativePath
        {
            get; set;
        }

        /// <summary>
        /// OSS 域名，为空时使用 ApplicationConfig.Goods_OSS_Address。
        /// </summary>
        public string OssHost
        {
            get; set;
        }

        /// <summary>
        /// 下载缓存文件路径。
        /// </summary>
        public string DownloadCachePath
        {
            // UpdateAsync deletes this file before each download, and again after extraction when
            // DeleteCacheAfterExtract is true; its directory is created if it does not exist.
            get; set;
        }

        /// <summary>
        /// 解压目录。
        /// </summary>
        public string ExtractDirectory
        {
            // May contain a {version} placeholder, which is replaced with the server version
            // before extracting, so "res/{version}" with version 42 becomes "res/42".
            get; set;
        }

        /// <summary>
        /// 下载超时时间，默认 1 分钟。
        /// </summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromMinutes(1);

        /// <summary>
        /// 日志名称。
        /// </summary>
        public string Name { get; set; } = "OSS资源";

        /// <summary>
        /// 版本号响应头，默认 x-oss-meta-version。
        /// </summary>
        public string VersionMetaHeader { get; set; } = "x-oss-meta-version";

        /// <summary>
        /// 读取本地版本号。
        /// </summary>
        public Func<long> GetLocalVersion { get; set; }

        /// <summary>
        /// 保存本地版本号。
        /// </summary>
        public Action<long> SaveLocalVersion { get; set; }

        /// <summary>
        /// 解压成功后执行。
        /// </summary>
        public Func<Task> AfterUpdated { get; set; }

        /// <summary>
        /// 解压成功后是否删除下载缓存文件。
        /// </summary>
        public bool DeleteCacheAfterExtract { get; set; } = true;

        /// <summary>
        /// 取消令牌。
        /// </summary>
        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// 下载进度回调。
        /// </summary>
        public IProgress<DownloadProgressInfo> Progress { get; set; }
    }

    /// <summary>
    /// OSS 资源版本下载解压器。
    /// </summary>
    public static class OssResourceUpdater
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static async Task<OssUpdateResult> UpdateAsync(OssUpdateOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // Validation runs outside the try block, so bad options surface as exceptions rather
            // than as a Failed result.
            if (string.IsNullOrWhiteSpace(options.OssRelativePath))
            {
                throw new ArgumentException("OSS 资源相对路径不能为空", nameof(options));
            }

            if (string.IsNullOrWhiteSpace(options.DownloadCachePath))
            {
                throw new ArgumentException("下载缓存路径不能为空", nameof(options));
            }

            if (string.IsNullOrWhiteSpace(options.ExtractDirectory))
            {
                throw new ArgumentException("解压目录不能为空", nameof(options));
            }

            try
            {
                var url = BuildUrl(options);
                if (string.IsNullOrWhiteSpace(url))
                {
                    Logger.Error("[{0}] 资源下载地址拼接失败，跳过更新", options.Name);
                    return OssUpdateResult.Failed;
                }

                var ossVersion = await GetOssVersionAsync(url, options).ConfigureAwait(false);
                // Zero stands for every failure in GetOssVersionAsync: a non-200 status, a missing
                // header, an unparsable value or a request error.
                if (ossVersion <= 0)
                {
                    Logger.Warn("[{0}] 未获取到有效的OSS版本号，跳过更新", options.Name);
                    return OssUpdateResult.Failed;
                }

                // Without a GetLocalVersion callback the local version is 0, so any positive
                // server version triggers a download.
                var localVersion = options.GetLocalVersion?.Invoke() ?? 0;
                // Equal versions count as no update: server 5 with local 5 returns NoUpdate, while
                // server 6 with local 5 proceeds.
                if (ossVersion <= localVersion)
                {
                    Logger.Info("[{0}] 无更新，服务器版本={1}，本地版本={2}", options.Name, ossVersion, localVersion);
                    return OssUpdateResult.NoUpdate;
                }

                Logger.Info("[{0}] 版本检测：服务器版本={1}，本地版本={2}", options.Name, ossVersion, localVersion);

                var extractDirectory = ResolveExtractDirectory(options.ExtractDirectory, ossVersion);
                var extracted = await DownloadAndExtractAsync(url, options, extractDirectory).ConfigureAwait(false);
                if (!extracted)
                {
                    return OssUpdateResult.Failed;
                }

                // Saved only after extraction, so the stored version never advances for content
                // that failed to unpack.
                options.SaveLocalVersion?.Invoke(ossVersion);

                if (options.AfterUpdated != null)
                {
                    // An exception thrown by the callback is caught below and returns Failed, even
                    // though the version has already been saved.
                    await options.AfterUpdated().ConfigureAwait(false);
                }

                return OssUpdateResult.Updated;
            }
            catch (OperationCanceledException)
            {
                // Rethrown so callers see cancellation instead of a Failed result.
                throw;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "[{0}] OSS资源热更新异常", options.Name);
                return OssUpdateResult.Failed;
            }
        }

        private static string BuildUrl(OssUpdateOptions options)
        {
            var host = string.IsNullOrWhiteSpace(options.OssHost)
                ? ApplicationConfig.Goods_OSS_Address
                : options.OssHost;

            return UrlHelper.CreateUrl(host, options.OssRelativePath);
        }

        private static async Task<long> GetOssVersionAsync(string url, OssUpdateOptions options)
        {
            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Head, url);
                using var response = await MiveDorHttpClient.HttpClient.SendAsync(request, options.CancellationToken).ConfigureAwait(false);

                // Any status other than 200 returns 0, including other 2xx codes such as 204.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    Logger.Warn("[{0}] 请求版本信息失败，状态码：{1}", options.Name, (int)response.StatusCode);
                    return 0;
                }

                response.EnsureSuccessStatusCode();

                // A blank VersionMetaHeader falls back to the default header name.
                var headerName = string.IsNullOrWhiteSpace(options.VersionMetaHeader) ? "x-oss-meta-version" : options.VersionMetaHeader;
                if (!response.Headers.Contains(headerName))
                {
                    return 0;
                }

                // The parse result is ignored: an empty or non-numeric value leaves ossVersion at
                // 0, which UpdateAsync treats as no valid version. Only the first value of a
                // repeated header is read.
                long.TryParse(response.Headers.GetValues(headerName).FirstOrDefault(), out var ossVersion);
                return ossVersion;
            }
            catch (Exception ex)
            {
                // This also catches cancellation of the HEAD request, so it becomes a 0 version
                // rather than propagating.
                Logger.Error(ex, "[{0}] 请求版本信息失败", options.Name);
                return 0;
            }
        }

        private static async Task<bool> DownloadAndExtractAsync(string url, OssUpdateOptions options, string extractDirectory)
        {
            var cachePath = options.DownloadCachePath;
            // GetDirectoryName returns an empty string for a bare file name; then nothing is
            // created and the relative path is used as given.
            var cacheDirectory = Path.GetDirectoryName(cachePath);
            if (!string.IsNullOrEmpty(cacheDirectory) && !Directory.Exists(cacheDirectory))
            {
                Directory.CreateDirectory(cacheDirectory);
            }

            // Clears any leftover file from an earlier run before writing; a failed delete is only
            // logged.
            TryDeleteFile(cachePath);

            // Appends a unique v query parameter so every download URL differs. A URL without a
            // query gets "?v=" plus 32 hex characters, and one with a query gets "&v=" instead.
            var downloadUrl = url + (url.Contains("?") ? "&" : "?") + "v=" + Guid.NewGuid().ToString("N");
            Logger.Info("[{0}] 开始下载资源文件：{1}", options.Name, downloadUrl);
            var downloaded = await MiveDorHttpClient.DownloadAsync(downloadUrl, cachePath, options.Timeout, options.CancellationToken, options.Progress).ConfigureAwait(false);
            if (!downloaded)
            {
                Logger.Warn("[{0}] 下载资源文件失败：{1}", options.Name, downloadUrl);
                return false;
            }

            // Extraction errors are not caught here. They reach UpdateAsync and become Failed, and
            // the cache file stays because the delete below is skipped.
            ExtractWithEncodingFallback(cachePath, extractDirectory, options.Name, options.CancellationToken);

            if (options.DeleteCacheAfterExtract)
            {
                TryDeleteFile(cachePath);
            }

            return true;
        }

        private static void ExtractWithEncodingFallback(string zipFilePath, string extractDirectory, string name, CancellationToken token)
        {
            // Cancellation is checked once, before extraction; the extraction calls themselves
            // receive no token.
            token.ThrowIfCancellationRequested();
            try
            {
                ZipHelper.Extract(zipFilePath, extractDirectory, true, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "[{0}] 使用 UTF-8 解压失败，准备使用 GB18030 重试", name);
                // Retries the whole archive with GB18030; if this also throws, the exception
                // propagates to the caller.
                ZipHelper.Extract(zipFilePath, extractDirectory, true, Encoding.GetEncoding("GB18030"));
            }
        }

        private static string ResolveExtractDirectory(string extractDirectory, long version)
        {
            // Blank input is returned unchanged; UpdateAsync has already rejected a blank
            // directory.
            if (string.IsNullOrWhiteSpace(extractDirectory))
            {
                return extractDirectory;
            }

            // Invariant culture writes the version as plain digits whatever the current culture
            // is.
            return extractDirectory.Replace("{version}", version.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        private static void TryDeleteFile(string filePath)
        {
            try
            {
                // Missing files are skipped, and delete errors such as a locked file are logged
                // and swallowed.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "删除文件失败：{0}", filePath);
            }
        }
    }
}
