namespace Printer.Model.Enums
{
    /// <summary>
    /// 打印机类型（PrinterBaseModel.Type）：USB 1，网络 2，云打印 3，蓝牙 4，云打印485 5
    /// </summary>
    public static class PrinterType
    {
        public const int USB = 1;
        public const int Network = 2;
        public const int CloudSn = 3;
        public const int Bluetooth = 4;
        public const int YunPrinter485 = 5;
    }
}
