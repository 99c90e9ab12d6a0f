namespace Scales.Share.Dtos
{
    /// <summary>
    /// 条码秤表 scale_barcode 的行
    /// </summary>
    public class BarcodeScaleDto
    {
        /// <summary>
        /// 秤ID
        /// </summary>
        public long balanceId { get; set; }

        public long tenantId { get; set; }

        public long storeId { get; set; }

        /// <summary>
        /// 秤型号值（BarCodeScaleModel）
        /// </summary>
        public int scaleModelId { get; set; }

        /// <summary>
        /// 秤型号描述
        /// </summary>
        public string scaleModel { get; set; }

        public string name { get; set; }

        public string ipAddress { get; set; }

        public string port { get; set; }

        /// <summary>
        /// 是否已连接 1是 0否
        /// </summary>
        public int isConnected { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        public string machineId { get; set; }
    }
}
