using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Printer.HardwareDevice.Helper;
using Cashier.Common.Util;
using FileUtil = Printer.HardwareDevice.Helper.FileUtil;

namespace Printer.Main.Template.Label
{
    /// <summary>
    /// 标签指令
    /// </summary>
    public static class TsplInstruction
    {
        /// <summary>
        /// 换行符
        /// </summary>
        private const string CRLF = "\r\n";
        /// <summary>
        /// 默认字体 （文本指令中内部字体ID）
        /// </summary>
        private const string DefaultBuiltinFont = "TSS24.BF2";

        /// <summary>
        /// 标签尺寸 宽度 and 长度
        /// </summary>
        /// <param name="paperWidthInMm"></param>
        /// <param name="paperHeightInMm"></param>
        /// <returns></returns>
        public static string Size(int paperWidthInMm, int paperHeightInMm) => $"SIZE {paperWidthInMm} mm,{paperHeightInMm} mm{CRLF}";
        /// <summary>
        /// 纸张间距	
        /// </summary>
        /// <param name="gapDistanceInMm"></param>
        /// <param name="offsetDistanceInMm"></param>
        /// <returns></returns>
        public static string Gap(decimal gapDistanceInMm, decimal offsetDistanceInMm = 0) => $"GAP {gapDistanceInMm} mm,{offsetDistanceInMm} mm{CRLF}";
        /// <summary>
        /// 黑线间距
        /// </summary>
        /// <param name="hegihtInMm"></param>
        /// <param name="offsetInMm"></param>
        /// <returns></returns>
        public static string BlackLine(decimal hegihtInMm, decimal offsetInMm) => $"BLINE {hegihtInMm} mm,{offsetInMm} mm{CRLF}";
        /// <summary>
        /// 【DENSITY】加热能量设置
        /// </summary>
        /// <param name="value">取值范围为0-15 分辨率 203dpi ：8（默认值）</param>
        /// <returns></returns>
        public static string Density(int value = 8) => $"DENSITY {value}{CRLF}";

        /// <summary>
        /// 设置坐标零点
        /// </summary>
        /// <param name="x">水平位置（点）</param>
        /// <param name="y">垂直位置（点）</param>
        public static string Reference(int x = 0, int y = 0) => $"REFERENCE {x},{y}{CRLF}";
        /// <summary>
        /// 设置打印方向
        /// 反向打印(Direction 0)（180度旋转）
        /// 正向打印(Direction 1)
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public static string Direction(int direction = 1) => $"DIRECTION {direction}{CRLF}";
        /// <summary>
        /// 文本
        /// </summary>
        public static string Text(string text, int x, int y, int fontSize, int rotate, string font = DefaultBuiltinFont)
        {
            // The one factor fills both the horizontal and vertical multiplication fields, so text
            // always scales evenly in both directions.
            int horizontalMultiplication = PrintHelper.GetFontMultiplication(fontSize);
            // Covers an explicit null or empty font argument, which the parameter default does not
            // replace.
            if (string.IsNullOrEmpty(font))

                font = DefaultBuiltinFont;


            return $"TEXT {x},{y},\"{font}\",{rotate},{horizontalMultiplication},{horizontalMultiplication},\"{text}\"{CRLF}";
        }

        /// <summary>
        /// 将位图嵌入到指定的x位置和y位置
        /// <para>BITMAP [x],[y],[widthInBytes],[height],[mode],[data]</para>
        /// </summary>
        /// <returns></returns>
        public static List<byte[]> Bitmap(Encoding instructionEncoding, Bitmap bitmap, int x, int y)
        {
            // The header must carry the byte width from this same conversion, because the printer
            // reads width-in-bytes times height bytes of data.
            InstructionHelper.ConvertBitmapToMonochromaticColorBytes(bitmap, false, out int widthInBytes, out byte[] data);
            // Kept as three byte arrays so the binary image data never passes through the text
            // encoding; they must be sent in this order.
            return new List<byte[]>()
            {
                instructionEncoding.GetBytes($"BITMAP {x},{y},{widthInBytes},{bitmap.Height},0,"),
                data,
                instructionEncoding.GetBytes(CRLF)
            };
        }
        /// <summary>
        /// 将条形码打印在标签上
        /// <para>BARCODE [X],[Y],"[CODE TYPE]",[HEIGHT],[HUMAN READABLE],[ROTATION],[NARROW],[WIDE],"[DATA STRING]"</para>
        /// </summary>
        public static string Barcode(string barcodeData, int x, int y,int barCodeHeightInMm, int roateAngle, int printerDpi)
        {
            // Always Code 128, whatever the barcode data contains.
            string barcodeFormat = "128";
            // The height arrives in millimetres but the command needs dots, so the result depends
            // on the printer's dpi.
            int barCodeHeight = PrintHelper.MapMmToDots(printerDpi, barCodeHeightInMm);
            // Human-readable text is on, and the narrow and wide bar widths are fixed at 2 and 3.
            return $"BARCODE {x},{y},\"{barcodeFormat}\",{barCodeHeight},1,{roateAngle},2,3,\"{barcodeData}\"{CRLF}";
        }
        /// <summary>
        /// 下载位图文件并打印
        /// 先下载
        /// DOWNLOAD "data.bmp", bytelength of the bitmap
        /// 打印(PUTBMP x,y,"data.bmp")
        /// </summary>
        /// <returns></returns>
        public static List<byte[]> Bmp(Encoding instructionEncoding, string bmpFileName, int x, int y)
        {
            // The DOWNLOAD header announces data.Length, so the printer takes exactly that many
            // following bytes as the file.
            byte[] data = FileUtil.ReadFileBytes(bmpFileName);
            // Every call stores the image under the same printer-side name "data.bmp", so each
            // download replaces the last one and PUTBMP must follow its own DOWNLOAD.
            return new List<byte[]>()
            {
                instructionEncoding.GetBytes($"DOWNLOAD \"data.bmp\",{data.Length},"),
                data,
                instructionEncoding.GetBytes(CRLF),
                instructionEncoding.GetBytes($"PUTBMP {x},{y},\"data.bmp\"{CRLF}")
            };
        }
        /// <summary>
        /// 清除打印缓冲区(内存缓冲区)中的数据
        /// </summary>
        public static string Cls() => $"CLS\r\n";

        /// <summary>
        ///执行打印
        /// </summary>
        /// <param name="sets"></param>
        /// <param name="eachCount">print 1,n表示打印n张</param>
        /// <returns></returns>
        public static string Print(int sets, int eachCount = 1) => $"PRINT {sets},{eachCount}{CRLF}";
    }
}
