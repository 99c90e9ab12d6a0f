/*
 * Mirrors EncoderHelper.GB18030. Being const, its value is fixed at compile time.
 */
namespace Printer.HardwareDevice.Helper
{
    /// <summary>
    /// 打印内容的编码名称
    /// </summary>
    public static class PrintStringEncodeNames
    {
        public const string GB18030 = EncoderHelper.GB18030;
    }
}
