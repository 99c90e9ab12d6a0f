/*
 * Contract for playing an AudioTask, checking for an audio output device and setting the playback
 * volume.
 */
using Infrastructure.DTO.SoundPlay;

namespace Shared.Services.Interface
{
    /// <summary>
    /// 缓存音频播放接口
    /// </summary>
    public interface IAudioPlay
    {
        void Play(AudioTask AudioTask);

        bool EnsureAudioDeviceAvailable();

        void SetVolume(int Volume);
    }
}
