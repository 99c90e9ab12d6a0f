namespace Printer.HardwareDevice.Paramter.Connect
{
    /// <summary>
    /// 网络连接类
    /// </summary>
    public class NetWorkConnect : ConnectionConfiguration
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ipAddress">IP地址</param>
        /// <param name="port">端口号</param>
        public NetWorkConnect(string ipAddress, int port)
        {
            // Both values are stored without checks, so an empty address or a port outside 0–65535
            // is accepted here.
            this.IPAddress = ipAddress;
            this.Port = port;
        }

        /// <summary>
        /// IP地址
        /// </summary>
        public string IPAddress { get; set; }

        /// <summary>
        /// 端口号
        /// </summary>
        public int Port { get; set; }
    }
}
