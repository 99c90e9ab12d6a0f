using Infrastructure.Enums;

namespace Infrastructure.DTO.SoundPlay
{
    /// <summary>
    /// 音频播放任务信息
    /// </summary>
    public class AudioTask
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AudioTask()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="filePath">指定的音效文件路径</param>
        /// <param name="volume">音效音量（0～100）</param>
        public AudioTask(string filePath, int volume = 100)
        {
            // Money is left null on this path.
            FilePath = filePath;
            // Volume is stored as given; nothing here clamps it to 0–100.
            Volume = volume;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="filePath">指定的音效文件路径</param>
        /// <param name="money">价格</param>
        /// <param name="volume">音效音量（0～100）</param>
        public AudioTask(string filePath, string money, int volume = 100)
        {
            FilePath = filePath;
            // Money is a decimal string such as 12.00 and is stored unchecked. Money, Volume and
            // Description have internal setters, so outside this assembly only these constructors
            // set Money and Volume.
            Money = money;
            Volume = volume;
        }

        /// <summary>
        /// 播放语音文件路径
        /// </summary>
        public string? FilePath { get; set; }

        /// <summary>
        /// 价格，数字串，如：0.01, 1.5，12.00等
        /// </summary>
        public string? Money { get; internal set; }

        /// <summary>
        /// 音量
        /// </summary>
        public int Volume { get; internal set; }

        /// <summary>
        /// 播放任务作业对应的描述信息
        /// 30.06的口播信息由计算类统一提供。
        /// </summary>
        public string? Description { get; internal set; }
    }
}
