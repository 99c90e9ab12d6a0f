/*
 * Holds one process-wide speech engine chosen by Init and used by GenerateAudioFile until Unload
 * disposes it. Init with 0 picks SpeechPlayer; any other value builds a MatchaTtsPlayer from model
 * files under the working directory's tts-models folder. Before a successful Init or after Unload,
 * GenerateAudioFile returns false.
 */
using Shared.Services.Interface;
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Shared.Services.Service.Speech
{
    public static class TtsService
    {
        /// <summary>
        /// The engine all calls share; null until Init assigns one and after Unload.
        /// </summary>
        private static IPlayer TtsPlayer = null;

        /// <summary>
        /// TTS模型目录
        /// </summary>
        public static string TTSDic { get; } = Path.Combine(Directory.GetCurrentDirectory(), "tts-models");

        /// <summary>
        /// 初始化TTS语音引擎
        /// </summary>
        /// <param name="falg">初始化标识，1：sherpa-onnx,0:微软Sapi语音</param>
        public static bool Init(int falg)
        {
            try
            {
                // Only 0 is tested, so any other value, not just 1, takes the model-file path.
                if (falg == 0)
                {
                    TtsPlayer = new SpeechPlayer();
                    return true;
                }
                var modelsRootDir = Path.Combine(Directory.GetCurrentDirectory(), "tts-models");
                var ttsModelDir = Path.Combine(
                modelsRootDir, "matcha-icefall-zh-baker");
                string vocoder = "";
                var vocoderModelPath = Path.Combine(modelsRootDir, "vocos-22khz-univ.onnx");
                // The vocoder file is checked before the model folder, so when both are missing
                // only the vocoder warning is printed and Init returns false.
                if (File.Exists(vocoderModelPath))
                {
                    vocoder = vocoderModelPath;
                }
                else
                {
                    Console.WriteLine($"警告: 未找到vocoder文件 {vocoderModelPath}，请从以下链接下载:");
                    Console.WriteLine("https://github.com/k2-fsa/sherpa-onnx/releases/download/vocoder-models/vocos-22khz-univ.onnx");
                    Console.WriteLine("将下载的文件放在当前目录后重试。");
                    return false;
                }
                if (!Directory.Exists(ttsModelDir!))
                {
                    Console.WriteLine($"Matcha模型目录不存在: {ttsModelDir}");
                    return false;
                }

                Console.WriteLine($"正在使用Matcha TTS模型...");
                // Speaker 0 at speed 1.0; constructor failures are caught below and reported as
                // false.
                TtsPlayer = new MatchaTtsPlayer(ttsModelDir, vocoder, speakerId: 0, speed: 1.0f);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        public static bool GenerateAudioFile(string text, string file)
        {
            if (TtsPlayer is not null)
            {
                return TtsPlayer.GenerateTts(text, file);
            }
            return false;
        }

        public static bool Unload()
        {
            if (TtsPlayer is not null)
            {
                TtsPlayer.Dispose();
                TtsPlayer = null;
                return true;
            }
            return false;
        }
    }
}
