/*
 * Builds and plays spoken announcements for a point-of-sale app from prerecorded MP3 clips chosen
 * by the current language. Everything is static: RegisterAudioPlay must run first, because it
 * stores the IAudioPlay unit and logger that the play methods call, creates the cache folder and
 * plays a short silent WAV. Amount announcements turn a fen value into an ordered list of clip
 * paths for digits, unit words and the decimal point, concatenate them into one cached MP3 and
 * hand that file to the player. Single clips and third-party order reminders go to the player
 * directly, and a separate static queue plays call-number examples with a completion callback.
 * Volume is a shared static that later plays pick up.
 */
using Cashier.Infrastructure.Sound;
using Infrastructure.DTO.SoundPlay;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using NAudio.Lame;
using NAudio.Wave;
using Shared.Services.Interface;
using Shared.Util.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

/// <summary>
/// 描述：音频合成播放(多个Mp3合成)
/// 时间：2025-2-5
/// </summary>
namespace Shared.Services.Service.Speech
{
    public class SoundUtil
    {
        /// <summary>
        /// Shared by all static methods. Both the instance constructor and RegisterAudioPlay
        /// overwrite it, so whichever runs last supplies the logger.
        /// </summary>
        private static ILsLogger _logger;

        /// <summary>
        /// Folder for merged announcements, the silent warm-up file and generated TTS files, under
        /// the application base directory's Cache\Sound. It is created on registration.
        /// </summary>
        private static string cacheDic;
        /// <summary>
        /// Extension appended to cached file names, including the leading dot.
        /// </summary>
        private static string audioFormat;

        /// <summary>
        /// Global playback volume, starting at 100. Play(msg, volume) and SetVolume change it
        /// permanently, while PlayThirdOrder overrides it for a single task and then puts it back.
        /// </summary>
        public static int Volume;
        /// <summary>
        /// Set only by RegisterAudioPlay. Verify and the Play methods call into it, so registration
        /// has to happen before any of them run.
        /// </summary>
        private static IAudioPlay _audioPlay;
        /// <summary>
        /// Separate queue used only by PlayCallNumExample. It is built once in the static
        /// constructor with its own logger and a MediaPlayer-type player, not with the registered
        /// IAudioPlay.
        /// </summary>
        private static readonly AudioPlaybackQueue playbackQueue;
        /// <summary>
        /// The instance constructor only replaces the shared static logger, because every member of
        /// the class is static.
        /// </summary>
        public SoundUtil(ILsLogger logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Runs once before the type is first used, and fixes the cache path, the format and the
        /// call-number queue.
        /// </summary>
        static SoundUtil()
        {
            cacheDic = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cache", "Sound");
            audioFormat = ".mp3";
            Volume = 100;
            playbackQueue = new AudioPlaybackQueue(new LsLogger(), PlayerFactory.CreatePlayer(PlayerFactory.PlayerType.MediaPlayer));
        }
        /// <summary>
        /// 注册音频播放单元
        /// </summary>
        public static void RegisterAudioPlay(IAudioPlay audioPlay, ILsLogger logger)
        {
            // These are stored before the folder check and Verify so that later calls still have
            // them even when no device is found and the method returns early.
            _audioPlay = audioPlay;
            _logger = logger;
            // 检查并创建Cache文件夹，这个文件夹用于存取合成后的音频(连线合成的)
            if (!Directory.Exists(cacheDic)) { Directory.CreateDirectory(cacheDic); }
            // With no usable audio device, the cache folder still gets created but the warm-up
            // sound is skipped.
            if (!Verify()) { return; }

            // 声音左声道启动不了的问题： 原因是在初始化waveOutEvent、waveFileReader未初始化完成，NAudio没有播放任何内容，这意味着第一个音频块没有被正确地输出到音频设备。
            string saveWavFullName = Path.Combine(cacheDic, "silent.wav"); // wav路径
            // The warm-up file is written again on every registration at the same path, replacing
            // the previous copy.
            GenerateSilentWav(saveWavFullName, 0.5); // 提前发出一个静音
            _audioPlay.Play(new AudioTask(saveWavFullName, Volume));
        }

        /// <summary>
        /// Writes a 16-bit, stereo, 44.1 kHz PCM WAV made entirely of zero bytes, so the file
        /// contains pure silence.
        /// </summary>
        private static void GenerateSilentWav(string filePath, double durationSeconds)
        {
            int sampleRate = 44100;
            int channels = 2;
            int bitDepth = 16;

            using (var writer = new WaveFileWriter(filePath, new WaveFormat(sampleRate, bitDepth, channels)))
            {
                // This is a byte count, not a sample count. For 0.5 s: 44100 × 2 channels × 2
                // bytes × 0.5 = 88200 bytes, and the cast drops any fraction.
                int totalSamples = (int)(sampleRate * channels * (bitDepth / 8) * durationSeconds);
                byte[] silence = new byte[totalSamples];
                writer.Write(silence, 0, silence.Length);
            }
        }
        /// <summary>
        /// Plays one prerecorded clip named msg from Resources\Voice\&lt;language&gt; without
        /// merging it with anything. A missing file is logged and nothing plays.
        /// </summary>
        public static async Task Play(string msg, int volume = -1)
        {
            if (!Verify()) { return; }
            string ttsFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", GetCatalogue(), msg + ".mp3");
            if (!File.Exists(ttsFilePath))
            {
                _logger.Info($"{msg} 文件不存在");
                return;
            }
            // A volume other than -1 is stored in the global Volume, so it also applies to every
            // later play until it is changed again.
            if (volume != -1) { Volume = volume; }
            _audioPlay.Play(new AudioTask(ttsFilePath, Volume));
        }
        /// <summary>
        /// 描述：将第三方平台（如扫呗）中的本地语音资源文件（.mp3）加入播放队列进行播放。
        /// 主要逻辑：
        /// 1. 检查资源路径是否合法，文件是否存在；
        /// 2. 根据传入的音量参数临时设置音量；
        /// 3. 调用语音设备通道构建音频任务，加入播放队列；
        /// 4. 加入队列后恢复全局音量；
        /// </summary>
        /// <param name="resourceName">资源文件名（例如 tts_meituan.mp3）</param>
        /// <param name="volume">可选音量参数，若为 -1 则使用当前全局音量</param>
        /// <returns>播放是否成功触发</returns>
        public static async Task<bool> PlayThirdOrder(string resourceName, int volume = -1)
        {
            // Looks under Resources\audio, which is shared by all languages, so resourceName must
            // already include its extension.
            string ttsFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "audio", resourceName);
            if (!File.Exists(ttsFilePath))
            {
                _logger.Error($"语音资源不存在：{ttsFilePath}");
                return false;
            }

            try
            {
                // 更新音量
                if (volume >= 0)
                {
                    // Save and restore: the AudioTask is built with the temporary value, then the
                    // global volume goes back. Unlike Play(msg, volume), the override does not
                    // stick.
                    int originalVolume = Volume;
                    Volume = volume;
                    _audioPlay.Play(new AudioTask(ttsFilePath, Volume));
                    Volume = originalVolume;
                    return true;
                }
                _audioPlay.Play(new AudioTask(ttsFilePath, Volume));
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"将语音资源 {resourceName} 加入播放队列失败。");
                return false;
            }
        }

        /// <summary>
        /// Turns an ordered list of PlayInfo items into one merged MP3 and plays it. Plain items
        /// map either to the language clip named after msg or to external_file when one is given.
        /// Money items carry fen as text and expand into digit and unit clips followed by a yuan
        /// clip. Exceptions outside the merge, such as a money msg that is not numeric, are logged
        /// and nothing plays.
        /// </summary>
        public static async Task Play(List<PlayInfo> playStructs, string out_trade_no, string outPath = "")
        {
            // An empty list returns before any file is created.
            if (playStructs.Count <= 0) { return; }
            try
            {
                //**** 提取资源并合并语音 ******************************************************************
                List<string> mp3FileList = new List<string>();
                string output = "";
                string finalPriceAmount = string.Empty;
                foreach (var item in playStructs)
                {
                    if (item.is_money == false)
                    {
                        if (string.IsNullOrEmpty(item.external_file))
                        {
                            mp3FileList.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", GetCatalogue(), item.msg + ".mp3"));
                        }
                        else
                        {
                            mp3FileList.Add(item.external_file);
                        }
                        continue;
                    }
                    // msg must parse as an Int32. Text such as "12.5" makes Convert.ToInt32 throw
                    // FormatException, and the catch below abandons the whole announcement.
                    mp3FileList.AddRange(GetPlayMoneyList(MoneyConvertHelper.FenToYuan(Convert.ToInt32(item.msg)).ToString()));
                    mp3FileList.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", GetCatalogue(), "元.mp3"));
                    //是为了日志打印
                    finalPriceAmount = MoneyConvertHelper.FenToYuan(Convert.ToInt32(item.msg)).ToString();
                }
                if (string.IsNullOrEmpty(outPath))
                {
                    // 获取合成文件全名；合成文件不存在则会被创建。 当天日期＋订单号;跨设备交易组合音频文件会存在"重复"的问题。
                    if (!string.IsNullOrEmpty(out_trade_no))
                    {
                        // The same day and order number always produce the same file name, so a
                        // repeated announcement overwrites the earlier merge instead of adding
                        // another file.
                        output = Path.Combine(cacheDic, $"{DateTime.Now.ToString("yyyyMMdd")}{out_trade_no}{audioFormat}");
                    }
                    else
                    {
                        // Without an order number, a timestamp plus a GUID makes each file name
                        // unique.
                        output = Path.Combine(cacheDic, $"{DateTime.Now.ToString("yyyyMMddHHmmss")}{Guid.NewGuid()}{audioFormat}");
                    }
                }
                else { output = outPath; }

                // CombineMp3 catches its own errors and reports them by returning false, so a
                // missing clip ends the method here rather than in the catch below.
                if (!CombineMp3(mp3FileList, output))
                {
                    _logger.Info($"音频合成失败");
                    return;
                }
                // A second check that the merged file is actually on disk before it is queued.
                if (!File.Exists(output))
                {
                    _logger.Info("播报失败，合成文件不存在");
                    return;
                }
                if (!string.IsNullOrWhiteSpace(finalPriceAmount))
                {
                    _logger.Info($"[{LocalizeHelper.GetLanguageCode()}]播报{finalPriceAmount}元,文件名:{Path.GetFileName(output)}");
                }
                // This AudioTask overload also receives the amount string, which is empty when the
                // list had no money item.
                _audioPlay.Play(new AudioTask(output, finalPriceAmount, Volume));
                //**** 提取资源并合并语音  END *****************************************************************
            }
            catch (Exception ex)
            {
                _logger.Error($"合并音频文件报错，错误原因：{ex}");
            }
        }

        /// <summary>
        /// Returns the folder where merged, silent and TTS files are written.
        /// </summary>
        public static string GetCacheDic()
        {
            return cacheDic;
        }
        /// <summary>
        /// Maps a yuan amount string to clip paths. The integer part goes through ConvertToChinese
        /// and each resulting character becomes one clip; after that come a decimal-point clip and
        /// one clip per fractional digit.
        /// </summary>
        private static List<string> GetPlayMoneyList(string playMoney)
        {
            List<string> mp3FileList = new List<string>();
            if (playMoney.Contains("."))
            {
                string integerPart = ConvertToChinese(double.Parse(playMoney.Split('.')[0]));
                // If converting the integer part produces an empty string, the zero clip is used
                // in its place.
                if (string.IsNullOrEmpty(integerPart))
                {
                    mp3FileList.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", GetCatalogue(), "零.mp3"));
                }
                else
                {
                    foreach (char ch in integerPart)
                    {
                        mp3FileList.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", GetCatalogue(), $"{ch}.mp3"));
                    }
                }
                mp3FileList.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", GetCatalogue(), "点.mp3"));
                DotRight(playMoney.Split('.')[1], mp3FileList);
            }
            else
            {
                // For whole amounts, "0" is special-cased to the zero clip instead of being passed
                // to ConvertToChinese.
                if (playMoney == "0")
                {
                    mp3FileList.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", GetCatalogue(), "零.mp3"));
                }
                else
                {
                    string moneyAudioNames = ConvertToChinese(double.Parse(playMoney));
                    foreach (char ch in moneyAudioNames)
                    {
                        mp3FileList.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", GetCatalogue(), $"{ch}.mp3"));
                    }
                }
            }
            return mp3FileList;
        }
        /// <summary>
        /// Concatenates MP3 files by copying their raw frames in list order, with no decoding or
        /// re-encoding. The output is created or truncated. Any failure, including a missing input
        /// file, is logged and returns false, and a partly written output may remain.
        /// </summary>
        private static bool CombineMp3(List<string> inputFiles, string outputfullName)
        {
            try
            {
                // 输出文件统一为MP3
                if (outputfullName.EndsWith(".wav")) outputfullName = outputfullName.Replace(".wav", ".mp3");

                using (FileStream outputStream = new FileStream(outputfullName, FileMode.Create))
                {
                    // 按帧合并语音文件
                    foreach (var file in inputFiles)
                    {
                        using (var reader = new Mp3FileReader(file))
                        {
                            // 只在输出文件开头写入一次 ID3 标签
                            if (outputStream.Position == 0 && reader.Id3v2Tag != null)
                            {
                                outputStream.Write(reader.Id3v2Tag.RawData, 0, reader.Id3v2Tag.RawData.Length);
                            }
                            Mp3Frame frame;
                            // ReadNextFrame returns null at the end of a file, and only audio
                            // frames are copied to the output.
                            while ((frame = reader.ReadNextFrame()) != null)
                            {
                                outputStream.Write(frame.RawData, 0, frame.RawData.Length);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "语音合成失败");
                return false;
            }
        }
        /// <summary>
        /// Merges by re-encoding. Each existing input is decoded to PCM, converted to 44.1 kHz
        /// 16-bit stereo and encoded with LAME into one output stream, so inputs in different
        /// formats end up uniform. Missing inputs are dropped first. A file that fails to convert
        /// is retried once and skipped if it fails again.
        /// </summary>
        private static bool CombineMp3BulderNewMp3(List<string> inputFiles, string outputfullName)
        {
            try
            {
                // 过滤无效输入文件
                inputFiles = inputFiles.Where(f => File.Exists(f)).ToList();
                if (inputFiles.Count == 0)
                {
                    _logger.Error("无有效输入文件，MP3合成终止");
                    return false;
                }

                // 强制输出MP3格式
                outputfullName = Path.ChangeExtension(outputfullName, audioFormat);
                // 1. 定义目标统一标准（根据实际设备支持情况调整，高兼容优先选择16 位量化 + 立体声 + 44.1kHz）
                var targetFormat = new WaveFormat(44100, 16, 2);

                // 初始化时间统计（字节+帧双维度）
                long totalInputBytes = 0;
                // Counts PCM sample frames, one for every BlockAlign bytes, for the validity check
                // after the loop.
                int totalInputFrames = 0;
                bool hasFileError = false;

                // 2. 转码合并
                using (var outputStream = new FileStream(outputfullName, FileMode.Create))
                {
                    foreach (var file in inputFiles)
                    {
                        string fileName = Path.GetFileName(file);
                        try
                        {
                            // 1. 读取原始MP3文件
                            using (var reader = new Mp3FileReader(file))
                            {
                                // 2. 将MP3解码为PCM格式
                                using (WaveStream pcmStream = WaveFormatConversionStream.CreatePcmStream(reader))
                                {
                                    // 3. 创建WaveFormatConversionStream进行格式转换
                                    using (var converter = new WaveFormatConversionStream(targetFormat, pcmStream))
                                    {
                                        // 5. 关键：使用LameMP3FileWriter而不是LameMP3Writer
                                        using (var mp3Writer = new LameMP3FileWriter(outputStream, targetFormat, LAMEPreset.STANDARD, null))
                                        {
                                            // Each input gets its own LameMP3FileWriter writing
                                            // into the shared output stream, so the output is a
                                            // series of separately encoded MP3 segments in input
                                            // order.
                                            byte[] buffer = new byte[4096];
                                            int bytesRead;
                                            int fileTotalFrames = 0;
                                            // 6. 读取转换后的PCM数据并写入MP3
                                            while ((bytesRead = converter.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                mp3Writer.Write(buffer, 0, bytesRead);
                                                totalInputBytes += bytesRead;
                                                // BlockAlign is 4 for 16-bit stereo, so a full
                                                // 4096-byte buffer adds 1024 frames.
                                                fileTotalFrames += bytesRead / targetFormat.BlockAlign;
                                            }

                                            totalInputFrames += fileTotalFrames;

                                            // 7. 完成写入，确保所有数据都被刷新
                                            mp3Writer.Flush();
                                            outputStream.Flush();
                                        } // mp3Writer在此处被释放，但我们已经确保了刷新
                                    }
                                }
                            }
                        }
                        catch (Exception conversionEx)
                        {
                            // 异常捕获与单文件重试（仅重试1次，避免死循环）
                            try
                            {
                                // The retry decodes the file again from the start. Its frames are
                                // not added to totalInputFrames; only its bytes are counted.
                                _logger.Error(conversionEx, $"首次合成文件 {fileName} 失败，尝试重试1次");
                                // 重试逻辑（简化版转码）
                                using (var reader = new Mp3FileReader(file))
                                {
                                    using (var pcmStream = WaveFormatConversionStream.CreatePcmStream(reader))
                                    {
                                        using (var converter = new WaveFormatConversionStream(targetFormat, pcmStream))
                                        {
                                            using (var mp3Writer = new LameMP3FileWriter(outputStream, targetFormat, LAMEPreset.STANDARD, null))
                                            {
                                                byte[] buffer = new byte[4096];
                                                int bytesRead;
                                                while ((bytesRead = converter.Read(buffer, 0, buffer.Length)) > 0)
                                                {
                                                    mp3Writer.Write(buffer, 0, bytesRead);
                                                    totalInputBytes += bytesRead;
                                                }
                                                mp3Writer.Flush();
                                                outputStream.Flush();
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception retryEx)
                            {
                                _logger.Error(retryEx, $"重试合成文件 {fileName} 仍失败，跳过该文件。最终合成可能不完整。");
                                hasFileError = true;
                                // Recording the error makes the final result false, but the loop
                                // carries on so the remaining files are still merged.
                                continue; // 重试仍失败则跳过，不影响整体
                            }
                        }
                    }
                }

                // 合成后有效性校验（文件大小+帧数双重校验）
                FileInfo newMp3Info = new FileInfo(outputfullName);
                // At 44.1 kHz, 100 frames is about 2.3 ms of audio. If either check fails, the
                // output is deleted and the method returns false.
                if (newMp3Info.Length < 1024 || totalInputFrames < 100) // 小于1KB或无有效帧均视为无效
                {
                    _logger.Error($"合成文件无效：大小{newMp3Info.Length}字节，总帧{totalInputFrames} | 路径：{outputfullName}");
                    File.Delete(outputfullName); // 删除无效文件
                    return false;
                }
                // When an input was skipped but the output is still valid, the method returns
                // false and the file stays on disk.
                return !hasFileError; // 无错误则返回true，有错误返回false但文件有效
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "MP3合成核心异常");
                // 异常时清理无效文件
                if (File.Exists(outputfullName))
                {
                    // A failed delete is logged, not rethrown, so the method still returns false.
                    try { File.Delete(outputfullName); } catch (Exception delEx) { _logger.Error(delEx, $"清理异常合成文件失败：{outputfullName}"); }
                }
                return false;
            }
        }
        /// <summary>
        /// Synthesizes text into a new GUID-named file in the cache folder via
        /// TtsService.GenerateAudioFile, then queues that file at the global volume. Errors from
        /// queueing are logged rather than thrown.
        /// </summary>
        public static void PlayTTS(string text)
        {
            // 构建语音路径：现有路径/Cache/Sound/生成一个UID.mp3
            string ttsAudioName = Path.Combine(cacheDic, $"{Guid.NewGuid()}{audioFormat}");
            TtsService.GenerateAudioFile(text, ttsAudioName);
            // 验证文件是否存在
            if (!File.Exists(ttsAudioName))
            {
                _logger.Error($"TTS合成完成但文件未找到：{ttsAudioName}");
            }
            try
            {
                _audioPlay.Play(new AudioTask(ttsAudioName, Volume));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"将语音资源 {ttsAudioName} 加入播放队列失败。");
            }
        }

        /// <summary>
        /// Called by RegisterAudioPlay and Play(msg). It needs _audioPlay to be set, which
        /// registration does before calling it.
        /// </summary>
        private static bool Verify()
        {
            if (!_audioPlay.EnsureAudioDeviceAvailable())
            {
                _logger.Info("没有可用的音频设备");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the relative folder Voice\&lt;description of the current language code&gt;.
        /// Every language folder holds clips with the same file names, so path building does not
        /// change between languages.
        /// </summary>
        private static string GetCatalogue()
        {
            LanguageCode language = LocalizeHelper.GetLanguageCode();
            return @$"Voice\" + $"{language.GetDescription()}";
        }

        /// <summary>
        /// 解析数字
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private static string ConvertToChinese(double x)
        {
            // Works in three steps. First, x is formatted with a custom numeric pattern that puts
            // unit marker letters between digit positions. Second, a regex removes characters that
            // are not needed and collapses runs of zeros and unused markers. Third, each remaining
            // character is replaced by indexing a lookup string with its char code minus 45. Each
            // output character names one clip file in GetPlayMoneyList, which passes only whole
            // numbers here because the fraction is split off earlier.
            return Regex.Replace(Regex.Replace(x.ToString("#L#E#D#C#K#E#D#C#J#E#D#C#I#E#D#C#H#E#D#C#G#E#D#C#F#E#D#C#.0B0A"), "((?<=-|^)[^1-9]*)|((?'z'0)[0A-E]*((?=[1-9])|(?'-z'(?=[F-L\\.]|$))))|((?'b'[F-L])(?'z'0)[0A-L]*((?=[1-9])|(?'-z'(?=[\\.]|$))))", "${b}${z}"), ".", m => "负 空零一二三四五六七八九空空空空空空空分角十百千万亿兆京垓秭穰"[(m.Value[0] - 45)].ToString()).Trim();
        }
        /// <summary>
        /// 解析小数点右边的数字
        /// </summary>
        /// <param name="money"></param>
        /// <param name="list"></param>
        private static void DotRight(string money, List<string> list)
        {
            // Each fractional digit is spoken on its own. For example, the fraction "05" gives the
            // clip for 零 followed by the clip for 五, not a two-digit number.
            foreach (char digit in money)
            {
                string chinersHanzi = "";
                switch (digit.ToString())
                {
                    case "0":
                        chinersHanzi = "零";
                        break;
                    case "1":
                        chinersHanzi = "一";
                        break;
                    case "2":
                        chinersHanzi = "二";
                        break;
                    case "3":
                        chinersHanzi = "三";
                        break;
                    case "4":
                        chinersHanzi = "四";
                        break;
                    case "5":
                        chinersHanzi = "五";
                        break;
                    case "6":
                        chinersHanzi = "六";
                        break;
                    case "7":
                        chinersHanzi = "七";
                        break;
                    case "8":
                        chinersHanzi = "八";
                        break;
                    case "9":
                        chinersHanzi = "九";
                        break;
                }
                // The path is built by string concatenation, relying on BaseDirectory ending with
                // a separator, unlike the Path.Combine calls elsewhere.
                list.Add(AppDomain.CurrentDomain.BaseDirectory + $"Resources\\{GetCatalogue()}\\{chinersHanzi}.mp3");
            }
        }
        /// <summary>
        /// 顺序1-2
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="orderNo"></param>
        /// <param name="CurAppType"></param>
        /// <param name="payName"></param>
        private static void PlayAudioChinese(decimal amount, string orderNo, AppChannelType CurAppType = AppChannelType.Weigh, string payName = "")
        {
            // Builds a two-item announcement: a channel greeting clip, which payName replaces when
            // it is given, followed by the amount in fen as a money item. A channel type not
            // listed in the switch leaves msg empty unless payName is given.
            List<PlayInfo> playStructs = new List<PlayInfo> { };
            string msg = string.Empty;
            switch (CurAppType)
            {
                case AppChannelType.Weigh:
                    // 非其他订单，播放默认语音提示
                    msg = "扫呗到账";
                    break;
                case AppChannelType.SmartHuilai:
                    // 非其他订单，播放默认语音提示
                    msg = "慧徕店到账";
                    break;
                case AppChannelType.SmartOem:
                    // 非其他订单，播放默认语音提示
                    msg = "OEM到账";
                    break;
            }
            if (!string.IsNullOrEmpty(payName)) { msg = payName; }

            playStructs.Add(new PlayInfo { msg = msg });
            // Converts yuan to fen so that Play(list) can convert it back. Its ToString must parse
            // as an Int32 there.
            decimal priceForFen = MoneyConvertHelper.YuanToFen(amount.ToString());
            playStructs.Add(new PlayInfo { msg = priceForFen.ToString(), is_money = true });

            string out_trade_no = orderNo;
            // Fire-and-forget: this method returns at once, and exceptions inside Play are caught
            // and logged there.
            Task.Run(async () => { await SoundUtil.Play(playStructs, out_trade_no); });
        }
        /// <summary>
        /// 顺序3-1
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="orderNo"></param>
        /// <param name="CurAppType"></param>
        /// <param name="payName"></param>
        private static void PlayAudioOther(decimal amount, string orderNo, AppChannelType CurAppType = AppChannelType.Weigh, string payName = "")
        {
            // For languages other than Chinese, only a greeting item is ever added, and only for
            // Vietnamese, Hindi and Russian.
            List<PlayInfo> playStructs = new List<PlayInfo> { };

            LanguageCode language = LocalizeHelper.GetLanguageCode();
            if (language == LanguageCode.Vi ||
                language == LanguageCode.Hi ||
                language == LanguageCode.Ru)
            {
                string msg = "扫呗到账";
                if (CurAppType == AppChannelType.SmartHuilai)
                {
                    // 非其他订单，播放默认语音提示
                    msg = "慧徕店到账";
                }
                if (!string.IsNullOrEmpty(payName)) { msg = payName; }
                playStructs.Add(new PlayInfo { msg = msg });
            }
            string out_trade_no = orderNo;
            Task.Run(async () =>
            {
                // A single item plays its clip directly without merging. An empty list goes to
                // Play(list), which returns at once.
                if (playStructs.Count == 1)
                {
                    await SoundUtil.Play(playStructs[0].msg);
                }
                else
                {
                    await SoundUtil.Play(playStructs, out_trade_no);
                }
            });
        }
        /// <summary>
        /// Entry point for payment announcements. Simplified Chinese and Hong Kong Chinese take the
        /// merged-amount path, and every other language goes to PlayAudioOther. Both paths return
        /// before playback starts.
        /// </summary>
        public static void PlayAudio(decimal amount, string orderNo, AppChannelType CurAppType = AppChannelType.Weigh, string payName = "")
        {
            LanguageCode language = LocalizeHelper.GetLanguageCode();
            if (language == LanguageCode.zh_CN || language == LanguageCode.zh_HK)
            {
                PlayAudioChinese(amount, orderNo, CurAppType, payName);
            }
            else // 外语请先播提示
            {
                PlayAudioOther(amount, orderNo, CurAppType, payName);
            }
        }
        public static void SetVolume(int volume)
        {
            // This affects only AudioTasks created after the call.
            Volume = volume;
        }

        /// <summary>
        /// Plays Resources\audio\&lt;name&gt;.mp3 through the separate playbackQueue and awaits
        /// whether queueing succeeded. The callback is invoked on each failure path here. On
        /// success, the queue receives a lambda that invokes it.
        /// </summary>
        public static async Task<bool> PlayCallNumExample(string exampleFileName, Action callback)
        {
            if (string.IsNullOrWhiteSpace(exampleFileName))
            {
                _logger.Error("示例音频文件名为空，无法播放。");
                callback?.Invoke();
                return false;
            }
            try
            {
                var extension = ".mp3";
                string resourceName = exampleFileName + extension;

                // 拼出语音资源的完整路径
                var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "audio", resourceName);
                if (!File.Exists(filePath))
                {
                    _logger.Error($"取餐号示例音频不存在：{filePath}");
                    callback?.Invoke();
                    return false;
                }

                bool success = await playbackQueue.EnqueueAsync(filePath, () =>
                {
                    callback?.Invoke();
                });
                if (!success)
                {
                    _logger.Error($"取餐号示例音频 {resourceName} 加入队列失败。");
                    callback?.Invoke();
                }
                return success;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "取餐号示例音频播放失败");
                callback?.Invoke();
                return false;
            }
        }
        /// <summary>
        /// 播报取餐号（入口方法）
        /// </summary>
        /// <param name="takeNo">取餐号字符串（仅数字）</param>
        /// <param name="channel">可选的渠道，用于播放相应提示音（如“美团””饿了么”）</param>
        /// <returns>播放任务是否触发成功</returns>
        public static async Task<bool> PlayTakeNumber(string takeNo, OrderChannel? channel)
        {
            // A null, empty or whitespace-only number is logged and rejected.
            if (string.IsNullOrWhiteSpace(takeNo))
            {
                _logger.Error("取单号为空，播报终止");
                return false;
            }
            return false;
        }
        /// <summary>
        /// 描述：根据第三方平台消息类型（ThirdMsgType）播放相应的语音提示。
        /// 此方法用于替代原有的 switch-case 播放逻辑，采用语音资源路径加入播放队列的机制，确保播放流畅、顺序明确，并避免多线程下音频冲突。
        /// 主要播报包括：新订单（接单 / 撤单）、退款成功、售后待审、售后取消。
        /// 示例播报应提前固化于资源目录中（如：Resources/audio/NewOrder.mp3）。
        /// 方式参考：订单号语音合成，但应尽可能避免运行时实时合成订单状态音频。
        /// </summary>
        /// <param name="thirdMsgType">第三方平台消息类型枚举，决定播报内容</param>
        /// <param name="channel">订单来源渠道（如美团、饿了么等）</param>
        /// <returns>是否成功触发播放任务</returns>
        public static async Task<bool> PlayOrderStatusReminder(ThirdOrderEventType thirdMsgType, OrderChannel channel)
        {
            // Maps the event type to a fixed clip in Resources\audio and plays it at the global
            // volume through PlayThirdOrder. Accept and cancel share one clip. Event types without
            // a case leave the name empty and return false.
            string audioFileName = string.Empty; // 语音

            switch (thirdMsgType)
            {
                case ThirdOrderEventType.NewOrderAccept:    // (新)订单（接单 / 撤单）
                case ThirdOrderEventType.NewOrderCancel:
                    audioFileName = "NewOrder.mp3";
                    break;
                case ThirdOrderEventType.RefundSuccess:   // 退款成功（customer_receive）
                    audioFileName = "RefundSuccess.mp3";
                    break;
                case ThirdOrderEventType.AfterSalePendingAlert:    // 售后待审
                    audioFileName = "AfterSalePendingAlert.mp3";
                    break;
                case ThirdOrderEventType.AfterSaleCancelAlert:    // 售后取消
                    audioFileName = "AfterSaleCancelAlert.mp3";
                    break;
            }

            if (string.IsNullOrEmpty(audioFileName)) { return false; }
            return await PlayThirdOrder(audioFileName);
        }

        /// <summary>
        /// Builds call-number clip paths in this order: a prefix clip, an optional channel clip,
        /// one clip per character, then a fixed closing clip. Missing files and characters with no
        /// mapping are logged and left out, so the list can end up shorter than the number.
        /// </summary>
        private static List<string> ParseTakeNumberToResources(string takeNo, OrderChannel? channel)
        {
            var result = new List<string>();
            var audioDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "audio");

            // 前缀语音
            string prefixFile = System.IO.Path.Combine(audioDir, "tts_qing.mp3");
            if (System.IO.File.Exists(prefixFile))
                result.Add(prefixFile);
            else
                _logger.Error($"缺少资源文件: {prefixFile}");

            // 获取渠道提示音
            if (channel.HasValue)
            {
                if (_channelResourceMap.TryGetValue(channel.Value, out var channelTts))
                {
                    var channelAudioPath = System.IO.Path.Combine(audioDir, channelTts);
                    if (System.IO.File.Exists(channelAudioPath))
                        result.Add(channelAudioPath);
                    else
                        _logger.Error($"缺少渠道资源文件: {channelAudioPath}");
                }
                else
                {
                    _logger.Error($"未找到渠道 {channel} 的语音资源映射。");
                }
            }

            // 取餐号每位数字语音
            foreach (var c in takeNo.ToCharArray())
            {
                var key = c.ToString();
                if (_numberResourceMap.TryGetValue(key, out var numberTts))
                {
                    var numberAudioPath = System.IO.Path.Combine(audioDir, numberTts);
                    if (System.IO.File.Exists(numberAudioPath))
                        result.Add(numberAudioPath);
                    else
                        _logger.Error($"缺少数字资源文件: {numberAudioPath}");
                }
                else
                {
                    _logger.Error($"取餐号字符无对应资源：'{key}'（取餐号：{takeNo}）");
                }
            }

            // 结尾提示音（固定）
            var endingTts = "tts_到取餐口取餐.mp3";
            var endingPath = System.IO.Path.Combine(audioDir, endingTts);
            if (System.IO.File.Exists(endingPath))
                result.Add(endingPath);
            else
                _logger.Error($"缺少结尾提示音资源文件: {endingPath}");

            return result;
        }

        /// <summary>
        /// Maps each channel to its greeting clip file name in Resources\audio. A channel with no
        /// entry is logged and skipped.
        /// </summary>
        private static readonly Dictionary<OrderChannel, string> _channelResourceMap = new Dictionary<OrderChannel, string>
        {
            { OrderChannel.Meituan, "tts_美团.mp3" },
            { OrderChannel.Eleme, "tts_饿了么.mp3" },
            { OrderChannel.Jingdong, "tts_京东.mp3" },
            { OrderChannel.MiveDor, "tts_扫贝.mp3" }
        };
        /// <summary>
        /// The comparer ignores case, so lowercase p, s and t also find their clips.
        /// </summary>
        private static readonly Dictionary<string, string> _numberResourceMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "0", "tts_0.mp3" },
            { "1", "tts_1.mp3" },
            { "2", "tts_2.mp3" },
            { "3", "tts_3.mp3" },
            { "4", "tts_4.mp3" },
            { "5", "tts_5.mp3" },
            { "6", "tts_6.mp3" },
            { "7", "tts_7.mp3" },
            { "8", "tts_8.mp3" },
            { "9", "tts_9.mp3" },
            { "10", "tts_ten.mp3" },
            { "P", "tts_p.mp3" },
            { "S", "tts_s.mp3" },
            { "T", "tts_t.mp3" },
            { "100", "tts_hundred.mp3" },
            { "1000", "tts_thousand.mp3" },
            { "10000", "tts_ten_thousand.mp3" },
            { ".", "tts_dot.mp3" },
            { "元", "tts_yuan.mp3" }
        };
    }
}
