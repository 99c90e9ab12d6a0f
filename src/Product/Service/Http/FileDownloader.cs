/*
 * Downloads remote files to disk and reads remote metadata with HEAD requests, returning empty or
 * false results at once when GlobalData reports offline. Each download streams into a ".download"
 * temp file through a static shared client and is then moved into place, with attempts run by
 * HttpRetryHelper. Download failures become an empty string, while GetVersion and ResourcesExists
 * let exceptions reach the caller. DownloadFilesAsync starts many downloads together and collects
 * them as they finish.
 */
using Cashier.Common.Global;
using System.IO;
using System.Net.Http;
using IHttpClientFactory = Product.Core.Interfaces.IHttpClientFactory;
using Infrastructure.Interfaces;
using System.Collections;
using Cashier.Common.Http.Excep;
using Cashier.Common.Share;
using Product.Core.Interfaces;

namespace Product.Service.Http;

/// <summary>
/// 文件下载器
/// </summary>
public class FileDownloader
{
    /// <summary>
    /// Shared by every instance for file bodies, separate from the factory client used for the HEAD
    /// requests.
    /// </summary>
    private static HttpClient dowmHttpClient = new HttpClient();
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly ILsLogger _logger;
    private readonly HttpRetryHelper _retryHelper;
    private readonly string X_OSS_META_MIN_VERSION = "x-oss-meta-min-version";
    private readonly string X_OSS_META_LATEST_VERSION = "x-oss-meta-latest-version";

    public FileDownloader(ILsLogger logger, IHttpClientFactory httpClientFactory, HttpRetryHelper retryHelper)
    {
        _logger = logger;
        _httpClientFactory = httpClientFactory;
        _retryHelper = retryHelper;
    }

    /// <summary>
    /// 并发下载文件
    /// </summary>
    /// <param name="dic"></param>
    /// <returns></returns>
    public async Task<IEnumerable> DownloadFilesAsync(Dictionary<string, string> dic)
    {
        // Each key is a URL and each value its target path; every download starts here before any
        // is awaited.
        var tasks = dic.Select(item => DownloadFileAsync(item.Key, item.Value)).ToList();
        List<Task<string>> results = new List<Task<string>>();
        while (tasks.Count > 0)
        {
            var completedTask = await Task.WhenAny(tasks);
            await completedTask; // 处理错误
            // Entries are added as tasks finish, so the result is in completion order, not
            // dictionary order; each is a completed Task<string> holding the saved path or an
            // empty string.
            results.Add(completedTask);
            tasks.Remove(completedTask);
        }

        return results;
    }


    /// <summary>
    /// Returns filePath on success, or an empty string when offline, after a 404, or once three
    /// attempts 100 ms apart have all failed.
    /// </summary>
    public async Task<string> DownloadFileAsync(string url, string filePath)
    {
        if (!GlobalData.Instance.IsOnline)
        {
            return "";
        }

        var config = new RetryPolicyConfig
        {
            MaxAttempts = 3,
            InitialDelayMs = 100,
            UseExponentialBackoff = false
        };
        var _timeout = TimeSpan.FromMinutes(60);
        // Created outside the retry lambda, so the 60-minute limit covers all attempts together
        // rather than each one.
        using var cts = new CancellationTokenSource(_timeout);
        var tempFilePath = filePath + ".download";
        try
        {
            return await _retryHelper.ExecuteWithRetryAsync<string>(Path.GetFileName(url) + "文件下载", async () =>
            {
                // FileMode.CreateNew below throws if the temp file exists, so a leftover from a
                // failed attempt is removed first.
                if (File.Exists(tempFilePath))
                {
                    File.Delete(tempFilePath);
                }

                var timeUrl = $"{url}?v={Guid.NewGuid()}";
                _logger.Info("开始下载尝试：" + timeUrl);
                using var request = new HttpRequestMessage(HttpMethod.Get, timeUrl);
                // ResponseHeadersRead returns once headers arrive, so the body streams to disk
                // instead of being buffered.
                using var response =
                    await dowmHttpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cts.Token);
                // NotFoundException is never retried by the helper, so a missing file fails on the
                // first attempt; other error statuses throw HttpRequestException and are retried.
                if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    throw new NotFoundException("资源不存在");
                }

                response.EnsureSuccessStatusCode();

                // 获取文件总大小
                var totalBytes = response.Content.Headers.ContentLength ?? -1L;
                _logger.Info($"文件大小：{totalBytes} bytes");
                // 创建文件流
                await using (var fileStream = new FileStream(
                                 tempFilePath,
                                 FileMode.CreateNew,
                                 FileAccess.Write,
                                 FileShare.None,
                                 bufferSize: 81920,
                                 options: FileOptions.WriteThrough | FileOptions.Asynchronous))
                await using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    // Both streams are disposed when this block ends, releasing the FileShare.None
                    // handle before the move.
                    await stream.CopyToAsync(fileStream, 81920, cts.Token);
                }

                // If filePath already exists the move throws IOException, which is not retryable,
                // so the call returns an empty string.
                File.Move(tempFilePath, filePath);
                return filePath;
            }, config);
        }
        catch (Exception ex)
        {
            // The retry helper already logs 404s at info level, so only other failures are logged
            // as errors here.
            if (ex is not NotFoundException)
            {
                _logger.Error("所有重试失败：" + ex.Message);
            }

            return string.Empty;
        }
        finally
        {
            // Runs on every outcome; after a successful move the temp file no longer exists, so
            // nothing is deleted.
            SafeDeleteFile(tempFilePath);
        }
    }

    /// <summary>
    /// Failures are logged and swallowed so cleanup never replaces the method's result.
    /// </summary>
    private void SafeDeleteFile(string path)
    {
        try
        {
            if (File.Exists(path)) File.Delete(path);
        }
        catch (Exception ex)
        {
            _logger.Info($"清理文件失败: {path} - {ex.Message}");
        }
    }

    /// <summary>
    /// Sends one HEAD without retry and treats any status but 404, including server errors, as
    /// present.
    /// </summary>
    public async Task<bool> ResourcesExists(string url)
    {
        if (!GlobalData.Instance.IsOnline)
        {
            return false;
        }

        var client = _httpClientFactory.CreateClient();
        url = await UrlHelper.SetRequestUrl(client, url);
        var request = new HttpRequestMessage(HttpMethod.Head, url);
        var response = await client.SendAsync(request);
        return response.StatusCode != System.Net.HttpStatusCode.NotFound;
    }

    /// <summary>
    /// 获取minVersion 和latestVersion
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public async Task<(string, string)> GetVersion(string url)
    {
        if (!GlobalData.Instance.IsOnline)
        {
            return ("", "");
        }

        var client = _httpClientFactory.CreateClient();
        url = await UrlHelper.SetRequestUrl(client, url);
        // Uses the helper's default policy; a 404 or final failure is rethrown to the caller.
        var result = await _retryHelper.ExecuteWithRetryAsync("获取版本号" + url, async () =>
        {
            // Built inside the lambda because HttpClient will not send the same request message
            // twice.
            var request = new HttpRequestMessage(HttpMethod.Head, url);
            var response = await client.SendAsync(request);
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                throw new NotFoundException("资源不存在");
            }

            response.EnsureSuccessStatusCode();
            var minVersion = "";
            var latestVersion = "";
            // Only the first value of each metadata header is kept; an absent header leaves that
            // version empty.
            if (response.Headers.Contains(X_OSS_META_MIN_VERSION))
            {
                minVersion = response.Headers.GetValues(X_OSS_META_MIN_VERSION).FirstOrDefault();
            }

            if (response.Headers.Contains(X_OSS_META_LATEST_VERSION))
            {
                latestVersion = response.Headers.GetValues(X_OSS_META_LATEST_VERSION).FirstOrDefault();
            }

            return (minVersion, latestVersion);
        });
        
        var (minVer, latestVer) = result;
        _logger.Info($"获取版本号成功: {url} \r\n -minVer: {minVer} \r\n- latestVer:{latestVer}");
        return (minVer, latestVer);
    }
}
