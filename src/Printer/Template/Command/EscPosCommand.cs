/*
 * Holds ESC/POS printer commands and converts them to the strings or bytes sent to a printer.
 * EscPosCommand keeps each command as a static, comma-separated list of decimal byte values.
 * ParseEscPosCommand turns such a list into a string with one char per byte, and ParseFontStyle
 * uses it to produce the size command for a font style. EscPosInstruction builds cut and font-size
 * sequences directly from byte constants. BuildBitmapData reads an image file and encodes it as
 * 24-row bands of column data. The command strings are static, so they are shared by the whole
 * process rather than held per EscPosCommand instance.
 */
using System;
using Printer.Core;
using System.Text;
using System.Collections.Generic;
using NLog;
using System.Runtime.ExceptionServices;
using Newtonsoft.Json;
using Printer.Template.Helper;

namespace Printer.Template.Command
{
    /// <summary>
    /// 指令格式
    /// </summary>
    public class EscPosCommand
    {
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 二维码打印
        /// </summary>
        [JsonProperty(PropertyName = "qrcodePrint")]
        public static string QrcodePrint { get; set; } = "29,40,107,3,0,49,81,48";
        /// <summary>
        /// 二维码容错
        /// </summary>
        [JsonProperty(PropertyName = "qrcodeErrorCorrectionLevel")]
        public static string QrcodeErrorCorrectionLevel { get; set; } = "29,40,107,3,0,49,69,n";
        /// <summary>
        /// 二维码大小
        /// </summary>
        [JsonProperty(PropertyName = "qrcodeSize")]
        public static string QrcodeSize { get; set; } = "29,40,107,3,0,49,67,n";
        /// <summary>
        /// 二维码存储数据
        /// </summary>
        [JsonProperty(PropertyName = "qrcodeStoreData")]
        public static string QrcodeStoreData { get; set; } = "29,40,107,n,0,49,80,48";
        /// <summary>
        /// 条形码字样位置
        /// </summary>
        [JsonProperty(PropertyName = "barcodeLabelLocation")]
        public static string BarcodeLabelLocation { get; set; } = "29,72,n";
        /// <summary>
        /// 条形码
        /// </summary>
        [JsonProperty(PropertyName = "barcode")]
        public static string BarcodeCommand { get; set; } = "29,107,m,n";
        /// <summary>
        /// 条形码高度
        /// </summary>
        [JsonProperty(PropertyName = "barcodeHeight")]
        public static string BarcodeHeightCommand { get; set; } = "29,104,n";
        /// <summary>
        /// 换行
        /// </summary>
        [JsonProperty(PropertyName = "back")]
        public static string FeedBackCommand { get; set; } = "27,101,n";
        /// <summary>
        /// 蜂鸣
        /// </summary>
        [JsonProperty(PropertyName = "beep")]
        public static string BeepCommand { get; set; } = "27,66";
        /// <summary>
        /// 居左
        /// </summary>
        [JsonProperty(PropertyName = "left")]
        public static string AlignLeftCommand { get; set; } = "27,97,48";
        /// <summary>
        /// 居中
        /// </summary>
        [JsonProperty(PropertyName = "center")]
        public static string AlignCenterCommand { get; set; } = "27,97,49";
        /// <summary>
        /// 居右
        /// </summary>
        [JsonProperty(PropertyName = "right")]
        public static string AlignRightCommand { get; set; } = "27,97,50";
        /// <summary>
        /// 初始化 重置
        /// </summary>
        [JsonProperty(PropertyName = "init")]
        public static string InitCommand { get; set; } = "27,64";
        /// <summary>
        /// 放大字体
        /// </summary>
        [JsonProperty(PropertyName = "doublew")]
        public static string DoubleWidthCommand { get; set; } = "27,33,32,28,33,4";
        /// <summary>
        /// 切纸
        /// </summary>
        [JsonProperty(PropertyName = "cut")]
        public static string CutPageCommand { get; set; } = "29,86,66";
        /// <summary>
        /// 超大
        /// </summary>
        [JsonProperty(PropertyName = "doubleh")]
        public static string DoubleHeightCommand { get; set; } = "27,33,16,28,33,8";
        /// <summary>
        /// 正常字号
        /// </summary>
        [JsonProperty(PropertyName = "normal")]
        public static string NormalCommand { get; set; } = "27,33,0,28,33,2";
        /// <summary>
        /// 高大
        /// </summary>
        [JsonProperty(PropertyName = "double")]
        public static string DoubleWidthHeightCommand { get; set; } = "27,33,48,28,33,12";
        /// <summary>
        /// 开钱箱
        /// </summary>
        [JsonProperty(PropertyName = "cashbox")]
        public static string CashboxCommand { get; set; } = "27,112,0,60,225";
        /// <summary>
        /// 开钱箱
        /// </summary>
        public static  string CashboxCommandPin5 { get; set; } = "27,112,1,100,200";
        /// <summary>
        /// Every command except InitCommand is reassigned to its initial value here, so creating
        /// any EscPosCommand resets those shared static strings and discards values set elsewhere
        /// in the process.
        /// </summary>
        public EscPosCommand()
        {
            NormalCommand = "27,33,0,28,33,2";
            DoubleWidthCommand = "27,33,32,28,33,4";
            DoubleHeightCommand = "27,33,16,28,33,8";
            DoubleWidthHeightCommand = "27,33,48,28,33,12";
            CutPageCommand = "29,86,66";
            CashboxCommand = "27,112,0,60,225";
            CashboxCommandPin5 = "27,112,1,100,200";
            AlignLeftCommand = "27,97,48";
            AlignCenterCommand = "27,97,49";
            AlignRightCommand = "27,97,50";
            // Entries containing n or m are templates: those letters must be replaced with numbers
            // before the string reaches ParseEscPosCommand, which cannot convert them.
            FeedBackCommand = "27,101,n";
            BeepCommand = "27,66";
            BarcodeCommand = "29,107,m,n";
            BarcodeHeightCommand = "29,104,n";
            BarcodeLabelLocation = "29,72,n";
            //二维码
            QrcodeStoreData = "29,40,107,n,0,49,80,48";
            QrcodeSize = "29,40,107,3,0,49,67,n";
            QrcodeErrorCorrectionLevel = "29,40,107,3,0,49,69,n";
            QrcodePrint = "29,40,107,3,0,49,81,48";
        }

        /// <summary>
        /// 字符串的字符命令转字节
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string ParseEscPosCommand(string command)
        {
            // Items are trimmed and empty ones skipped, so "27, 64," yields the bytes 27 and 64. A
            // non-numeric item such as n makes Convert.ToByte throw FormatException, and a value
            // above 255 makes it throw OverflowException.
            var bufferCommand = command.Split(',');
            var cache = new List<byte>();
            foreach (var item in bufferCommand)
            {
                if (!string.IsNullOrEmpty(item.Trim()))
                {
                    cache.Add(Convert.ToByte(item.Trim()));
                }
            }
            // Latin1 gives each byte the char of the same value, so bytes of 0x80 and above are kept.
            return Encoding.Latin1.GetString(cache.ToArray());
        }

        /// <summary>
        /// 打印格式
        /// </summary>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        public static string ParseFontStyle(Enums.FontStyle fontStyle)
        {
            // Result starts as the normal-size command so any style not listed below still gets
            // normal size; the @ prefix is only C# verbatim-identifier syntax and changes nothing.
            string result = @ParseEscPosCommand(NormalCommand);
            switch (fontStyle)
            {
                case Enums.FontStyle.NomalFont:
                    result = @ParseEscPosCommand(NormalCommand);
                    break;
                case Enums.FontStyle.WidthBold:
                    result = @ParseEscPosCommand(DoubleWidthCommand);
                    break;
                case Enums.FontStyle.HeightBold:
                    result = @ParseEscPosCommand(DoubleHeightCommand);
                    break;
                case Enums.FontStyle.W_H_Bold:
                    result = @ParseEscPosCommand(DoubleWidthHeightCommand);
                    break;
                default:
                    break;
            }
            return result;
        }
    }
    /// <summary>
    /// Builds commands straight from byte constants instead of the configurable strings in
    /// EscPosCommand, so changing those properties does not affect these methods.
    /// </summary>
    public static class EscPosInstruction
    {
        private const byte HT = 0x9;
        private const byte LF = 0xA;
        private const byte VT = 0xB;
        private const byte CR = 0xD;
        private const byte ESC = 0x1B;
        private const byte FS = 0x1C;
        private const byte GS = 0x1D;
        private const byte EXCLAMATION = 0x21;
        private const byte DOLLAR = 0x24;
        private const string Separator = ",";

        /// <summary>
        /// Build decodes command bytes with this encoding, so a caller must encode the returned
        /// string with the same encoding to get the original bytes back.
        /// </summary>
        private static readonly Encoding Encoding = Encoding.Default;

        /// <summary>
        /// 半切纸
        /// </summary>
        public static string PartialCut(byte verticalUnits = 0)
        {
            // Both cut methods produce four bytes, GS 0x56 mode verticalUnits, differing only in
            // mode: 0x42 here and 0x41 in FullCut.
            return Cut(0x42, verticalUnits);
        }

        /// <summary>
        /// 用于切纸的命令
        /// </summary>
        /// <param name="verticalUnits">垂直方向CODE KEYS的纸张厚度</param>
        public static string FullCut(byte verticalUnits = 0)
        {
            return Cut(0x41, verticalUnits);
        }

        private static string Cut(byte mode, byte verticalUnits = 0)
        {
            return Build(GS, 0x56, mode, verticalUnits);
        }

        private static string Build(params byte[] bytes)
        {
            return Encoding.GetString(bytes);
        }

        /// <summary>
        /// Three bytes: ESC, 0x21 and size; the wrappers pass 0, 0x20, 0x10 or 0x30.
        /// </summary>
        private static string FontSize(byte size)
        {
            return Build(ESC, 0x21, size);
        }


        /// <summary>
        /// “字体大小\宽：1、高：1正常”
        /// </summary>
        public static string FontSizeNormal()
        {
            return FontSize(0);
        }

        /// <summary>
        /// 双倍宽打印
        /// </summary>
        public static string FontSizeWidthBold()
        {
            return FontSize(0x20);
        }

        /// <summary>
        /// “字体大小\宽：1、高：2双”倍高打印
        /// </summary>
        public static string FontSizeHeightBold()
        {
            return FontSize(0x10);
        }

        /// <summary>
        /// 宽：2、高：2号双倍宽高打印
        /// 这个命令就是PC858把它做成粗体
        /// </summary>
        public static string FontSizeBold()
        {
            // 0x30 is 0x20 | 0x10, the values used by FontSizeWidthBold and FontSizeHeightBold
            // combined.
            return FontSize(0x30);
        }

        /// <summary>
        /// Returns raw bytes rather than a string. It writes a line-spacing command first. Then,
        /// for each 24-row band of the image, it writes a column header, three bytes per pixel
        /// column and a line feed.
        /// </summary>
        public static byte[] BuildBitmapData(string filename)
        {
            using (var stream = new System.IO.MemoryStream())
            {
                using (var binaryWriter = new System.IO.BinaryWriter(stream))
                {
                    //设置行间距为0，避免图片行与行之间出现空白
                    byte[] cache = { 0x1B, 0x33, 0x00 };
                    binaryWriter.Write(cache);

                    // The three-byte array is reused as the column buffer, so it is zeroed after
                    // the spacing command and again after every column.
                    cache[0] = 0;
                    cache[1] = 0;
                    cache[2] = 0;
                    var image = new System.Drawing.Bitmap(filename, true);
                    byte[] header = { 0x1B, 0x2A, 0x00, 0x00, 0x00 };

                    //选择点数
                    header[2] = 0x21;
                    //像素个数 nL+nH*256
                    header[3] = (byte)(image.Width % 256);
                    // Width is sent as low and high bytes; for a 300-pixel-wide image that is 300
                    // % 256 = 44 and 300 / 256 = 1.
                    header[4] = (byte)(image.Width / 256);
                    // Height 50 gives Math.Ceiling(50 / 24.0) = 3 bands covering rows 0-23, 24-47
                    // and 48-71; rows 50 and beyond are skipped below and stay blank.
                    var imageCount = (int)Math.Ceiling(image.Height / 24.0); //每次打印24位像素的高度
                    for (var page = 0; page < imageCount; page++)
                    {
                        binaryWriter.Write(header);
                        for (var x = 0; x < image.Width; x++)
                        {
                            //一次列打印
                            for (var bit = 0; bit < 24; bit++)
                            {
                                //偏移行数
                                var y = page * 24 + bit;
                                if (y >= image.Height)
                                    continue;
                                // Only pixels for which IsNotBlankColor returns true set a dot;
                                // all others leave their bit at 0.
                                if (!image.GetPixel(x, y).IsNotBlankColor()) continue;
                                // Bit 0 of the band, its top row, goes to the most significant bit
                                // of cache[0]; for bit 10, index is 1, offset 2 and bValue 5, so
                                // cache[1] gets 0x20.
                                var index = bit / 8;
                                var offset = bit % 8;
                                var bValue = 7 - offset;
                                cache[index] |= (byte)(1 << bValue);
                            }
                            binaryWriter.Write(cache);
                            cache[0] = 0;
                            cache[1] = 0;
                            cache[2] = 0;
                        }

                        // A line feed ends each band so the printer outputs it before the next
                        // header arrives.
                        var bufferFeed = new byte[1] { 0x0A };
                        binaryWriter.Write(bufferFeed);
                    }
                    binaryWriter.Flush();
                    // The bitmap is disposed just before the stream contents are copied out; the
                    // stream and writer are closed by their using blocks.
                    image.Dispose();
                    return stream.ToArray();
                }
            }
        }
    }
}
