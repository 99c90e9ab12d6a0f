/*
 * Runs an async operation up to a configured number of attempts, pausing between failures with a
 * fixed or doubling delay. Only HttpRequestException, TaskCanceledException and TimeoutException
 * trigger another attempt; NotFoundException, any other exception, and any failure on the last
 * attempt are logged and rethrown.
 */
using Cashier.Common.Http.Excep;
using Infrastructure.Interfaces;
using System.Diagnostics;
using System.Net.Http;

namespace Product.Service.Http;

/// <summary>
/// HTTP 重试策略配置
/// </summary>
public class RetryPolicyConfig
{
    /// <summary>
    /// 最大尝试次数（包括第一次）
    /// </summary>
    public int MaxAttempts { get; set; }

    /// <summary>
    /// 初始延迟时间（毫秒）
    /// </summary>
    public int InitialDelayMs { get; set; }

    /// <summary>
    /// 是否启用指数退避策略
    /// </summary>
    public bool UseExponentialBackoff { get; set; }
}

/// <summary>
/// HTTP 请求重试工具类
/// </summary>
public class HttpRetryHelper
{
    private readonly ILsLogger _logger;
    /// <summary>
    /// Used when no config is passed: three attempts, 50 ms apart.
    /// </summary>
    private readonly RetryPolicyConfig _defaultConfig;

    public HttpRetryHelper(ILsLogger logger)
    {
        _logger = logger;
        _defaultConfig = new RetryPolicyConfig
        {
            InitialDelayMs = 50,
            MaxAttempts = 3,

            UseExponentialBackoff = false
        };
    }

    /// <summary>
    /// 执行带重试的异步操作
    /// </summary>
    public async Task<T> ExecuteWithRetryAsync<T>(
        string operationName,
        Func<Task<T>> operation,
        RetryPolicyConfig customConfig = null)
    {
        var config = customConfig ?? _defaultConfig;
        var attempt = 0;

        while (true)
        {
            attempt++;
            var sw = Stopwatch.StartNew();
            // Set before the call so the exception filter knows whether a retry is allowed; with
            // MaxAttempts 3, attempts 1 and 2 may retry and attempt 3 rethrows, while MaxAttempts
            // of zero or less still allows one attempt.
            bool isLastAttempt = attempt >= config.MaxAttempts;

            try
            {
                var result = await operation();
                _logger.Info($"[{operationName}] 成功 (尝试 {attempt} 次)");
                return result;
            }
            catch (Exception ex) when (!isLastAttempt && IsRetryable(ex))
            {
                // The delay is awaited inside the catch, so the duration logged in finally
                // includes it.
                var delay = CalculateDelay(config, attempt);
                _logger.Info($"[{operationName}] 第 {attempt} 次失败: {ex.Message}. {delay.TotalMilliseconds}ms 后重试");
                await Task.Delay(delay);
            }
            catch (Exception ex)
            {
                // A 404 is logged at info level with its message, and other exceptions are logged
                // as errors; throw; keeps the original stack trace.
                if (ex is not NotFoundException)
                {
                    _logger.Error(ex, $"[{operationName}] 最终失败 (共 {attempt} 次尝试)");
                }
                else
                {
                    _logger.Info($"[{operationName}] 最终失败 (共 {attempt} 次尝试),原因：{ex.Message}");
                }

                throw;
            }
            finally
            {
                sw.Stop();
                _logger.Debug($"[{operationName}] 第 {attempt} 次尝试耗时 {sw.ElapsedMilliseconds}ms");
            }
        }
    }

    private bool IsRetryable(Exception ex)
    {
        // 明确过滤掉404异常，避免重试
        if (ex is NotFoundException)
        {
            return false;
        }

        // 常规可重试异常类型
        return ex is HttpRequestException ||
               ex is TaskCanceledException ||
               ex is TimeoutException;
    }

    /// <summary>
    /// Fixed mode waits InitialDelayMs each time; exponential mode doubles it per attempt, so 100
    /// ms gives 100, 200 and 400 ms after attempts 1, 2 and 3.
    /// </summary>
    private static TimeSpan CalculateDelay(RetryPolicyConfig config, int attempt)
    {
        if (!config.UseExponentialBackoff)
            return TimeSpan.FromMilliseconds(config.InitialDelayMs);

        return TimeSpan.FromMilliseconds(config.InitialDelayMs * Math.Pow(2, attempt - 1));
    }
}
