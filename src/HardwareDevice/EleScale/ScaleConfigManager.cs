/*
 * Copies brand, model, port name, baud rate, weight frequency and the continuous-weighing flag
 * from an electronic-scale setting into a new SerialPortConnect, the parameter type the scale
 * processors' ConnectAsync takes. Other SerialPortConnect properties keep their defaults.
 */
using HardwareDevice.EleScale.DataTransfer;
using Printer.HardwareDevice.Paramter.Connect;

namespace HardwareDevice.EleScale
{
    /// <summary>
    /// 电子秤配置转换
    /// </summary>
    public static class ScaleConfigManager
    {
        /// <summary>
        /// 由电子秤配置生成串口连接参数
        /// </summary>
        public static SerialPortConnect GetSerialPortConnect(EScaleConfig eScaleConfig)
        {
            return new SerialPortConnect
            {
                Brand = eScaleConfig.Brand,
                Model = eScaleConfig.Model,
                PortName = eScaleConfig.PortName,
                BaudRate = eScaleConfig.BaudRate,
                WeightFrequency = eScaleConfig.WeightFrequency,
                IsEnableContinuousWeighing = eScaleConfig.IsEnableContinuousWeighing,
            };
        }
    }
}
