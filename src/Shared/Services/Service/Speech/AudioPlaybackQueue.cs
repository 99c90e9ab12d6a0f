/*
 * Plays audio files through an injected IPlayer in the order they were enqueued, with an optional
 * callback per file. EnqueueAsync checks the file, adds it to a concurrent queue, and starts
 * ProcessQueueAsync on the thread pool when no worker is marked as running. The worker takes a
 * one-slot semaphore, drains the queue, and invokes each callback after playback or failure.
 * StopCurrent stops the player and discards pending entries. Dispose stops playback before
 * releasing the semaphore and the player.
 */
using Infrastructure.Interfaces;
using Shared.Services.Interface;
using System.IO;

namespace Shared.Services.Service.Speech
{
    /// <summary>
    /// 音频播放队列类，用于管理音频文件的播放队列
    /// 将音频文件加入队列并按顺序播放，同时支持播放结束回调
    /// </summary>
    public class AudioPlaybackQueue : IDisposable
    {
        private readonly IPlayer _player;
        private readonly ILsLogger _logger;
        private readonly SemaphoreSlim _semaphore; // 保证同一时间只有一个处理线程
        private readonly System.Collections.Concurrent.ConcurrentQueue<(string FilePath, Action CompletionCallback)> _fileQueue;
        /// <summary>
        /// 音量
        /// </summary>
        static int Volume = 100;
        /// <summary>
        /// This flag is a quick check for EnqueueAsync; the semaphore in ProcessQueueAsync is what
        /// actually keeps a second worker out.
        /// </summary>
        private bool _isProcessing;
        private bool _disposed;  // 显式跟踪 Dispose 状态

        /// <summary>
        /// 初始化 AudioPlaybackQueue 实例（依赖注入版）
        /// </summary>
        /// <param name="logger">日志记录器</param>
        /// <param name="player">播放器实例（可选）</param>
        public AudioPlaybackQueue(ILsLogger logger, IPlayer player = null)
        {
            _player = player;
            _logger = logger;
            _semaphore = new SemaphoreSlim(1, 1); // 初始可用，最大容量1
            _fileQueue = new System.Collections.Concurrent.ConcurrentQueue<(string FilePath, Action CompletionCallback)>();
            _isProcessing = false;
        }


        /// <summary>
        /// 将音频文件加入播放队列，支持播放结束回调
        /// </summary>
        /// <param name="filePath">音频文件路径</param>
        /// <param name="completionCallback">播放完成后的回调函数，可为 null</param>
        /// <returns>是否成功加入队列</returns>
        public async Task<bool> EnqueueAsync(string filePath, Action completionCallback = null)
        {
            // Each rejected call still invokes the callback, so callers waiting on it are released
            // whether or not the file was queued.
            if (_disposed)
            {
                _logger.Error("播放队列已释放，无法加入新文件。", null);
                completionCallback?.Invoke(); // 如果已释放，直接执行回调表示不再处理
                return false;
            }

            if (!File.Exists(filePath))
            {
                _logger.Error($"队列文件不存在：{filePath}，无法加入队列。", null);
                completionCallback?.Invoke(); // 文件不存在也执行回调，告知失败
                return false;
            }

            try
            {
                _fileQueue.Enqueue((filePath, completionCallback));  // 先入队，再处理
                // _isProcessing is read without a lock. A start missed here is covered by the
                // restart check in ProcessQueueAsync's finally block.
                if (!_isProcessing)
                {
                    // 异步启动处理，而非在当前线程同步等待
                    _ = Task.Run(ProcessQueueAsync);
                }
                // True means only that the file was queued, not that it played.
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"将文件 {filePath} 加入播放队列失败。");
                completionCallback?.Invoke(); // 异常也执行回调，告知失败
                return false;
            }
        }

        /// <summary>
        /// 停止当前播放（无需移除文件监视，因为内存队列不需要）
        /// </summary>
        public bool StopCurrent()
        {
            if (_disposed) return false;

            try
            {
                // 停止当前播放
                _player.Stop();

                // 清空队列，队列中剩余文件的回调不执行（表示中断播放）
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
        /// 异步处理队列中的文件
        /// </summary>
        private async Task ProcessQueueAsync()
        {
            if (_isProcessing || _disposed) return; // 避免重复启动或已释放时执行

            // 确保 _isProcessing 安全释放
            bool entered = false;
            try
            {
                // Wait(0) returns at once. If another worker holds the slot, this call exits and
                // leaves the items to that worker.
                entered = _semaphore.Wait(0); // 尝试无等待获取
                if (!entered)
                {
                    return; // 已有处理线程在运行
                }

                _isProcessing = true;


                // 循环处理队列直到清空
                while (true)
                {
                    if (!_fileQueue.TryDequeue(out var queueItem))
                        break;

                    try
                    {
                        var filePath = queueItem.FilePath;
                        var callback = queueItem.CompletionCallback;

                        // 使用抽象层异步播放
                        //播放音量设置
                        var volume = Volume * 10;
                        _player.SetVolume(volume);
                        if (Volume !=0)
                        {
                            // Awaiting here plays the files strictly one after another.
                            await _player.PlayAsync(filePath);
                        }

                        // 播放结束后执行回调
                        callback?.Invoke();
                    }
                    catch (Exception ex)
                    {
                        // A failure from PlayAsync is logged for that item, and the loop moves on
                        // to the next file.
                        _logger.Error(ex, $"队列播放文件失败：{Path.GetFileName(queueItem.FilePath)}");
                        // 即使播放失败，也执行回调告知结果
                        queueItem.CompletionCallback?.Invoke();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "播放队列处理异常");
            }
            finally
            {
                // 无论处理成功与否，都重置标志位
                if (entered)
                {
                    // Only the worker that entered resets the flag and semaphore. The restart
                    // check picks up files that were enqueued after the last TryDequeue failed but
                    // while _isProcessing was still true, since EnqueueAsync would not have
                    // started a worker for them.
                    _isProcessing = false;
                    _semaphore.Release();
                    if (!_disposed && !_fileQueue.IsEmpty)
                        _ = Task.Run(ProcessQueueAsync);
                }
            }
        }

        /// <summary>
        /// 实现 IDisposable 接口，确保资源释放
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 实际释放资源的方法（避免重复释放 + 空引用防护）
        /// </summary>
        /// <param name="disposing">是否主动调用 Dispose（非终结器调用）</param>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;

            // StopCurrent runs before _disposed is set because it does nothing once the instance
            // is marked disposed.
            if (disposing)
            {
                // 释放托管资源
                StopCurrent(); // 停止当前播放
                _semaphore?.Dispose();// SemaphoreSlim 实现了 IDisposable，需要释放（空值安全调用）

                // 释放 IPlayer（实现了 IDisposable）
                _player?.Dispose();
            }

            // This is set on both paths; the finalizer path only marks the instance disposed and
            // does not touch managed objects.
            _disposed = true;
        }

        /// <summary>
        /// 终结器（保留，但推荐显式调用 Dispose）
        /// </summary>
        ~AudioPlaybackQueue()
        {
            Dispose(false);
        }
    }
}
