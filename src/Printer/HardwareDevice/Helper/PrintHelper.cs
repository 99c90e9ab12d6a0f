/*
 * Unit conversions and text rendering for printing. It converts between millimetres, inches,
 * points, screen pixels and printer dots, and it renders a string into a black-on-white bitmap
 * placed on a label. The static constructor reads the screen DPI once into DpiX and DpiY, and the
 * pixel conversions use those values. The bitmap methods turn a pixel font size into points, scale
 * it for screen and printer DPI, and measure what fits in the remaining paper width. They then
 * draw the text, rotate the image, and move the caller's x and y through ref. The barcode helpers
 * replace control characters with readable hex or decimal markers.
 */
using System;
using System.Text;
using NLog;

namespace Printer.HardwareDevice.Helper
{
    public class PrintHelper
    {
        private static readonly Logger _logger;

        /// <summary>
        /// 毫米 millimeter
        /// </summary>
        public const double MmPerInch = 25.4;

        /// <summary>
        /// 磅 Point 的英文缩写,磅（1/72英寸）
        /// 1磅=（1/72）英寸≈0.352毫米
        /// </summary>
        public const double OnePoundInInch = (double)1 / 72;


        //WPF设计用的逻辑单位是1/96英寸
        public const int DpiInWpf = 96;

        /// <summary>
        /// Windows系统中的DPI缩放（相对于96 DPI的比例）。
        /// </summary>
        private const int FineWindowsFontSizeScreenDpi = 2 * DpiInWpf;

        /// <summary>
        /// 一般打印机的分辨率为203DPI。
        /// </summary>
        private const int FineWindowsFontSizePrinterDpi = 203;

        /// <summary>
        /// 补丁，标签打印调整30.10
        /// </summary>
        private const float FineWindowsFontSizeFactor = (float)0.94;

        /// <summary>
        /// 正体字24dots
        /// </summary>
        public const int NORMAL_FONT_DOTS = 24;

        /// <summary>
        /// 行间距系数
        /// </summary>
        public const double LINE_SPACING_FACTOR = 0.4;

        public const double LineHeight = 1.2;

        /// <summary>
        /// Both bitmap methods fall back to this font name when the caller passes a null or empty
        /// name.
        /// </summary>
        public const string DefaultWindowsFont = "Arial";

        /// <summary>
        /// 获取图形水平方向DPI
        /// </summary>
        public static readonly int DpiX;

        /// <summary>
        /// 获取图形垂直方向DPI
        /// </summary>
        public static readonly int DpiY;

        /// <summary>
        /// Runs once, before the class is first used. DpiX and DpiY start at 96, so they still hold
        /// a usable value if the screen query throws; in that case a warning is logged and 96
        /// stays.
        /// </summary>
        static PrintHelper()
        {
            // Assigned before the DPI query, because the catch block logs through it.
            _logger = LogManager.GetLogger("hardware");
            DpiX = PrintHelper.DpiInWpf;
            DpiY = PrintHelper.DpiInWpf;
            try
            {
                // A Graphics created on the null window handle stands for the screen. Its DPI
                // values are truncated to int.
                using (var surface = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
                {
                    DpiX = (int)surface.DpiX;
                    DpiY = (int)surface.DpiY;
                }
            }
            catch (System.Exception ex)
            {
                _logger.Warn($"Screen DPI unavailable, keeping {PrintHelper.DpiInWpf} DPI defaults: {ex.Message}");
            }
        }

        /// <summary>
        /// 将指定的长度值（单位：毫米）计算成指定打印分辨率下的点数
        /// </summary>
        /// <param name="printDpi"></param>
        /// <param name="lengthInMm"></param>
        /// <returns></returns>
        public static int MapMmToDots(int printDpi, double lengthInMm)
        {
            double dotsPerMm;
            // The three common resolutions use whole dots per millimetre instead of the exact
            // ratio: 203 DPI gives 8 instead of 7.99, 300 gives 12 instead of 11.81, and 600 gives
            // 24 instead of 23.62. Any other DPI uses dpi / 25.4.
            if (printDpi == FineWindowsFontSizePrinterDpi)
            {
                dotsPerMm = 8;
            }
            else if (printDpi == 300)
            {
                dotsPerMm = 12;
            }
            else if (printDpi == 600)
            {
                dotsPerMm = 24;
            }
            else
            {
                dotsPerMm = printDpi / MmPerInch;
            }
            // Truncates toward zero: 50 mm at 203 DPI gives 400 dots, and 10 mm at 180 DPI is
            // 70.87, so it gives 70.
            return (int)(lengthInMm * dotsPerMm);
        }


        /// <summary>
        /// 将指定的长度值（单位：毫米）转换为百分之一英寸
        /// </summary>
        /// <param name="mm"></param>
        /// <returns></returns>
        public static int ConvertMmToHundredthInch(int mm)
        {
            // Floors the result: 10 mm is 39.37 hundredths of an inch, so it gives 39.
            return System.Convert.ToInt32(System.Math.Floor(mm / 25.4 * 100));
        }

        /// <summary>
        /// 将指定的磅值（单位：磅）转换为百分之一英寸
        /// </summary>
        /// <param name="pound"></param>
        /// <returns></returns>
        public static int ConvertFontPoundToHundredthInch(int pound)
        {
            // 12 points is 1/6 inch, which is 16.67 hundredths, floored to 16.
            return System.Convert.ToInt32(System.Math.Floor(pound * PrintHelper.OnePoundInInch * 100));
        }

        /// <summary>
        /// 将指定的毫米长度值，转换为显示器上的点（标签纸张模式面板使用）
        /// </summary>
        /// <param name="mm"></param>
        /// <returns></returns>
        public static int ConvertMmToPixel(int mm)
        {
            // Uses the screen DpiX read at start-up. Convert.ToInt32 rounds to the nearest
            // integer, with halves going to even: 10 mm at 96 DPI is 37.8, so it gives 38.
            return System.Convert.ToInt32(mm / PrintHelper.MmPerInch * DpiX);
        }

        /// <summary>
        /// 将像素转换为百分之一英寸
        /// </summary>
        /// <param name="pixel"></param>
        /// <returns></returns>
        public static int ConvertPixelToHundredthInch(int pixel)
        {
            // The reverse direction of ConvertMmToPixel, also based on screen DpiX: 48 pixels at
            // 96 DPI gives 50.
            return System.Convert.ToInt32((pixel * 1.0 / PrintHelper.DpiX) * 100);
        }

        /// <summary>
        /// 计算文本的打印位置（左上角）
        /// </summary>
        /// <param name="cavasWidth"></param>
        /// <param name="cavasHeight"></param>
        /// <param name="paperWidth"></param>
        /// <param name="paperHeight"></param>
        /// <param name="pixelX"></param>
        /// <param name="pixelY"></param>
        /// <returns></returns>
        public static System.Tuple<int, int> ComputePrintPosition(int printDpi, int cavasWidth,
            int cavasHeight, int paperWidth, int paperHeight, int pixelX, int pixelY)
        {
            // Both results are printer dots at printDpi, not hundredths of an inch, because
            // MeasureInPaper scales the canvas fraction by the paper length in dots.
            int hundredthInchX = MeasureInPaper(printDpi, pixelX, cavasWidth, paperWidth);
            int hundredthInchY = MeasureInPaper(printDpi, pixelY, cavasHeight, paperHeight);

            return System.Tuple.Create<int, int>(hundredthInchX, hundredthInchY);
        }

        /// <summary>
        /// 计算文本的打印位置（左上角）
        /// </summary>
        /// <param name="pixelLength"></param>
        /// <param name="pixelCavasLength"></param>
        /// <param name="paperLength"></param>
        /// <returns></returns>
        private static int MeasureInPaper(int printDpi, int pixelLength, int pixelCavasLength, int paperLengthInMM)
        {
            // (pixelLength/pixelCavasLength):x === MmPerInch/printDpi:paperLength
            double dotLength = printDpi / MmPerInch * paperLengthInMM;
            // Multiplies the canvas fraction by the paper length in dots and truncates. For
            // example, 100 of 400 px on 50 mm paper at 203 DPI is 0.25 × 399.6 = 99.9, so it gives
            // 99. A zero canvas length makes the division non-finite.
            return (int)(pixelLength / (double)pixelCavasLength * dotLength);
        }

        /// <summary>
        /// 将指定的毫米值，依据当前的打印DPI，转换为实际点数
        /// </summary>
        /// <param name="pixelLength"></param>
        /// <returns></returns>
        public static int ConvertMmToPrintDpiValue(int printDpi, int pixelLength)
        {
            // pixelLength is used as millimetres. The product is computed in integers before
            // dividing by 25.4, and Math.Round sends halves to even: 10 at 203 DPI is 79.92, so it
            // gives 80.
            return (int)System.Math.Round(pixelLength * printDpi / PrintHelper.MmPerInch);
        }

        /// <summary>
        /// 计算字体的点数
        /// 基准程序  一点代表字体的显示长度为1/72英寸
        /// </summary>
        /// <param name="fontSize"></param>
        /// <returns></returns>
        public static int GetFontDots(double fontSize)
        {
            // Rounds the size to an int first, with halves going to even, then doubles it: 11.5
            // and 12.5 both become 12 and give 24.
            return System.Convert.ToInt32(fontSize) * 2;
        }

        /// <summary>
        /// 将传入的字体大小（单位：像素值）转换为磅值表示(磅值}
        /// </summary>
        /// <param name="fontSizeInPx"></param>
        /// <returns></returns>
        public static float ConvertFontSizePixelToPound(double fontSizeInPx)
        {
            // 换算得到的尺寸，属于终态的真实尺寸（尺寸物理量乃唯一的）。
            // 例如基准程序给出的Arial 24DOTS字体像素尺寸，
            // 在80毫米宽度的打印机上，在打印位图中直接展现为： 24 * 72DPI/96DPI = 18 个像素
            float fontSizeInPound = (float)((fontSizeInPx * 1.0 / 96) / OnePoundInInch);
            // Pixels are read at 96 per inch, so the result is 0.75 of the input: 24 px gives 18
            // points.
            return fontSizeInPound;
        }

        public static float ConvertFontSizePixelToMm(double fontSizeInPx)
        {
            // Also assumes 96 pixels per inch: 24 px is a quarter inch, which is 6.35 mm.
            return (float)((fontSizeInPx * 1.0 / 96) * MmPerInch);
        }

        /// <summary>
        /// 换算字体供文本描述图片使用的倍增系数（图片顶端和底部的空隙）
        /// </summary>
        /// <param name="fontSizePixel"></param>
        /// <returns></returns>
        public static int GetFontMultiplication(double fontSizePixel)
        {
            // One step for each started block of 12 pixels: 24 gives 2, 25 gives 3, and 0 gives 0.
            return (int)System.Math.Ceiling(1.0 * fontSizePixel / 12);
        }

        /// <summary>
        /// 生成文本的位图
        /// </summary>
        /// <param name="text"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="fontSizePixel"></param>
        /// <param name="fontStyle"></param>
        /// <param name="rotate"></param>
        /// <param name="totalWidth"></param>
        /// <returns></returns>
        public static System.Drawing.Bitmap OldGenerateTextBitmap(string text, ref int x, ref int y, int fontSizePixel
            , System.Drawing.FontStyle fontStyle, int rotate
            , int printerDpi
            , string windowsFontName
            , int offsetX
            , int totalWidth)
        {
            // A zero or negative paper width is rejected before any GDI object is created.
            if (totalWidth <= 0)
            {
                throw new System.Exception("纸张总宽度参数必须大于0");
            }

            int width, height;
            // fontSizePixel + fontStyle 计算出原始的字体尺寸。 基准程序给出的尺寸属于“去水分”后的纯字高值，实际占用的字高更大。
            float fontSizePound = PrintHelper.ConvertFontSizePixelToPound(fontSizePixel);
            // 字体名字
            string fontName = string.IsNullOrEmpty(windowsFontName) ? DefaultWindowsFont : windowsFontName;
            // 原始的尺寸值经过再次计算得到最终字体大小（调优后的字体尺寸）
            // 调优后的字体尺寸是经过长时间调试的到的值，具有经验性质
            // 在当前的Windows系统中，该字体尺寸能够正常输出点阵打印机的打印文本（不会出现截断）
            System.Drawing.Font font;

            // 尽量不直接截取，在中途换行，因此要计算宽度
            // 去除尾巴被截的字符，剩余才能打印的文本。
            string printableText = "";
            System.Drawing.SizeF textSize;

            // 字体最终呈现位图需要的尺寸(字宽和字高),
            // 由于纸张（打印机）的物理单位是微米，而计算机这边是像素，换算设计复杂，
            // 因此当前的位图尺寸要在文本的测量过程中估算。

            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
            {
                // 所有的标签的尺寸的axis-x和axis-y方向都是相同的，这样获取返回值不会出现颠倒

                float suitableFontSizePound = fontSizePound * 192
                        / g.DpiX
                        * (printerDpi / 203.0f);
                // The point size is doubled for a 96 DPI screen (192 / DpiX), scaled by printer
                // DPI over 203, then multiplied by 0.94. For example, 24 px is 18 pt, and with a
                // 96 DPI screen and a 203 DPI printer it becomes 18 × 2 × 1 × 0.94 = 33.84 pt.
                suitableFontSizePound *= FineWindowsFontSizeFactor;

                font = new System.Drawing.Font(fontName, suitableFontSizePound, System.Drawing.FontStyle.Regular);
                // 按照剩余需要输出的文本，计算之图片的长宽尺寸
                int remainWidth = totalWidth - (x - offsetX);

                // remainWidth is the space between x, measured from offsetX, and totalWidth. With
                // totalWidth 400, offsetX 10 and x 110, it is 300.
                if (remainWidth > 0)
                {
                    System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoWrap);
                    stringFormat.Trimming = System.Drawing.StringTrimming.Character;
                    // This assignment replaces the NoWrap flag given to the constructor, so
                    // LineLimit is the only format flag used for the measurement.
                    stringFormat.FormatFlags = System.Drawing.StringFormatFlags.LineLimit;

                    // The layout box is 200 wider than remainWidth and 300 tall, so charsFitted
                    // counts the characters that fit in that larger box.
                    System.Drawing.SizeF measureSizeF = new System.Drawing.SizeF(remainWidth + 200, 300);
                    textSize = g.MeasureString(text, font, measureSizeF, stringFormat, out var charsFitted, out _);
                    // Clamped to at least 1, because Bitmap rejects a zero width or height.
                    width = Math.Max((int)textSize.Width, 1);
                    height = Math.Max((int)textSize.Height, 1);

                    // Only the whole characters reported by MeasureString are kept, but the bitmap
                    // size still comes from measuring the full text.
                    if (charsFitted < text.Length)
                    {
                        printableText = text.Substring(0, charsFitted);
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug($"由于剩余横向空间不足，文本[{text}]只截取前{charsFitted}个字符[{printableText}]");
                        }
                    }
                    else
                    {
                        printableText = text;
                    }
                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug($"MeasureString==> text={text} fontSizePixel={fontSizePixel}"
                            + $" convert to fontSizePound={fontSizePound}, suitableFontSizePound={suitableFontSizePound}. Graphics's dpiX={g.DpiX}, dpiY={g.DpiY}。Measured size: width={textSize.Width}, height:{textSize.Height}");
                    }
                }
                else
                {
                    // 设置成0后，需要保证一个字符所需要的空间，否则无法截取掉
                    width = 1;
                    height = 1;
                    // The caller still receives a blank 1×1 bitmap, and x and y still go through
                    // the rotation and clamping below.
                    _logger.Warn($"由于横向空间无法再容下任何一个字符，当前文本[{text}]被忽略");
                }
            }
            // The bitmap size is fixed here, before rotation, and the rotation cases below use
            // these unrotated width and height values.
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(width, height);
            try
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
                {
                    // 不设置此属性使用透明色，在还能继续打印文本的情况下返回一个黑图，导致全部黑屏
                    g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White)
                        , new System.Drawing.RectangleF(0, 0, image.Width, image.Height));
                    System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
                    // Drawn at the origin with the default format, not with the StringFormat used
                    // for measuring.
                    g.DrawString(printableText, font, brush, new System.Drawing.PointF(0, 0));

                    // 开始考虑旋转
                    if (rotate == 90)
                    {
                        // 注意 90度 270度，旋转会进行xy坐标系中的镜像（倒转）。 //
                        // 可以看作是原运作轨迹的x轴对称轴为y轴的图形
                        image.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                        // After a 90-degree turn the image is height pixels wide, so x moves left
                        // by that amount: x 100 with height 30 becomes 70. y does not change.
                        x -= height;
                    }
                    else if (rotate == 180)
                    {
                        // 只有这一个旋转坐标系统的兼容性最好，可以说是完全兼容
                        image.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                        // For 180 degrees only x moves back by the width; y does not change.
                        x -= width;
                    }
                    else if (rotate == 270)
                    {
                        // 注意 90度 270度，旋转会进行坐标系的镜像（倒转）
                        image.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                        // For 270 degrees, x moves back by the unrotated height and y by the
                        // unrotated width.
                        x -= height;
                        y -= width;
                    }
                    // 保障x , y的mini值
                    if (x < 0)
                    {
                        // Clamped so that no shift places the image past the left or top edge.
                        x = 0;
                    }

                    if (y < 0)
                    {
                        y = 0;
                    }

                }
                return image;
            }
            catch
            {
                // On any failure the bitmap is disposed before the exception is rethrown. On
                // success the caller owns the returned bitmap.
                image?.Dispose();
                throw;
            }
            finally
            {
                // The font is disposed on every path, after drawing has used it.
                font.Dispose();
            }
           
        }
        /// <summary>
        /// 生成文本的位图 - 重构版本
        /// </summary>
        public static System.Drawing.Bitmap GenerateTextBitmap(string text, ref int x, ref int y, int fontSizePixel
            , System.Drawing.FontStyle fontStyle, int rotate
            , int printerDpi
            , string windowsFontName
            , int offsetX
            , int totalWidth)
        {
            if (totalWidth <= 0)
            {
                throw new System.Exception("纸张总宽度参数必须大于0");
            }

            int width, height;
            float fontSizePound = ConvertFontSizePixelToPound(fontSizePixel);
            string fontName = string.IsNullOrEmpty(windowsFontName) ? DefaultWindowsFont : windowsFontName;
            System.Drawing.Font font;

            string printableText = "";
            System.Drawing.SizeF textSize;

            // 关键：整个文本使用单一 StringFormat，保证平台测量一致性
            var sf = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
            // GenericTypographic measures without the default format's extra padding. NoWrap is
            // added to its flags instead of replacing them, and the same format object is used
            // both to measure and to draw.
            sf.FormatFlags |= System.Drawing.StringFormatFlags.NoWrap;
            sf.Trimming = System.Drawing.StringTrimming.Character;

            using (var g = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
            {
                // Same scaling as OldGenerateTextBitmap, with the 203 taken from
                // FineWindowsFontSizePrinterDpi.
                float suitableFontSizePound = fontSizePound * 192 / g.DpiX * (printerDpi / (float)FineWindowsFontSizePrinterDpi);
                suitableFontSizePound *= FineWindowsFontSizeFactor;

                font = new System.Drawing.Font(fontName, suitableFontSizePound, System.Drawing.FontStyle.Regular);

                int remainWidth = totalWidth - (x - offsetX);

                if (remainWidth > 0)
                {
                    // The layout box is remainWidth + 200 wide and 200 tall, which is shorter than
                    // the 300 used by the old method.
                    var measureSizeF = new System.Drawing.SizeF(remainWidth + 200, 200);

                    // 直接使用GenericTypographic测量，结果更精确
                    textSize = g.MeasureString(text, font, measureSizeF, sf, out var charsFitted, out _);

                    // 使用Ceiling确保不截断
                    width = Math.Max((int)Math.Ceiling(textSize.Width), 1);
                    // Rounded up instead of truncated, with a minimum of 1: a measured 33.2 × 40.6
                    // becomes a 34 × 41 bitmap.
                    height = Math.Max((int)Math.Ceiling(textSize.Height), 1);

                    // charsFitted comes from the same format that draws the text, so the kept
                    // prefix matches what is drawn.
                    if (charsFitted < text.Length)
                    {
                        printableText = text.Substring(0, charsFitted);
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug($"文本[{text}]截取为[{printableText}]");
                        }
                    }
                    else
                    {
                        printableText = text;
                    }
                }
                else
                {
                    width = 1;
                    height = 1;
                    _logger.Warn($"剩余宽度不足，文本[{text}]被忽略");
                }
            }

            System.Drawing.Bitmap image = new System.Drawing.Bitmap(width, height);
            try
            {
                using (var g = System.Drawing.Graphics.FromImage(image))
                {
                    // Filled with white, so pixels that hold no text are not transparent.
                    g.Clear(System.Drawing.Color.White);

                    using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.Black))
                    {
                        // 关键：使用相同的StringFormat绘制
                        g.DrawString(printableText, font, brush, new System.Drawing.PointF(0, 0), sf);
                    }
                }

                // 旋转后重新计算位置，避免坐标污染
                int oldX = x, oldY = y;

                // Each case works from the saved coordinates. Any angle other than 90, 180 or 270
                // leaves both the image and the coordinates unchanged.
                switch (rotate)
                {
                    case 90:
                        image.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                        x = oldX - height;  // 使用原始坐标
                        y = oldY;
                        break;
                    case 180:
                        image.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                        x = oldX - width;
                        // Unlike the old method, 180 degrees moves both x and y back by the
                        // unrotated size: x 100, y 50, width 60 and height 30 give x 40 and y 20.
                        y = oldY - height;
                        break;
                    case 270:
                        image.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                        x = oldX - height;
                        y = oldY - width;
                        break;
                }

                // Clamped to zero after the shift.
                if (x < 0) x = 0;
                if (y < 0) y = 0;

                return image;
            }
            catch
            {
                // Same disposal rule as the old method: the bitmap is released only on failure,
                // and the font is released on every path.
                image?.Dispose();
                throw;
            }
            finally
            {
                font.Dispose();
            }
        }
        /// <summary>
        /// 判断给定的字符是否为可打印字符
        /// 此方法不具有通用性，仅用于 Barcode 打印代码生成，会把 \r\n 也当作可打印字符。
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsPrintableChar(char c)
        {
            // CR and LF count as printable, every other control character such as tab or ESC does
            // not, and every non-control character passes.
            return c == '\r' || c == '\n' || !char.IsControl(c);
        }

        /// <summary>
        /// 为不可读的字符加上十六进制文字
        /// 此方法不具有通用性，仅用于 Barcode 打印代码生成，会把 \r\n 也当作可打印字符。
        /// </summary>
        /// <param name="sourceText"></param>
        /// <returns></returns>
        public static string GetHumanReadableTextFailureWithHex(string sourceText)
        {
            if (sourceText == null)
            {
                // Null input returns null, and an empty string returns an empty string.
                return null;
            }

            StringBuilder builder = new StringBuilder();
            foreach (char ch in sourceText)
            {
                if (IsPrintableChar(ch))
                {
                    builder.Append(ch);
                }
                else
                {
                    // X2 sets a minimum of two hex digits: ESC becomes 0x1B and tab becomes 0x09,
                    // while a char of 256 or above prints more digits. There is no separator, so
                    // A, ESC, B gives A0x1BB.
                    builder.Append("0x").Append(((int)ch).ToString("X2"));
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// 为不可读的字符加上十进制文字
        /// 此方法不具有通用性，仅用于 Barcode 打印代码生成，会把 \r\n 也当作可打印字符。
        /// </summary>
        /// <param name="sourceText"></param>
        /// <returns></returns>
        public static string GetHumanReadableTextFailureWithAscii(string sourceText)
        {
            if (sourceText == null)
            {
                return null;
            }

            StringBuilder builder = new StringBuilder();
            foreach (char ch in sourceText)
            {
                if (IsPrintableChar(ch))
                {
                    builder.Append(ch);
                }
                else
                {
                    // Writes the decimal code inside angle brackets, so A, ESC, B gives A<27>B.
                    builder.Append("<").Append((int)ch).Append(">");
                }
            }

            return builder.ToString();
        }
    }
}
