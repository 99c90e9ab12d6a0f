using HardwareDevice.Common.Enums;

namespace Printer.HardwareDevice.Paramter.Connect
{
    /// <summary>
    /// 串口连接类
    /// </summary>
    public class SerialPortConnect : ConnectionConfiguration
    {
        /// <summary>
        /// 获取或设置电子秤品牌。
        /// </summary>
        public EScaleBrand Brand { get; set; }

        /// <summary>
        /// 获取或设置电子秤型号。
        /// </summary>
        public EScaleModel Model { get; set; }

        /// <summary>
        /// 获取或设置串口名称。
        /// </summary>
        public string PortName { get; set; }

        /// <summary>
        /// 停止位
        /// </summary>
        public int StopBits { get; set; } = 1;

        /// <summary>
        /// 写操作超时
        /// </summary>
        public int WriteTimeout { get; set; } = 1000;

        /// <summary>
        /// 波特率
        /// </summary>
        public int BaudRate { set; get; }

        /// <summary>
        /// 数据位
        /// </summary>
        public int DataBits { set; get; }

        /// <summary>
        /// 校验位
        /// </summary>
        public int Parity { set; get; }

        /// <summary>
        /// 流控制枚举
        /// None = 0,
    /// XOnXOff = 1,
    /// RequestToSend = 2,
    /// RequestToSendXOnXOff = 3
        /// </summary>
        public int Handshake { set; get; }

        /// <summary>
        /// 输入缓冲区大小
        /// </summary>
        public int ReadBufferSize { set; get; }

        /// <summary>
        /// 获取或设置电子秤名称。
        /// </summary>
        public string BalanceName { get; set; }

        /// <summary>
        /// 获取或设置电子秤秤名。
        /// </summary>
        public string BalanceKey { get; set; }
        
        /// <summary>
        /// 获取或设置电子秤称重频率。
        /// </summary>
        public int WeightFrequency { get; set; }

        /// <summary>
        /// 获取或设置是否打开钱箱。
        /// </summary>
        public bool OpenCashBox { get; set; }
        
        /// <summary>
        /// Defaults to false, like every bool here. Of the numeric settings only StopBits (1) and
        /// WriteTimeout (1000) have defaults. BaudRate, DataBits, Parity, Handshake and
        /// ReadBufferSize stay 0 unless set, and Parity and Handshake are plain ints rather than
        /// enums.
        /// </summary>
        public bool IsEnableContinuousWeighing { get; set; }
    }
}
