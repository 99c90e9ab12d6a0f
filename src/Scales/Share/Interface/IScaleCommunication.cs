namespace Scales.Share.Interface
{
    /// <summary>
    /// 电子秤模块获取收银端状态
    /// </summary>
    public interface IScaleCommunication
    {
        /// <summary>
        /// 是否开启AI识别
        /// </summary>
        bool IsOpenAi { get; }
    }
}
