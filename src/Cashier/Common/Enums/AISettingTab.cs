using Cashier.Common.Base;

namespace Cashier.Common.Enums
{
    /// <summary>
    /// Members use implicit numbering from 0, so inserting one shifts the values of those after it.
    /// </summary>
    public enum AISettingTab
    {
        /// <summary>
        /// AI管理
        /// </summary>
        LearnManagement,
        /// <summary>
        /// 基础设置
        /// </summary>
        BaseSetting,
        /// <summary>
        /// 识别率设置
        /// </summary>
        RecognitionSetting,
        CameraSettings
    }
}
