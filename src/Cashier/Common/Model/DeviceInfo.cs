namespace Cashier.Common.Model
{
    /// <summary>
    /// 设备信息类，用于存储设备的各种唯一标识信息
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// 计算机名称
        /// </summary>
        public string ComputerName { get; set; }

        /// <summary>
        /// 硬盘序列号
        /// </summary>
        public string HardDiskId { get; set; }

        /// <summary>
        /// CPU处理器ID
        /// </summary>
        public string CpuId { get; set; }

        /// <summary>
        /// MAC地址（网络适配器物理地址）
        /// </summary>
        public string MacAddress { get; set; }

        /// <summary>
        /// IP地址
        /// </summary>
        public string Ip { get; set; }

        /// <summary>
        /// 主板序列号
        /// </summary>
        public string MotherboardSn { get; set; }

        /// <summary>
        /// BIOS信息ID
        /// </summary>
        public string SmBiosId { get; set; }

        /// <summary>
        /// 设备唯一标识符（综合上述信息生成的哈希值）
        /// </summary>
        public string DeviceId { get; set; }    
         /// <summary>
        /// 操作系统位数（32位或64位）
        /// </summary>
        public int OsBits { get; set; }        
    }
}
