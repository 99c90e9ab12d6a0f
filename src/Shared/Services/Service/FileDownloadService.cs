/*
 * Downloads a URL to disk through one shared HttpClient, streaming the body so a progress callback
 * can be fed as bytes arrive. The save path is first resolved to a full file name and its folder
 * is created. The body is then copied either in a manual buffered loop, when the length is known,
 * or in a single copy call. On cancellation or timeout the partial file is deleted before the
 * exception is rethrown.
 */
using Infrastructure.Interfaces;
using System.IO;
using System.Net.Http;

namespace Shared.Services.Service
{
    public class FileDownloadService : IFileDownloadService
    {
        /// <summary>
        /// Static, so every instance and call reuses one client; a request that runs past the
        /// 10-minute timeout ends in a cancellation exception.
        /// </summary>
        private static readonly HttpClient _httpClient = new()
        {
            Timeout = TimeSpan.FromMinutes(10)
        };

        /// <summary>
        /// 下载文件，支持进度回调
        /// </summary>
        /// <param name="url">下载地址</param>
        /// <param name="savePath">保存路径（可以是文件夹路径或完整路径）</param>
        /// <param name="progress">进度回调 (0-100)</param>
        /// <param name="cancellationToken">取消令牌</param>
        /// <returns>保存的文件路径</returns>
        public async Task<string> DownloadAsync(string url, string savePath, IProgress<double>? progress = null, CancellationToken cancellationToken = default)
        {
            // Whitespace-only values are rejected as well as null and empty ones.
            if (string.IsNullOrWhiteSpace(url))
                throw new ArgumentException("URL不能为空", nameof(url));
            if (string.IsNullOrWhiteSpace(savePath))
                throw new ArgumentException("保存路径不能为空", nameof(savePath));

            // 处理保存路径
            string finalFilePath = savePath;
            if (Directory.Exists(savePath) || (!savePath.Contains(".") && !File.Exists(savePath)))
            {
                // 如果是文件夹路径或没有扩展名，自动使用URL中的文件名
                var fileName = Path.GetFileName(new Uri(url).LocalPath);
                // A URL ending in a slash yields an empty name, so a fixed fallback name is used.
                if (string.IsNullOrWhiteSpace(fileName))
                    fileName = "downloaded_file";
                finalFilePath = Path.Combine(savePath, fileName);
            }

            // 确保保存目录存在
            var directory = Path.GetDirectoryName(finalFilePath);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            try
            {
                // ResponseHeadersRead returns once the headers arrive, so the body is read from
                // the network as a stream instead of being buffered in memory first.
                using var response = await _httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
                // Non-success statuses throw here, before the target file is opened, so no empty
                // file is created for them.
                response.EnsureSuccessStatusCode();

                // Null when the server sends no Content-Length; that decides between the progress
                // loop and the plain copy.
                var totalBytes = response.Content.Headers.ContentLength;
                using var stream = await response.Content.ReadAsStreamAsync();
                // FileMode.Create overwrites any existing file at the resolved path.
                using var fileStream = new FileStream(finalFilePath, FileMode.Create, FileAccess.Write, FileShare.None, 81920, true);

                if (totalBytes.HasValue)
                {
                    // 有文件大小信息，支持进度回调
                    var buffer = new byte[81920];
                    long totalRead = 0;
                    int readCount;

                    while (true)
                    {
                        // Checked on each pass as well as passed to ReadAsync, so a cancel stops
                        // the loop between chunks.
                        cancellationToken.ThrowIfCancellationRequested();

                        readCount = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);
                        if (readCount == 0)
                            break;

                        await fileStream.WriteAsync(buffer, 0, readCount, cancellationToken);
                        totalRead += readCount;

                        // 报告进度
                        var progressPercentage = totalRead * 100d / totalBytes.Value;
                        // Percentage is cumulative bytes over the header length; e.g. 40960 of
                        // 163840 bytes reports 25. An empty body never reaches this line because
                        // the first read returns 0.
                        progress?.Report(progressPercentage);
                    }
                }
                else
                {
                    // 没有文件大小信息，直接复制
                    await stream.CopyToAsync(fileStream, 81920, cancellationToken);
                }

                // Sent on both paths, so callers without a Content-Length see only this final 100.
                progress?.Report(100); // 完成
                return finalFilePath;
            }
            catch (OperationCanceledException)
            {
                // 删除不完整的文件
                if (File.Exists(finalFilePath))
                    File.Delete(finalFilePath);
                // The using declarations inside the try block dispose the file stream before this
                // handler runs, so the delete is not blocked by an open handle; other exception
                // types leave any partial file in place.
                throw;
            }
        }
    }
}
