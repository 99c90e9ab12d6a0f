using Cashier.Common.Enums;
using System.IO.Ports;

namespace Cashier.Device.Transport.Model
{
    /// <summary>
    /// In ComTransport a ReadBufferSize of zero or below falls back to 1024. A
    /// ReadIntervalMillisecond above 0 switches to timed batching with no size cap.
    /// </summary>
    public class PortParam
    {
        public PortType PortType { get; set; }

        public DriverLanguageType LanguageType { get; set; }

        /// <summary>
        /// 串口名称
        /// </summary>
        public string PortName { get; set; } = null!;

        /// <summary>
        /// 波特率
        /// </summary>
        public int ComBaudRate { get; set; }

        /// <summary>
        /// 校验位
        /// </summary>
        public Parity ComParity { get; set; }

        /// <summary>
        /// 数据位长度
        /// </summary>
        public int ComDataBits { get; set; }

        /// <summary>
        /// 停止位
        /// </summary>
        public StopBits ComStopBits { get; set; }

        /// <summary>
        /// 读取数据缓存区大小，若读取的数据超过此大小，则读取动作将被忽略。若为-1则不指定缓冲区大小
        /// </summary>
        public int ReadBufferSize { get; set; }

        /// <summary>
        /// 读取数据的间隔时间(单位：毫秒)，若指定了该属性(大于0)，<see cref="ReadBufferSize"/> 属性将失效。
        /// 主要用于大数据通讯时，避免将一次发送或接收的数据分拆成几个包来发送或接收的问题
        /// </summary>
        public int ReadIntervalMillisecond { get; set; }
    }
}
