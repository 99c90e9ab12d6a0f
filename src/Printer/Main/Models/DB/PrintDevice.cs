namespace Printer.Main.Models.DB
{
    /// <summary>
    /// 打印设备
    /// </summary>
    public class PrintDevice
    {

        ///<summary>
        /// 主键id
        /// 主键 ID
        ///</summary>
        public long id { get; set; }

        ///<summary>
        /// 设备名称
        ///</summary>
        public string deviceName { get; set; }

        ///<summary>
        /// 设备sn
        ///</summary>
        public string deviceSn { get; set; }

        ///<summary>
        /// 设备类型
        ///</summary>
        public int deviceType { get; set; }

        ///<summary>
        /// 设备子类型
        ///</summary>
        public int deviceSubType { get; set; }

        ///<summary>
        /// 0-无线wifi 1-有线lan
        ///</summary>
        public int connectionType { get; set; }

        ///<summary>
        /// 0-ip地址 1-端口 2-蓝牙 3-Lpt 4-usb
        ///</summary>
        public int connectionMethod { get; set;}

        ///<summary>
        /// 打印机型号
        ///</summary>
        public long modelId { get; set;}

        ///<summary>
        /// 品牌id
        ///</summary>
        public long brandId { get; set; }

        ///<summary>
        /// 品牌名称
        ///</summary>
        public string BrandName { get; set; }

        ///<summary>
        /// ip地址
        ///</summary>
        public string deviceIp { get; set; }

        ///<summary>
        /// 设备唯一标识
        ///</summary>
        public string usbDeviceId { get; set; }

        ///<summary>
        /// 长宽
        ///</summary>
        public string paperLenWid { get; set; }

        ///<summary>
        /// 0-纸张切刀 1-周转箱切刀
        ///</summary>
        public int paperCutType { get; set; }

        ///<summary>
        /// 走纸行数
        ///</summary>
        public int paperLinesNum { get; set; }

        ///<summary>
        /// 蓝牙名称
        ///</summary>
        public string bluetoothName { get; set; }

        ///<summary>
        /// 标签打印方向（小票为36）
        ///</summary>
        public int labelDirection { get; set; }

        ///<summary>
        /// 浓度
        ///</summary>
        public int sweet { get; set; }

        /// <summary>
        /// 打印列数
        /// </summary>
        public int printColumn { get; set; }

        /// <summary>
        /// Stored as a string defaulting to "1", like paperLenWid, so numeric use needs a parse.
        /// Property casing is mixed (BrandName versus the camelCase rest). When rows are read
        /// through Dapper, column matching ignores case, so both styles bind.
        /// </summary>
        public string devicePrintWidth { get; set; } = "1";
    }
}
