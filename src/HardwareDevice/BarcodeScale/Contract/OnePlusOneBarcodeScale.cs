/*
 * Drives a network barcode scale through a native SDK called by P/Invoke, in three stages that
 * share the per-model data folder. Init empties or creates that folder, GeneratePLUFile and
 * GenerateHotKeyFile write tab-separated UTF-16 text files into it, and Upload sends whichever of
 * those files exist to the scale at the given IPv4 address. Upload runs one SDK task at a time,
 * and the SDK reports results only through a logging callback. The generators must run after Init,
 * because Init deletes every file in the folder, and before Upload, which only looks at what is on
 * disk.
 */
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
    public class OnePlusOneBarcodeScale : BarcodeScaleBase
    {
        /// <summary>
        /// Static, so all instances write through the same NLog logger.
        /// </summary>
        static readonly Logger _logger = LogManager.GetLogger("hardware");

        private const string DllPath = @"BarcodeScale\OnePlusOne\";

        /// <summary>
        /// The path is relative; CheckDll checks for it under the application base directory.
        /// </summary>
        private const string OnePlusOneLibraryName = @"BarcodeScale\OnePlusOne\SyncSDK.dll";

        /// <summary>
        /// GetPlu keeps only the last six characters of longer codes.
        /// </summary>
        private const int MaxPluLength = 6;
        /// <summary>
        /// Caps the number of rows in the hotkey file; hotkeys numbered above this are dropped.
        /// </summary>
        private const int MaxHotKeys = 210;

        #region 壹加壹秤返回值

        /// <summary>
        /// These codes arrive as nErrorCode in the progress callback; OnProgressEvent_WaitFor
        /// handles five of them separately and logs all others as unknown.
        /// </summary>
        private const int SDK_Err_Success = 0;                                      //成功
        private const int SDK_Err_Progress = 1;                                     //进度
        private const int SDK_Err_Terminate = 2;                                    //中止 

        private const int SDK_Err_ProtocolTypeNotSupport = 256;                     //协议类型不支持
        private const int SDK_Err_DataTypeNotSupport = 257;                         //同类型不支持   
        private const int SDK_Err_CannotOpenInputFile = 258;                        //无法打开输入文件
        private const int SDK_Err_ImportDataFailed = 259;                           //导入数据失败
        private const int SDK_Err_CommDataFailed = 260;                             //通讯数据失败
        private const int SDK_Err_ParseDataFailed = 261;                            //解析数据失败
        private const int SDK_Err_CannotCreateOutputFile = 262;                     //无法创建输出文件
        private const int SDK_Err_ParamError = 263;                                 //参数错误
        private const int SDK_Err_CannotConnect = 264;                              //连接错误
        private const int SDK_Err_NotHaveThisCommand = 265;                         //不存在该命令
        private const int SDK_Err_DataOutOfRange = 266;
        private const int SDK_Err_WriteError = 267;                                 //写入错误
        private const int SDK_Err_DiskNotEnough = 268;                              //磁盘不足
        private const int SDK_Err_ReadError = 269;                                  //读取错误 
        private const int SDK_Err_PackageNoError = 270;                             //偶包不正确
        private const int SDK_Err_CommandError = 271;                               //包命令不正确
        private const int SDK_Err_DataError = 272;                                  //数据错误
        private const int SDK_Err_MissPaper = 273;                                  //缺少纸张
        private const int SDK_Err_MD5CheckError = 274;                              //MD5错误
        private const int SDK_Err_ErrorPackageLenError = 275;
        private const int SDK_Err_PackageLenError = 276;
        private const int SDK_Err_DataErrNotErrCode = 277;
        private const int SDK_Err_HaveNoThisLabelNo = 278;

        private const int SDK_Err_NoThisErrorCode = 511;                            //未知错误
        #endregion

        [DllImport(OnePlusOneLibraryName, EntryPoint = "SDK_Initialize", CallingConvention = CallingConvention.StdCall)]
        public static extern bool SDK_Initialize(IntPtr Adjuct = default);

        [DllImport(OnePlusOneLibraryName, EntryPoint = "SDK_Finalize", CallingConvention = CallingConvention.StdCall)]
        public static extern void SDK_Finalize();

        /// <summary>
        /// Fills DeviceInfo for the scale at Addr; Upload passes DeviceInfo.Addr, not its own
        /// parsed address, to the later tasks.
        /// </summary>
        [DllImport(OnePlusOneLibraryName, EntryPoint = "SDK_GetDevicesInfo", CallingConvention = CallingConvention.StdCall)]
        public static extern bool SDK_GetDevicesInfo(uint Addr, ref TASSDKDeviceInfo DeviceInfo);

        /// <summary>
        /// Starts a transfer of FileName and returns a handle that SDK_WaitForTask blocks on; the
        /// path is marshalled as an ANSI string.
        /// </summary>
        [DllImport(OnePlusOneLibraryName, EntryPoint = "SDK_ExecTaskA", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SDK_ExecTaskA(uint Addr, uint ProcType, uint DataType, [MarshalAs(UnmanagedType.LPStr)] string FileName, TASSDKOnProgressEvent OnProgress, IntPtr lpUserData);

        [DllImport(OnePlusOneLibraryName, EntryPoint = "SDK_WaitForTask", CallingConvention = CallingConvention.StdCall)]
        public static extern void SDK_WaitForTask(IntPtr TaskHandle);

        #region 要使用的结构和委托定义

        /// <summary>
        /// Marshalled as a stdcall function pointer, so the managed delegate must stay reachable
        /// for as long as native code may call it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void TASSDKOnProgressEvent(uint nErrorCode, uint Index, uint Total, IntPtr lpUserData);

        /// <summary>
        /// Passed by ref to native code, so field order and the ByValArray sizes fix the layout the
        /// SDK reads and writes; reordering fields or changing a SizeConst shifts every later
        /// field.
        /// </summary>
        public struct TASSDKDeviceInfo
        {
            public uint Addr;                    //电子秤IP地址

            public uint Port;                    //端口

            public uint ProtocolType;            //协议类型

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public Byte[] DeviceNo;

            public uint Version;
            public Byte LanguageID;
            public Byte KeyID;
            public UInt16 PLUStorage;          //商品存储容量
            public UInt16 Note1Storage;        //注释1存储容量
            public UInt16 Note2Storage;        //注释2存储容量
            public UInt16 Note3Storage;        //注释3存储容量
            public UInt16 Note4Storage;        //注释4存储容量

            public Byte BoardType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public Byte[] PrintEnableDate;     //下发的使用限期

            public double PrinterKm;        //剩余的打印公里数

            public uint PrinterPaperCount;  //剩余的打印的笔数

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 192)]
            public Byte[] Reserve;             //预留
        }

        #endregion

        /// <summary>
        /// Upload sets this to the number of files it will send, from 0 to 2.
        /// </summary>
        private int ProgressPhases { get; set; } = 1;

        private string DataPath
        {
            get
            {
                // The folder depends on ScaleModel, so each scale model gets its own data
                // directory.
                return ScaleConfig.Instance.GetDataPath(ScaleModel);
            }
        }

        public override bool IsUserPort => false;

        public override BarCodeScaleModel ScaleModel => BarCodeScaleModel.OnePlusOne;

        public override bool CheckDll()
        {
            return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, OnePlusOneLibraryName));
        }

        public override Task<bool> GenerateHotKeyFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleRule barcodeConfig)
        {
            return Task.Run(() =>
            {
                try
                {
                    // The old file is deleted first, so a run that returns false leaves no hotkey
                    // file, and Upload then skips the hotkey step.
                    var filePathTemp = Path.Combine(DataPath, "Hotkey.txt");
                    //先清除原来的文件，避免others里有hotkey文件产生干扰
                    if (File.Exists(filePathTemp))
                    {
                        File.Delete(filePathTemp);
                    }


                    // Null items and items with an empty HotKey are left out.
                    List<ScaleBarProductItem> hotkeyProducts = scaleProducts
                        .Where(o => !string.IsNullOrEmpty(o?.HotKey))
                        .ToList();

                    if (!hotkeyProducts.Any())
                    {
                        String errorMsg = "未定义任何热键，不需要生成";
                        _logger.Debug(errorMsg);
                        return false;
                    }

                    // HotKey must parse as an int; a non-numeric value throws here and the catch
                    // returns false. If two products share a key, the later one in the list wins.
                    Dictionary<int, ScaleBarProductItem> dict = hotkeyProducts
                        .GroupBy(x => int.Parse(x.HotKey))
                        .ToDictionary(g => g.Key, g => g.Last());
                    // The row count is the highest key number, capped at MaxHotKeys. For example,
                    // keys 2 and 5 give rows 1 to 5, with rows 1, 3 and 4 left with an empty PLU.
                    // Keys of 0 or below never match, because indexes start at 1.
                    int keyCount = dict.Keys.Max();
                    keyCount = Math.Min(keyCount, MaxHotKeys);

                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Index\tValue");
                    for (int i = 0; i < keyCount; i++)
                    {
                        int index = i + 1;
                        string plu = "";
                        if (dict.TryGetValue(index, out ScaleBarProductItem item))
                        {
                            plu = GetPlu(item.SteelyardCode);
                        }
                        string line = index + "\t" + plu;
                        sb.AppendLine(line);
                    }
                    // With Encoding.Unicode, File.WriteAllText writes UTF-16 little-endian with a
                    // byte-order mark.
                    File.WriteAllText(filePathTemp, sb.ToString(), Encoding.Unicode);

                    return true;
                }
                catch (Exception e)
                {
                    _logger.Error(e, "生成热键文件出错");
                    return false;
                }
            });
        }

        public override Task<bool> GeneratePLUFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleItem barcodeScaleItem, BarcodeScaleRule Rules)
        {
            return Task.Run(() =>
            {
                try
                {
                    _ = Rules.BarCodeTypeNew;
                    StringBuilder sb = new StringBuilder();
                    // Ten tab-separated columns; the header and each data row must keep the same
                    // order.
                    var lineRule = "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}";
                    sb.AppendLine(string.Format(lineRule, "LFCode", "ItemCode", "Department", "Name1", "Label1", "BarcodeType1", "UnitPrice", "WeightUnit", "TareWeight", "ValidDays"));
                    int number = 0;
                    foreach (var scaleProduct in scaleProducts)
                    {
                        // Products with no barcode, or with one that fails the scale rule check,
                        // are skipped with a warning. If every product is skipped, the file still
                        // gets written with only its header row.
                        if (string.IsNullOrEmpty(scaleProduct?.BarCode)
                            || !BarcodeScaleHelper.IsBarCodeScale(Rules, scaleProduct.BarCode))
                        {
                            _logger.Warn($"商品[{scaleProduct?.BarCode} {scaleProduct?.pName}]条码因长度不符，已忽略");
                            continue;
                        }


                        int label = 0;
                        // Negative shelf-life values are clamped to 0.
                        decimal expireDays = Math.Max(scaleProduct.ExpireDays, 0);
                        // Department, label, barcode type, weight unit and tare are fixed values
                        // for every row. SalePrice and expireDays are formatted with the current
                        // culture's number format.
                        string line = string.Format(lineRule,
                            GetPlu(scaleProduct.SteelyardCode), scaleProduct.BarCode, "1",
                             scaleProduct.pName ?? "", label, "100",
                            scaleProduct.SalePrice, "0", "0", expireDays);

                        sb.AppendLine(line);

                        number++;
                    }

                    var filePathTemp = Path.Combine(DataPath, "PLU.txt");
                    // Overwrites any earlier PLU file.
                    File.WriteAllText(filePathTemp, sb.ToString(), Encoding.Unicode);

                    string successMsg = "生成PLU文件成功，文件地址：" + filePathTemp;
                    _logger.Info(successMsg);
                    return true;
                }
                catch (Exception e)
                {
                    _logger.Error(e, "生成PLU文件出错");
                    return false;
                }
            });
        }

        /// <summary>
        /// Keeps the rightmost digits, so "12345678" becomes "345678". Null or short codes come
        /// back unchanged, and in the PLU file a null code becomes an empty field.
        /// </summary>
        private string GetPlu(string pluCode)
        {
            if (!string.IsNullOrEmpty(pluCode) && pluCode.Length > MaxPluLength)
            {
                _logger.Info($"由于PLU码{pluCode}超过了最大PLU长度：{MaxPluLength}，取其后{MaxPluLength}位");
                return pluCode.Substring(pluCode.Length - MaxPluLength);
            }

            return pluCode;
        }

        public override void Init(BarcodeScaleItem scaleItem, BarcodeScaleRule barcodeConfig)
        {
            try
            {
                if (!Directory.Exists(DataPath))
                {
                    Directory.CreateDirectory(DataPath);
                }
                else
                {
                    // Only top-level files are deleted, one at a time; if one cannot be deleted,
                    // it is logged and the loop moves on.
                    foreach (var file in Directory.GetFiles(DataPath))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception e)
                        {
                            _logger.Warn(e, $"无法删除初始化文件: {file}");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "壹佳一秤初始化异常");
            }
        }

        public override async Task<bool> Upload(string ip, int port)
        {
            // The same handle variable holds the PLU task and then the hotkey task.
            IntPtr TaskHandle = IntPtr.Zero;
            return await Task.Run(() =>
            {
                try
                {
                    // Each Upload opens its own SDK session; the finally block closes it,
                    // including on the early returns.
                    SDK_Initialize();

                    TASSDKDeviceInfo DeviceInfo = new TASSDKDeviceInfo();
                    // An address that fails to parse is passed as 0; if device info cannot be
                    // read, Upload returns false before sending anything.
                    if (!SDK_GetDevicesInfo(MakeHostToDWord(ip), ref DeviceInfo))
                    {
                        return false;
                    }

                    // One delegate instance serves both tasks.
                    var OnProgress = new TASSDKOnProgressEvent(OnProgressEvent_WaitFor);


                    var pLUFilePath = Path.Combine(DataPath, "PLU.txt");
                    var hotkeyFilePath = Path.Combine(DataPath, "Hotkey.txt");
                    var pLUFileExists = File.Exists(pLUFilePath);
                    var hotkeyFileExists = File.Exists(hotkeyFilePath);

                    ProgressPhases = (pLUFileExists ? 1 : 0) + (hotkeyFileExists ? 1 : 0);
                    if (ProgressPhases == 0)
                    {
                        return false;
                    }

                    // 上传PLU
                    if (pLUFileExists)
                    {
                        _logger.Info("传秤--开始下发商品");
                        // Per the inline note, 0 sends the data without clearing what is already
                        // on the scale.
                        uint ProceType = 0; //0：下发  1：下发并清空
                        uint DataType = 0; //0：商品     1：热键 2:备注 3:描述 4：系统配置 5：描述扩充
                        TaskHandle = SDK_ExecTaskA(DeviceInfo.Addr, ProceType, DataType, pLUFilePath, OnProgress, IntPtr.Zero);
                        // Result codes reach only the callback's log. Upload's true means the
                        // tasks were started and waited on, not that the scale accepted the data.
                        SDK_WaitForTask(TaskHandle);
                        _logger.Info("传秤--下发商品结束");
                    }

                    // 上传热键
                    if (hotkeyFileExists)
                    {
                        _logger.Info("传秤--开始下发热键文件");
                        uint ProceType = 0; //0：下发  1：下发并清空
                        uint DataType = 1; //0：商品     1：热键 2:备注 3:描述 4：系统配置 5：描述扩充
                        TaskHandle = SDK_ExecTaskA(DeviceInfo.Addr, ProceType, DataType, hotkeyFilePath, OnProgress, IntPtr.Zero);
                        SDK_WaitForTask(TaskHandle);
                        _logger.Info("传秤--下发热键文件结束");
                    }

                    // Keeps the callback delegate reachable until both waits have returned.
                    GC.KeepAlive(OnProgress);

                    return true;
                }
                catch (Exception e)
                {
                    _logger.Error(e, "传秤出错");
                    return false;
                }
                finally
                {
                    // Runs on every path out of the try, including the early returns and
                    // exceptions.
                    SDK_Finalize();
                }
            });
        }

        /// <summary>
        /// Called from native code with the codes listed above; it only logs and does not change
        /// what Upload returns.
        /// </summary>
        private void OnProgressEvent_WaitFor(uint nErrorCode, uint current, uint total, IntPtr lpUserData)
        {
            switch (nErrorCode)
            {
                case SDK_Err_Success:
                    _logger.Info("传秤成功");
                    break;
                case SDK_Err_Progress:
                    // The check avoids building the message string on every progress tick when
                    // debug logging is off.
                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug($"传秤中，进度：{current}/{total}");
                    }
                    break;
                case SDK_Err_Terminate:
                    _logger.Info("传秤中止");
                    break;
                case SDK_Err_CannotOpenInputFile:
                    _logger.Info("传秤失败，无法打开输入文件");
                    break;
                case SDK_Err_CannotConnect:
                    _logger.Info("传秤失败，无法连接秤");
                    break;
                default:
                    _logger.Info("传秤失败，未知错误");
                    break;
            }
        }

        public UInt32 MakeHostToDWord(string sHost)
        {
            if (string.IsNullOrEmpty(sHost))
            {
                return 0;
            }

            string[] parts = sHost.Split('.');

            if (parts.Length != 4)
            {
                return 0;
            }

            uint ipAsUint = 0;
            for (int i = 0; i < parts.Length; i++)
            {
                if (UInt32.TryParse(parts[i], out uint octet))
                {
                    if (octet <= 255)
                    {
                        // Each octet fills its own byte, so the addition never carries into the
                        // next byte and acts like a bitwise OR.
                        ipAsUint += (octet << ((3 - i) * 8));
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }

            return ipAsUint;
        }
    }
}
