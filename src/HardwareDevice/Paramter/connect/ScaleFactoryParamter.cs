using HardwareDevice.Common.Enums;
using Printer.HardwareDevice.Paramter.Connect;

namespace HardwareDevice.Paramter.connect
{
    /// <summary>
    /// 电子秤处理器工厂参数
    /// </summary>
    public class ScaleFactoryParamter
    {
        /// <summary>
        /// 品牌
        /// </summary>
        public EScaleBrand ScaleBrand { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public EScaleModel ScaleModel { get; set; }

        /// <summary>
        /// 串口连接参数
        /// </summary>
        public SerialPortConnect Paramter { get; set; }
    }
}
