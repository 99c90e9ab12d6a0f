/*
 * Plays local audio files through NAudio and picks an output device type at run time. PlayAsync
 * opens the file and gets a player that first retries the type cached in a static field shared by
 * all instances, and otherwise tries WaveOutEvent, WaveOut and DirectSoundOut in turn. It then
 * waits for either a TaskCompletionSource, completed by the PlaybackStopped handler, or a
 * 30-second timeout. Teardown is handed to CleanupResources on a pool thread. Stop and Dispose act
 * only on the most recently started player.
 */
using Shared.Services.Interface;
using NAudio.Wave;
using NLog;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Cashier.Infrastructure.Sound;

public class MediaPlayerPlayer : IPlayer
{
    /// <summary>
    /// 当前系统支持的 Logger 实例
    /// </summary>
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// 缓存上次成功创建的播放器类型，避免每次都重试失败的方法
    /// </summary>
    private static string? _lastSuccessfulPlayerType = null;

    /// <summary>
    /// 缓存播放器创建的线程同步锁
    /// </summary>
    private static readonly object _lockObj = new object();

    /// <summary>
    /// 播放音频文件（异步版本），使用 TaskCompletionSource 等待真正播放完成
    /// </summary>
    /// <param name="file">文件地址（本地地址）</param>
    public async Task PlayAsync(string file)
    {
        // A missing file is logged, and the task completes normally without throwing.
        if (!await Task.Run(() => File.Exists(file)))
        {
            _logger.Error("文件不存在: " + file);
            return;
        }
        CancellationTokenSource cts = new CancellationTokenSource();
        // RunContinuationsAsynchronously keeps code that awaits this task from running inline on
        // the NAudio thread that raises PlaybackStopped.
        TaskCompletionSource<bool> completionSource = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        IWavePlayer? waveOut = null;
        WaveStream? audioFile = null;
        EventHandler<StoppedEventArgs>? playbackStoppedHandler = null;
        // isCompleted stops completion and cleanup from running twice when both the stopped
        // handler and the catch block are reached.
        bool isCompleted = false;
        try
        {
            // 先创建音频文件流
            audioFile = new AudioFileReader(file);
            
            // 根据缓存的上次成功类型创建播放器，或使用备用方案
            waveOut = CreatePlayerWithLastSuccess(audioFile);
            
            if (waveOut == null)
            {
                _logger.Error("无法创建播放器: " + file);
                completionSource.TrySetResult(false);
                return;
            }

            // 设置音量 (0-1)
            waveOut.Volume = Math.Max(0f, Math.Min(1f, _volume / 100f));

            // 创建播放完成的事件处理器
            playbackStoppedHandler = (sender, e) =>
            {
                if (isCompleted)
                    return;
                isCompleted = true;

                try
                {
                    if (e.Exception != null)
                    {
                        _logger.Error(e.Exception, "播放失败: " + file);
                        // A device error faults the task, so the later await rethrows it and the
                        // outer catch swallows it; PlayAsync itself then completes without an
                        // exception.
                        completionSource.TrySetException(e.Exception);
                    }
                    else
                    {
                        _logger.Info("播放完成: " + file);
                        completionSource.TrySetResult(true);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "处理 PlaybackStopped 事件失败: " + file);
                    completionSource.TrySetException(ex);
                }
                finally
                {
                    try
                    {
                        // Cancelling cts ends the pending 30-second delay once playback has
                        // finished.
                        cts.Cancel();
                    }
                    catch (ObjectDisposedException)
                    {
                        // CTS 已被处置，忽略
                    }
                    catch (InvalidOperationException)
                    {
                        // CTS 已被取消，忽略
                    }
                    
                    // 异步释放资源，避免在事件处理中直接释放导致问题
                    CleanupResources(waveOut, audioFile, file);
                }
            };

            // 订阅播放完成事件
            waveOut.PlaybackStopped += playbackStoppedHandler;
            // Only the latest player is kept, so when PlayAsync calls overlap, Stop reaches just
            // the most recent one.
            _currentWaveOut = waveOut;
            
            // 启动播放
            waveOut.Play();

            // 等待播放完成，设置超时（最多 30 秒）
            Task timeoutTask = Task.Delay(TimeSpan.FromSeconds(30), cts.Token);
            // If the delay finishes first, playback longer than 30 seconds is cut off: the task is
            // marked false, and cleanup stops and disposes the player.
            if (await Task.WhenAny(completionSource.Task, timeoutTask) != completionSource.Task)
            {
                completionSource.TrySetResult(false);
                CleanupResources(waveOut, audioFile, file);
                return;
            }

            await completionSource.Task;
        }
        catch (Exception ex) when (!(ex is OperationCanceledException))
        {
            // Reached when opening the file fails, when no output device can be created, or when
            // the awaited task faulted; cancellation exceptions are not caught and propagate to
            // the caller.
            if (!isCompleted)
            {
                isCompleted = true;
                completionSource?.TrySetResult(false);
                CleanupResources(waveOut, audioFile, file);
            }
        }
    }

    /// <summary>
    /// 正在播放的播放器，Stop时停止它；停止后由PlaybackStopped释放
    /// </summary>
    private IWavePlayer? _currentWaveOut;

    /// <summary>
    /// 停止当前播放
    /// </summary>
    public void Stop()
    {
        try
        {
            // Failures are logged and not rethrown, so Stop and Dispose never throw.
            _currentWaveOut?.Stop();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "停止播放失败");
        }
    }

    public void Dispose()
    {
        Stop();
    }

    /// <summary>
    /// This player only plays files; it synthesizes no speech.
    /// </summary>
    public bool GenerateTts(string text, string outputFileName)
    {
        return false;
    }

    /// <summary>
    /// 设置音量
    /// </summary>
    /// <param name="Volume">音量(0~100)</param>
    private int _volume = 100;
    public void SetVolume(int Volume)
    {
        // Clamps to 0-100, e.g. 150 becomes 100 and -5 becomes 0; the level applies from the next
        // PlayAsync call, not to a sound already playing.
        _volume = Math.Max(0, Math.Min(100, Volume));
        _logger.Debug($"音量设置为: {_volume}");
    }

    /// <summary>
    /// 根据缓存的上次成功类型创建播放器，或使用完整的备用方案
    /// </summary>
    private IWavePlayer CreatePlayerWithLastSuccess(WaveStream stream)
    {
        // 如果有缓存的成功类型，先尝试它
        if (!string.IsNullOrEmpty(_lastSuccessfulPlayerType))
        {
            // Each TryCreate helper catches its own errors and returns null, so a cached type that
            // fails usually arrives here as null rather than as an exception; either way, control
            // falls through to the full fallback.
            try
            {
                IWavePlayer? player = TryCreateSpecificPlayer(_lastSuccessfulPlayerType, stream);
                if (player != null)
                {
                    return player;
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, $"使用上次成功的播放器类型 {_lastSuccessfulPlayerType} 失败，将尝试其他类型");
                // 继续执行完整的备用方案
            }
        }

        // 使用完整的备用方案
        return CreatePlayerWithFallback(stream);
    }

    /// <summary>
    /// 尝试创建指定类型的播放器
    /// </summary>
    private IWavePlayer? TryCreateSpecificPlayer(string playerType, WaveStream stream)
    {
        // Unknown names map to null, which also sends the caller to the fallback.
        return playerType switch
        {
            "WaveOutEvent" => TryCreateWaveOutEvent(stream),
            "DirectSoundOut" => TryCreateDirectSoundOut(stream),
            "WaveOut" => TryCreateWaveOut(stream),
            _ => null
        };
    }

    /// <summary>
    /// 创建播放器，使用备用方案：WaveOutEvent -> WaveOut -> DirectSoundOut
    /// </summary>
    private IWavePlayer CreatePlayerWithFallback(WaveStream stream)
    {
        // 尝试 1: WaveOutEvent（首选，非阻塞且支持事件回调）
        IWavePlayer? player = TryCreateWaveOutEvent(stream);
        // The first type that initializes wins and is cached, so later calls try it before any
        // other.
        if (player != null)
        {
            RecordSuccessfulPlayerType("WaveOutEvent");
            return player;
        }

        // 尝试 2: WaveOut（传统 API，配合 FunctionCallback）
        player = TryCreateWaveOut(stream);
        if (player != null)
        {
            RecordSuccessfulPlayerType("WaveOut");
            return player;
        }

        // 尝试 3: DirectSoundOut（备用方案）
        player = TryCreateDirectSoundOut(stream);
        if (player != null)
        {
            RecordSuccessfulPlayerType("DirectSoundOut");
            return player;
        }

        // 所有方案都失败，抛出异常并记录
        _logger.Error($"所有音频输出设备初始化均失败，无法播放音频");
        // PlayAsync catches this exception and completes normally, without logging it again.
        throw new InvalidOperationException("无法初始化任何音频输出设备 (WaveOutEvent、DirectSoundOut、WaveOut 均失败)。请检查系统音频设备设置");
    }

    /// <summary>
    /// 尝试创建 WaveOutEvent 播放器
    /// </summary>
    private IWavePlayer? TryCreateWaveOutEvent(WaveStream stream)
    {
        try
        {
            var player = new WaveOutEvent();
            player.Init(stream);
            return player;
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "WaveOutEvent 初始化失败");
            return null;
        }
    }

    /// <summary>
    /// 尝试创建 DirectSoundOut 播放器
    /// </summary>
    private IWavePlayer? TryCreateDirectSoundOut(WaveStream stream)
    {
        try
        {
            var player = new DirectSoundOut();
            player.Init(stream);
            return player;
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "DirectSoundOut 初始化失败");
            return null;
        }
    }

    /// <summary>
    /// 尝试创建 WaveOut 播放器
    /// </summary>
    private IWavePlayer? TryCreateWaveOut(WaveStream stream)
    {
        try
        {
            // FunctionCallback makes WaveOut report through a callback function rather than window
            // messages.
            var player = new WaveOut(WaveCallbackInfo.FunctionCallback());
            player.Init(stream);
            return player;
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "WaveOut 初始化失败");
            return null;
        }
    }

    /// <summary>
    /// 记录成功创建的播放器类型
    /// </summary>
    private void RecordSuccessfulPlayerType(string playerType)
    {
        lock (_lockObj)
        {
            // Writes go through the lock, and the field holds a single string reference, so a
            // reader sees either the old or the new type name.
            _lastSuccessfulPlayerType = playerType;
            _logger.Info($"记录成功的播放器类型: {playerType}");
        }
    }

    /// <summary>
    /// 异步释放资源
    /// </summary>
    private void CleanupResources(IWavePlayer? waveOut, WaveStream? audioFile, string file)
    {
        // The work runs on a pool thread and is not awaited, so callers return before disposal
        // finishes, and any failure is only logged.
        Task.Run(() =>
        {
            try
            {
                if (waveOut != null)
                {
                    try
                    {
                        // Only a player that is still playing is stopped, as on the timeout path;
                        // after a normal finish it is already stopped and goes straight to
                        // Dispose.
                        if (waveOut.PlaybackState == PlaybackState.Playing)
                        {
                            waveOut.Stop();
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "停止播放器失败: " + file);
                    }
                    waveOut.Dispose();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "释放 IWavePlayer 资源失败: " + file);
            }

            try
            {
                // The stream is released in its own try block, so a failing player dispose does
                // not leave the file open.
                audioFile?.Dispose();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "释放 WaveStream 资源失败: " + file);
            }
        });
    }
}
