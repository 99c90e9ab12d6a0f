/*
 * Holds two status request byte sequences and turns the byte a printer returns for each into a
 * PrinterStatus, logging the raw byte and the chosen case to the console. ParsePaperSensorStatus
 * tests bit pairs, and ParseOfflineStatus tests single bits in a fixed priority.
 */
using Printer.HardwareDevice.WindosAPI.Enums;
using System;

namespace Printer.HardwareDevice.Common.Constant
{
    public static class SendCommand
    {
        /// <summary>
        /// 打印机状态
        /// </summary>
        public static byte[] Status = { 0x10, 0x04, 0x02 };

        /// <summary>
        /// 纸张传感器状态
        /// </summary>
        public static byte[] PaperSensorCommand = { 0x10, 0x04, 0x04 }; 
 
        public static PrinterStatus ParsePaperSensorStatus(byte statusByte)
        {
            var status = statusByte & 0xFF; 
            Console.WriteLine($"Paper sensor status byte: 0x{status:X}");

            // Both bits of a pair must be set. For 0x20 alone, 0x20&0x60 is 0x20 and 0x20&0x0C is
            // 0, so the result is NORMAL. Roll-absent and near-end both map to OUT_OF_PAPER, so
            // callers cannot tell them apart.
            if ((status & 0x60) == 0x60) // 纸卷未安装
            {
                Console.WriteLine("Paper roll not present");
                return PrinterStatus.OUT_OF_PAPER;
            }
            else if ((status & 0x0C) == 0x0C) // 纸张将尽
            {
                Console.WriteLine("Paper near end");
                return PrinterStatus.OUT_OF_PAPER;
            }
            else
            {
                Console.WriteLine("Paper sensor status normal");
                return PrinterStatus.NORMAL;
            }
        }

        public static PrinterStatus ParseOfflineStatus(byte statusByte)
        {
            var status = statusByte & 0xFF; 
            Console.WriteLine($"Offline status byte: 0x{status:X2}");

            // Checks run in order and the first set bit wins: 0x24 has both the cover bit and the
            // paper-end bit and yields COVER_OPEN.
            if ((status & 0x04) != 0) // 盖子打开
            {
                Console.WriteLine("Cover is open");
                return PrinterStatus.COVER_OPEN;
            }
            else if ((status & 0x20) != 0) // 纸张尽
            {
                Console.WriteLine("Paper end detected");
                return PrinterStatus.OUT_OF_PAPER;
            }
            else if ((status & 0x40) != 0) // 一般错误
            {
                Console.WriteLine("General error detected");
                return PrinterStatus.UNKNOWN_ERROR;
            }
            else
            {
                Console.WriteLine("Offline status normal");
                return PrinterStatus.NORMAL;
            }
        }
    }
}
