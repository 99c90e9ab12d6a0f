/*
 * Wraps the built-in Windows speech synthesizer to write spoken text into WAV files. The
 * constructor creates the synthesizer through Initialize, so the CheckInitialized guard only trips
 * after Dispose has cleared it. GenerateAudio and GenerateTts run the same steps, but the first
 * throws on bad input while the second, used through IPlayer, turns every failure into false.
 */
using Shared.Services.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Speech.Synthesis;
using System.Threading.Tasks;

namespace Shared.Services.Service.Speech
{
    public class SpeechPlayer : IPlayer, IDisposable
    {
        public void Initialize()
        {
            // Runs only when no synthesizer exists, so repeated calls keep the current one and its
            // selected voice; after Dispose it builds a fresh one.
            if (_synthesizer == null)
            {
                // 初始化语音合成器
                _synthesizer = new SpeechSynthesizer()
                {
                    Volume = 100,  // 最大音量

                    Rate = 0       // 正常速度（范围 -10 到 10）
                };
            }
        }

        SpeechSynthesizer _synthesizer;
        /// <summary>
        /// 默认实例化并初始化语音模块
        /// </summary>
        public SpeechPlayer()
        {
            Initialize();
        }


        // 生成音频文件
        public void GenerateAudio(string text, string filePath)
        {
            CheckInitialized();

            if (string.IsNullOrWhiteSpace(text))
                throw new ArgumentException("文本内容不能为空", nameof(text));

            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("文件路径不能为空", nameof(filePath));

            // 确保目录存在
            string directory = Path.GetDirectoryName(filePath)!;
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            // Speak blocks until all text is written, and SetOutputToNull afterwards releases the
            // WAV file so it is complete and can be opened elsewhere.
            if (_synthesizer != null)
            {
                // 设置输出到音频文件
                _synthesizer.SetOutputToWaveFile(filePath);
                // 朗读文本
                _synthesizer.Speak(text);
                // 关闭文件输出
                _synthesizer.SetOutputToNull();
            }
        }

        // 获取已安装语音列表
        public IReadOnlyList<string>? GetInstalledVoices()
        {
            CheckInitialized();
            // Returns the names of the installed voices; these are the strings SelectVoice
            // expects.
            return _synthesizer?.GetInstalledVoices().Select(v => v.VoiceInfo.Name).ToList();
        }

        // 选择指定语音
        public void SelectVoice(string voiceName)
        {
            CheckInitialized();
            _synthesizer?.SelectVoice(voiceName);
        }

        // 检查是否已初始化
        private void CheckInitialized()
        {
            if (_synthesizer == null)
                throw new InvalidOperationException("请先调用 Initialize()");
        }

        private bool _disposed;

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Repeated calls return here without touching the synthesizer.
            if (_disposed)
                return;

            _synthesizer?.Dispose();
            _synthesizer = null;
            _disposed = true;
        }
        /// <summary>
        /// 将文本生成wav音频文件
        /// </summary>
        /// <param name="text"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool GenerateTts(string text, string filePath)
        {
            // Argument checks throw inside the try, so empty text, an empty path, a disposed
            // synthesizer or a write failure all end as a false return rather than an exception.
            try
            {
                CheckInitialized();
                if (string.IsNullOrWhiteSpace(text))
                    throw new ArgumentException("文本内容不能为空", nameof(text));
                if (string.IsNullOrWhiteSpace(filePath))
                    throw new ArgumentException("文件路径不能为空", nameof(filePath));
                // 确保目录存在
                string directory = Path.GetDirectoryName(filePath)!;
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                    Directory.CreateDirectory(directory);
                if (_synthesizer != null)
                {
                    // 设置输出到音频文件
                    _synthesizer.SetOutputToWaveFile(filePath);
                    // 朗读文本
                    _synthesizer.Speak(text);
                    // 关闭文件输出
                    _synthesizer.SetOutputToNull();

                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public Task PlayAsync(string file)
        {
            return Task.CompletedTask;
        }

        public void SetVolume(int volume)
        {
        }

        public void Stop()
        {
        }
    }
}
