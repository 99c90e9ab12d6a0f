/*
 * Plays audio files strictly one after another on a single background consumer. EnqueueAsync
 * checks that the file exists, adds the path and an optional completion callback to a concurrent
 * queue, and starts ProcessQueueAsync on the thread pool when no consumer is running. The consumer
 * holds a one-slot semaphore and drains the queue, awaiting each PlayAsync before it takes the
 * next item. StopCurrent halts the player and drops pending items. Dispose stops everything before
 * releasing the semaphore and the player.
 */
using System.IO;
using Shared.Services.Interface;
using Cashier.Common.Global;
using NAudio.Wave;
using NLog;

namespace Order.Main.sound;

/// <summary>
/// 队列化音频播放器
/// 确保播放按顺序进行，不覆盖
/// 每个播放请求必须等待前一个完成后才进行
/// </summary>
public class AudioPlaybackQueue : IDisposable
{
    private readonly IPlayer _player;
    /// <summary>
    /// One-slot semaphore taken with a zero timeout in ProcessQueueAsync, so at most one consumer
    /// loop runs; a second start attempt returns at once instead of waiting.
    /// </summary>
    private readonly SemaphoreSlim _semaphore;
    /// <summary>
    /// Pending items in play order; each callback travels with its path so it fires after that file
    /// has played or failed.
    /// </summary>
    private readonly System.Collections.Concurrent.ConcurrentQueue<(string filePath, Action? callback)>
        _fileQueue;
    /// <summary>
    /// Set while the consumer loop runs; EnqueueAsync reads it to decide whether a new loop must be
    /// started.
    /// </summary>
    private bool _isProcessing;
    private bool _disposed;
    private static readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// 初始化队列化播放器（通过IPlayer接口依赖注入，支持MediaPlayer/NAudio切换）
    /// </summary>
    /// <param name="player">播放器实例（null则使用MediaPlayer默认实现）</param>
    public AudioPlaybackQueue(IPlayer? player = null)
    {
        _player = player ?? PlayerFactory.CreatePlayer(PlayerFactory.PlayerType.MediaPlayer);
        _semaphore = new SemaphoreSlim(1, 1);
        _fileQueue =
            new System.Collections.Concurrent.ConcurrentQueue<(string filePath, Action? callback)>();
        _isProcessing = false;
    }

    /// <summary>
    /// 将文件添加到播放队列末尾
    /// </summary>
    /// <param name="filePath">音频文件路径（必须是已完整写入的文件）</param>
    /// <param name="completionCallback">单个文件播放完成后的回调（可选）</param>
    public async Task<bool> EnqueueAsync(string filePath, Action completionCallback = null)
    {
        // Every rejection path still invokes the callback, so a caller waiting on it is released.
        // A true result means only that the file was queued, not that it played. The method
        // contains no await, so it completes synchronously.
        if (_disposed)
        {
            _logger.Error("播放队列已释放，无法加入新文件。");
            completionCallback?.Invoke();
            return false;
        }

        // 文件预检查：确保文件存在（音频文件需提前创建并写入）
        if (!File.Exists(filePath))
        {
            _logger.Error("队列文件不存在：" + filePath + "，无法加入队列。");
            completionCallback?.Invoke();
            return false;
        }

        try
        {
            // 线程安全加入队列（ConcurrentQueue本身线程安全，无需锁）
            _fileQueue.Enqueue((filePath, completionCallback));

            // 若播放引擎未在处理，启动队列处理（后台线程，不阻塞主线程）
            if (!_isProcessing)
            {
                // Fire-and-forget start. If a loop is already draining, that loop picks up the new
                // item, and a duplicate start is turned away by the flag or the semaphore inside
                // ProcessQueueAsync.
                _ = Task.Run(ProcessQueueAsync);
            }

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "将文件 " + filePath + " 加入播放队列失败。");
            completionCallback?.Invoke();
            return false;
        }
    }

    /// <summary>
    /// 强制停止当前正在播放的音频，并清空整个播放队列。
    /// </summary>
    public bool StopCurrent()
    {
        if (_disposed) return false;

        try
        {
            // Stops the current file, then discards every pending item; the callbacks of discarded
            // items are not invoked.
            _player.Stop();

            // 清空待播放队列
            while (_fileQueue.TryDequeue(out _)) { }

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "停止当前播放失败");
            return false;
        }
    }

    /// <summary>
    /// 处理队列中的文件（核心逻辑：队列消费+播放阻塞）
    /// </summary>
    private async Task ProcessQueueAsync()
    {
        // Cheap early exit; the semaphore below is what limits the queue to a single consumer.
        if (_isProcessing || _disposed) return;

        // 非阻塞获取信号量（0=非阻塞，避免线程阻塞）
        bool acquired = _semaphore.Wait(0);
        if (!acquired) return;

        try
        {
            _isProcessing = true;

            // 持续消费队列，直到空（所有信号量操作在此线程，避免跨Task释放错误）
            while (_fileQueue.TryDequeue(out var queueItem))
                try
                {
                    var filePath = queueItem.filePath;
                    var callback = queueItem.callback;

                    // Volume is re-read for each file, so a change to Global.Volume applies from
                    // the next file. The player gets ten times the global value, so 5 becomes 50.
                    _player.SetVolume(Global.Volume * 10);

                    // At volume 0 the file is skipped, but its callback still runs so waiters are
                    // released.
                    if (Global.Volume != 0)
                        // 播放音频（阻塞式，等待当前文件播放完成）
                        await _player.PlayAsync(filePath);

                    // 单个文件播放完成，触发回调
                    callback?.Invoke();
                }
                catch (Exception ex)
                {
                    // A failing file is logged by name and its callback invoked, and the loop
                    // continues with the next item.
                    _logger.Error(ex, "队列播放文件失败：" + Path.GetFileName(queueItem.filePath));
                    // 单个文件失败，继续播放下一个
                    queueItem.callback?.Invoke();
                }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "播放队列处理异常");
        }
        finally
        {
            // 无论成功失败，必须重置状态并释放信号量（在启动信号量的线程执行）
            _isProcessing = false;
            // Reached only after Wait(0) succeeded, because the earlier returns sit outside the
            // try, so each release matches an acquisition.
            _semaphore.Release();
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (_disposed) return;

        if (disposing)
        {
            // StopCurrent returns early once _disposed is set, so it must run before the flag is
            // set below; it also clears pending items before the player is disposed.
            StopCurrent();
            _semaphore?.Dispose();
            _player?.Dispose();
        }

        _disposed = true;
    }

    ~AudioPlaybackQueue()
    {
        // The finalizer path only marks the object disposed and does not touch the semaphore or
        // the player.
        Dispose(false);
    }
}
