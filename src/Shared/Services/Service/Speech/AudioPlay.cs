/*
 * Plays queued audio files one at a time through NAudio on a background loop. Play adds tasks to a
 * blocking collection, and ProcessLoop, started by the constructor, polls that collection. It
 * hands each task to PlayTaskAsync, which lets only one playback run at a time behind a one-slot
 * semaphore. InternalPlayAsync checks the file and the output devices, opens a reader, and gets a
 * player (WaveOutEvent first, DirectSoundOut as fallback). It then applies the volume and waits
 * for PlaybackStopped. The current player, reader and completion source are kept in fields under
 * _resourceLock so CleanupResources can stop and dispose them. A reader that fails to load, or a
 * device error on every output type, is also sent as a remote notice.
 */
using Infrastructure.DTO.SoundPlay;
using Infrastructure.Interfaces;
using NAudio;
using NAudio.Wave;
using Shared.Services.Interface;
using System.Collections.Concurrent;
using System.IO;
namespace Shared.Services.Service.Speech
{


    public class AudioPlay : IAudioPlay
    {
        private readonly ILsLogger _logger;
        /// <summary>
        /// Play drops a task only when more than this many are already waiting, so up to 11 tasks
        /// can sit in the queue.
        /// </summary>
        private const int MaxQueueCount = 10;
        private readonly IWaringNotice _waringNotice;
       
        /// <summary>
        /// The collection itself is unbounded; the size limit comes only from the check in Play.
        /// </summary>
        private readonly BlockingCollection<AudioTask> _queue = new BlockingCollection<AudioTask>();
        
        #region 当前播放资源
        /// <summary>
        /// _waveOut, _audioFileReader and _playbackTcs describe the playback in progress.
        /// InternalPlayAsync sets them and CleanupResources swaps them out, both under
        /// _resourceLock.
        /// </summary>
        private IWavePlayer _waveOut;
        private AudioFileReader _audioFileReader;
        private TaskCompletionSource<bool> _playbackTcs;
        /// <summary>
        /// Admits one PlayTaskAsync at a time, so two playbacks never share the cached players
        /// below.
        /// </summary>
        private SemaphoreSlim _playbackLock = new SemaphoreSlim(1, 1);
        private readonly object _resourceLock = new object();
        #endregion
        private const string AllErrorMsg = "所有音频设备初始化失败";

        /// <summary>
        /// These output devices are reused across plays. CleanupResources disposes the one that
        /// played and nulls its field, so the next InitializeAudioPlayer builds a fresh one.
        /// </summary>
        private WaveOutEvent _waveOutEvent;
        private DirectSoundOut _directSoundOut;

        /// <summary>
        /// 音量
        /// </summary>
        private int _volume = 100;
        public AudioPlay(ILsLogger logger, IWaringNotice waringNotice)
        {
            this._logger = logger;
            _waringNotice = waringNotice;
            // Starts the consumer loop as soon as the instance exists; the loop runs on the thread
            // pool and its task is not awaited.
            Task.Run(ProcessLoop);

        }

        public void Play(AudioTask audioTask)
        {
            // Tasks over the limit are discarded without logging and without telling the caller.
            if (_queue.Count > MaxQueueCount)
                return;
            _queue.Add(audioTask);
        }
        /// <summary>
        /// 音频设备可用性
        /// </summary>
        /// <returns></returns>
        public bool EnsureAudioDeviceAvailable()
        {
            try
            {
                // 检查是否有可用的音频输出设备
                var enumerator = new NAudio.CoreAudioApi.MMDeviceEnumerator();
                // Only endpoints in the Active state for rendering count; disabled, unplugged or
                // capture devices are ignored.
                var devices = enumerator.EnumerateAudioEndPoints(NAudio.CoreAudioApi.DataFlow.Render, NAudio.CoreAudioApi.DeviceState.Active);

                if (devices.Count == 0)
                {
                    _logger.Warn("系统中没有可用的音频输出设备");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "检查音频设备可用性时出错");
                // Any failure to query the devices counts the same as having none, so the current
                // task is skipped.
                return false;
            }
        }

        private void UploadInfo(string msg)
        {

            // The returned task is not awaited, so playback continues at once. isAll false keeps
            // the notice from mentioning everyone.
            _waringNotice.NoticeMSgAsync(msg, false);
        }

        /// <summary>
        /// 播放循环
        /// </summary>
        /// <returns></returns>
        private async Task ProcessLoop()
        {
            // IsCompleted turns true only after adding has been completed and the collection is
            // empty; until then the loop keeps polling.
            while (!_queue.IsCompleted)
            {
                // A zero timeout makes TryTake non-blocking, so every waiting task is drained back
                // to back. The loop then sleeps 100 ms, which means a new task can wait up to
                // about that long before it starts.
                while (_queue.TryTake(out var task, 0))
                {
                    try
                    {
                        await PlayTaskAsync(task).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        // Catching here keeps one failed task, including an exception rethrown by
                        // InternalPlayAsync, from ending the loop.
                        _logger.Error(ex, $"播报队列发生错误: {ex}");
                    }
                }

                await Task.Delay(100).ConfigureAwait(false);
            }
        }
        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private async Task PlayTaskAsync(AudioTask task)
        {
            // The lock is released in finally, so an exception from InternalPlayAsync cannot leave
            // it held and block every later task.
            await _playbackLock.WaitAsync().ConfigureAwait(false);
            try
            {
                await InternalPlayAsync(task).ConfigureAwait(false);
            }
            finally
            {
                _playbackLock.Release();
            }
        }

        /// <summary>
        /// The checks run in this order: file, device, reader, player. Each failure logs and
        /// returns early. Only a failed player init has a reader already open that must be
        /// disposed.
        /// </summary>
        private async Task InternalPlayAsync(AudioTask task)
        {
            // 更可靠的文件存在性检查
            if (!File.Exists(task.FilePath))
            {
                _logger.Warn($"音频文件不存在: {task.FilePath}");
                return;
            }

            if (!EnsureAudioDeviceAvailable())
            {
                _logger.Warn("音频设备不可用，跳过播放");
                return;
            }

            // 创建新的音频文件读取器
            var (loadSuccess, audioReader) = await PrepareAudioResource(task.FilePath).ConfigureAwait(false);
            if (!loadSuccess || audioReader == null)
            {
                _logger.Error($"准备音频资源失败: {task.FilePath}", null);
                return;
            }

            var (initSuccess, wavePlayer) = await InitializeAudioPlayer(audioReader).ConfigureAwait(false);
            if (!initSuccess || wavePlayer == null)
            {
                _logger.Error($"初始化音频播放器失败: {task.FilePath}", null);
                audioReader?.Dispose();
                return;
            }

            // A task volume above 0 wins; otherwise the instance volume is used. For example,
            // task.Volume 80 gives 0.8, and task.Volume 0 after SetVolume(60) gives 0.6.
            float volume = task.Volume > 0 ? task.Volume / 100f : _volume / 100f;
            wavePlayer.Volume = volume;
            _logger.Info($"当前播报音量：{volume}");
            // 创建播放完成事件
            var playbackTcs = new TaskCompletionSource<bool>();
            EventHandler<StoppedEventArgs> handler = null;
            // The players are cached fields and may be reused. The handler removes itself so
            // handlers do not pile up on the same instance.
            handler = new EventHandler<StoppedEventArgs>((sender, args) =>
            {
                wavePlayer.PlaybackStopped -= handler; // 重要！取消订阅防止内存泄漏
                playbackTcs.TrySetResult(true);
            });
            wavePlayer.PlaybackStopped += handler;

            // 保存引用
            lock (_resourceLock)
            {
                // Publishing these under the lock lets CleanupResources take a consistent snapshot
                // of player, reader and completion source.
                _waveOut = wavePlayer;
                _audioFileReader = audioReader;
                _playbackTcs = playbackTcs;
            }

            // 开始播放
            Exception playError = null; //捕获异常
            try
            {
                // Play returns immediately; the await on the completion source is what holds the
                // queue until the file has finished.
                wavePlayer.Play();

                // 等待播放完成或错误
                var playbackTask = playbackTcs.Task;

                await playbackTask.ConfigureAwait(false);
                // Money is used only for this success log line.
                if (!string.IsNullOrWhiteSpace(task.Money))
                {
                    _logger.Info($"播报{task.Money}元成功");
                }
            }
            catch (Exception ex)
            {
               
                // The exception is held rather than thrown so cleanup still runs before it reaches
                // ProcessLoop, which logs it.
                playError = ex;

            }

       
            // 播放完成后清理资源
            await CleanupResources().ConfigureAwait(false);

            // 清理完成后再抛出异常，避免等待结束后出现异常
            if (playError != null)                
                throw playError; 
                    
        }

    
        /// <summary>
        /// 准备音频资源
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private async Task<(bool success, AudioFileReader reader)> PrepareAudioResource(string filePath)
        {
            try
            {
                // Any exception from opening the file becomes a false result, a log entry and a
                // remote notice that carries the exception message.
                var reader = new AudioFileReader(filePath);
                return (true, reader);
            }
            catch (Exception ex)
            {
                var errLog = $"加载音频文件失败{ex.Message}: {filePath}";
                _logger.Error(ex, errLog);
                UploadInfo(errLog);
                return (false, null);
            }
        }

        /// <summary>
        /// 初始化播放器（多种输出方式尝试）
        /// </summary>
        /// <param name="audioReader"></param>
        /// <returns></returns>
        private async Task<(bool success, IWavePlayer player)> InitializeAudioPlayer(AudioFileReader audioReader)
        {
            // 按优先级依次尝试输出方式
            var triedCount = 0;
            // There are two attempts: attempt 0 uses WaveOutEvent and attempt 1 uses
            // DirectSoundOut. For example, if WaveOutEvent.Init throws, the loop waits 100 ms (100
            // × (0 + 1)) and then tries DirectSound.
            while (triedCount < 2)
            {
                IWavePlayer player = null;
                string outputType = string.Empty;
                try
                {
                    if (triedCount == 0)
                    {
                        //WaveOutEvent（更精细的控制）
                        if (_waveOutEvent == null)
                        {
                            _waveOutEvent = new WaveOutEvent();
                        }

                        // Reapplied each time because a cached WaveOutEvent instance may be
                        // reused.
                        _waveOutEvent.DesiredLatency = 120;
                        _waveOutEvent.NumberOfBuffers = 3;
                        player = _waveOutEvent;
                        outputType = "WaveOutEvent";
                    }
                    else
                    {
                        //DirectSoundOut（Windows DirectSound）
                        if (_directSoundOut == null)
                        {
                            _directSoundOut = new DirectSoundOut();
                        }

                        player = _directSoundOut;
                        outputType = "DirectSoundOut";
                    }

                    // Init binds the reader to the chosen device; an exception here moves on to
                    // the next output type.
                    player.Init(audioReader);

                    _logger.Info($"{outputType}音频播放器初始化成功");
                    return (true, player);
                }
                catch (MmException ex)
                {
                    // Only this MmException path sends a remote notice when both outputs fail.
                    // Other exceptions on the last attempt return failure with just a log entry.
                    _logger.Warn($"音频设备初始化失:{ex.Message}");

                    // 最后一次尝试失败：记录错误并返回
                    if (triedCount == 1)
                    {
                        _logger.Error(AllErrorMsg);
                        UploadInfo(AllErrorMsg);
                        return (false, null);
                    }
                    await Task.Delay(100 * (triedCount + 1)).ConfigureAwait(false); // 增量延迟
                }
                catch (Exception ex)
                {
                    var msg = $"创建音频播放器时发生未知错误:{ex.Message}";
                    _logger.Error(ex, msg);
                    if (triedCount == 1)
                    {
                        //在一般异常情况下不需要通知
                        return (false, null);
                    }

                    await Task.Delay(100 * (triedCount + 1)).ConfigureAwait(false);
                }
                triedCount++;
            }
            return (false, null);
        }

        /// <summary>
        /// 资源清理方法
        /// </summary>
        /// <returns></returns>
        private async Task CleanupResources()
        {
            // 停止并清理WaveOut
            IWavePlayer outputDeviceToCleanup = null;
            AudioFileReader audioReaderToCleanup = null;
            TaskCompletionSource<bool> tcsToCleanup = null;

            // 快照当前资源后再清空引用，避免在清理过程中被其他线程复用
            lock (_resourceLock)
            {
                outputDeviceToCleanup = _waveOut;
                audioReaderToCleanup = _audioFileReader;
                tcsToCleanup = _playbackTcs;

                _waveOut = null;
                _audioFileReader = null;
                _playbackTcs = null;
            }

            try
            {
                outputDeviceToCleanup?.Stop();

                // 短暂等待停止完成
                await Task.Delay(50).ConfigureAwait(false);

                // The player is disposed before the reader it was reading from. Clearing the
                // matching cache field forces InitializeAudioPlayer to create a new device next
                // time.
                outputDeviceToCleanup?.Dispose();
                if (ReferenceEquals(outputDeviceToCleanup, _waveOutEvent)) _waveOutEvent = null;
                if (ReferenceEquals(outputDeviceToCleanup, _directSoundOut)) _directSoundOut = null;
                audioReaderToCleanup?.Dispose();

            }
            catch (Exception ex)
            {
                // Cleanup errors are logged and swallowed, so the exception rethrown after cleanup
                // is still the playback error.
                _logger.Warn("清理音频资源时出错: " + ex.Message);
            }
        }
        /// <summary>
        /// 失败
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPlaybackStopped(object sender, StoppedEventArgs e)
        {
            _playbackTcs?.TrySetResult(true);
        }

        public void SetVolume(int Volume)
        {
            // Clamps to 0–100: SetVolume(150) stores 100 and SetVolume(-5) stores 0. The value
            // applies only to tasks whose own Volume is not above 0.
            _volume = Math.Max(0, Math.Min(100, Volume));
            _logger.Debug( $"音量设置为: {_volume}");
        }
    }
}
