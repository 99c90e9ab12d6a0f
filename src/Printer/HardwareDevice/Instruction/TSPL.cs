/*
 * Builds TSPL label-printer commands as text terminated by CRLF. Plain commands come back as
 * strings. Image commands come back as ordered byte segments, because raw binary data sits between
 * an encoded header and a trailing CRLF. Nothing is sent here and the methods share no state, so
 * the caller picks the order and sends the segments in sequence. Text is printed either with a
 * built-in font via Text or rasterized via TextViaBitmap, which reuses Bitmap and
 * InstructionHelper's conversion.
 */
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Printer.HardwareDevice.Helper;


namespace Printer.HardwareDevice.Instruction
{
    public static class TSPL
    {
        const string CRLF = "\r\n";

        /// <summary>
        /// 内置字体
        /// </summary>
        const string DefaultBuiltinFont = "TSS24.BF2";

        /// <summary>
        /// 设置标签介质尺寸，单位为 mm (millimeter)
        /// <para>http://www.tscprinters.com/EN/support_view/support_tech/obsolete_models_-_command_reference/111</para>
        /// </summary>
        /// <param name="paperWidthInMm">纸张宽度，单位mm</param>
        /// <param name="paperHeightInMm">纸张高度，单位mm</param>
        public static string Size(int paperWidthInMm, int paperHeightInMm)
        {
            return $"SIZE {paperWidthInMm} mm,{paperHeightInMm} mm{CRLF}";
        }

        /// <summary>
        /// 设置感应纸定位信号
        /// </summary>
        /// <param name="gapDistanceInMm">间距</param>
        /// <param name="offsetDistanceInMm">计算喷墨偏移量：下一页面开始位置=标签长度+间距+偏移量</param>
        public static string Gap(decimal gapDistanceInMm, decimal offsetDistanceInMm = 0)
        {
            // Offset defaults to 0, so Gap(2) yields "GAP 2 mm,0 mm".
            return $"GAP {gapDistanceInMm} mm,{offsetDistanceInMm} mm{CRLF}";
        }

        /// <summary>
        /// 打印前使打印机进纸到打印位置
        /// </summary>
        /// <param name="hegihtInMm">标签高度+间距</param>
        /// <param name="offsetInMm">间距：打印前打印机进纸，出纸间隙都是使用该参数值</param>
        public static string BlackLine(decimal hegihtInMm, decimal offsetInMm)
        {
            return $"BLINE {hegihtInMm} mm,{offsetInMm} mm{CRLF}";
        }

        /// <summary>
        /// 设定一个灰度等级，最小黑度为 0，最大黑度为15
        /// </summary>
        public static string Density(int value = 8)
        {
            return $"DENSITY {value}{CRLF}";
        }

        /// <summary>
        /// 将坐标系的原点从可打印区域的左边界上的某个点移到相应的左上角，X、Y 取值范围为0～9999
        /// </summary>
        public static string Reference(int x = 0, int y = 0)
        {
            return $"REFERENCE {x},{y}{CRLF}";
        }

        /// <summary>
        /// 设置打印方向
        /// </summary>
        public static string Direction(int direction = 1)
        {
            return $"DIRECTION {direction}{CRLF}";
        }

        /// <summary>
        /// 在标签上打印文字
        /// </summary>
        public static string Text(string text, int x, int y, int fontSize, int rotate, string font = DefaultBuiltinFont)
        {
            // The same multiplier from PrintHelper is used for both horizontal and vertical scale,
            // so glyphs grow evenly. An empty font argument, not just an omitted one, falls back
            // to the built-in font.
            var multiplication = PrintHelper.GetFontMultiplication(fontSize);
            if (string.IsNullOrEmpty(font))
            {
                font = DefaultBuiltinFont;
            }
            return $"TEXT {x},{y},\"{font}\",{rotate},{multiplication},{multiplication},\"{text}\"{CRLF}";
        }

        /// <summary>
        /// 将文本转成点阵格式并返回投放到点阵指令集。用于打印可变文本，例如签名内容
        /// </summary>
        /// <param name="instructionEncoding">要使用的字符编码</param>
        /// <param name="fontSize">字体大小，不应 &lt;= 0</param>
        /// <param name="windowsFontName">当前系统环境下字体的名字，只需要使用名字（不用指定点数、风格之类）</param>
        /// <param name="offsetX">此值会从参数<paramref name="x"/>的值中减去。可以用于消除生成的引导边距</param>
        /// <param name="totalWidth">输出字符相对于坐标轴原点的之间横向距离，始终 &gt;= 0</param>
        public static List<byte[]> TextViaBitmap(Encoding instructionEncoding, string text, int x, int y, int fontSize, FontStyle fontStyle, int rotate, int printerDpi, string windowsFontName, int offsetX, int totalWidth)
        {
            Bitmap textBitmap = null;
            try
            {
                // x and y are passed by ref so GenerateTextBitmap can move the anchor point before
                // the BITMAP command is built. The bitmap is disposed in finally even if the
                // conversion throws.
                textBitmap = PrintHelper.GenerateTextBitmap(text, ref x, ref y, fontSize, fontStyle, rotate, printerDpi, windowsFontName, offsetX, totalWidth);
                return TSPL.Bitmap(instructionEncoding, textBitmap, x, y);
            }
            finally
            {
                textBitmap?.Dispose();
            }
        }

        /// <summary>
        /// 将位图转成黑白点阵并生成打印到标签上的指令
        /// </summary>
        /// <param name="instructionEncoding">要使用的字符编码</param>
        /// <param name="bitmap">要打印的位图</param>
        public static List<byte[]> Bitmap(Encoding instructionEncoding, Bitmap bitmap, int x, int y)
        {
            // Passing false marks printed pixels as 0 bits, and lineDataLength is the row width in
            // bytes. For example, a 100x20 image gives the header "BITMAP x,y,13,20,0," followed
            // by 260 data bytes.
            InstructionHelper.ConvertBitmapToMonochromaticColorBytes(bitmap, false, out int lineDataLength, out byte[] bitmapData);
            return new List<byte[]>()
            {
                instructionEncoding.GetBytes($"BITMAP {x},{y},{lineDataLength},{bitmap.Height},0,"),
                bitmapData,
                instructionEncoding.GetBytes(CRLF)
            };
        }

        /// <summary>
        /// 打印条形码，条形码类型默认纯数字
        /// </summary>
        /// <param name="barCodeHeightInMm">指条形码的高度，单位 mm</param>
        public static string Barcode(string barcodeData, int x, int y, int barCodeHeightInMm, int roateAngle, int printerDpi)
        {
            const string codeType = "128";//Code_128C
            // The height is given in millimetres and converted to dots for the printer's DPI
            // through PrintHelper.
            var height = PrintHelper.MapMmToDots(printerDpi, barCodeHeightInMm);
            return $"BARCODE {x},{y},\"{codeType}\",{height},1,{roateAngle},2,3,\"{barcodeData}\"{CRLF}";
        }

        /// <summary>
        /// 打印位图
        /// 标签打印机支持的文件格式是bmp，图片的格式只能是单色的，不能有颜色，单色的位图
        /// </summary>
        /// <param name="bmpFileName">位图文件路径</param>
        public static List<byte[]> Bmp(Encoding instructionEncoding, string bmpFileName, int x, int y)
        {
            if(instructionEncoding == null)
            {
                throw new System.ArgumentNullException("参数instructionEncoding不能为空");
            }
            // The whole file is sent under the fixed name data.bmp, with its byte count in the
            // DOWNLOAD header, and then placed with PUTBMP. Every call reuses that same stored
            // name.
            byte[] fileData = FileUtil.ReadFileBytes(bmpFileName);
            return new List<byte[]>()
            {
                instructionEncoding.GetBytes($"DOWNLOAD \"data.bmp\",{fileData.Length},"),
                fileData,
                instructionEncoding.GetBytes(CRLF),
                instructionEncoding.GetBytes($"PUTBMP {x},{y},\"data.bmp\"{CRLF}")
            };
        }

        /// <summary>
        /// 清除标签打印机缓冲内存
        /// </summary>
        public static string Cls()
        {
            return $"CLS\r\n";
        }

        /// <summary>
        /// 执行打印
        /// </summary>
        /// <param name="sets">打印的份数</param>
        /// <param name="eachCount">每一份打印的张数，这张被称为 copy</param>
        public static string Print(int sets, int eachCount = 1)
        {
            // For example, Print(2, 3) yields "PRINT 2,3": two sets with three copies each, per
            // the parameter descriptions.
            return $"PRINT {sets},{eachCount}{CRLF}";
        }

    }
}
