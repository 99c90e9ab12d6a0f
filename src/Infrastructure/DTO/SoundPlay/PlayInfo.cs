using Infrastructure.Enums;

namespace Infrastructure.DTO.SoundPlay
{
    /// <summary>
    /// Snake-case member names are kept as they stand; renaming them changes the serialized keys.
    /// </summary>
    public class PlayInfo
    {
        /// <summary>
        /// 播放的文本提示信息
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// 是否播报金额
        /// </summary>
        public bool is_money { get; set; }

        /// <summary>
        /// 语音文件
        /// </summary>
        public string? external_file { get; set; }
    }
}
