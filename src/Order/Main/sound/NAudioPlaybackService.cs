/*
 * Plays audio files with NAudio, creating a new WaveOutEvent and AudioFileReader for each
 * PlayAsync call and awaiting the end of playback. The _activeWaveOut field, guarded by _lock,
 * tracks the output currently playing, so that a new play, Stop, SetVolume and Dispose can reach
 * it. In the normal case the PlaybackStopped handler does the cleanup. PlayAsync's finally block
 * is a fallback for when an error came before or outside that handler.
 */
using Shared.Services.Interface;
using NAudio.Wave;
using NLog;

namespace Order.Main.sound
{
    public class NAudioPlaybackService :  IPlayer, IDisposable
    {
        private static readonly ILogger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Volume is on a 0–1000 scale; it is divided by 1000 and clamped to NAudio's 0.0–1.0
        /// range.
        /// </summary>
        private int _currentVolume = 1000; // 1000 = 100%
        private volatile NAudio.Wave.WaveOutEvent? _activeWaveOut;
        private readonly object _lock = new object();

        public void Dispose()
        {
            _logger.Info("NAudioPlaybackService Dispose 被调用，尝试停止并释放资源。");
            
            // Disposes only the current output under the lock; reader cleanup stays with each
            // play's own handlers.
            lock (_lock)
            {
                if (_activeWaveOut != null)
                {
                    _activeWaveOut.Stop();
                    _activeWaveOut.Dispose();
                    _activeWaveOut = null;
                }
            }
            _logger.Info("NAudioPlaybackService 资源已释放。");
        }

        public async Task PlayAsync(string file)
        {
            // The existence check runs on the thread pool; a missing file is logged and the task
            // completes without playing.
            if (!await Task.Run(() => System.IO.File.Exists(file)))
            {
                _logger.Error($"音频文件不存在: {file}");
                return;
            }

            _logger.Info($"NAudioPlaybackService 尝试播放文件: {file}");
            WaveOutEvent? waveOut = null;
            AudioFileReader? audioFile = null;
            var completionSource = new TaskCompletionSource<bool>();
            bool completedByCatch = false;

            try
            {
                // 实例化播放器和音频文件读取器
                waveOut = new WaveOutEvent();
                audioFile = new AudioFileReader(file);

                // Starting a new play stops and disposes any output still playing, so only the
                // newest sound is heard.
                lock (_lock)
                {
                    // 如果当前已有正在播放的实例，则先停止它
                    if (_activeWaveOut != null)
                    {
                        _logger.Warn("检测到有旧的播放器未完全停止，强制停止并释放。");
                        _activeWaveOut.Stop();
                        _activeWaveOut.Dispose();
                    }
                    _activeWaveOut = waveOut;
                }

                // 订阅 PlaybackStopped 事件来知道播放何时完成
                waveOut.PlaybackStopped += (sender, e) =>
                {
                    // The handler owns the cleanup of this play's objects and completes
                    // completionSource for the waiting PlayAsync.
                    try
                    {
                        // A playback error faults the task, so the await in PlayAsync throws into
                        // its catch; a clean end or a Stop call sets the result to true.
                        if (e.Exception != null)
                        {
                            _logger.Error(e.Exception, $"NAudio 播放失败: {file}");
                            completionSource.TrySetException(e.Exception);
                        }
                        else
                        {
                            _logger.Info($"NAudio 播放完成: {file}");
                            completionSource.TrySetResult(true);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, $"处理 PlaybackStopped 事件失败: {file}");
                        completionSource.TrySetException(ex);
                    }
                    finally
                    {
                        // 播放停止后，释放资源
                        try
                        {
                            waveOut?.Dispose();
                            audioFile?.Dispose();
                        }
                        catch (Exception disposeEx)
                        {
                            _logger.Error(disposeEx, $"释放 NAudio 资源失败 (PlaybackStopped): {file}");
                        }
                        finally
                        {
                            // 确保 _activeWaveOut 在播放结束后被清除
                            lock (_lock)
                            {
                                // The identity check stops an older, replaced output from clearing
                                // the field that now points to a newer play's output.
                                if (_activeWaveOut == waveOut)
                                {
                                    _activeWaveOut = null;
                                }
                            }
                        }
                    }
                };

                waveOut.Init(audioFile);

                // 设置音量 (0.0f to 1.0f)
                float actualVolume = Math.Min(1.0f, Math.Max(0.0f, _currentVolume / 1000f));
                // E.g. 500 gives 0.5, 1500 clamps to 1.0 and a negative value clamps to 0.0.
                waveOut.Volume = actualVolume;
                _logger.Debug($"设置音量为: {_currentVolume} (NAudio 实际音量: {actualVolume:F2})");

                // 开始播放
                waveOut.Play();

                // 等待播放结束
                await completionSource.Task;
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown here, so callers awaiting PlayAsync do not
                // see them.
                _logger.Error(ex, $"播放文件 {file} 时发生未预期错误");
                // TrySetException returns false when the handler already completed the task, e.g.
                // after a playback error, so completedByCatch is true only when this catch
                // completed it first.
                completedByCatch = completionSource.TrySetException(ex); // 确保在任何异常下都完成 TaskCompletionSource
            }
            finally
            {
                // 确保即使在 PlaybackStopped 事件处理之外，也尝试清理资源
                // 这是一个最终的安全网，尤其是当异常发生在 Play() 之前
                // 或者 PlaybackStopped 事件由于某种原因未被触发
                if (completedByCatch || !completionSource.Task.IsCompleted)
                {
                    // After a playback error the handler has already cleaned up, so this block is
                    // skipped. It runs when the exception came before the handler could, e.g. when
                    // AudioFileReader or Init throws.
                    _logger.Warn($"PlayAsync 提前退出，清理未完成的 NAudio 资源: {file}");
                    try
                    {
                        waveOut?.Dispose();
                        audioFile?.Dispose();
                    }
                    catch (Exception disposeEx)
                    {
                        _logger.Error(disposeEx, $"释放 NAudio 资源失败 (PlayAsync finally): {file}");
                    }
                    finally
                    {
                        lock (_lock)
                        {
                            if (_activeWaveOut == waveOut)
                            {
                                _activeWaveOut = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the value for later plays and applies it at once to the output now playing, using
        /// the same clamped scale.
        /// </summary>
        public void SetVolume(int volume)
        {
            // 保存音量值，供后续播放使用
            _currentVolume = volume;

            // 实时更新当前播放过程中的音量
            lock (_lock)
            {
                if (_activeWaveOut != null)
                {
                    // NAudio 的 volume 属性 范围 0.0f (静音) 到 1.0f (最大音量)
                    float actualVolume = Math.Min(1.0f, Math.Max(0.0f, _currentVolume / 1000f));
                    _activeWaveOut.Volume = actualVolume;
                    _logger.Debug($"实时更新音量为: {_currentVolume} (NAudio 实际音量: {actualVolume:F2})");
                }
            }
        }
        /// <summary>
        /// This player only plays files; it has no text-to-speech engine, so it writes nothing and
        /// returns false.
        /// </summary>
        public bool GenerateTts(string text, string outputFileName) => false;

        public void Stop()
        {
            _logger.Info("NAudioPlaybackService Stop 被调用，尝试停止当前播放。");
            lock (_lock)
            {
                // The awaiting PlayAsync then finishes normally, because a stop without error sets
                // the result to true.
                if (_activeWaveOut != null)
                {
                    _activeWaveOut.Stop(); // 这会触发 PlaybackStopped 事件，并清理资源
                    _logger.Info("当前播放已停止。");
                }
            }
        }
    }
}
