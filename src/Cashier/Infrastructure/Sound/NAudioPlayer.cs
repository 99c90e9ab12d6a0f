/*
 * Plays audio files through one NAudio WaveOutEvent device kept for the object's lifetime.
 * PlayAsync and Dispose share one lock, so a new file replaces the current one: playback stops,
 * the old reader is disposed, and the new reader is opened and started. A volume from SetVolume is
 * applied only when the next file starts. After Dispose the device is null and PlayAsync does
 * nothing.
 */
using Shared.Services.Interface;
using NAudio.Wave;
using System.Threading.Tasks;

namespace Cashier.Infrastructure.Sound
{
    public class NAudioPlayer : IPlayer, IDisposable
    {
        private IWavePlayer? waveOutDevice;
        private AudioFileReader? audioFileReader;
        private readonly object _lock = new object();

        public NAudioPlayer()
        {
            waveOutDevice = new WaveOutEvent();
        }

        public Task PlayAsync(string file)
        {
            return Task.Run(() =>
            {
                lock (_lock)
                {
                if (waveOutDevice == null)
                {
                    return;
                }
                waveOutDevice.Stop();
                // The old reader is disposed only after Stop, so the device no longer reads from
                // it.
                audioFileReader?.Dispose();
                audioFileReader = new AudioFileReader(file);
                waveOutDevice.Init(audioFileReader);
                
                // 设置音量 (0-1)
                waveOutDevice.Volume = _volume / 100f;

                // Play returns once playback starts, so the task completes before the sound ends.
                waveOutDevice.Play();
                }
            });
        }

        public void Stop()
        {
            if (waveOutDevice != null)
            {
                waveOutDevice.Stop();
            }
        }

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

        /// <summary>
        /// This player only plays files; it synthesizes no speech.
        /// </summary>
        public bool GenerateTts(string text, string outputFileName)
        {
            return false;
        }

        private int _volume = 100;
        public void SetVolume(int Volume)
        {
            _volume = Volume;
        }
    }
}
