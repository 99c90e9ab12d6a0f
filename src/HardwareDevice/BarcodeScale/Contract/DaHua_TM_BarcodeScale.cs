/*
 * Drives the scale through a native sender library. Init empties DataPath and sends a
 * barcode-format command over a raw TCP socket. GeneratePLUFile writes one fixed-width line per
 * product into dhBZ5.txt under DataPath in GBK. Upload writes three GBK .ini files into the
 * application base directory and then calls dhSendPluDefault. The calls must run in the order
 * Init, GeneratePLUFile, Upload, because Init deletes any earlier PLU file and Upload does nothing
 * without one. A product whose codes or price do not fit the fixed widths is left out with a
 * notice, and the rest of the file is still written.
 */
using NLog;
using HardwareDevice.Common.Enums;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using HardwareDevice.Factory.BarCode;
using HardwareDevice.Helper;
using HardwareDevice.Model;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.Text;

namespace HardwareDevice.BarcodeScale.Contract
{
    /// <summary>
    /// 大华TM系列条码秤（固定协议版） - 参考官方注释
    /// </summary>
    public class DaHua_TM_BarcodeScale : BarcodeScaleBase
    {
        #region 常量SS
        /// <summary>
        /// Relative library folder shared by the DllImport below and by CheckDll, which resolves it
        /// under the application base directory.
        /// </summary>
        private const string DllPath = @"BarcodeScale\DaHua_TM\";
        private const string PLU_FILENAME = "dhBZ5.txt";
        /// <summary>
        /// PLU numbers are written as exactly four digits; a longer one makes AddOneItem leave the
        /// product out.
        /// </summary>
        private const int MaxPluLength = 4;      // PLU最大4位
        private const int MaxPluNumber = 4000;   // PLU数量限制
        #endregion

        private static readonly NLog.Logger _logger = NLog.LogManager.GetLogger("hardware");
        /// <summary>
        /// Base directory where Upload writes the three .ini files before calling the native
        /// sender.
        /// </summary>
        private string _configPath = AppDomain.CurrentDomain.BaseDirectory;

        #region 设备设置
        /// <summary>
        /// Takes no arguments, so Upload writes the scale IP and PLU path into .ini files before
        /// calling it; Upload treats a return of 0 as success.
        /// </summary>
        [DllImport(DllPath + "DhScalePluNet.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int dhSendPluDefault();

        public override HardwareDevice.Enums.BarCodeScaleModel ScaleModel => HardwareDevice.Enums.BarCodeScaleModel.DaHua_TM;

        public override bool IsUserPort => false;

        /// <summary>
        /// 通过原生命令字设置条码类型
        /// </summary>
        /// <param name="item">秤设备信息（含IP&端口）</param>
        /// <param name="barcodeType">条码类型</param>
        private void SetScaleBardCodeType(BarcodeScaleItem item, BarCodeType barcodeType)
        {
            string ip = item.IpAddress;
            int port = item.Port;

            string command;

            // Each supported type maps to a fixed newline-terminated command, and both 18-digit
            // types send the same one. Any other type throws before a connection is opened, and
            // Init's catch logs it.
            switch (barcodeType)
            {
                case BarCodeType.EAN13_WEIGHT:
                    command = "!0O010503000502000100000100010001000000000000000001\n";
                    break;
                case BarCodeType.EAN13_PRICE:
                    command = "!0O010503000501000100000100010001000000000000000001\n";
                    break;
                case BarCodeType.EAN18_WEIGHT_PRICE:
                    command = "!0O010503000702000100000100010001000000000000000001\n";
                    break;
                case BarCodeType.EAN18_PRICE_WEIGHT:
                    command = "!0O010503000702000100000100010001000000000000000001\n";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(barcodeType));
            }

            try
            {
                // One short-lived connection per call. The timeouts are set after Connect, so they
                // cover the write and read but not the connect itself.
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(ip, port);
                    client.SendTimeout = 3000;
                    client.ReceiveTimeout = 3000;

                    using (NetworkStream stream = client.GetStream())
                    {
                        byte[] data = Encoding.UTF8.GetBytes(command);
                        stream.Write(data, 0, data.Length);
                        _logger.Info($"已向 {ip}:{port} 下发条码格式: {barcodeType}");

                        // 可选：读取回执（如果秤返回）
                        if (stream.DataAvailable)
                        {
                            // A reply is read only if bytes have already arrived right after the
                            // write; a slower reply is not waited for.
                            byte[] buf = new byte[256];
                            int l = stream.Read(buf, 0, buf.Length);
                            string response = Encoding.UTF8.GetString(buf, 0, l).Trim('\0');
                            _logger.Debug($"秤响应: {response}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Connect and write failures are only logged, so Init goes on and still logs
                // completion.
                _logger.Error(ex, $"设置条码格式失败 - {ip}:{port}, {barcodeType},原因：{ex}");
            }
        }

        /// <summary>
        /// 生成 PLU 文件（3.6.2 商品编码表格式）
        /// </summary>
        public override Task<bool> GeneratePLUFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleItem barcodeScaleItem, BarcodeScaleRule Rules)
        {
            // Runs on a thread-pool task; any exception is logged and yields false instead of a
            // faulted task.
            return Task.Run(() =>
            {
                try
                {

                    // Ten placeholders with literal A and B separators. AddOneItem fills them in
                    // order and always passes an empty last value, so each line ends in "B".
                    string template = "{0}{1}{2}{3}{4}{5}{6}{7}A{8}B{9}";

                    StringBuilder sb = new StringBuilder();

                    foreach (var scaleProduct in scaleProducts)
                    {
                        string pluCode = scaleProduct.SteelyardCode;
                        // SteelyardCode serves as the PLU number, and the rule's ProductSign is
                        // the same on every line.
                        AddOneItem(barcodeScaleItem, scaleProduct, pluCode, Rules.ProductSign, template, sb);

                        // Progress is reported for skipped products too. For example, item 3 of 8
                        // gives 3/8*100 = 37.5, truncated to 37. IndexOf reports the first
                        // position of a product object listed twice.
                        int percent = (int)((scaleProducts.IndexOf(scaleProduct) + 1) / (double)scaleProducts.Count * 100);
                        IBarcodeProcess.NotifyProcess(new Model.BarCodeProgressEventArgs(percent, "正在生成PLU文件: " + scaleProduct.ScaleBarCode + " " + scaleProduct.pName));
                    }

                    string path = Path.Combine(DataPath, $"{PLU_FILENAME}");
                    // The file is rewritten on every call, and it is still created, empty, if
                    // every product was skipped.
                    File.WriteAllText(path, sb.ToString(), Encoding.GetEncoding("GBK"));

                    _logger.Info($"成功生成PLU文件: {path}, 商品数: {scaleProducts.Count}");
                    return true;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "生成大华PLU文件异常");
                    return false;
                }
            }

            );
        }

        /// <summary>
        /// Appends one line for the product, or nothing. It returns early with a notice when the
        /// scale code is longer than 6 characters, the PLU code is longer than 4, or the price
        /// needs more than 5 digits.
        /// </summary>
        private void AddOneItem(BarcodeScaleItem barcodeScaleItem, ScaleBarProductItem p, string pluCode, string barcodeSign, string itemTemplate, StringBuilder sb)
        {
            //1. 7位数秤码(实际支持6位)，扫描6位数代码后秤自动计算出校验码及自动把商品编码补成8位。所以请发布时转换成秤支持的6位商品编码,标准码也是大华的编码，必须
            // 须把前面的0补齐，再行上传出去
            //2. 价格可上传15位，秤支持9-7位存储，按上传的价格长度调用秤的缓存
            string wName = $"商品[ {p.pName}条码秤编码{p.ScaleBarCode}]";
            string failReason = string.Empty;
            if (p.ScaleBarCode.Length > 6)
            {
                failReason = $"{wName}条码超过6位，当前秤[{barcodeScaleItem.ScaleModel} {barcodeScaleItem.IpAddress}]不支持";
                _logger.Warn(failReason);
                IBarcodeProcess.NotifyProcess(new Model.BarCodeProgressEventArgs(failReason));
                return;
            }
            //要是PluCode位数超过了4位，则需要截取后4位
            if (pluCode.Length > MaxPluLength)
            {
                pluCode = pluCode.Substring(pluCode.Length - 4);
                failReason = $"{wName}PLU码超过了{ MaxPluLength }位，请修正后再上传";
                _logger.Debug(failReason);
                IBarcodeProcess.NotifyProcess(new Model.BarCodeProgressEventArgs(failReason));
                return;
                //如果强行传，秤会说这个PLU秤找不到
            }

            // Short PLU codes are zero-padded, e.g. "12" becomes "0012".
            if (pluCode.Length < 4)
            {
                pluCode = pluCode.PadLeft(4, '0');
            }


            // The check above keeps this to at most 6 characters, so padding always gives exactly
            // 6, e.g. "4567" becomes "004567".
            string barcode = p.ScaleBarCode.PadLeft(6, '0');

            #region 价格处理

            // Per-piece items (WeightWay 2) keep SalePrice, others go through ToKgPrice, and both
            // are rounded to 2 places.
            var price = 0m;
            if (p.WeightWay == 2) //按个销售
                price = p.SalePrice.ToRound(2);
            else
                price = p.SalePrice.ToKgPrice(p.puName).ToRound(2); //按公斤出售，强制转成公斤销售

            //销售价格，按保留1位小数计算,5位首2位元角
            var wlj = ((int)decimal.Round(price * 100, 2)).ToString().PadLeft(5, '0');//总共5位数价如：12.35元->1235，扫码报价从秤屏上可见价格　12.35元
            // wlj is the price in cents padded to 5 digits, e.g. 12.35 becomes "01235". A price of
            // 1000.00 or more gives 6 digits, and the product is left out.
            if (wlj.Length > 5) //5位长度安全检查, 可能价格溢出，溢出的下传到秤会死机
            {
                _logger.Warn($"{wName}价格{p.SalePrice}，超过5位，无法下传");
                return;
            }

            //计重方式，称重 0，自称重 1，否则按个销售
            var cfs = p.WeightWay == 1 ? "0" : "1";
            //存放时间
            var day = p.ExpireDays > 0 ? p.ExpireDays : decimal.Zero;
            // Shelf life becomes three digits: e.g. 7 becomes "007", a value at or below 0 becomes
            // "000", and 1000 or more is capped at "999".
            string ccsj;
            if (p.ExpireDays >= 1000)
            {
                ccsj = "999"; //大于999设置了秤不会保存
            }
            else
            {
                ccsj = day.GetInt().ToString().PadLeft(3, '0');
            }

            #endregion

            #region PLU数据拼接

            string itemCode = pluCode;          // 前4位：PLU编号（01~4000）
            string barcodeCode = barcode;       // 6位商品条码（必须有效）         

            // These two flags are identical on every line.
            string weighFlag = "00000";

            string customPriceFlag = "9";
            string goodNameCode = p.pName;
            //商品名称：最大40汉子，最小1汉子，超过40字预留表格添加时自动截取前40个字符；默认秤接收商品名称截1汉子
            if (goodNameCode.Length > 9)
            {
                // Length counts .NET characters, so the cut is at 9 characters regardless of how
                // many GBK bytes they become.
                goodNameCode = goodNameCode.Substring(0, 9); //以秤的设置为准，建议以9个汉子为上限
            }

            // Field order is PLU, code, price, weigh flag, shelf life, sign, weighFlag,
            // customPriceFlag, "A", name, "B". For example, PLU "0012", code "004567", price
            // "01235", weighed "0" and shelf life "007" start the line "0012004567012350007".
            string lineItem = string.Format(
                itemTemplate,
                itemCode,
                barcodeCode,
                wlj,
                cfs,
                ccsj,
                barcodeSign,
                weighFlag,
                customPriceFlag,
                goodNameCode,
                string.Empty
            );

            #endregion
            // Each line ends with Environment.NewLine.
            sb.AppendLine(lineItem);
        }

        /// <summary>
        /// 下发PLU并重启秤
        /// </summary>
        /// <param name="ipAddress">秤IP</param>
        /// <param name="port">端口</param>
        /// <returns>成功与否</returns>
        public override Task<bool> Upload(string ipAddress, int port)
        {
            // Returns false without calling the library when dhBZ5.txt is missing, e.g. when
            // GeneratePLUFile has not run since Init cleared DataPath.
            return Task.Run(() =>
            {
                bool result = false;
                try
                {
                    string pluPath = Path.Combine(DataPath, $"{PLU_FILENAME}");

                    if (File.Exists(pluPath))
                    {
                        // The {1} in this interpolated string is the literal number 1, so the
                        // scale type written beside the IP is always 1.
                        string dhIpText = $"秤型说明:\t1 代表\tTMBZ_5位单价条码秤\r\n\t\t2 代表\tTMBZ_6位单价条码秤\r\n\t\t3 代表\tTMA_07年新版条码秤\r\n每个IP地址后面的对应该秤秤型,以空格或Tab格开\r\n\r\nIP地址\t\t秤型\r\n{ipAddress}\t{1}";
                        File.WriteAllText(Path.Combine(_configPath, "dhip.ini"), dhIpText, Encoding.GetEncoding("GBK"));


                        // Gives the sender the full path of the PLU file in DataPath.
                        string plupathText = $"PLU路径说明:\t在下面的_PLU_PATH_后写入要下载的PLU路径名和文件名\r\n\r\n_PLU_PATH_\t{pluPath}";
                        File.WriteAllText(Path.Combine(_configPath, "dhplupathname.ini"), plupathText, Encoding.GetEncoding("GBK"));


                        // PLU_VERSION is fixed at 1.
                        string dhplu_versionText = "PLU版本说明:\t1 代表\tTMBZ_5位单价条码秤PLU\r\n\t\t2 代表\tTMBZ_6位单价条码秤PLU\r\n\t\t3 代表\tTMA_07年新版条码秤PLU\r\n\t在下面的PLU_VERSION后修改调用的PLU版本\r\n\r\nPLU_VERSION\t1";
                        File.WriteAllText(Path.Combine(_configPath, "dhpluversion.ini"), dhplu_versionText, Encoding.GetEncoding("GBK"));
                        try
                        {
                            // A missing library is caught here and leaves the result false; other
                            // exceptions reach the outer catch, which also leaves it false.
                            var dhSend = dhSendPluDefault();
                            _logger.Info($"大华传秤结果码：{dhSend}");
                            result = dhSend == 0;
                        }
                        catch (DllNotFoundException e)
                        {
                            _logger.Error(e, "大华TM下传发生异常:" + e.Message);
                        }
                      
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "大华TM下传发生异常:" + ex.Message);
                }

                return result;
            });
        }

        #endregion

        #region 其他通用方法

        public override Task<bool> GenerateHotKeyFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleRule barcodeConfig)
        {
            // Reports success without producing anything.
            return Task.FromResult(true);
        }

        public override void Init(BarcodeScaleItem scaleItem, BarcodeScaleRule barcodeConfig)
        {
            try
            {
                // Deletes every file in DataPath, including any PLU file from an earlier
                // GeneratePLUFile, so Init must run before generation.
                Directory.CreateDirectory(DataPath);
                foreach (var file in Directory.GetFiles(DataPath))
                    File.Delete(file);

                // A null rule or an unsupported barcode type throws here and lands in the catch
                // below, so the completion message is skipped and the error is only logged.
                SetScaleBardCodeType(scaleItem, barcodeConfig.BarCodeTypeNew);
                _logger.Info("大华TM秤初始化完成");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "大华TM系列条码秤初始化失败");
            }
        }

        public override bool CheckDll()
        {
            string[] requiredDlls = {
                "DHDATASEND.dll",
                "dhplunet.dll",
                "DhScalePluNet.dll"
            };

            try
            {
                // True only when all three files exist in the library folder under the base
                // directory; this checks that they are present, not that they load.
                return requiredDlls.All(dll =>
                    File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DllPath, dll))
                );
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "检查大华TM DLL 发生异常");
                // Any exception while checking, such as an invalid path, is logged and counts as
                // not found.
                return false;
            }
        }

        #endregion
    }
}
