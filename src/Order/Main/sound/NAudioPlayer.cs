/*
 * Plays audio files through one WaveOutEvent created in the constructor and reused for every play.
 * PlayAsync runs on the thread pool and, under _lock, stops the device, swaps in a new
 * AudioFileReader, initialises the device with it and starts playback. The returned task completes
 * once playback has started, not when it ends. Dispose releases both objects, and plays requested
 * after that do nothing.
 */
using Shared.Services.Interface;
using NAudio.Wave;
using NLog;
using System.IO;
using System.Threading.Tasks;

namespace Order.Main.sound
{
    public class NAudioPlayer : IPlayer, IDisposable
    {
        private static readonly ILogger _logger = NLog.LogManager.GetCurrentClassLogger();
        private IWavePlayer? waveOutDevice;
        private AudioFileReader? audioFileReader;
        private readonly object _lock = new object();
        int _volume = 100;

        public NAudioPlayer()
        {
            // 实例化 WaveOutEvent
            waveOutDevice = new WaveOutEvent(); // or WasapiOut, etc.
        }

        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="file"></param>
        public Task PlayAsync(string file)
        {
            return Task.Run(() =>
            {
                if (!File.Exists(file))
                {
                    _logger.Error($"文件不存在: {file}");
                    return;
                }

                // Holding the lock for the whole swap keeps two plays from stopping,
                // re-initialising and starting the device at once. The old reader is disposed only
                // after Stop, so the device is not left reading a closed file.
                lock (_lock)
                {
                // This field is null only after Dispose, so a play requested then is ignored
                // without logging.
                if (waveOutDevice == null)
                {
                    return;
                }

                // 停止当前播放
                Stop();

                // 释放旧的读取器（如果有）
                audioFileReader?.Dispose();

                // 打开新的音频文件
                audioFileReader = new AudioFileReader(file);

                // 初始化播放器
                waveOutDevice.Init(audioFileReader);

                // 设置音量 (0.0f to 1.0f)
                float actualVolume = Math.Min(1.0f, Math.Max(0.0f, _volume / 1000f));
                // Volume is on a 0–1000 scale, e.g. 500 gives 0.5; values outside that range clamp
                // to 0.0 or 1.0.
                waveOutDevice.Volume = actualVolume;
                _logger.Debug($"设置音量为: {_volume} (NAudio 实际音量: {actualVolume})");

                // 开始播放
                waveOutDevice.Play();
                }
                
            });
        }

        /// <summary>
        /// This player only plays files; it has no text-to-speech engine, so it writes nothing and
        /// returns false.
        /// </summary>
        public bool GenerateTts(string text, string outputFileName) => false;

        /// <summary>
        /// 停止播放
        /// </summary>
        public void Stop()
        {
            // This check does not take _lock, so Stop can interrupt playback without waiting for a
            // PlayAsync in progress.
            if (waveOutDevice != null)
            {
                waveOutDevice.Stop();
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            lock (_lock)
            {
            if (waveOutDevice != null)
            {
                waveOutDevice.Stop();
                waveOutDevice.Dispose();
                waveOutDevice = null;
            }

            if (audioFileReader != null)
            {
                audioFileReader.Dispose();
                audioFileReader = null;
            }
            }
        }

        public void SetVolume(int Volume)
        {
            _volume = Volume;
        }
    }
}
