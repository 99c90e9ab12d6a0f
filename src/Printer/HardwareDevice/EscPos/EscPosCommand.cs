/*
 * Holds ESC/POS printer commands as comma-separated decimal byte strings and turns them into raw
 * bytes. Instance properties carry JSON names, so a command set can be read from or written to
 * configuration, and the constructor fills in their defaults. The init and cashbox commands are
 * static, so every instance shares them. ParseEscPosCommandToByte is the one place where a string
 * becomes bytes, so a string must hold only numbers by the time it reaches that method.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using NLog;

namespace Printer.HardwareDevice.EscPos
{

    public class EscPosCommand
    {

        /// <summary>
        /// The constructor assigns this same value again, so a new instance gets "27,66" either
        /// way.
        /// </summary>
        [JsonProperty(PropertyName = "beep")]
        public string BeepCommand { get; set; } = "27,66";

        [JsonProperty(PropertyName = "normal")]
        public string NormalCommand { get; set; } = "27,33,2,28,33,2";

        /// <summary>
        /// 初始化命令
        /// </summary>
        [JsonProperty(PropertyName = "init")]
        public static string InitCommand { get; set; } = "27,64";

        /// <summary>
        /// 钱箱命令
        /// </summary>
        [JsonProperty(PropertyName = "cashbox")]
        public static string CashboxCommand { get; set; } = "27,112,0,60,225";

        /// <summary>
        /// This is a second static cash drawer sequence kept beside CashboxCommand. Unlike
        /// CashboxCommand, it has no JsonProperty attribute, so it carries no JSON name.
        /// </summary>
        public static string CashboxCommandPin5 { get; set; } = "27,112,1,100,200";

        protected static readonly NLog.Logger _logger = NLog.LogManager.GetLogger("hardware");   

        /// <summary>
        /// 宽度放大
        /// </summary>
        [JsonProperty(PropertyName = "doublew")]
        public string DoubleWidthCommand { get; set; }

        /// <summary>
        /// 切纸
        /// </summary>
        [JsonProperty(PropertyName = "cut")]
        public string CutPageCommand { get; set; }

        /// <summary>
        /// 高度放大
        /// </summary>
        [JsonProperty(PropertyName = "doubleh")]
        public string DoubleHeightCommand { get; set; }

        /// <summary>
        /// 宽高放大
        /// </summary>
        [JsonProperty(PropertyName = "double")]
        public string DoubleWidthHeightCommand { get; set; }

        /// <summary>
        /// 走纸到切刀位置
        /// </summary>
        [JsonProperty(PropertyName = "back")]
        public string FeedBackCommand { get; set; }

        /// <summary>
        /// 居左
        /// </summary>
        [JsonProperty(PropertyName = "left")]
        public string AlignLeftCommand { get; set; }

        /// <summary>
        /// 居中
        /// </summary>
        [JsonProperty(PropertyName = "center")]
        public string AlignCenterCommand { get; set; }

        /// <summary>
        /// 居右
        /// </summary>
        [JsonProperty(PropertyName = "right")]
        public string AlignRightCommand { get; set; }

        /// <summary>
        /// 条码打印
        /// </summary>
        [JsonProperty(PropertyName = "barcode")]
        public string BarcodeCommand { get; set; }

        /// <summary>
        /// 条码高度
        /// </summary>
        [JsonProperty(PropertyName = "barcodeHeight")]
        public string BarcodeHeightCommand { get; set; }

        /// <summary>
        /// 条码文字位置
        /// </summary>
        [JsonProperty(PropertyName = "barcodeLabelLocation")]
        public string BarcodeLabelLocation { get; set; }

        /// <summary>
        /// 二维码存储数据
        /// </summary>
        [JsonProperty(PropertyName = "qrcodeStoreData")]
        public string QrcodeStoreData { get; set; }

        /// <summary>
        /// 二维码打印大小
        /// </summary>
        [JsonProperty(PropertyName = "qrcodeSize")]
        public string QrcodeSize { get; set; }

        /// <summary>
        /// 二维码错误等级
        /// </summary>
        [JsonProperty(PropertyName = "qrcodeErrorCorrectionLevel")]
        public string QrcodeErrorCorrectionLevel { get; set; }

        /// <summary>
        /// 二维码打印
        /// </summary>
        [JsonProperty(PropertyName = "qrcodePrint")]
        public string QrcodePrint { get; set; }


        /// <summary>
        /// Sets the instance defaults. Strings that contain the letters n or m cannot be passed to
        /// ParseEscPosCommandToByte as they are, so each of those letters must be replaced by a
        /// decimal number first.
        /// </summary>
        public EscPosCommand()
        {
            DoubleWidthCommand = "27,33,32,28,33,4";
            DoubleHeightCommand = "27,33,16,28,33,8";
            DoubleWidthHeightCommand = "27,33,48,28,33,12";
            CutPageCommand = "29,86,66";
            AlignLeftCommand = "27,97,48";
            AlignCenterCommand = "27,97,49";
            AlignRightCommand = "27,97,50";
            // The trailing n is a letter, so Convert.ToByte throws FormatException on this string
            // until n is replaced by a number.
            FeedBackCommand = "27,101,n";
            BeepCommand = "27,66";//PMD45, YLT260,TMT82
            // This string holds two letter tokens, m and n, and both need numeric values before
            // parsing.
            BarcodeCommand = "29,107,m,n";
            BarcodeHeightCommand = "29,104,n";
            BarcodeLabelLocation = "29,72,n";
            // Here n is the fourth entry, unlike QrcodeSize and QrcodeErrorCorrectionLevel, where
            // n is the last entry.
            QrcodeStoreData = "29,40,107,n,0,49,80,48";
            QrcodeSize = "29,40,107,3,0,49,67,n";
            QrcodeErrorCorrectionLevel = "29,40,107,3,0,49,69,n";
            QrcodePrint = "29,40,107,3,0,49,81,48";
        }


        /// <summary>
        /// 将指定的字符命令，转换为字节数组
        /// </summary>
        /// <param name="command">逗号分割的十进制字节命令行 e.g. 27,66</param>
        /// <returns></returns>
        public static byte[] ParseEscPosCommandToByte(String command)
        {
            // A null command throws here. Each piece is trimmed and blank pieces are skipped, so
            // "27, 66," gives the bytes {27, 66}.
            string[] arr = command.Split(',');
            List<byte> list = new List<byte>();
            foreach (string s in arr)
            {
                if (!string.IsNullOrEmpty(s.Trim()))
                {
                    // Convert.ToByte throws FormatException for a non-numeric piece and
                    // OverflowException for a value outside 0 to 255, so one bad piece makes the
                    // whole command fail.
                    list.Add(Convert.ToByte(s.Trim()));
                }
            }
            return list.ToArray();
        }
    }
}
