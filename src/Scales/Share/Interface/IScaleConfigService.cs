/*
 * Declares how the electronic scale configuration is saved, read back and deleted, and how the
 * saved weighing unit is read.
 */
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale.DataTransfer;

namespace Scales.Share.Interface
{
    /// <summary>
    /// 电子秤配置服务
    /// </summary>
    public interface IScaleConfigService
    {
        /// <summary>
        /// 获取保存的电子秤配置，未配置时为null
        /// </summary>
        EScaleConfig GetScaleConfig();

        void SaveScaleConfigurations(EScaleConfig config);

        void DeleteEScaleConfig();

        /// <summary>
        /// 获取设置的称重单位
        /// </summary>
        ScaleUnit GetSavedUnit();
    }
}
