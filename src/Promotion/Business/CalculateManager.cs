/*
 * Wraps one shared V8ScriptEngine that runs a promotion script loaded from a file, exposed through
 * static entry points. InitV8Engine must succeed before CulateCandidate or CalculateAsync; both
 * check the engine, its status and the logger and JSON components that Config sets.
 * CulateCandidate calls the script directly on the caller's thread. CalculateAsync merges
 * overlapping requests: each call bumps a version and stores its parameters, and one background
 * loop recomputes with the newest parameters until no newer request has arrived. Only the caller
 * holding the latest version gets the result; earlier callers get null.
 */
using System.IO;
using Microsoft.ClearScript.V8;
using Promotion.Assist;
using Promotion.Enum;
using Promotion.Interface;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Promotion.Business;
public class CalculateManager
{
    /// <summary>
    /// Lazy creates the single instance on first use, and every static member routes through it.
    /// </summary>
    private static readonly Lazy<CalculateManager> _instance = new(() => new CalculateManager());
    private V8ScriptEngine? _scriptEngine;

    /// <summary>
    /// Goes NotRunning, then Running, then Started inside InitInternal, and back to NotRunning on a
    /// failed init or on Dispose.
    /// </summary>
    private V8Status _status;

    public static V8Status V8Status => _instance.Value._status;
    private const string TagInfo = "【优惠计算组件】";
    static IPromotionLogger _logger => Log._logger;
    static IPromotionJsonConvert JsonConvert => Json.JsonConver;

    private readonly object _initLock = new();
    /// <summary>
    /// This field, _latestResult, _latestVersion and _runningTask make up the request-merging state
    /// shared by CalculateInternalAsync and RunCalcLoopAsync, and are changed under _lockObj.
    /// </summary>
    private object _latestParam;
    private string _latestResult;
    private long _latestVersion = 0;
    private readonly object _lockObj = new object();
    private Task? _runningTask;

    private CalculateManager()
    {
        _status = V8Status.NotRunning;
    }

    /// <summary>
    /// 配置数据
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="promotionJsonConvert"></param>
    public static void Config(IPromotionLogger logger, IPromotionJsonConvert promotionJsonConvert)
    {
        Log.Config(logger);
        Json.Config(promotionJsonConvert);
    }

    public static void Dispose() => _instance.Value.InternalDispose();

    private void InternalDispose()
    {
        try
        {
            if (_scriptEngine is null)
                return;
            // Forces a full engine garbage collection before the reference is dropped and the
            // status reset, which lets InitV8Engine run again afterwards.
            _scriptEngine.CollectGarbage(true);
            _scriptEngine = null;
            _status = V8Status.NotRunning;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"{TagInfo}资源释放异常");
            throw;
        }
    }

    /// <summary>
    /// 初始化V8引擎
    /// </summary>
    /// <param name="filePath">引擎核心js文件</param>
    public static void InitV8Engine(string filePath) => _instance.Value.InitInternal(filePath);

    public static string CulateCandidate(object parameters)
    {
        CalculateManager instance = _instance.Value;

        // Because the engine is checked first, a call made before InitV8Engine throws
        // NullReferenceException, not InvalidOperationException.
        if (instance._scriptEngine is null)
        {
            throw new NullReferenceException("V8引擎为不能为null");
        }

        if (V8Status != V8Status.Started)
        {
            throw new InvalidOperationException("V8引擎尚未初始化");
        }

        if (_logger is null)
        {
            throw new ArgumentNullException("日志组件加载异常");
        }

        if (JsonConvert is null)
        {
            throw new ArgumentNullException("Json组件加载异常");
        }
        return instance.InternalcalCulateCandidate(parameters);
    }

    private void InitInternal(string FilePath)
    {
        
        // The file check runs on every call, so it throws even when the engine is already started.
        if (!File.Exists(FilePath)) throw new FileNotFoundException(FilePath);

        // The unlocked check skips the lock once init is under way or done; the check inside the
        // lock handles two threads that both passed it.
        if (_status != V8Status.NotRunning)
            return; // 若正在初始化或已完成即跳过

        lock (_initLock)
        {
            if (_status != V8Status.NotRunning)
                return;

            _status = V8Status.Running;

            try
            {
                string _v8RunScript = File.ReadAllText(FilePath);
                _scriptEngine = new V8ScriptEngine();

                _scriptEngine.Execute(_v8RunScript);
                // Replaces both script globals with wrappers that return JSON strings, so C#
                // receives a string. If the loaded script does not define both functions, this
                // throws and the status falls back to NotRunning.
                _scriptEngine.Execute(@"
                        var __originalCalculatePromotion = calculatePromotion;
                        calculatePromotion = function(input) {
                            return JSON.stringify(__originalCalculatePromotion(input));
                        };

                      var __originalCalculateCandidate = calculateCandidate;
                        calculateCandidate = function(jsonStr) {
                            return JSON.stringify(__originalCalculateCandidate(jsonStr));
                        };
                    ");
                if (_scriptEngine is null)
                {
                    throw new Exception("V8引擎初始化失败");
                }
                _status = V8Status.Started;
            }
            catch (Exception)
            {
                // Resetting the status lets a later InitV8Engine call retry.
                _status = V8Status.NotRunning;
                throw;
            }
        }
    }

    public static Task<string> CalculateAsync(object parameters)
    {
        CalculateManager instance = _instance.Value;

        if (instance._scriptEngine is null)
        {
            throw new NullReferenceException("V8引擎为不能为null");
        }

        if (V8Status != V8Status.Started)
        {
            throw new InvalidOperationException("V8引擎尚未初始化");
        }

        if (_logger is null)
        {
            throw new ArgumentNullException("日志组件加载异常");
        }

        if (JsonConvert is null)
        {
            throw new ArgumentNullException("Json组件加载异常");
        }
        return instance.CalculateInternalAsync(parameters);
    }

    private string InternalcalCulateCandidate(object parameters)
    {
        try
        {
            Stopwatch stopwatch = Stopwatch.StartNew();

            _logger.Info($"{TagInfo}即将执行V8引擎calculateCandidate,当前参数={JsonConvert.SerializeObjectToIgnoreJson(parameters)}");

            string json = JsonConvert.SerializeObject(parameters);

            var result = _scriptEngine.Script.calculateCandidate(json);

            // The string result is serialized once more only for the log line; the original is
            // returned.
            var res = JsonConvert.SerializeObjectToIgnoreJson(result);
            stopwatch.Stop();
            _logger.Info($"{TagInfo}执行V8引擎calculateCandidate完成,耗时={stopwatch.ElapsedMilliseconds}ms,执行结果={res}");

            return result;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"{TagInfo}V8引擎处理calculateCandidate异常");
            throw;
        }
    }

    private async Task<string> CalculateInternalAsync(object param)
    {
        long currentVer;
        Task runningTask;
        // Example: call A takes version 1 and starts the loop, and B (2) and C (3) arrive while it
        // runs and await the same task. After computing A's input the loop sees version 3, reruns
        // with C's input and stops. A and B then get null, and C gets the result.
        lock (_lockObj)
        {
            // 版本递增，标记最新请求
            _latestVersion++;
            currentVer = _latestVersion; // 本次请求的唯一ID
            _logger.Info($"{TagInfo}产生任务id={currentVer}");
            // 更新最新参数
            _latestParam = param;

            // 无执行中任务则启动
            if (_runningTask == null || _runningTask.IsCompleted)
            {
                // RunCalcLoopAsync runs on this thread up to its first await, entering _lockObj
                // again, which Monitor allows for the same thread.
                _runningTask = RunCalcLoopAsync();
            }
            runningTask = _runningTask;
        }

        // 等待执行完成
        await runningTask;

        // 检查版本，只有最新版本才返回有效结果
        lock (_lockObj)
        {
            if (_latestVersion > currentVer)
            {
                _logger.Info($"{TagInfo}当前不是最后一次调用，当前版本={currentVer},最新版本={JsonConvert.SerializeObjectToIgnoreJson(_latestVersion)},因此本次返回null");
                return null;
            }
        }

        // Read after the lock is released; the loop stored this value for the version that ended
        // it.
        return _latestResult;
    }

    private async Task RunCalcLoopAsync()
    {
        while (true)
        {
            object param;
            long snapshotVersion;

            lock (_lockObj)
            {
                param = _latestParam;
                // Parameters and version are read together so the stored result matches the
                // version checked below.
                snapshotVersion = _latestVersion;
            }

            // 执行V8计算
            var result = await ExecuteV8PromotionCalcAsync(snapshotVersion, param);

            lock (_lockObj)
            {
                // 只有本次计算是最新版本才保存结果
                if (_latestVersion == snapshotVersion)
                {
                    _latestResult = result;
                    _runningTask = null;
                    break;
                }
            }
        }
    }


    /// <summary>
    /// 执行V8引擎计算
    /// </summary>
    /// <param name="currentTaskId"></param>
    /// <param name="input"></param>
    /// <returns></returns>
    private async Task<string> ExecuteV8PromotionCalcAsync(long currentTaskId, object input)
    {
        // Task.Run moves the blocking script call off the caller's thread. An exception ends the
        // loop and faults the task every waiting caller awaits. The next CalculateAsync call sees
        // it completed and starts a new loop.
        return await Task.Run(async () =>
        {
            try
            {
                Stopwatch stopwatch = Stopwatch.StartNew();
                _logger.Info($"{TagInfo}即将执行V8引擎促销计算，TaskId={currentTaskId}当前参数={JsonConvert.SerializeObjectToIgnoreJson(input)}");

                string json = JsonConvert.SerializeObject(input);

                // The wrapper installed at init already returns JSON, so the result is logged as
                // it is.
                var result = _scriptEngine.Script.calculatePromotion(json);

                stopwatch.Stop();

                _logger.Info($"{TagInfo}促销TaskId={currentTaskId},耗时={stopwatch.ElapsedMilliseconds}ms,计算结果={result}");

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"{TagInfo}[TaskId={currentTaskId}] V8引擎处理计算异常");
                throw;
            }
        });
    }

}
