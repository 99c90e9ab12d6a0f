/*
 * Turns app events into spoken announcements by resolving bundled MP3 clips under Resources/audio
 * and sending them through one shared AudioPlaybackQueue, so all sounds play in sequence. The
 * static constructor prepares a cache folder under local app data and queues a half-second silent
 * WAV to warm up the player. Single alerts go straight to the queue. Test pickup numbers are
 * mapped character by character to clips, merged into one temporary WAV by CombineMp3, and deleted
 * shortly after playback. Helpers also turn amounts into digit-and-unit clip lists and convert or
 * merge WAV files.
 */
using System.IO;
using System.Globalization;
using System.Text.RegularExpressions;
using Cashier.Common.Global;
using Infrastructure.Enums;
using NAudio.Wave;
using NLog;

namespace Order.Main.sound;

public class SoundUtil
{
    private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();
    // old sound use
    private static List<string> WaitList = new List<string>();

    //app路径,用于创建配置文件和程序位置
    private static string appDataLocalPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
    /// <summary>
    /// Holds the silent warm-up WAV and the temporary test pickup-number WAVs; created by the
    /// static constructor.
    /// </summary>
    private static string cacheDic = System.IO.Path.Combine(appDataLocalPath, "Catering", "sound");
    // old end
    
    // new use
    private static string audioFormat = ".mp3";
    /// <summary>
    /// Single queue shared by every method here, created in the static constructor; after Dispose,
    /// enqueue calls return false.
    /// </summary>
    private static readonly AudioPlaybackQueue playbackQueue;

    public static int Volume = 1000;

    /// <summary>
    /// Maps single characters and unit keys to clip names; the ignore-case comparer lets lowercase
    /// p, s and t match. Keys longer than one character are reached only from the amount parser,
    /// never from a pickup-number character.
    /// </summary>
    private static readonly Dictionary<string, string> _numberResourceMap =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "0", "tts_0.mp3" }, { "1", "tts_1.mp3" }, { "2", "tts_2.mp3" }, { "3", "tts_3.mp3" },
            { "4", "tts_4.mp3" }, { "5", "tts_5.mp3" }, { "6", "tts_6.mp3" }, { "7", "tts_7.mp3" },
            { "8", "tts_8.mp3" }, { "9", "tts_9.mp3" }, { "10", "tts_ten.mp3" }, 
            { "P", "tts_p.mp3" },
            { "S", "tts_s.mp3" },
            { "T", "tts_t.mp3" },
            { "100", "tts_hundred.mp3" }, { "1000", "tts_thousand.mp3" }, { "10000", "tts_ten_thousand.mp3" },
            { ".", "tts_dot.mp3" }, { "元", "tts_yuan.mp3" }
        };

    /// <summary>
    /// Channel prompt clips used by ParseTakeNumberToResources; a channel without an entry is
    /// logged and gets no prompt.
    /// </summary>
    private static readonly Dictionary<OrderChannel, string> _channelResourceMap =
        new Dictionary<OrderChannel, string>
        {
            {OrderChannel.Meituan, "tts_美团.mp3"},
            {OrderChannel.Eleme, "tts_饿了么.mp3"},
            {OrderChannel.other, "tts_京东.mp3"},
            {OrderChannel.Jingdong, "tts_扫贝.mp3"},
        };
    
    // new use end

    // 获取缓存音频文件目录
    public static string GetCacheDic()
    {
        return cacheDic;
    }

    static SoundUtil()
    {
        // A failed create is only logged; the constructor carries on and still builds the queue.
        if (!Directory.Exists(cacheDic))
        {
            try
            {
                Directory.CreateDirectory(cacheDic);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "创建音频缓存目录失败: " + cacheDic);
            }
        }

        // The queue does not depend on the cache folder, so alerts from Resources/audio can still
        // play if the folder could not be created.
        playbackQueue = new AudioPlaybackQueue(PlayerFactory.CreatePlayer(PlayerFactory.PlayerType.MediaPlayer));

        var silentWavPath = System.IO.Path.Combine(cacheDic, "silent.wav");
        try
        {
            // The silent clip is enqueued on a background task so the player has already started
            // by the time the first real announcement arrives. GenerateSilentWav logs its own
            // failures, so a missing silent file shows up as a logged, rejected enqueue instead.
            GenerateSilentWav(silentWavPath, 0.5);
            // 通过播放队列预加载，确保后续所有播报的播报引擎均已就绪
            _ = Task.Run(async () =>
            {
                try
                {
                    await playbackQueue.EnqueueAsync(silentWavPath);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "无声音频预加载失败");
                }
            });
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "生成无声音频文件失败: " + silentWavPath);
        }
    }

    /// <summary>
    /// 生成指定时长的无声WAV文件
    /// </summary>
    /// <param name="filePath">输出WAV文件路径</param>
    /// <param name="durationSeconds">无声时长（秒）</param>
    private static void GenerateSilentWav(string filePath, double durationSeconds)
    {
        // WAV文件参数：44100Hz采样率、16位深度、立体声（与项目现有音频格式兼容）
        int sampleRate = 44100;
        int channels = 2;
        int bitsPerSample = 16;

        try
        {
            // The writer creates or overwrites the file, so silent.wav is regenerated on each
            // start, and its header is completed when the writer is disposed.
            using var writer = new WaveFileWriter(filePath, new WaveFormat(sampleRate, bitsPerSample, channels));
            int bytesPerSample = bitsPerSample / 8;

            // The result is a byte count: 44100 samples × 2 channels × 2 bytes × 0.5 s = 88200
            // zero bytes, which is silence for 16-bit PCM.
            long totalSamples = (long)(sampleRate * channels * bytesPerSample * durationSeconds);

            var silentData = new byte[totalSamples];

            writer.Write(silentData, 0, silentData.Length);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "生成静音WAV文件失败: " + filePath);
        }
    }

    // alert use
    /// <summary>
    /// 播放单个语音资源
    /// </summary>
    public static async Task<bool> Play(string resourceName, int volume = -1)
    {
        // Resolves resourceName against Resources/audio under the application folder. A missing
        // clip returns false without touching the queue, and true means only that the clip was
        // queued.
        var soundDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "audio");
        var fullSoundPath = Path.Combine(soundDir, resourceName);
        if (!File.Exists(fullSoundPath))
        {
            _logger.Error("语音资源不存在：" + fullSoundPath);
            return false;
        }

        try
        {
            if (volume >= 0)
            {
                var originalVolume = Volume;
                Volume = volume;
                var result = await playbackQueue.EnqueueAsync(fullSoundPath);
                Volume = originalVolume;
                return result;
            }

            return await playbackQueue.EnqueueAsync(fullSoundPath);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "将语音资源 " + resourceName + " 加入播放队列失败。");
            return false;
        }
    }

    /// <summary>
    /// 组合播放（当前未启用，始终返回false）
    /// </summary>
    /// <param name="playStructs"></param>
    /// <param name="out_trade_no">交易号或其它标识</param>
    /// <returns></returns>
    public static async Task<bool> Play(List<PlayStruct> playStructs, string out_trade_no, string outPath = "")
    {
        return false;
    }

    /// <summary>
    /// 异步播放支付成功语音，支持按高峰时段排序+金额参数
    /// </summary>
    /// <param name="amount">支付金额（元）</param>
    /// <param name="out_trade_no"></param>
    ///<param name="isOnlineSuccess"></param>
    /// <returns>播报是否成功</returns>
    public static async Task<bool> PaySuccessBroadcast(decimal amount, string out_trade_no = "",
        bool isOnlineSuccess = true)
    {
        // Builds a fixed success clip, either the online or the offline variant, followed by the
        // converted amount flagged as money, and hands both to the list overload of Play.
        List<PlayStruct> playStructs = new List<PlayStruct>();

        // 固定语音文件名：支付成功
        var msg1 = isOnlineSuccess ? "tts_mivedor.mp3" : "tts_success2.mp3";
        playStructs.Add(new PlayStruct
        {
            msg = msg1,
            is_money = false
        });
        // 动态语音：金额
        playStructs.Add(new PlayStruct
        {
            msg = MoneyConvertHelper.YuanToFen(amount.ToString()).ToString(),
            is_money = true
        });

        // The key joins the two-digit month, the amount and the trade number. Format "0.##" drops
        // trailing zeros and the dot becomes an underscore, so 12.50 turns into 12_5.
        return await Play(playStructs, $"{DateTime.Now:MM}-{amount.ToString("0.##", CultureInfo.InvariantCulture).Replace(".", "_")}-{out_trade_no}"); // 金额文件名用下划线，避免冲突
    }

    /// <summary>
    /// 合成mp3音频文件，确保每个MP3解码后写入统一格式的PCM流
    /// </summary>
    /// <param name="inputFiles">输入的MP3文件路径列表</param>
    /// <param name="outputfullName">输出合成后的WAV文件路径</param>
    /// <returns>合成是否成功（true=成功，false=失败）</returns>
    private static bool CombineMp3(List<string> inputFiles, string outputfullName)
    {
        try
        {
            // Missing inputs are dropped silently; only an empty result counts as an error.
            inputFiles = inputFiles.Where(f => File.Exists(f)).ToList();
            if (inputFiles.Count == 0)
            {
                _logger.Error("无有效输入文件，MP3合成终止");
                return false;
            }

            // The output always gets a .wav extension, so a caller passing another extension must
            // look for the file under the changed name.
            outputfullName = Path.ChangeExtension(outputfullName, ".wav");

            // Every MP3 is decoded and converted to 44.1 kHz, 16-bit stereo so the segments can be
            // appended into one PCM stream.
            var targetPcmFormat = new WaveFormat(44100, 16, 2);
            long totalLength = 0;
            var isSuccess = true;

            // WaveFileWriter truncates any existing file at this path.
            using (var outputStream = new WaveFileWriter(outputfullName, targetPcmFormat))
            {
                // Decodes one MP3 to the target format and appends it to the output.
                void AppendMp3(string inputFile)
                {
                    using (var mp3Reader = new Mp3FileReader(inputFile))
                    {
                        using (var pcmStream = WaveFormatConversionStream.CreatePcmStream(mp3Reader))
                        using (var convertedStream = new WaveFormatConversionStream(targetPcmFormat, pcmStream))
                        {
                            var startPosition = outputStream.Position;
                            convertedStream.CopyTo(outputStream);
                            // totalLength sums the bytes written for all inputs and feeds the
                            // validity check after the writer closes.
                            totalLength += outputStream.Position - startPosition;
                        }
                    }
                }

                foreach (var inputFile in inputFiles)
                {
                    var fileName = Path.GetFileName(inputFile);
                    try
                    {
                        // Each input gets one retry. A second failure skips that input and makes
                        // the result false, while the other inputs are still written.
                        AppendMp3(inputFile);
                    }
                    catch (Exception ex)
                    {
                        // 首次失败→重试1次
                        try
                        {
                            _logger.Error(ex, "首次合成文件 " + fileName + " 失败，尝试重试1次");
                            AppendMp3(inputFile);
                        }
                        catch (Exception retryEx)
                        {
                            _logger.Error(retryEx, "重试合成文件 " + fileName + " 仍失败，跳过该文件。最终合成可能不完整。");
                            isSuccess = false;
                        }
                    }
                }
            }
            
            // Checked after the using block, so the writer has been disposed and the file length
            // includes the finished header. Less than 1024 bytes on disk, or less than 100 bytes
            // of audio, counts as empty and the file is deleted.
            var fileInfo = new FileInfo(outputfullName);
            if (fileInfo.Length < 1024 || totalLength < 100)
            {
                _logger.Error($"合成文件无效：大小{fileInfo.Length}字节，总帧{totalLength} | 路径：{outputfullName}");
                File.Delete(outputfullName);
                return false;
            }

            return isSuccess;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "MP3合成核心异常");
            // On an unexpected failure any partial output is removed, unless the delete itself
            // fails, in which case that is logged.
            if (File.Exists(outputfullName))
            {
                try
                {
                    File.Delete(outputfullName);
                }
                catch (Exception clearEx)
                {
                    _logger.Error(clearEx, "清理异常合成文件失败：" + outputfullName);
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Copies the decoded stream from Mp3FileReader into a WAV that keeps the MP3's own sample rate
    /// and channel count, with no resampling. Returns false for a missing source or any read or
    /// write error.
    /// </summary>
    public static bool ConvertMp3ToWav(string mp3File, string wavFile)
    {
        if (!File.Exists(mp3File))
        {
            _logger.Error("MP3源文件不存在：" + mp3File);
            return false;
        }

        try
        {
            using var mp3Reader = new Mp3FileReader(mp3File);
            using var wavWriter = new WaveFileWriter(wavFile, mp3Reader.WaveFormat);
            mp3Reader.CopyTo(wavWriter);
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "MP3转WAV失败：" + Path.GetFileName(mp3File));
            return false;
        }
    }

    /// <summary>
    /// 合成多个WAV音频文件，统一转为与第一个WAV相同的音频格式
    /// </summary>
    /// <param name="inputFiles">输入的WAV文件路径列表</param>
    /// <param name="outputFile">输出的合成WAV文件路径</param>
    public static bool CombineWav(List<string> inputFiles, string outputFile)
    {
        try
        {
            inputFiles = inputFiles.Where(f => File.Exists(f)).ToList();
            if (inputFiles.Count == 0)
            {
                _logger.Error("无有效WAV输入文件，合成终止");
                return false;
            }

            outputFile = Path.ChangeExtension(outputFile, ".wav");

            WaveFormat firstFormat = null;
            var isSuccess = true;

            try
            {
                // The first existing input fixes the output format. If it cannot be read as WAV,
                // the whole merge stops before the output file is created.
                using (var firstReader = new WaveFileReader(inputFiles[0]))
                {
                    firstFormat = firstReader.WaveFormat;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "获取第一个WAV文件格式失败：" + inputFiles[0]);
                return false;
            }

            using (var outputWriter = new WaveFileWriter(outputFile, firstFormat))
            {
                foreach (var inputFile in inputFiles)
                {
                    try
                    {
                        using (var reader = new WaveFileReader(inputFile))
                        {
                            // Inputs whose format equals the first are copied directly; others
                            // are converted to the first file's format before copying.
                            if (!reader.WaveFormat.Equals(firstFormat))
                            {
                                using var pcmStream = WaveFormatConversionStream.CreatePcmStream(reader);
                                using var convertedStream = new WaveFormatConversionStream(firstFormat, pcmStream);
                                convertedStream.CopyTo(outputWriter);
                            }
                            else
                            {
                                reader.CopyTo(outputWriter);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed input is skipped and makes the result false; the other inputs
                        // are still written to the output.
                        _logger.Error(ex,
                            "合成WAV文件 " + Path.GetFileName(inputFile) + " 时出错，跳过该文件。最终合成可能不完整。");
                        isSuccess = false;
                    }
                }
            }

            return isSuccess;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "WAV合成核心异常");
            // On an unexpected failure any partial output is deleted so no half-built merge is
            // left at outputFile.
            if (File.Exists(outputFile))
            {
                try
                {
                    File.Delete(outputFile);
                }
                catch (Exception clearEx)
                {
                    _logger.Error(clearEx, "清理异常合成WAV文件失败：" + outputFile);
                }
            }

            return false;
        }
    }


    public static async Task<bool> Audition(int volume)
    {
        // Passes the chosen volume through to Play with a fixed bundled clip.
        return await Play(@"tts_请您用餐啦.mp3", volume);
    }
    // alert end

    /// <summary>
    /// 立即停止所有音频播放并清空播放队列
    /// </summary>
    public static bool StopAllPlayback()
    {
        try
        {
            // Any exception is caught here. StopCurrent's own boolean result is not used, so this
            // returns true whenever no exception escapes.
            playbackQueue?.StopCurrent();
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "停止播放失败");
            return false;
        }
    }

    /// <summary>
    /// 取餐号播报（组合语音模式当前未启用：回调通知失败并返回false）
    /// </summary>
    /// <param name="takeNo">取餐号（前端分配）</param>
    /// <param name="channel">订单渠道</param>
    /// <param name="callback">播放结束回调（通知前端主进程命令按钮弹起）</param>
    public static async Task<bool> PlayTakeNumberCallback(string takeNo, OrderChannel channel,
        Func<bool, Task> callback)
    {
        // Both paths await callback(false) and return false, so the caller is always told of
        // failure; only an empty number is also logged.
        if (string.IsNullOrWhiteSpace(takeNo))
        {
            _logger.Error("取餐号为空，播报终止");
            await callback(false); // 回调通知前端按钮异常弹起
            return false;
        }

        await callback(false);

        return false;
    }

    public static async Task<bool> PlayTakeNumber(string takeNo, OrderChannel? channel)
    {
        if (string.IsNullOrWhiteSpace(takeNo))
        {
            _logger.Error("取餐号为空，播报终止");
            return false;
        }

        return false;
    }

    /// <summary>
    /// 播放订单状态提醒语音
    /// </summary>
    /// <returns></returns>
    public static async Task<bool> PlayOrderStatusReminder(ThirdOrderEventType thirdMsgType, OrderChannel channel)
    {
        string samplePath = string.Empty;
        // NewOrder and NewRemind share one clip. Any other event type leaves samplePath empty and
        // returns false without playing.
        switch (thirdMsgType)
        {
            case ThirdOrderEventType.NewOrder:
            case ThirdOrderEventType.NewRemind:
                samplePath = "NewOrder.mp3";
                break;
            case ThirdOrderEventType.RefundSuccess:
                samplePath = "RefundSuccess.mp3";
                break;
            case ThirdOrderEventType.AfterSalePendingAlert:
                samplePath = "AfterSalePendingAlert.mp3";
                break;
            case ThirdOrderEventType.AfterSaleCancelAlert:
                samplePath = "AfterSaleCancelAlert.mp3";
                break;
        }

        if (!string.IsNullOrEmpty(samplePath))
        {
            return await Play(samplePath);
        }

        return false;
    }

    /// <summary>
    /// 播放取单号示例音频（3秒）
    /// </summary>
    /// <param name="exampleFileName">示例音频文件名</param>
    /// <param name="callback">播放结束回调（用于恢复按钮状态）</param>
    public static async Task<bool> PlayCallNumExample(string exampleFileName, Action callback)
    {
        // The callback is invoked on each early failure so whatever the caller is waiting to
        // restore is released.
        if (string.IsNullOrWhiteSpace(exampleFileName))
        {
            _logger.Error("示例音频文件名为空，无法播放。");
            callback?.Invoke();
            return false;
        }

        try
        {
            // exampleFileName is given without an extension; audioFormat (.mp3) is appended and
            // the file is looked up under Resources/audio.
            var fileExtension = audioFormat;
            var resourceName = exampleFileName + fileExtension;

            var soundDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "audio");
            var fullSoundPath = System.IO.Path.Combine(soundDir, resourceName);

            if (!File.Exists(fullSoundPath))
            {
                _logger.Error("取单号示例音频不存在：" + fullSoundPath);
                callback?.Invoke();
                return false;
            }

            // On success the callback is handed to the queue and runs after the clip finishes or
            // after the queue's failure handling for it.
            var result = await playbackQueue.EnqueueAsync(fullSoundPath, () => { callback?.Invoke(); });

            if (!result)
            {
                _logger.Error("取单号示例音频 " + resourceName + " 加入队列失败。");
                callback?.Invoke();
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "取单号示例音频播放失败");
            callback?.Invoke();
            return false;
        }
    }


    /// <summary>
    /// 取餐号字符转语音资源列表（忽略大小写匹配，支持特殊字符）
    /// </summary>
    /// <param name="takeNo">原始取餐号（前端分配）</param>
    /// <param name="channel">订单渠道（可为空）</param>
    /// <returns>语音资源文件名列表</returns>
    private static List<string> ParseTakeNumberToResources(string takeNo, OrderChannel? channel)
    {
        // Returns full paths in order: the please prompt, the channel prompt when a channel is
        // given, one clip per character, and the closing prompt. Any missing file or unknown
        // character is logged and skipped, so the list can be shorter than the number. For "a12"
        // with Meituan this yields tts_qing, the Meituan clip, tts_1, tts_2 and the ending clip,
        // with "a" logged.
        var resources = new List<string>();
        var soundDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "audio");

        // 1. 添加"请"提示音
        var qingRes = Path.Combine(soundDir, "tts_qing.mp3");
        if (File.Exists(qingRes))
        {
            resources.Add(qingRes);
        }
        else
        {
            _logger.Error($"缺少资源文件: " + qingRes);
        }

        // 2. 添加渠道提示音（如果需要）
        if (channel != null)
        {
            if (_channelResourceMap.TryGetValue((OrderChannel)channel, out var channelRes))
            {
                var path = Path.Combine(soundDir, channelRes);
                if (File.Exists(path))
                {
                    resources.Add(path);
                }
                else
                {
                    _logger.Error($"缺少渠道资源文件: " + path);
                }
            }
            else
            {
                _logger.Error($"未找到渠道 {channel} 的语音资源映射。");
            }
        }

        // 3. 逐字符映射到语音资源（忽略大小写）
        foreach (var c in takeNo.ToCharArray())
        {
            // Each character is looked up on its own, so "10" inside a number is read as tts_1
            // then tts_0, never as the ten clip.
            string keyForMap = c.ToString(); // 数字和特殊字符直接使用

            if (_numberResourceMap.TryGetValue(keyForMap, out var charRes))
            {
                var fullCharResPath = Path.Combine(soundDir, charRes);
                if (File.Exists(fullCharResPath))
                {
                    resources.Add(fullCharResPath);
                }
                else
                {
                    // 缺少的字符音频记录错误后继续
                    _logger.Error($"缺少数字资源文件: " + fullCharResPath);
                }
            }
            else
            {
                // 未知字符跳过
                _logger.Error($"取餐号字符无对应资源：'{keyForMap}'（取餐号：{takeNo}）");
            }
        }

        // 4. 添加结尾提示音
        var endingRes = Path.Combine(soundDir, "tts_到取餐口取餐.mp3");
        if (File.Exists(endingRes))
        {
            resources.Add(endingRes);
        }
        else
        {
            _logger.Error($"缺少结尾提示音资源文件: " + endingRes);
        }

        return resources;
    }

    /// <summary>
    /// 播放测试取餐号（支持叫餐/用餐播报类型区分）
    /// </summary>
    /// <param name="takeNo">取餐号（前端分配，必传）</param>
    /// <param name="channel">订单渠道（必传）</param>
    /// <param name="type">播报类型：0=叫餐播报（加"请"提示），1=用餐提醒（无"请"提示）</param>
    public static async Task<bool> PlayTestTakeNumber(string takeNo, OrderChannel channel, int type)
    {
        // 基础参数校验
        if (string.IsNullOrWhiteSpace(takeNo))
        {
            _logger.Error("测试取餐号为空，播报终止。");
            return false;
        }

        // Only types 0 and 1 are accepted; anything else returns false without logging.
        if (type != 0 && type != 1)
        {
            return false;
        }

        // Unlike ParseTakeNumberToResources, any missing clip or unmapped character aborts with
        // false, so a test never plays a partial number.
        try
        {
            // 1. 解析基础语音资源（空值校验）
            List<string> resources = new List<string>();
            var soundDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "audio");
            if (type == 0)
            {
                // 添加"请"提示音
                var qingRes = Path.Combine(soundDir, "tts_qing.mp3");
                if (File.Exists(qingRes))
                {
                    resources.Add(qingRes);
                }
                else
                {
                    _logger.Error("缺少请资源文件: " + qingRes);
                    return false;
                }
            }


            // 逐字符映射取餐号语音资源（空值校验 + 映射校验）
            foreach (var c in takeNo.ToCharArray())
            {
                var charStr = c.ToString();
                if (_numberResourceMap.TryGetValue(charStr, out var charRes))
                {
                    var fullCharResPath = Path.Combine(soundDir, charRes);
                    if (File.Exists(fullCharResPath))
                    {
                        resources.Add(fullCharResPath);
                    }
                    else
                    {
                        _logger.Error($"测试取餐号字符 '{charStr}' 对应的语音资源不存在：{fullCharResPath}");
                        return false;
                    }
                }
                else
                {
                    _logger.Error($"测试取餐号字符无对应资源：'{charStr}'（取餐号：{takeNo}）");
                    return false;
                }
            }


            // 2. 根据type追加结尾提示音（空值+存在性校验）
            string endingVoice = type == 0 ? "tts_到取餐口取餐.mp3" : "tts_请您用餐啦.mp3";
            // Type 0 ends with the pickup-counter prompt and type 1 with the dine-in prompt. So
            // type 0 with "P5" plays tts_qing, tts_p, tts_5, then the counter prompt, while type 1
            // skips the leading tts_qing.
            var endingRes = Path.Combine(soundDir, endingVoice);
            if (!File.Exists(endingRes))
            {
                _logger.Error($"测试取餐号结尾提示音资源不存在：{endingRes}");
                return false;
            }

            resources.Add(endingRes);

            // 3. 语音资源空值校验
            if (!resources.Any())
            {
                _logger.Error("测试取餐号解析后无有效资源，播报终止。");
                return false;
            }

            // 4. 合成临时音频文件
            var tempPath = Path.Combine(cacheDic,
                $"TestTakeNo_{DateTime.Now:HHmmss}_{Guid.NewGuid()}.wav");
            // The temp name mixes the time and a new GUID so overlapping tests get separate files
            // in the cache folder. Its .wav extension means CombineMp3's extension change leaves
            // the output at tempPath.
            var combineSuccess = CombineMp3(resources, tempPath);
            if (!combineSuccess || !File.Exists(tempPath))
            {
                _logger.Error("测试取餐号音频合成失败。");
                return false;
            }

            // The delete is scheduled from the playback callback, so it runs about a second after
            // the clip finishes or fails. EnqueueAsync also invokes the callback when it rejects
            // the file, so a rejected file is scheduled for deletion too.
            var enqueueResult = await playbackQueue.EnqueueAsync(tempPath, () =>
            {
                Task.Delay(1000).ContinueWith(_ =>
                {
                    // 清理临时文件
                    if (File.Exists(tempPath))
                    {
                        try
                        {
                            File.Delete(tempPath);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error(ex, $"清理测试取餐号临时文件失败：{tempPath}");
                        }
                    }
                });
            });

            if (!enqueueResult)
            {
                _logger.Error($"测试取餐号播报 '{takeNo}' (type:{type}) 加入队列失败。");
            }

            return enqueueResult;
        }
        catch (Exception ex)
        {
            _logger.Error(ex,
                $"测试取餐号播报异常：{takeNo} (type:{type})");
            return false;
        }
    }


    /// <summary>
    /// 金额转语音资源文件名列表（固定返回2位小数：1.00格式）
    /// </summary>
    /// <param name="yuanAmount">金额字符串</param>
    /// <returns>语音资源文件名列表</returns>
    private static List<string> ParseMoneyToResources(string yuanAmount)
    {
        var resources = new List<string>();
        var soundDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "audio");

        // 金额格式清洗（只保留数字和小数点）
        yuanAmount = Regex.Replace(yuanAmount, @"[^0-9.]", "");
        // Everything but digits and dots has been stripped, so "$1,234.5" becomes "1234.5". An
        // input with nothing left returns an empty list.
        if (string.IsNullOrWhiteSpace(yuanAmount))
        {
            _logger.Error("无效金额，解析终止");
            return resources;
        }

        // 拆分整数/小数（兼容整数/小数输入，强制补全2位小数）
        var integerPart = yuanAmount.Contains(".") ? yuanAmount.Split('.')[0] : yuanAmount;
        // Only the text between the first and second dot counts, padded or cut to two digits:
        // "12.5" gives "50", "12.345" gives "34", and no dot gives "00".
        var decimalPart = yuanAmount.Contains(".")
            ? yuanAmount.Split('.')[1].PadRight(2, '0')[..2]
            : "00"; // 整数强制补00

        // 处理整数部分（适配2位小数的0.00场景）
        if (integerPart.Length <= 7) // 支持最大7位整数（999万）
        {
            // Up to seven integer digits are spoken. A longer amount returns at once, and the list
            // is still empty at that point.
            ParseIntegerPartToResources(integerPart, soundDir, resources);
        }
        else
        {
            _logger.Error("金额超过最大支持长度（7位）：" + integerPart);
            return resources;
        }

        // A zero fraction adds no clips, so 3.00 is read as the integer part alone. No yuan clip
        // is added anywhere in this method.
        if (decimalPart != "00")
        {
            var dotRes = Path.Combine(soundDir, _numberResourceMap["."]);
            if (File.Exists(dotRes))
            {
                resources.Add(dotRes);
            }
            else
            {
                _logger.Error("缺少小数点资源文件: " + dotRes);
                return resources;
            }

            // 处理小数部分（强制2位，数字0优先用资源文件）
            var decimalTensChar = decimalPart[0].ToString();
            // The tenths digit is spoken even when it is zero, so 1.05 gives the dot, tts_0 and
            // tts_5. A zero hundredths digit is left out, so 12.50 gives the dot and tts_5 only.
            if (_numberResourceMap.TryGetValue(decimalTensChar, out var tensRes))
            {
                var tensResPath = Path.Combine(soundDir, tensRes);
                if (File.Exists(tensResPath))
                {
                    resources.Add(tensResPath);
                }
                else
                {
                    _logger.Error("缺少数字资源文件: " + tensResPath);
                    return resources;
                }
            }

            var decimalOnesChar = decimalPart[1].ToString();
            if (decimalOnesChar != "0" && _numberResourceMap.TryGetValue(decimalOnesChar, out var onesRes))
            {
                var onesResPath = Path.Combine(soundDir, onesRes);
                if (File.Exists(onesResPath))
                {
                    resources.Add(onesResPath);
                }
                else
                {
                    _logger.Error("缺少数字资源文件: " + onesResPath);
                    return resources;
                }
            }
        }

        return resources;
    }

    /// <summary>
    /// 整数部分转语音索引（补前导0 + 数字0优先用"0"资源文件，适配 0.00 场景）
    /// 补前导0规则：整数部分补至7位（百万级），核心保证计价口播称呼稳定
    /// </summary>
    private static void ParseIntegerPartToResources(string integerPart, string soundDir, List<string> resources)
    {
        // 去除前导0的冗余字符
        var tempPart = integerPart.TrimStart('0');
        // Leading zeros are dropped and the digits right-aligned into seven slots, index 0 through
        // the ones digit at index 6. An all-zero or empty part becomes a single 0 and sets
        // isZeroAmount.
        var isZeroAmount = string.IsNullOrEmpty(tempPart);
        if (isZeroAmount) tempPart = "0"; // 全0金额（0.00）保留单个0避免空值

        // 补前导0至7位（百万级整数长度，可按业务调整长度）
        // 使用去0后的 tempPart 补全，而非原 integerPart
        integerPart = tempPart.PadLeft(7, '0');

        // 转换为字符列表，方便按索引访问
        char[] integerChars = integerPart.ToCharArray();
        // 找到第一个非0数字的索引位置（基于去0后的 tempPart 定位）
        var firstNonZeroIndex = integerPart.IndexOf(tempPart[0]);

        // 1. 处理百万/十万/万/千/百/十部分
        (string unitText, int digitIndex)[] unitDigitMap = new[]
        {
            ("100", 0), // 百万位索引0
            ("10", 1), // 十万位索引1
            ("10000", 2), // 万位索引2
            ("1000", 3), // 千位索引3
            ("100", 4), // 百位索引4
            ("10", 5) // 十位索引5
        };

        // hasProcessed marks a pending zero. It is set when a zero digit still has a non-zero
        // digit after it; one tts_0 is then emitted before the next non-zero digit and the flag
        // cleared. For 1005, padded to 0001205-style 0001005, this gives tts_1 and thousand, the
        // two zeros set the flag, and the ones step adds tts_0 and tts_5.
        bool hasProcessed = false; // 有前置非0数字则补0
        for (int i = 0; i < unitDigitMap.Length; i++)
        {
            var (unitText, digitIndex) = unitDigitMap[i];
            char digitChar = integerChars[digitIndex];
            int digit = int.Parse(digitChar.ToString());

            // Slots before the first non-zero digit are skipped, so the padding adds nothing. For
            // 1234, padded to 0001234, slots 0–2 are skipped, then come 1 with thousand, 2 with
            // hundred, 3 with ten, and finally ones 4.
            if (digitIndex < firstNonZeroIndex) continue;

            if (digit > 0)
            {
                // 该数字非0，添加前置补0（如果有）
                if (hasProcessed)
                {
                    // 用数字0的资源文件
                    var zeroRes = Path.Combine(soundDir, _numberResourceMap["0"]);
                    if (File.Exists(zeroRes))
                    {
                        resources.Add(zeroRes);
                    }
                    else
                    {
                        _logger.Error("缺少数字零资源文件: " + zeroRes);
                    }

                    hasProcessed = false;
                }

                if (_numberResourceMap.TryGetValue(digit.ToString(), out var digitRes))
                {
                    var digitResPath = Path.Combine(soundDir, digitRes);
                    if (File.Exists(digitResPath))
                    {
                        resources.Add(digitResPath);
                    }
                    else
                    {
                        _logger.Error("缺少数字资源文件: " + digitResPath);
                    }
                }

                if (_numberResourceMap.TryGetValue(unitText, out var unitRes))
                {
                    var unitResPath = Path.Combine(soundDir, unitRes);
                    if (File.Exists(unitResPath))
                    {
                        resources.Add(unitResPath);
                    }
                    else
                    {
                        _logger.Error("缺少单位资源文件: " + unitResPath);
                    }
                }
            }
            else
            {
                // Recomputed on each zero, so a run of zeros yields one tts_0 and trailing zeros,
                // as in 1200, yield none.
                hasProcessed = integerChars.Skip(digitIndex + 1).Any(d => d != '0');
            }
        }

        // 2. 处理个位部分
        var onesChar = integerChars[6];
        var onesDigit = int.Parse(onesChar.ToString());

        // 全0金额（0.00）强制添加个位0（避免口播"元"直接跳过）
        if (isZeroAmount)
        {
            // For a zero amount the loop added nothing, so a single tts_0 is spoken and the method
            // returns before the ones-digit logic.
            if (_numberResourceMap.TryGetValue("0", out var zeroRes))
            {
                var zeroResPath = Path.Combine(soundDir, zeroRes);
                if (File.Exists(zeroResPath))
                {
                    resources.Add(zeroResPath);
                }
                else
                {
                    _logger.Error("缺少数字零资源文件: " + zeroResPath);
                }
            }

            return;
        }

        // 非0金额：个位非0则添加前置补0（如果有）
        if (onesDigit > 0)
        {
            // A zero run just before the ones digit, as in 105, is spoken as a single tts_0 here;
            // the flag is not cleared because nothing follows.
            if (hasProcessed)
            {
                // 数字0资源文件
                var zeroRes = Path.Combine(soundDir, _numberResourceMap["0"]);
                if (File.Exists(zeroRes))
                {
                    resources.Add(zeroRes);
                }
                else
                {
                    _logger.Error("缺少数字零资源文件: " + zeroRes);
                }
            }

            if (_numberResourceMap.TryGetValue(onesDigit.ToString(), out var onesRes))
            {
                var onesResPath = Path.Combine(soundDir, onesRes);
                if (File.Exists(onesResPath))
                {
                    resources.Add(onesResPath);
                }
                else
                {
                    _logger.Error("缺少数字资源文件: " + onesResPath);
                }
            }
        }
    }

    // 释放播放队列资源
    public static void Dispose()
    {
        // Disposes the shared queue. Later enqueues from this class then return false, since the
        // queue is never recreated.
        playbackQueue?.Dispose();
    }
}

// 播报结构体
public class PlayStruct
{
    // 主播报参数（可以是资源文件名/金额/外部文件路径）
    public string? msg { get; set; }
    
    /// <summary>
    /// Marks msg as an amount rather than a clip name, as PaySuccessBroadcast does for the
    /// converted amount.
    /// </summary>
    public bool is_money { get; set; }
    
    // 外部音频文件路径（仅is_money=false时有效）
    public string? external_file { get; set; }
}
