namespace Cashier.Model.Peripheral.Port
{
    /// <summary>
    /// 串口相关信息
    /// </summary>
    public class ComInfo
    {
        /// <summary>
        /// 串口名 COM1
        /// </summary>
        public string PortName { get; set; }

        /// <summary>
        /// 波特率  9600
        /// </summary>
        public int baundRate { get; set; }

        /// <summary>
        /// 检验方式 0 无 1 奇 2 偶
        /// </summary>
        public int parity { get; set; }

        /// <summary>
        /// 停止位  0 空 1:1位  1.5:1.5位  2:2位
        /// </summary>
        public int stopBits { get; set; } = 1;

        /// <summary>
        /// 数据位  8
        /// </summary>
        public int dataBits { get; set; } = 8;
    }
}
