/*
 * Drives a Toledo barcode scale through the native TransferEth library in two steps.
 * GeneratePLUFile writes one comma-separated line per product to Tdplu.txt in the working
 * directory. Upload then writes ScaleAddress.ini and TransScale.ini beside it and passes the
 * TransScale.ini name to Transfer_Ethernet; that ini file lists Tdplu.txt. Upload sends nothing
 * and returns false unless Tdplu.txt already exists, so the PLU file must be generated first.
 * CheckDll confirms the native files are present, Init prepares the model's data folder, and the
 * hot key step does no work.
 */
using HardwareDevice.Common.Enums;
using HardwareDevice.Enums;
using HardwareDevice.Factory.BarCode;
using HardwareDevice.Model;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace HardwareDevice.BarcodeScale.Contract
{
    public class TuoLiDuo_BarcodeScale : BarcodeScaleBase
    {
        #region DLLImport
        /// <summary>
        /// Folder under the application base directory where CheckDll looks for the native files.
        /// </summary>
        private const string DllPath = @"BarcodeScale\TOLEDO\";
        private const string dllName = @"BarcodeScale\TOLEDO\TransferEth.dll";

        /// <summary>
        /// The library is loaded from this relative path on the first call. The ini file name is
        /// marshalled as an ANSI string, and Upload checks the integer code that comes back.
        /// </summary>
        [DllImport(dllName, CharSet = CharSet.Ansi, EntryPoint = "Transfer_Ethernet")]
        private static extern int Transfer_Ethernet(string strTransScale);
        #endregion
        private static readonly Logger _logger = LogManager.GetLogger("hardware");
        public override BarCodeScaleModel ScaleModel => BarCodeScaleModel.TuoLiDuo;
        /// <summary>
        /// Data folder for the TuoLiDuo model, looked up from ScaleConfig each time the property is
        /// read; Init creates and empties it.
        /// </summary>
        private string DataPath => ScaleConfig.Instance.GetDataPath(ScaleModel);

        public override bool IsUserPort { get { return true; } }
        /// <summary>
        /// Returns true only when all five files exist. For example, if four of the five are
        /// present the count is 4 against 5, so the result is false. Any exception during the check
        /// is logged and also gives false.
        /// </summary>
        public override bool CheckDll()
        {
            try
            {
                var dict = new Dictionary<string, bool>
                {
                    { "bPro_DLL", FileExists("bPro_DLL.dll") },
                    { "DLLTable.bin", FileExists("DLLTable.bin") },
                    { "RL00_DLL", FileExists("RL00_DLL.dll") },
                    { "ScaleType", FileExists("ScaleType.dll") },
                    { "TransferEth", FileExists("TransferEth.dll") }
                };
                return dict.Count(x => x.Value) == dict.Count;
            }
            catch (Exception ex)
            {
                _logger.Info($"{ex}，检查托利多dll发生异常");
                return false;
            }
        }

        private static bool FileExists(string file)
        {
            return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DllPath, file));
        }

        /// <summary>
        /// Creates the data folder if it is missing, then deletes every file directly inside it.
        /// Subfolders are left alone. Nothing here catches errors, so a file that cannot be deleted
        /// throws out of Init.
        /// </summary>
        public override void Init(BarcodeScaleItem scaleItem, BarcodeScaleRule barcodeConfig)
        {
            if (!Directory.Exists(DataPath)) { Directory.CreateDirectory(DataPath); }
            string[] filePath = Directory.GetFiles(DataPath);
            if (filePath.Count() > 0)
            {
                for (int i = 0; i < filePath.Length; i++)
                {
                    File.Delete(filePath[i]);
                }
            }
        }

        public override Task<bool> Upload(string ip, int port)
        {

            // Runs the blocking native transfer on a thread pool thread so the caller can await
            // it.
            return Task.Run(() =>
            {
                bool isUploaded = false;

                try
                {
                    string opfile = DateTime.Now.ToString("yyyyMMddHHmmss");
                    // Without Tdplu.txt no ini file is written, nothing is sent and the task
                    // yields false.
                    if (File.Exists("Tdplu.txt"))
                    {
                        // Address list with a single entry named 01 at the given ip. The PORT
                        // entry is always written as 3001, whatever port argument is passed.
                        var iniContent = new List<string>
                        {
                            "[CONFIG]",
                            "MEDIA=1",
                            "THREADNUM=10",
                            "[1]",
                            "NAME=01",
                            $"IP={ip}",
                            "PORT=3001"
                        };

                        // Both ini files must be written before the native call; WriteAllLines
                        // replaces any earlier copy.
                        File.WriteAllLines("ScaleAddress.ini", iniContent);
                        iniContent = new List<string>
                        {
                            @"Tdplu.txt",
                            "1"
                        };

                        File.WriteAllLines("TransScale.ini", iniContent);
                        int transferResult = Transfer_Ethernet("Transscale.ini");

                        // Codes 9996 and 9997 are logged as a file-open error, and 9998 and 9999
                        // as a wrong scale IP address; all four return false. Any other value
                        // counts as uploaded, so a result of 0 sets isUploaded to true.
                        if (transferResult == 9996)
                        {
                            _logger.Info($"打开文件错误");

                            return isUploaded;
                        }
                        else if (transferResult == 9997)
                        {
                            _logger.Info($"打开文件错误");

                            return isUploaded;
                        }
                        else if (transferResult == 9998)
                        {
                            _logger.Info($"电子秤IP地址错误，请重新设置");

                            return isUploaded;
                        }
                        else if (transferResult == 9999)
                        {
                            _logger.Info($"电子秤IP地址错误，请重新设置");

                            return isUploaded;
                        }
                        else { isUploaded = true; }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from writing the files or from the native call are logged and
                    // reported as false instead of faulting the task.
                    isUploaded = false;
                    _logger.Info($"{ex}，托利多下传发生异常");
                }
                return isUploaded;
            });

        }

        /// <summary>
        /// This scale needs no hot key file, so the method reports success at once.
        /// </summary>
        public override Task<bool> GenerateHotKeyFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleRule barcodeConfig)
        {
            return Task.FromResult(true);
        }

        public override Task<bool> GeneratePLUFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleItem barcodeScaleItem, BarcodeScaleRule Rules)
        {
            return Task.Run(() =>
            {
                bool isGenerated = false;
                try
                {
                    string scaleName = string.Empty;
                    string isPeelWeight = string.Empty;
                    string scaleSalePrice = string.Empty;
                    string validateScale = "1";
                    List<string> PLUContents = new List<string>();
                    // An empty product list still writes an empty Tdplu.txt and returns true.
                    foreach (var barcodeProduct in scaleProducts)
                    {
                        scaleName = barcodeProduct.pName;
                        // Names longer than 7 characters keep only their first 7; a 9-character
                        // name loses its last 2. A null pName throws here, which sends control to
                        // the catch, and the method returns false.
                        scaleName = scaleName.Length > 7 ? scaleName.Substring(0, 7) : scaleName;
                        // Price always has two decimals: 12.5 becomes 12.50 and 3 becomes 3.00.
                        scaleSalePrice = barcodeProduct.SalePrice.ToString("0.00");
                        validateScale = barcodeProduct.ExpireDays.ToString();
                        // The tare flag (F2) is 0 for weighed goods (Weight = 1) and 1 otherwise.
                        // A null WeightWay reads as 0 (Genaral), so it gets 1.
                        if (barcodeProduct.WeightWay.GetValueOrDefault() == (int)WeightWayNew.Weight)
                        {
                            isPeelWeight = "0";
                        }
                        else
                        {
                            isPeelWeight = "1";
                        }

                        //条码 单价
                        StringBuilder dataContent = new StringBuilder();

                        //前置码
                        dataContent.Append(barcodeProduct.BarCode + ",");
                        //条码
                        dataContent.Append(barcodeProduct.BarCode + ",");
                        //P3 有效期[无]
                        dataContent.Append("0,");
                        //P4 单价
                        dataContent.Append(scaleSalePrice + ",");
                        //P5 类别[无]
                        dataContent.Append("0,");
                        //P6 标签
                        dataContent.Append("0,");
                        //P7 文字选项
                        int GlobalCaptionOption = 0;
                        // Field order is fixed: the barcode twice, then P3 to P7, shelf days, P8,
                        // F1 to F4 and the name.
                        dataContent.Append($"{GlobalCaptionOption},");

                        //M1 商品保质期
                        dataContent.Append(validateScale + ",");
                        //P8 指定日期到打印日期天数
                        dataContent.Append("0,");

                        //F1 称重剥离
                        dataContent.Append("0,");
                        //F2 去皮
                        dataContent.Append(isPeelWeight + ",");
                        //F3
                        dataContent.Append("1,");
                        //F4 检重
                        dataContent.Append("1,");
                        //PLU名称
                        dataContent.Append(scaleName + ",");
                        // Every field, including the name, ends with a comma. A weighed product
                        // with barcode 2001, price 12.5, 7 shelf days and the name Apple gives
                        // 2001,2001,0,12.50,0,0,0,7,0,0,0,1,1,Apple,
                        PLUContents.Add(dataContent.ToString());
                    }
                    // Replaces any earlier Tdplu.txt; this is the file Upload checks for and lists
                    // in TransScale.ini.
                    File.WriteAllLines("Tdplu.txt", PLUContents);
                    isGenerated = true;
                }
                catch (Exception ex)
                {
                    _logger.Info($"{ex}，生成托利多PLU文件异常");
                    isGenerated = false;
                }
                return isGenerated;
            });
        }
    }
}
