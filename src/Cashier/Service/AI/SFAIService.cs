/*
 * Makes sure the SFAI plugin executable exists under the application base directory, and downloads
 * and unpacks it when it is missing. InitializeSFAIAsync checks for the executable and reports
 * success at once if it is found. Otherwise it starts DownloadAndInstallSFAIAsync on a thread-pool
 * task and returns before that task ends. The worker creates the SFAI folder, checks connectivity,
 * downloads SFAI.zip from an address chosen by OS bitness, extracts it in place and deletes the
 * zip. Results travel back as (success, message) pairs through the callback, not as exceptions.
 */
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.IO.Compression;
using Infrastructure.Interfaces;
using NLog;
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Cashier.Common.Global;
using Cashier.Common.Http;

namespace Cashier.Service.AI;

public class SFAIService
{
    /// <summary>
    /// Relative to the AppDomain base directory; the existence of this file is the only test
    /// InitializeSFAIAsync uses to skip the download.
    /// </summary>
    public static string SFAIDllPath = @"SFAI\SFScalePlugin.exe";

    private readonly IFileDownloadService _downService;
    private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

    public SFAIService(IFileDownloadService fileDownloadService)
    {
        _downService = fileDownloadService;
    }

    /// <summary>
    /// Chooses by operating-system bitness, not process bitness, so a 32-bit process on 64-bit
    /// Windows still receives the x64 address.
    /// </summary>
    public static string SfAiDownLoad()
    {
        if (Environment.Is64BitOperatingSystem)
        {
            return Cashier.Common.OemParameters.Instance.x64;
        }
        else
        {
            return Cashier.Common.OemParameters.Instance.x86;
        }
    }

    /// <summary>
    /// When the file exists, both callbacks run synchronously on the caller's thread. Otherwise
    /// they run later on a thread-pool thread, so UI work inside them must be marshalled back to
    /// the dispatcher.
    /// </summary>
    public void InitializeSFAIAsync(Action<bool, string> callback, Action<string> progress = null)
    {
        // 获取当前基础目录
        string baseDir = AppDomain.CurrentDomain.BaseDirectory;
        string dllPath = Path.Combine(baseDir, SFAIDllPath);
        // 如果文件已经存在，直接返回成功
        if (File.Exists(dllPath))
        {
            progress?.Invoke("正在初始化");
            callback?.Invoke(true, "正在初始化");
            return;
        }

        // Not awaited: the method returns immediately, and the download outcome arrives only
        // through callback.
        Task.Run(async () =>
        {
            try
            {
                // 内部处理下载和解压
                var (success, message) =
                    await DownloadAndInstallSFAIAsync(baseDir, progress);

                callback?.Invoke(success, message);
            }
            catch (Exception ex)
            {
                _logger?.Error(ex, "SFAI初始化异常");
                callback?.Invoke(false, "SFAI初始化异常");
                // Only this unexpected-exception path resets the shared NFC status.
                GlobalNfc.NfcStatus = NfcStatus.None;
            }
        });
    }

    /// <summary>
    /// 下载并解压SFAI插件
    /// </summary>
    private async Task<(bool Success, string Message)> DownloadAndInstallSFAIAsync(string baseDir,
        Action<string> progress)
    {
        string sfaiPath = Path.Combine(baseDir, "SFAI");
        // The zip is downloaded into the same SFAI folder that it is later extracted into.
        string zipPath = Path.Combine(sfaiPath, "SFAI.zip");

        // 确保目标目录存在
        if (!Directory.Exists(sfaiPath))
        {
            Directory.CreateDirectory(sfaiPath);
        }

        // Connectivity is checked after the folder is created, so an offline return can leave an
        // empty SFAI folder behind.
        if (!GlobalData.Instance.IsInternetConnected)
        {
            return (false, "当前网络不可用");
        }

        try
        {
            progress?.Invoke("正在下载...");
            string url = SfAiDownLoad();
            _logger?.Info($"开始下载SFAI组件，下载地址{url}");

            // No synchronization context exists inside Task.Run, so this handler runs on pool
            // threads. A report of 42.5 is shown as "42.50%".
            var progressReporter = new Progress<double>(percent =>
            {
                // 更新下载进度到UI
                progress?.Invoke($"{percent:F2}%");
            });

            // 25MB的文件, 如果网络连接波动可能会导致单个请求超过60s, 需要增加请求超时时间
            var downloadCts = new CancellationTokenSource(TimeSpan.FromMinutes(5));
            // The five-minute limit covers the whole download, not each request. If the token
            // fires, the resulting OperationCanceledException is reported as a timeout by the
            // first catch below.
            await _downService.DownloadAsync(url, zipPath, progressReporter, downloadCts.Token);

            // 解压文件
            progress?.Invoke("正在安装");
            // Guards against a download call that returned without writing the file.
            if (File.Exists(zipPath))
            {
                CompressionUtil.Decompress(zipPath, sfaiPath);

                // 解压后删除zip包
                try
                {
                    // A failed delete is only logged; installation still counts as successful
                    // because extraction has already finished.
                    File.Delete(zipPath);
                    _logger?.Info("SFAI压缩包清理成功");
                }
                catch (Exception e)
                {
                    _logger?.Warn(e, "SFAI压缩包清理失败");
                }

                return (true, "安装成功");
            }
            else
            {
                return (false, "下载的文件不存在，安装失败");
            }
        }
        catch (OperationCanceledException)
        {
            // Catch order matters: TaskCanceledException from HttpClient derives from
            // OperationCanceledException, so it is also reported here as a timeout, not by the
            // generic catch.
            _logger.Info($"下载超时");
            return (false, "下载超时");
        }
        catch (HttpRequestException ex)
        {
            _logger?.Error(ex, $"下载网络错误");
            return (false, "下载失败，请检查网络连接");
        }
        catch (Exception ex)
        {
            _logger?.Error(ex, $"下载或安装过程发生错误");
            return (false, $"安装异常: {ex.Message}");
        }
    }
}
