/*
 * Uses NAudio to check whether the default multimedia playback device is muted or at zero volume,
 * and opens the Windows sound settings. IsMuted catches every exception and returns a value, while
 * OpenSoundSettings lets exceptions from its fallback launch escape.
 */
using System;
using System.Diagnostics;
using NAudio.CoreAudioApi;

namespace Cashier.Common.Helper
{
    /// <summary>
    /// 系统音量辅助类：检查默认播放设备是否静音，打开系统声音设置
    /// </summary>
    public static class VolumeControlHelper
    {
        /// <summary>
        /// 默认播放设备是否静音（或音量为0）。没有播放设备也算静音；查询失败时按未静音处理
        /// </summary>
        /// <param name="log">记录检查过程的日志</param>
        public static bool IsMuted(Action<string> log = null)
        {
            try
            {
                var enumerator = new MMDeviceEnumerator();
                // When there is no default render device, the method reports muted, the same
                // answer as for silence.
                if (!enumerator.HasDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia))
                {
                    log?.Invoke("未找到默认播放设备");
                    return true;
                }

                var device = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);
                var volume = device.AudioEndpointVolume;
                // The scalar runs from 0.0 to 1.0, and a level of 0 counts as muted even when Mute
                // is off.
                bool muted = volume.Mute || volume.MasterVolumeLevelScalar <= 0f;
                log?.Invoke($"音频设备【{device.FriendlyName}】静音={volume.Mute}，音量={volume.MasterVolumeLevelScalar:P0}");
                return muted;
            }
            catch (Exception ex)
            {
                log?.Invoke($"检查音频状态失败：{ex.Message}");
                // A failed check returns false, so errors are never reported as muted.
                return false;
            }
        }

        /// <summary>
        /// 打开系统声音设置
        /// </summary>
        public static void OpenSoundSettings()
        {
            try
            {
                // ms-settings URIs need shell execution. If this launch throws, the Control Panel
                // sound applet is started instead.
                Process.Start(new ProcessStartInfo
                {
                    FileName = "ms-settings:sound",
                    UseShellExecute = true
                });
            }
            catch (Exception)
            {
                // 备用方法：打开控制面板的声音设置
                Process.Start(new ProcessStartInfo
                {
                    FileName = "control.exe",
                    Arguments = "mmsys.cpl",
                    UseShellExecute = true
                });
            }
        }
    }
}
