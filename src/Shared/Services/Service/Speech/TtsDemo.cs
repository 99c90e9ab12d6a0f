/*
 * Generates offline speech with a Matcha acoustic model and a separate vocoder through
 * sherpa-onnx, plus NAudio helpers for float sample buffers. MatchaTtsPlayer loads the model once
 * in its constructor. GenerateTts synthesizes one text and saves the mono float samples through
 * AudioPlayer.SaveFloatArrayToWav, and Dispose releases the engine. The player's IPlayer members
 * for playing, volume and stopping do nothing.
 */
using NAudio.Wave;
using SherpaOnnx;
using Shared.Services.Interface;
using System;
using System.IO;

namespace Shared.Services.Service.Speech;

public static class AudioPlayer
{
    // 播放浮点样本(float[])
    public static void PlayFloatArray(float[] samples, int sampleRate)
    {
        if (samples == null || samples.Length == 0) { return; }// 检查样本有效性
        try
        {
            // Samples are treated as mono 32-bit IEEE float, so BinaryWriter writes each one as 4
            // bytes in the layout this format expects.
            var waveFormat = WaveFormat.CreateIeeeFloatWaveFormat(sampleRate, 1);

            using (var memoryStream = new MemoryStream())
            using (var writer = new BinaryWriter(memoryStream))
            {
                foreach (var sample in samples) { writer.Write(sample); }
                memoryStream.Position = 0;

                // 创建正确的波形流
                using (var rawSource = new RawSourceWaveStream(memoryStream, waveFormat))
                using (var waveOut = new WaveOutEvent())
                {
                    waveOut.Init(rawSource);
                    // The method blocks the calling thread, checking every 100 ms until playback
                    // is no longer in the Playing state.
                    waveOut.Play();

                    // 等待播放完成
                    while (waveOut.PlaybackState == PlaybackState.Playing) { System.Threading.Thread.Sleep(100); }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are written only to the console; the caller is not told that playback failed.
            Console.WriteLine($"音频播放错误: {ex.Message}");
            Console.WriteLine($"详细信息: {ex.StackTrace}");
        }
    }

    // 保存浮点样本(float[])为WAV文件
    public static bool SaveFloatArrayToWav(float[] samples, int sampleRate, string filePath)
    {
        // Null or empty input returns false without creating a file.
        if (samples == null || samples.Length == 0) { return false; }

        try
        {
            // 创建一个32-bit 浮点WAV格式
            var waveFormat = WaveFormat.CreateIeeeFloatWaveFormat(sampleRate, 1);
            // Writes a mono IEEE float WAV at the given rate, replacing any existing file at
            // filePath.
            using (var writer = new WaveFileWriter(filePath, waveFormat))
            {
                // 直接写入浮点数样本
                writer.WriteSamples(samples, 0, samples.Length);
            }
            Console.WriteLine($"音频已保存: {filePath}");
            return true;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"保存音频失败: {ex.Message}");
        }
        return false;
    }
}

public class MatchaTtsPlayer : IPlayer, IDisposable
{
    private OfflineTts _tts;
    private string _acousticModelPath;
    private string _vocoderPath;
    private string _lexiconPath;
    private string _tokensPath;
    private string _ruleFsts;
    private int _speakerId;

    // 新建一个模型
    public MatchaTtsPlayer(string modelDir, string vocoderPath, int speakerId = 0, float speed = 1.0f)
    {
        // Expects model-steps-3.onnx, lexicon.txt, tokens.txt and the three rule FSTs inside
        // modelDir. The vocoder path is given separately.
        _acousticModelPath = Path.Combine(modelDir, "model-steps-3.onnx");
        _vocoderPath = vocoderPath;
        _speakerId = speakerId;
        _lexiconPath = Path.Combine(modelDir, "lexicon.txt");
        _tokensPath = Path.Combine(modelDir, "tokens.txt");
        // The rule FSTs are passed as one comma-separated list.
        _ruleFsts = $"{Path.Combine(modelDir, "phone.fst")},{Path.Combine(modelDir, "date.fst")},{Path.Combine(modelDir, "number.fst")}";

        OfflineTtsConfig config = new OfflineTtsConfig();
        // 配置声学模型和声码器
        config.Model.Matcha.AcousticModel = _acousticModelPath;
        config.Model.Matcha.Vocoder = _vocoderPath;
        config.Model.Matcha.Lexicon = _lexiconPath;
        config.Model.Matcha.Tokens = _tokensPath;
        config.Model.Matcha.DataDir = "";

        // 设置语音参数
        config.Model.Matcha.NoiseScale = 0.667f; // 语音自然度（0.3-1.0）
        // Speed is inverted into a duration scale. For example, speed 2.0 gives LengthScale 0.5,
        // which halves phoneme durations.
        config.Model.Matcha.LengthScale = 1.0f / speed; // 语速控制（值越小语速越快）
        config.Model.NumThreads = 1;
        config.Model.Debug = 0;
        config.Model.Provider = "cpu";
        config.RuleFsts = _ruleFsts;
        config.MaxNumSentences = 1; // 单句处理

        // Loading the model here makes construction slow but lets every GenerateTts call reuse the
        // same engine.
        _tts = new OfflineTts(config);
    }

    public bool GenerateTts(string text, string outputFileName)
    {
        // 设置生成参数
        var generationConfig = new OfflineTtsGenerationConfig();
        generationConfig.Sid = _speakerId;         // 语音ID
        // Fixed at 1.0 whatever speed the constructor received; that argument only feeds
        // LengthScale.
        generationConfig.Speed = 1.0f;     // 语速设置
        generationConfig.SilenceScale = 0.2f; // 句间停顿

        // 生成语音
        var audio = _tts.GenerateWithConfig(
            text: text,
            config: generationConfig,
            callback: null
        );

        // An empty result returns false without writing a file.
        if (audio.SampleRate > 0 && audio.NumSamples > 0)
        {
            return AudioPlayer.SaveFloatArrayToWav(audio.Samples, audio.SampleRate, outputFileName);
        }
        return false;
    }

    public void Dispose()
    {
        // The null-conditional call keeps Dispose from throwing when there is no engine.
        _tts?.Dispose(); //资源释放
    }

    // Only file generation works here, as in SpeechPlayer: playing goes through the playback queue.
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
