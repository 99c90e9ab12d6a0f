using HardwareDevice.Common.Enums;

namespace HardwareDevice.EleScale.DataTransfer
{
    /// <summary>
    /// Input to ScaleManager.CreateScale. CreateScale reads Brand, Model and the
    /// continuous-weighing flag itself, and hands the whole object to ScaleConfigManager to build
    /// the serial connection. Defaults are 9600 baud and frequency 100.
    /// </summary>
    public class EScaleConfig
    {
        /// <summary>
        /// 品牌
        /// </summary>
        public EScaleBrand Brand { get; set; }
        /// <summary>
        /// 型号
        /// </summary>
        public EScaleModel Model { get; set; }
        /// <summary>
        /// 端口号
        /// </summary>
        public string PortName { get; set; }
        /// <summary>
        /// 波特率
        /// </summary>
        public int BaudRate { get; set; } = 9600;
        /// <summary>
        /// 数据获取频率
        /// </summary>
        public int WeightFrequency { get; set; } = 100;

        /// <summary>
        /// 是否启用连续称重模式
        /// </summary>
        public bool IsEnableContinuousWeighing { get; set; }
        /// <summary>
        /// 是否其它秤（其它转化协议） 目前使用支持“%+201422, 00, ST, + 000054.47, kg” 此类协议 无需类型转化
        /// </summary>
        public bool IsOther { get; set; }
    }
}
