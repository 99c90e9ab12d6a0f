/*
 * Sends products to a label scale through a native 32-bit SDK in three stages. GeneratePLUFile and
 * GenerateHotKeyFile write local files. Upload reads the PLU file back, splits it into packages of
 * four, and pushes them to the scale after clearing it and sending the weight-unit table and an
 * optional custom barcode layout. BuildCustomBars derives that layout from the software's barcode
 * rule, and its slot number is written into every PLU's BarCode, so the rule held at generation
 * and at upload should be the same. Static delegates and a static active-instance field route
 * native callbacks to the running object, and a static flag set by CancelTransfer stops the
 * package loop.
 */
using HardwareDevice.Common.Enums;
using HardwareDevice.Enums;
using HardwareDevice.Factory.BarCode;
using HardwareDevice.Helper;
using HardwareDevice.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace HardwareDevice.BarcodeScale.Contract
{
    /// <summary>
    /// 容大条码秤对接实现
    /// 
    /// 基于 rtslabelscale.dll。
    /// 传输流程：Connect -> ClearPLUData -> DownLoadWeightUnit -> DownLoadCustomBar
    ///          -> DownLoadPLU（循环）-> DownLoadHotkey -> UpDatePrice -> DisConnect
    /// PLU 文件格式：一行一条 PLU JSON，UTF-8 编码
    /// </summary>
    public class RongDaBarcodeScale : BarcodeScaleBase
    {
        /// <summary>SDK 部署的子目录</summary>
        private const string DllDir = @"BarcodeScale\RongDa\";

        /// <summary>
        /// SDK 核心动态库相对路径。
        /// 检测和加载使用同一路径。
        /// </summary>
        private const string RongDaSdk = @"BarcodeScale\RongDa\rtslabelscale.dll";

        /// <summary>
        /// SDK 配置文件名；连接前加载。
        /// </summary>
        private const string CfgFileName = "SYSTEM.CFG";
        /// <summary>每包最多 4 条商品</summary>
        private const int MaxPluPerPackage = 4;
        /// <summary>一页热键最多的条数（84）</summary>
        private const int HotkeyPerPage = 84;
        /// <summary>热键最多页数；3 页最多 3*84=252 个热键</summary>
        private const int HotkeyPageCount = 3;

        /// <summary>UpDatePrice 一次最多价格条数</summary>
        private const int MaxPricePerPackage = 36;
        /// <summary>商品编码域默认位数</summary>
        private const int MaxBarCodeDigits = 6;
        /// <summary> 生鲜码（LFCODE）最大长度：6 位数字</summary>
        private const int MaxLfCodeLength = 6;
        /// <summary>无自定义条码时 PLU 使用的秤上标准条码类型</summary>
        private const int DefaultBarCodeType = 2;
        /// <summary>重量单位：4=Kg</summary>
        private const int DefaultWeightUnit = 4;
        /// <summary>商品名最大字符数</summary>
        private const int MaxProductNameLength = 36;
        /// <summary>单价最大值，单位分</summary>
        private const int MaxUnitPrice = 9999999;
        /// <summary>保质期下限</summary>
        private const int MinShelfDays = -9999;
        /// <summary>保质期上限</summary>
        private const int MaxShelfDays = 9999;
        /// <summary>部门号默认值</summary>
        private const int DefaultDepartment = 2;
        /// <summary>部门号上限：0-99</summary>
        private const int MaxDepartment = 99;
        /// <summary>SDK 返回小于 0 表示连接/调用失败</summary>
        private const int ErrConnectFailed = -1;

        // ==================================================================
        // 自定义条码（CusBarJson）
        // ==================================================================
        //
        // 按软件的条码规则拼出 BarFormat 域串（标识 D、商品 I、重量 W、总价 P/单价 U、校验 C），
        // 由 rtscaleDownLoadCustomBar 下发，PLU 的 BarCode 引用该自定义条码号位。
        // 规则位数与条码长度不符时不下发，沿用秤上标准条码。

        /// <summary>自定义条码号位（BarID）范围：101-110</summary>
        private const int CustomBarIdMin = 101;
        /// <summary>
        /// Only DownloadCustomBar checks against this range; BuildCustomBars itself always assigns
        /// CustomBarIdStart.
        /// </summary>
        private const int CustomBarIdMax = 110;
        /// <summary>起始自定义条码号</summary>
        private const int CustomBarIdStart = 101;
        /// <summary>自定义条码上限 10 条（101-110）</summary>
        private const int CustomBarSlotCount = 10;

        /// <summary>13 位条码（12 位域 + 1 位校验）</summary>
        private const int BarKind13 = 13;
        /// <summary>18 位条码（17 位域 + 1 位校验）</summary>
        private const int BarKind18 = 18;
        /// <summary>EAN-13 码：固定 13 位</summary>
        private const int Ean13Length = 13;
        /// <summary>EAN-18 码：固定 18 个数字</summary>
        private const int Ean18Length = 18;

        /// <summary>自定义条码域位数下限；少于 4 位不下发</summary>
        private const int MinCustomBarFieldTotal = 4;

        /// <summary>当前 SDK 连接 ID（0：未连接），连接成功后赋值</summary>
        private int connid;
        /// <summary>本次上传需要下发的 PLU 总数</summary>
        private int _uploadProductCount;

        /// <summary>已经过秤回调处理的 PLU 总数</summary>
        private int _uploadedPluCount;

        /// <summary>根据条码规则生成的自定义条码；为 null 时使用秤上标准条码</summary>
        private List<RongDaCustomBarModel> _customBars;

        /// <summary>当前上传进程实例，用于静态回调转发到当前对象</summary>
        private static volatile RongDaBarcodeScale _activeUploadInstance;

        // ------------------------------------------------------------------
        // SDK 回调声明
        // ------------------------------------------------------------------

        /// <summary>秤上传 PLU 数据回调委托，connid 为设备连接 ID</summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void TScaleCallBackProcExt(int connid,
            [MarshalAs(UnmanagedType.LPStr)] string sResult, int iRecNO, int ACount);

        /// <summary>是否取消当前传输的回调函数</summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate bool GetIsCancelfun();

        /// <summary>静态回调，让 SDK 从 DLL 线程调入；再转发到当前对象的实例方法</summary>
        private static readonly TScaleCallBackProcExt _uploadPluCallback = OnUploadPluDataReceived;

        /// <summary>取消回调实例（静态持有，防止被 GC 回收）</summary>
        private static readonly GetIsCancelfun _isCancelCallback = GetIsCancelCallbackCore;

        /// <summary>全局中断标记：DownLoadPLU 循环中每个包前检查</summary>
        private static volatile bool _isCancelTran = false;

        /// <summary>当前是否为 32 位进程；SDK 是 32 位 DLL</summary>
        private static readonly bool IsX86Process = !Environment.Is64BitProcess;

        /// <summary>
        /// One named NLog logger shared by all instances; every step logs here, and user-facing
        /// text also goes through NotifyMessage.
        /// </summary>
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        /// <summary>自定义条码 BarFormat 的域字符</summary>
        private static class BarField
        {
            /// <summary>
            /// In BarFormat each field is a run of its character, one per digit, followed by a
            /// single check character; for example a 1-digit sign, 6-digit item and 5-digit weight
            /// give "DIIIIIIWWWWWC".
            /// </summary>
            public const char Sign = 'D';
            public const char Item = 'I';
            public const char LfCode = 'L';
            public const char Weight = 'W';
            public const char Price = 'P';
            public const char Unit = 'U';
            public const char Check = 'C';
        }

        /// <summary>
        /// 下发给 SDK 的 JSON 序列化设置：属性名保持原样，不缩进，保留 null。
        /// </summary>
        private static readonly JsonSerializerSettings PluJsonSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.None,
            ContractResolver = new DefaultContractResolver(),
            NullValueHandling = NullValueHandling.Include
        };

        /// <summary>待更新价格表：LFCODE -> 单价（分）</summary>
        private readonly Dictionary<int, int> _uploadedPrices = new Dictionary<int, int>();

        /// <summary>当前下传规则</summary>
        private BarcodeScaleRule _currentRule;

        // ------------------------------------------------------------------
        // 容大 SDK P/Invoke 声明
        // ------------------------------------------------------------------

        /// <summary>加载配置文件；需在连接前调用</summary>
        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, EntryPoint = "rtscaleLoadIniFile")]
        public static extern int rtscaleLoadIniFile(string cfgFileName);


        /// <summary>
        /// ConnectScale passes BaudRate as 0 and connects by address; the SDK writes the new
        /// connection ID into connid, and a negative return means failure.
        /// </summary>
        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, EntryPoint = "rtscaleConnect")]
        public static extern int rtscaleConnect(string Addr, int BaudRate, ref int connid);

        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            EntryPoint = "rtscaleDisConnect")]
        public static extern int rtscaleDisConnect(int connid);

        /// <summary>
        /// Called once per upload, before the weight units, custom barcode and PLU packages are
        /// sent; a negative return is only logged.
        /// </summary>
        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            EntryPoint = "rtscaleClearPLUData")]
        public static extern int rtscaleClearPLUData(int connid);

        /// <summary>
        /// PluJson is a JSON array of up to MaxPluPerPackage PLU objects, and ipack is the
        /// zero-based package index from the Upload loop.
        /// </summary>
        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, EntryPoint = "rtscaleDownLoadPLU")]
        public static extern int rtscaleDownLoadPLU(int connid,
            [MarshalAs(UnmanagedType.LPStr)] string PluJson, int ipack);

        /// <summary>
        /// The delegate passed to native code is held in a static field, because native code keeps
        /// only a function pointer and a collected delegate would leave it dangling.
        /// </summary>
        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            EntryPoint = "rtscaleUploadPluDataExt")]
        public static extern int rtscaleUploadPluDataExt(int connid, TScaleCallBackProcExt callback);

        /// <summary>
        /// HotkeyTable is one page of HotkeyPerPage LFCODE values, indexed by key number minus one,
        /// with 0 meaning an empty key; TableIndex is the page number 0 to 2.
        /// </summary>
        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            EntryPoint = "rtscaleDownLoadHotkey")]
        public static extern int rtscaleDownLoadHotkey(int connid, int[] HotkeyTable, int TableIndex);

        /// <summary>
        /// PluPriceJson is a JSON array of at most MaxPricePerPackage LFCode/UnitPrice pairs, with
        /// prices in fen.
        /// </summary>
        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, EntryPoint = "rtscaleUpDatePrice")]
        public static extern int rtscaleUpDatePrice(int connid,
            [MarshalAs(UnmanagedType.LPStr)] string PluPriceJson);

        /// <summary>
        /// CusBarJson is the JSON array of RongDaCustomBarModel entries produced by
        /// BuildCustomBars.
        /// </summary>
        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, EntryPoint = "rtscaleDownLoadCustomBar")]
        public static extern int rtscaleDownLoadCustomBar(int connid,
            [MarshalAs(UnmanagedType.LPStr)] string CusBarJson);

        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, EntryPoint = "rtscaleDownLoadWeightUnit")]
        public static extern int rtscaleDownLoadWeightUnit(int connid,
            [MarshalAs(UnmanagedType.LPStr)] string AWeightUnitJson);

        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            EntryPoint = "rtscaleDownLoadDeletePlu")]
        public static extern int rtscaleDownLoadDeletePlu(int connid, int lfCode);

        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            EntryPoint = "rtscaleGetPluWeight")]
        public static extern int rtscaleGetPluWeight(int connid, ref double dWeight);

        /// <summary>
        /// sRetJson is a buffer allocated by the caller, and len is passed as its size.
        /// </summary>
        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, EntryPoint = "rtscaleGetScaleType")]
        public static extern int rtscaleGetScaleType(int connid, StringBuilder sRetJson, int len);

        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, EntryPoint = "rtscaleDownLoadMessage")]
        public static extern int rtscaleDownLoadMessage(int connid, int MsgId,
            string PMessage, int DataLen, ref int iLongMsg);

        /// <summary>
        /// Upload registers this before connecting; the SDK can then poll the static delegate,
        /// which returns _isCancelTran.
        /// </summary>
        [DllImport(RongDaSdk, CallingConvention = CallingConvention.StdCall,
            EntryPoint = "rtscaleSetIsCancelCallback")]
        public static extern void rtscaleSetIsCancelCallback(GetIsCancelfun callback);

        public override BarCodeScaleModel ScaleModel => BarCodeScaleModel.RongDa;

        public override bool IsUserPort => false;

        /// <summary>需要随程序发布的容大 SDK 动态库文件名列表（相对 SDK 目录）。</summary>
        public override string[] SdkFiles => new[] { "rtslabelscale.dll" };

        // ==================================================================
        // BarcodeScaleBase 抽象方法实现
        // ==================================================================

        /// <inheritdoc />
        /// <remarks>
        /// 开启新一轮上传前清空数据目录、待更新价格表和计数，避免残留旧数据被二次下传；
        /// 并按条码规则生成自定义条码。
        /// </remarks>
        public override void Init(BarcodeScaleItem scaleItem, BarcodeScaleRule barcodeConfig)
        {
            // Any exception here is logged and swallowed. A failure while clearing DataPath leaves
            // the cancel flag, counters, price table, rule and custom bars from the previous run
            // in place, because their resets come after the deletion.
            try
            {
                // CreateDirectory does nothing when the folder already exists, so the GetFiles
                // call below never meets a missing directory.
                Directory.CreateDirectory(DataPath);
                //删除上次下发数据，防止残留数据干扰
                foreach (var dmp in Directory.GetFiles(DataPath))
                {
                    // Only top-level files are removed; subfolders of DataPath are left as they
                    // are.
                    File.Delete(dmp);
                }

                // _isCancelTran is static, so resetting it here also clears a cancel requested
                // through any other instance.
                _isCancelTran = false;
                _uploadedPluCount = 0;
                _uploadedPrices.Clear();
                _currentRule = barcodeConfig;
                // Rebuilt from the new rule so that DownloadCustomBar and ResolvePluBarCode use
                // the layout for this run; null means the scale's standard barcode type is used.
                _customBars = BuildCustomBars(barcodeConfig);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "容大条码秤初始化失败");
            }
        }

        /// <inheritdoc />
        public override bool CheckDll()
        {
            try
            {
                // Resolves the same relative path that DllImport uses against the application base
                // directory; only the file's existence is checked, not whether it can load in this
                // process.
                var dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RongDaSdk);
                if (!File.Exists(dll))
                {
                    _logger.Warn("容大条码秤SDK不存在：" + dll);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "检查容大 DLL 发生异常");
                return false;
            }
        }

        /// <summary>
        /// Writes one compact object with nulls kept and property names unchanged, so each
        /// AppendLine in GeneratePLUFile produces one line that ReadPluModels can read back.
        /// </summary>
        private static string SerializePlu(RongDaPluModel model) =>
            JsonConvert.SerializeObject(model, PluJsonSettings);

        // ------------------------------------------------------------------
        // GeneratePLUFile：本地生成 PLU 数据文件
        // ------------------------------------------------------------------

        public override Task<bool> GeneratePLUFile(
            List<ScaleBarProductItem> scaleProducts,
            BarcodeScaleItem barcodeScaleItem,
            BarcodeScaleRule Rules)
        {
            // The work runs on the thread pool, and every exception becomes a false result rather
            // than a faulted task.
            return Task.Run(() =>
            {
                try
                {
                    if (scaleProducts == null || scaleProducts.Count == 0)
                    {
                        _logger.Info("容大条码秤没有需要生成PLU的商品");
                        return false;
                    }

                    if (Rules == null)
                    {
                        _logger.Warn("容大条码秤缺少条码规则，无法生成PLU");
                        return false;
                    }

                    // Overwrites the rule and custom barcode stored by Init; a later Upload on
                    // this instance sends the custom bar built here, from the same rule as the
                    // BarCode written into the file below.
                    _currentRule = Rules;
                    _customBars = BuildCustomBars(Rules);
                    // Resolved once for the whole batch: 101 when a custom layout exists,
                    // otherwise DefaultBarCodeType 2.
                    var barCode = ResolvePluBarCode();

                    var sb = new StringBuilder();
                    for (var i = 0; i < scaleProducts.Count; i++)
                    {
                        var product = scaleProducts[i];
                        var pluModel = BuildPluModel(product, barcodeScaleItem, Rules, i, barCode);
                        if (pluModel == null)
                        {
                            // 单条生成失败记到日志里并跳过，避免一个非法数据拖垮整批
                            continue;
                        }

                        sb.AppendLine(SerializePlu(pluModel));
                    }

                    // Written as UTF-8. If every product was skipped, SavePluFile is still called
                    // with empty text and the method returns true; Upload then finds no valid PLU.
                    SavePluFile(sb.ToString(), Encoding.UTF8);
                    // The count logged is the input count, which includes products skipped above.
                    _logger.Info($"容大条码秤PLU数据生成完成，商品数：{scaleProducts.Count}，条码号位：{barCode}");
                    return true;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "生成容大条码秤PLU数据异常");
                    return false;
                }
            });
        }

        /// <summary>把一条商品映射为 PLU 模型；失败时返回 null 并记日志</summary>
        private RongDaPluModel BuildPluModel(
            ScaleBarProductItem p,
            BarcodeScaleItem barcodeScaleItem,
            BarcodeScaleRule rules,
            int index,
            int defaultBarCode)
        {
            // A null entry is skipped without a log line or message.
            if (p == null) return null;

            // Used as the prefix of every warning and user message about this product.
            var productTag = $"商品[{p.pName} 条码秤编码{p.ScaleBarCode}]";

            // ----- 生鲜码（LFCODE）：优先 SteelyardCode，否则退回商品条码 -----
            var lfCode = ParseLfCode(p, productTag);
            // ParseLfCode has already logged and notified, so the product is simply dropped.
            if (lfCode <= 0)
            {
                return null;
            }
            // ----- 单价：分 -> Int32 -----
            int unitPrice;
            try
            {
                // Weighing mode 2 keeps SalePrice as it is; any other mode first converts it to a
                // per-kilogram price with ToKgPrice and the unit name puName. Both paths then
                // round to two decimals.
                decimal priceYuan =
                    p.WeightWay == 2
                        ? ScaleDecimalUtils.ToRound(p.SalePrice, 2)
                        : ScaleDecimalUtils.ToRound(p.SalePrice.ToKgPrice(p.puName), 2);

                // Converts yuan to fen, rounding away from zero: a rounded price of 12.35 gives
                // 1235. A value too large for int makes the decimal cast throw OverflowException,
                // which the catch turns into a skipped product.
                unitPrice = (int)decimal.Round(priceYuan * 100m, 0, MidpointRounding.AwayFromZero);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, $"{productTag}单价换算失败，已跳过");
                return null;
            }

            // Negative prices and anything above 9999999 fen (99999.99 yuan) are dropped with a
            // log line and a user message.
            if (unitPrice < 0 || unitPrice > MaxUnitPrice)
            {
                _logger.Warn($"{productTag}单价 {unitPrice}（原始零售价 {p.SalePrice}）超出协议范围 0-{MaxUnitPrice}，已跳过");
                NotifyMessage($"{productTag}单价超出秤支持范围，已跳过");
                return null;
            }

            // ----- 商品名：截断到 36 字符，空串兜底 -----
            var productName = p.pName ?? string.Empty;
            // Length counts UTF-16 chars, so 36 Chinese characters fit; a 40-character name keeps
            // its first 36.
            if (productName.Length > MaxProductNameLength)
            {
                productName = productName.Substring(0, MaxProductNameLength);
            }

            // ExpireDays is rounded away from zero and then clamped: 2.5 becomes 3, 12000 becomes
            // 9999, and -20000 becomes -9999.
            var shelfDays = Clamp((int)Math.Round(p.ExpireDays, MidpointRounding.AwayFromZero),
                MinShelfDays, MaxShelfDays);

            // 不在 PLU 里放包装重量/皮重
            var packageWeight = 0.0;
            // Package weight and tare are both sent as 0.
            var tare = 0.0;

            // Code carries the normalized ScaleBarCode, while LFCode may come from SteelyardCode,
            // so the two can differ. WeightUnit 4 matches the "Kg" entry that DownloadWeightUnit
            // sends.
            var barcode = NormalizeBarcode(p.ScaleBarCode);

            // 码类型：有自定义条码时为其号位，否则为秤上标准条码类型
            var plu = new RongDaPluModel
            {
                PackageWeight = packageWeight,
                PackageType = 0,
                Ice = 0,
                Message2 = 0,
                Message1 = 101,
                BarCode = defaultBarCode,
                WeightUnit = DefaultWeightUnit,
                HotKey = ParseHotKey(p.HotKey),
                LabelId = 0,
                Tolerance = 0,
                UnitPrice = unitPrice,
                QtyUnit = 0,
                LFCode = lfCode,
                IsLock = false,
                Rebate = 0,
                Deptment = ResolveDepartment(rules),
                Tare = tare,
                PluName = productName,
                Code = barcode,
                ShelfDays = shelfDays,
                Recomdays = 0,
            };

            return plu;
        }

        /// <summary>
        /// 打印部门：取条码规则的商品前缀标识(ProductSign)，须为 0~99 的 1~2 位数字，否则回退为默认部门号。
        /// </summary>
        private int ResolveDepartment(BarcodeScaleRule rules)
        {
            // rules may be null here; the blank check below then returns DefaultDepartment.
            var raw = rules?.ProductSign;
            if (string.IsNullOrWhiteSpace(raw))
            {
                return DefaultDepartment;
            }

            var text = raw.Trim();

            // Trimmed text of at most two characters that parses to 0-99 is accepted: "21" gives
            // 21, " 7 " gives 7, and "+5" gives 5 under NumberStyles.Integer. "123", "-1" and "AB"
            // all fall back to 2.
            if (text.Length <= 2
                && int.TryParse(text, NumberStyles.Integer,
                    CultureInfo.InvariantCulture, out var department)
                && department >= 0
                && department <= MaxDepartment)
            {
                return department;
            }

            _logger.Warn($"容大条码秤商品前缀标识「{raw}」不是 0~{MaxDepartment} 的 1~2 位数字，部门号回退为 {DefaultDepartment}");
            return DefaultDepartment;
        }

        /// <summary>
        /// 根据软件条码规则生成自定义条码；规则缺失、位数不匹配或解析失败时返回 null（沿用秤上标准条码）。
        /// </summary>
        private List<RongDaCustomBarModel> BuildCustomBars(BarcodeScaleRule rule)
        {
            try
            {
                // Without a rule, no layout is built and PLUs carry standard type 2.
                if (rule == null)
                {
                    _logger.Info("容大条码秤未配置条码规则，PLU 将使用秤上标准条码");
                    return null;
                }

                // Is18Digit chooses between the 18- and 13-digit layouts; every other type is
                // treated as 13-digit.
                var barKind = rule.BarCodeTypeNew.Is18Digit() ? BarKind18 : BarKind13;
                var expectedLength = barKind == BarKind18 ? Ean18Length : Ean13Length;
                var signLength = ResolveSignLength(rule);
                // Lengths of zero or less take defaults: 6 digits for the item, 5 for the weight
                // and 0 for the price.
                var itemLength = rule.ProductCodeLength > 0 ? rule.ProductCodeLength : MaxBarCodeDigits;
                var weightLength = rule.WeighLength > 0 ? rule.WeighLength : 5;
                var priceLength = rule.PriceLength > 0 ? rule.PriceLength : 0;
                // A 13-digit code carries only weight (EAN13_WEIGHT) or only price (EAN13_PRICE);
                // an 18-digit code carries both.
                var hasWeight = barKind == BarKind13 ? rule.BarCodeTypeNew == BarCodeType.EAN13_WEIGHT : true;
                var hasPrice = barKind == BarKind13 ? rule.BarCodeTypeNew == BarCodeType.EAN13_PRICE : true;
                // PriceType 2 marks the price field as unit price ('U'); any other value makes it
                // total price ('P'). Only the 18-digit branch reads this.
                var isTotalPrice = rule.PriceType != 2;
                // Only EAN18_WEIGHT_PRICE puts weight before price; other 18-digit types put price
                // first.
                var weightFirst = rule.BarCodeTypeNew == BarCodeType.EAN18_WEIGHT_PRICE;

                var usedWeight = hasWeight ? weightLength : 0;
                var usedPrice = hasPrice ? priceLength : 0;
                var fieldTotal = signLength + itemLength + usedWeight + usedPrice;

                // The fields plus one check digit must fill the code exactly. For EAN13_WEIGHT
                // with sign "2", item 6 and weight 5: 1+6+5+0+1 = 13, so the layout is accepted.
                // Item 7 would give 14, the method returns null, and PLUs keep standard type 2.
                if (fieldTotal + 1 != expectedLength)
                {
                    _logger.Warn($"容大条码秤条码规则位数不匹配：标识{signLength}+商品{itemLength}+重量{usedWeight}+价格{usedPrice}+校验1 = {fieldTotal + 1}，而 {barKind} 码要求 {expectedLength} 位。为避免打错条码，本次不下发自定义条码，沿用秤上标准条码。");
                    NotifyMessage($"容大条码秤条码规则位数不匹配（{fieldTotal + 1}≠{expectedLength}），本次沿用秤上标准条码");
                    return null;
                }

                if (fieldTotal < MinCustomBarFieldTotal)
                {
                    _logger.Warn($"容大条码秤条码规则字段过少（{fieldTotal}），忽略自定义条码配置");
                    return null;
                }

                var format = new StringBuilder();
                // With sign 2, item 5, weight 5 and price 5 under EAN18_WEIGHT_PRICE with total
                // price, the string becomes "DDIIIIIWWWWWPPPPPC", which is 2+5+5+5+1 = 18
                // characters.
                format.Append(new string(BarField.Sign, signLength));
                format.Append(new string(BarField.Item, itemLength));
                if (barKind == BarKind18)
                {
                    var priceField = isTotalPrice ? BarField.Price : BarField.Unit;
                    if (weightFirst)
                    {
                        format.Append(new string(BarField.Weight, weightLength));
                        format.Append(new string(priceField, priceLength));
                    }
                    else
                    {
                        format.Append(new string(priceField, priceLength));
                        format.Append(new string(BarField.Weight, weightLength));
                    }
                }
                else if (hasWeight)
                {
                    format.Append(new string(BarField.Weight, weightLength));
                }
                else
                {
                    // Reached for a 13-digit price layout and also for any 13-digit type that is
                    // neither the weight nor the price type.
                    format.Append(new string(BarField.Price, priceLength));
                }
                format.Append(BarField.Check);

                var barFormat = format.ToString();
                // OffsetLen is 3 whenever weight is in the code; otherwise it is the rule's
                // CountDigits.
                var offsetLen = hasWeight ? 3 : rule.CountDigits;

                // Exactly one layout is produced, and it always uses slot 101.
                var bars = new List<RongDaCustomBarModel>
                {
                    new RongDaCustomBarModel
                    {
                        BarKind = barKind,
                        OffsetLen = offsetLen,
                        BarFormat = barFormat,
                        BarID = CustomBarIdStart,
                    }
                };

                _logger.Info($"容大条码秤根据软件规则生成自定义条码：BarID={CustomBarIdStart}，"
                             + $"BarKind={barKind}，OffsetLen={offsetLen}，BarFormat={barFormat}（标识{signLength}位/商品{itemLength}位/重量{usedWeight}位"
                             + $"/价格{usedPrice}位，价格类型={(isTotalPrice ? "总价" : "单价")}）");
                return bars;
            }
            catch (Exception ex)
            {
                // Any exception yields null, so the upload goes ahead with the standard barcode.
                _logger.Error(ex, "解析容大条码秤软件条码规则失败，将沿用秤上标准条码");
                return null;
            }
        }

        /// <summary>标识域位数：ProductSign 为 1~2 位时取其长度，否则取 ProductSignLength，缺省为 1。</summary>
        private static int ResolveSignLength(BarcodeScaleRule rule)
        {
            // Unlike ResolveDepartment, this uses the untrimmed ProductSign. "21" gives 2 whatever
            // ProductSignLength holds; "123" falls through to ProductSignLength, or to 1 if that
            // is 0 or less.
            if (!string.IsNullOrEmpty(rule.ProductSign) && rule.ProductSign.Length <= 2)
            {
                return rule.ProductSign.Length;
            }

            if (rule.ProductSignLength <= 0)
            {
                return 1;
            }

            return rule.ProductSignLength;
        }

        /// <summary>
        /// PLU 使用的码类型：有自定义条码时取其号位，否则为秤上标准条码类型。
        /// </summary>
        private int ResolvePluBarCode()
        {
            // Only the first layout is used, since every PLU references a single slot.
            if (_customBars != null && _customBars.Count > 0)
            {
                return _customBars[0].BarID;
            }

            return DefaultBarCodeType;
        }

        /// <summary>
        /// 把按条码规则生成的自定义条码下发到秤上；号位超出 101~110 时不下发。
        /// </summary>
        private void DownloadCustomBar(int localConnId)
        {
            try
            {
                // After Init or GeneratePLUFile, _customBars is already set. The rebuild from
                // _currentRule runs only when it is null, and with an unchanged rule that did not
                // fit it returns null again.
                var barBodes = _customBars ?? BuildCustomBars(_currentRule);
                if (barBodes == null || barBodes.Count == 0)
                {
                    _logger.Info("容大条码秤未配置有效条码规则，跳出自定义条码下发（沿用秤上标准条码）");
                    return;
                }

                foreach (var bar in barBodes)
                {
                    // One slot outside 101-110 stops the whole download, not just that entry.
                    if (bar.BarID < CustomBarIdMin || bar.BarID > CustomBarIdMax)
                    {
                        _logger.Warn($"容大条码秤自定义条码号位 {bar.BarID} 超出 {CustomBarIdMin}~{CustomBarIdMax}，已跳过下发");
                        return;
                    }
                }

                // Serialized as a JSON array even when there is a single entry.
                var barBodeJson = JsonConvert.SerializeObject(barBodes, PluJsonSettings);
                _logger.Info($"容大条码秤下发自定义条码：{barBodeJson}");

                var customBarResult = rtscaleDownLoadCustomBar(localConnId, barBodeJson);
                // A failed download is reported to the user but does not stop the upload.
                if (customBarResult < 0)
                {
                    _logger.Warn($"容大条码秤下发自定义条码失败，返回 {customBarResult}");
                    NotifyMessage("容大条码秤下发自定义条码失败，秤将按出厂标准条码打印");
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "容大条码秤下发自定义条码异常");
            }
        }

        /// <summary>
        /// 解析商品生鲜码（LFCODE）。
        /// <para>效果：返回正整数；SteelyardCode 优先，否则退回 ScaleBarCode。
        /// 过长取后 <see cref="MaxLfCodeLength"/> 位；非数字、非正数或缺省时返回 0（调用方须跳过该商品）。</para>
        /// </summary>
        /// <param name="p">商品下发条；不可为 null。</param>
        /// <param name="productTag">日志/提示用前缀，如 <c>商品[名称 编码]</c>；可为 null。</param>
        /// <returns>生鲜码；非法或不可用时为 0。</returns>
        private int ParseLfCode(ScaleBarProductItem p, string productTag)
        {
            // SteelyardCode wins whenever it has non-blank text; otherwise ScaleBarCode is used.
            var rawCode = string.IsNullOrWhiteSpace(p.SteelyardCode) ? p.ScaleBarCode :
                          p.SteelyardCode;
            if (string.IsNullOrWhiteSpace(rawCode))
            {
                _logger.Warn($"{productTag}生鲜码为空，已跳过");
                NotifyMessage($"{productTag}生鲜码为空，已跳过");
                return 0;
            }

            // Keeps the rightmost six characters: "1234567" becomes "234567".
            if (rawCode.Length > MaxLfCodeLength)
            {
                var truncated = rawCode.Substring(rawCode.Length - MaxLfCodeLength);
                _logger.Warn($"{productTag}生鲜码 {rawCode} 超过{MaxLfCodeLength}位，取后{MaxLfCodeLength}位：{truncated}");
                rawCode = truncated;
            }

            // NumberStyles.Integer accepts surrounding whitespace and a leading sign. "000000",
            // "-5" and "12a" all end here and return 0.
            if (!int.TryParse(rawCode, NumberStyles.Integer, CultureInfo.InvariantCulture,
                out var lfCode) || lfCode <= 0)
            {
                _logger.Warn($"{productTag}生鲜码 {rawCode} 不是合法数字，已跳过");
                NotifyMessage($"{productTag}生鲜码不合法，已跳过");
                return 0;
            }

            return lfCode;
        }

        /// <summary>条码去空白，不足 6 位时左补 0</summary>
        private static string NormalizeBarcode(string scaleBarCode)
        {
            // A blank code becomes an empty string, which the PLU still carries in Code.
            if (string.IsNullOrWhiteSpace(scaleBarCode))
            {
                return string.Empty;
            }

            var text = scaleBarCode.Trim();
            // "123" becomes "000123"; codes of six or more characters are kept whole.
            if (text.Length < 6)
            {
                text = text.PadLeft(6, '0');
            }
            return text;
        }

        /// <summary>把商品热键字符串解析成秤上的按键序号（0 表示不占按键）</summary>
        private static int ParseHotKey(string hotKey)
        {
            if (string.IsNullOrWhiteSpace(hotKey))
            {
                return 0;
            }

            // "5" gives 5; blank, non-numeric, zero or negative input gives 0, which
            // BuildHotkeyPages and the PLU treat as no key.
            if (!int.TryParse(hotKey.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture,
                out var number)
                || number <= 0)
            {
                return 0;
            }

            return number;
        }

        // ------------------------------------------------------------------
        // GenerateHotKeyFile：本地生成热键数据文件
        //
        // 每页 84 个键位，共 3 页；热键 n 落在 pages[(n-1)/84][(n-1)%84]，值为 LFCODE。
        // 文件按页写 "TableIndex=页号"，其后只列出非 0 的键位。
        // ------------------------------------------------------------------

        public override Task<bool> GenerateHotKeyFile(
            List<ScaleBarProductItem> scaleProducts, BarcodeScaleRule barcodeConfig)
        {
            return Task.Run(() =>
            {
                try
                {
                    // With nothing to map, no hotkey file is written and the call still reports
                    // success.
                    if (scaleProducts == null || scaleProducts.Count == 0)
                    {
                        return true;
                    }

                    var pages = BuildHotkeyPages(scaleProducts);

                    var sb = new StringBuilder();
                    for (int pageIndex = 0; pageIndex < pages.Length; pageIndex++)
                    {
                        // Output looks like "TableIndex=1" followed by "1\t1001" for hotkey 85
                        // with LFCODE 1001; the number before the tab is the 1-based position
                        // within the page. All three page headers are written, including those for
                        // empty pages.
                        sb.AppendLine($"TableIndex={pageIndex}");
                        //列出该页已配置的键位
                        for (int i = 0; i < pages[pageIndex].Length; i++)
                        {
                            if (pages[pageIndex][i] > 0)
                            {
                                sb.AppendLine($"{i + 1}\t{pages[pageIndex][i]}");
                            }
                        }
                    }

                    // SaveHotkeyFile comes from the base class; the text is written as UTF-8.
                    SaveHotkeyFile(sb.ToString(), Encoding.UTF8);
                    return true;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "生成容大条码秤热键数据异常");
                    return false;
                }
            });
        }

        /// <summary>根据商品的热键与生鲜码，计算各页的键位数组（值为 LFCODE，0 表示空键）</summary>
        private int[][] BuildHotkeyPages(List<ScaleBarProductItem> scaleProducts)
        {
            // Three pages of 84 zeros, where zero marks an empty key.
            int[][] pages = new int[HotkeyPageCount][];
            for (int i = 0; i < HotkeyPageCount; i++) pages[i] = new int[HotkeyPerPage];

            foreach (var product in scaleProducts)
            {
                var hotKey = ParseHotKey(product.HotKey);
                if (hotKey <= 0)
                {
                    continue;
                }

                // Key n maps to page (n-1)/84 and slot (n-1)%84. Key 84 lands on page 0 slot 83,
                // key 85 on page 1 slot 0, and key 252 on page 2 slot 83; key 253 gives page 3 and
                // is ignored.
                int page = (hotKey - 1) / HotkeyPerPage;
                if (page < 0 || page >= HotkeyPageCount)
                {
                    _logger.Warn($"商品[{product.pName}]热键 {hotKey} 超出 1-{HotkeyPageCount * HotkeyPerPage} 范围，已忽略");
                    continue;
                }

                // A product without a valid LFCODE leaves its key empty; ParseLfCode logs and
                // notifies for it.
                var lfCode = ParseLfCode(product, "商品[" + product.pName + "]");
                if (lfCode > 0)
                {
                    // When two products share a hotkey, the later one in the list wins.
                    pages[page][(hotKey - 1) % HotkeyPerPage] = lfCode;
                }
            }

            return pages;
        }

        // ------------------------------------------------------------------
        // Upload：把本地 PLU 数据下发到秤
        // ------------------------------------------------------------------

        public override Task<bool> Upload(string ipAddress, int port)
        {
            // Everything runs on a thread-pool task; the disconnect and the active-instance reset
            // happen in finally on every return path.
            return Task.Run(() =>
            {
                bool ok = false;
                int localConnId = 0;
                try
                {
                    // SDK 是 32 位 DLL，64 位进程下无法加载，直接中止。
                    if (!IsX86Process)
                    {
                        // Checked before any SDK call, because loading the 32-bit DLL into a
                        // 64-bit process fails with BadImageFormatException.
                        var archError = "容大条码秤SDK为32位动态库，当前收银机进程是64位，无法加载。"
                                        + "请将宿主程序改为 x86 目标平台后重试。";
                        _logger.Error(archError);
                        NotifyMessage(archError);
                        return false;
                    }

                    // Set before the SDK is touched so that OnUploadPluDataReceived can forward
                    // callbacks to this object; an upload started on another instance replaces it.
                    _activeUploadInstance = this;
                    // A registration failure is only logged; the package loop below still checks
                    // _isCancelTran itself.
                    try
                    {
                        // 注册取消回调：返回 true 时中断本次传输。
                        rtscaleSetIsCancelCallback(_isCancelCallback);
                    }
                    catch (Exception ex)
                    {
                        _logger.Warn(ex, "注册容大取消回调失败，将无法中断传输");
                    }

                    // ConnectScale loads SYSTEM.CFG, connects, and notifies the user itself on
                    // failure.
                    if (!ConnectScale(ipAddress, out localConnId))
                    {
                        return false;
                    }

                    var packages = BuildPluPackages();//分包：本地 PLU 文件里的商品按 MaxPluPerPackage 条一包分组，后面循环逐包下发
                    // Empty when no PLU file was found or none of its objects had a valid LFCODE;
                    // the connection is still closed in finally.
                    if (packages.Count == 0)
                    {
                        NotifyMessage("没有可下传的PLU数据");
                        return false;
                    }

                    _uploadProductCount = packages.Sum(x => x.Count);//统计需要下发的 PLU 总数
                    //重置上传计数器
                    _uploadedPluCount = 0;

                    //清空待更新价格表
                    _uploadedPrices.Clear();//把本次要下发的 PLU 价格先填入 _uploadedPrices，最后通过 UpDatePrice 写回秤
                    // Seeds the price table from the file; an LFCODE that appears twice keeps the
                    // price of its last occurrence.
                    foreach (var plu in packages.SelectMany(x => x))
                    {
                        _uploadedPrices[plu.LFCode] = plu.UnitPrice;
                    }

                    NotifyMessage("容大条码秤开始清空秤上PLU数据");
                    var ret = rtscaleClearPLUData(localConnId);//清空秤上原有的 PLU 数据，防止数据残留或冲突
                    // A failed clear is only logged, and the upload continues.
                    if (ret < 0)
                    {
                        _logger.Warn($"清空秤上PLU返回 {ret}");
                    }

                    //下发重量单位

                    DownloadWeightUnit(localConnId);

                    // Sent before the PLU packages, because each PLU's BarCode refers to this
                    // slot.
                    DownloadCustomBar(localConnId);

                    NotifyMessage("容大条码秤开始下传PLU");
                    //遍历每一个包，分批下发 PLU 数据到秤上
                    for (var i = 0; i < packages.Count; i++)
                    {
                        // Checked before every package, so a cancel takes effect between packages.
                        // Packages already sent stay on the scale, and finally still disconnects.
                        if (_isCancelTran)
                        {
                            NotifyMessage("容大条码秤传输已被取消");
                            return false;
                        }

                        var pluJson = JsonConvert.SerializeObject(packages[i], PluJsonSettings);
                        var packRet = rtscaleDownLoadPLU(localConnId, pluJson, i);
                        // The first failing package aborts the upload, leaving the earlier
                        // packages on the scale without hotkeys or the price update.
                        if (packRet < 0)
                        {
                            _logger.Error($"容大条码秤第 {i + 1}/{packages.Count} 包PLU下发失败，返回 {packRet}");
                            NotifyMessage($"容大条码秤第 {i + 1}/{packages.Count} 包PLU下发失败");
                            return false;
                        }

                        // The PLU download covers 0-90 percent: with 5 packages, progress goes 18,
                        // 36, 54, 72, 90. The final 100 follows hotkeys and prices.
                        NotifyProgress((int)(((i + 1) / (double)packages.Count) * 90));
                    }

                    // 下发热键
                    DownloadHotkey(localConnId);

                    // 批量下发价格（UpDatePrice 一次最多 36 条）
                    UpdatePrice(localConnId);

                    NotifyProgress(100);
                    // Only this path sets ok, so every caught exception results in false.
                    ok = true;
                    _logger.Info($"容大条码秤下传完成，共 {packages.Count} 包 / {_uploadProductCount} 条商品");
                }
                catch (DllNotFoundException dllEx)
                {
                    _logger.Error(dllEx, "容大条码秤加载 rtslabelscale.dll 失败：" + dllEx.Message);
                    NotifyMessage("容大条码秤加载SDK失败，请确认 rtslabelscale.dll 已随程序发布");
                }
                catch (BadImageFormatException badImgEx)
                {
                    _logger.Error(badImgEx, "容大条码秤SDK位数与进程不匹配（SDK 为 32 位）");
                    NotifyMessage("容大条码秤SDK位数与进程不匹配，请以 x86 运行宿主程序");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "容大条码秤下传发生异常：" + ex.Message);
                    NotifyMessage("容大条码秤下传异常：" + ex.Message);
                }
                finally
                {
                    try
                    {
                        // Disconnects only when a connection ID was obtained; the connid field
                        // keeps its last value.
                        if (localConnId != 0)
                        {
                            rtscaleDisConnect(localConnId);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Warn(ex, "容大条码秤断开连接异常");
                    }


                    // Clears the static reference only if no other upload has taken it over, so
                    // late callbacks are dropped instead of reaching a finished instance.
                    if (_activeUploadInstance == this)
                    {
                        _activeUploadInstance = null;
                    }
                }
                return ok;
            });
        }

        /// <summary>读本地 PLU 文件并分包；每包最多 <see cref="MaxPluPerPackage"/> 条。</summary>
        private List<List<RongDaPluModel>> BuildPluPackages()
        {
            var result = new List<List<RongDaPluModel>>();

            // ResolvePluFile has already notified the user when no file was found.
            var pluFile = ResolvePluFile();
            if (string.IsNullOrEmpty(pluFile))
            {
                return result;
            }

            var plus = ReadPluModels(pluFile);
            if (plus.Count == 0)
            {
                _logger.Warn("容大条码秤PLU数据文件没有有效商品：" + pluFile);
                NotifyMessage("容大条码秤PLU数据为空，请先在「上传商品」里生成PLU数据");
                return result;
            }

            //每包最多 MaxPluPerPackage 条PLU
            for (var i = 0; i < plus.Count; i += MaxPluPerPackage)
            {
                // Ten PLUs become packages of 4, 4 and 2; GetRange takes the remainder for the
                // last package.
                result.Add(plus.GetRange(i, Math.Min(MaxPluPerPackage, plus.Count - i)));
            }
            return result;
        }

        /// <summary>配置的 PLU 路径或历史默认文件，依次判断</summary>
        private string ResolvePluFile()
        {
            //优先配置的PLU数据文件，如果不存在再尝试默认的历史文件名
            var configured = PluFile;
            // PluFile is the configured path from the base class; when it does not exist, the
            // fixed name RongDa.txt under DataPath is tried.
            if (File.Exists(configured))
            {
                return configured;
            }

            var legacy = Path.Combine(DataPath, "RongDa.txt");
            if (File.Exists(legacy))
            {
                return legacy;
            }

            // Returns null, so BuildPluPackages and DownloadHotkey both stop without further
            // errors.
            _logger.Warn("未找到容大条码秤PLU数据文件：" + configured);
            NotifyMessage("未找到容大条码秤PLU数据文件：" + configured);
            return null;
        }

        /// <summary>按 JSON Lines 格式读 PLU（一行一条 PLU）</summary>
        private List<RongDaPluModel> ReadPluModels(string pluFile)
        {
            var result = new List<RongDaPluModel>();

            try
            {
                // Nulls in the file are ignored when reading, unlike PluJsonSettings, which
                // includes them when writing.
                var serializer = JsonSerializer.Create(new JsonSerializerSettings
                {
                    ContractResolver = new DefaultContractResolver(),
                    NullValueHandling = NullValueHandling.Ignore,
                    ObjectCreationHandling = ObjectCreationHandling.Replace
                });

                // FileShare.ReadWrite lets the file be read while another handle has it open for
                // writing. The reader detects a byte order mark and otherwise assumes UTF-8.
                using (var fs = new FileStream(pluFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var sr = new StreamReader(fs, Encoding.UTF8, true))
                using (var reader = new JsonTextReader(sr) { SupportMultipleContent = true })
                {
                    // SupportMultipleContent lets a single reader walk all the line-separated
                    // objects; tokens other than the start of an object are skipped.
                    while (reader.Read())
                    {
                        if (reader.TokenType != JsonToken.StartObject)
                        {
                            continue;
                        }
                        try
                        {
                            var plu = serializer.Deserialize<RongDaPluModel>(reader);
                            // Objects with LFCode 0 or less are logged and dropped, mirroring the
                            // check GeneratePLUFile made when writing.
                            if (plu != null && plu.LFCode > 0)
                            {
                                result.Add(plu);
                            }
                            else if (plu != null)
                            {
                                _logger.Warn("容大条码秤PLU数据缺少生鲜码，已跳过：" +
                                             JsonConvert.SerializeObject(plu, PluJsonSettings));
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.Warn(ex, "容大条码秤PLU数据中有一个对象解析失败，已跳过");
                            // Skip moves past the current token so reading can continue with the
                            // next object.
                            reader.Skip();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A read failure keeps the objects already collected and returns them.
                _logger.Error(ex, "读取容大条码秤PLU数据文件失败：" + pluFile);
                NotifyMessage("读取容大条码秤PLU数据文件失败：" + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// 下发重量单位表（编号 4 为 Kg）
        /// </summary>
        private void DownloadWeightUnit(int localConnId)
        {
            try
            {
                // Index 4 is "Kg", matching DefaultWeightUnit in every PLU; the same fixed JSON is
                // sent on each upload.
                const string unitJson =
                    "{\"WeightUnit0\":\"50g\",\"WeightUnit1\":\"g\"," +
                    "\"WeightUnit2\":\"10g\",\"WeightUnit3\":\"100g\"," +
                    "\"WeightUnit4\":\"Kg\",\"WeightUnit5\":\"Oz\"," +
                    "\"WeightUnit6\":\"LB\",\"WeightUnit7\":\"500g\"," +
                    "\"WeightUnit8\":\"600g\",\"WeightUnit9\":\"pcs(g)\"," +
                    "\"WeightUnit10\":\"pcs(kg)\",\"WeightUnit11\":\"pcs(oz)\"," +
                    "\"WeightUnit12\":\"pcs(Lb)\",\"WeightUnit24\":\"元\"}";

                var ret = rtscaleDownLoadWeightUnit(localConnId, unitJson);
                if (ret < 0)
                {
                    // A failure is only logged, and the upload continues.
                    _logger.Warn($"容大条码秤下发重量单位失败，返回 {ret}");
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "容大条码秤下发重量单位异常");
            }
        }

        /// <summary>
        /// 下发 PLU 热键表：读本地 PLU 文件重建热键分页（每页 84 键）后逐页下发。
        /// </summary>
        private void DownloadHotkey(int localConnId)
        {
            try
            {
                // Reads the PLU file again rather than the hotkey file from GenerateHotKeyFile, so
                // the keys come from the HotKey and LFCode stored in each PLU.
                var pluFile = ResolvePluFile();
                if (string.IsNullOrEmpty(pluFile) || !File.Exists(pluFile))
                {
                    return;
                }

                // Each PLU with a key is wrapped in a ScaleBarProductItem carrying its HotKey and
                // LFCode so BuildHotkeyPages can be reused; pName stays unset, so its log lines
                // show an empty name.
                var plus = ReadPluModels(pluFile)
                    .Where(m => m.HotKey > 0)
                    .Select(m => new ScaleBarProductItem
                    {
                        HotKey = m.HotKey.ToString(),
                        SteelyardCode = m.LFCode.ToString()
                    })
                    .ToList();

                //没有商品配置热键
                if (plus.Count == 0)
                {
                    return;
                }

                var pages = BuildHotkeyPages(plus);

                // All three pages are sent, including pages with no keys.
                for (var t = 0; t < pages.Length; t++)
                {
                    var ret = rtscaleDownLoadHotkey(localConnId, pages[t], t);
                    // Here any non-zero return counts as failure; it is logged, and the next page
                    // is still sent.
                    if (ret != 0)
                    {
                        _logger.Warn($"容大条码秤第 {t} 页热键下发失败，返回 {ret}");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "容大条码秤下发热键异常");
            }
        }

        /// <summary>
        /// 批量更新价格，每次最多 <see cref="MaxPricePerPackage"/> 条
        /// </summary>
        private void UpdatePrice(int localConnId)
        {
            try
            {
                // Empty only when no PLU was loaded; returning here avoids sending an empty array.
                if (_uploadedPrices.Count == 0)
                {
                    return;
                }

                var priceModels = _uploadedPrices
                    .Select(kv => new RongDaPriceModel { LFCode = kv.Key, UnitPrice = kv.Value })
                    .ToList();

                // 80 prices go out in chunks of 36, 36 and 8.
                for (var i = 0; i < priceModels.Count; i += MaxPricePerPackage)
                {
                    var chunk = priceModels.GetRange(i, Math.Min(MaxPricePerPackage, priceModels.Count - i));
                    var json = JsonConvert.SerializeObject(chunk, PluJsonSettings);
                    var ret = rtscaleUpDatePrice(localConnId, json);
                    // The first non-zero return stops the loop, so later chunks are not sent.
                    if (ret != 0)
                    {
                        _logger.Warn($"容大条码秤批量更新价格失败，返回 {ret}");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "容大条码秤批量更新价格异常");
            }
        }

        // ------------------------------------------------------------------
        // 连接秤
        // ------------------------------------------------------------------

        /// <summary>先加载配置文件再连接</summary>
        /// <remarks>rtscaleConnect 返回小于 0 表示失败。</remarks>
        private bool ConnectScale(string ip, out int localConnId)
        {
            // Assigned first because an out parameter must be set on every path, including the
            // catch.
            localConnId = 0;
            try
            {
                // ① 先确保 SYSTEM.CFG 存在并加载；此步失败不中止连接。
                var cfgPath = EnsureCfgFile();
                // A negative return from loading the config is logged, and the connection is
                // attempted anyway.
                var loadRet = rtscaleLoadIniFile(cfgPath);
                if (loadRet < 0)
                {
                    _logger.Warn($"容大条码秤加载配置文件 {cfgPath} 返回 {loadRet}，将按默认参数继续");
                }

                // ② 连接
                var ret = rtscaleConnect(ip, 0, ref localConnId);
                // Only a negative return counts as failure; zero and positive values are accepted.
                if (ret < 0)
                {
                    var msg = $"容大条码秤连接失败：{ip}，返回码 {ret}";
                    _logger.Error(msg);
                    NotifyMessage(msg);
                    return false;
                }

                // Stored in the instance field; Upload itself works with the local ID.
                connid = localConnId;
                _logger.Info($"容大条码秤连接成功：{ip}，connid={localConnId}");
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "容大条码秤连接异常：" + ex.Message);
                NotifyMessage("容大条码秤连接异常：" + ex.Message);
                return false;
            }
        }

        /// <summary>确保 SDK 目录下的 SYSTEM.CFG 存在（不存在则写一份默认的）</summary>
        private string EnsureCfgFile()
        {
            // Placed next to the SDK DLL under the application base directory.
            var cfgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DllDir, CfgFileName);
            // An existing file is never overwritten, so edits made to it are kept.
            if (File.Exists(cfgPath))
            {
                return cfgPath;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(cfgPath));

            var sb = new StringBuilder();
            sb.AppendLine("[Setting]");
            sb.AppendLine("DecimalDigits=2");
            // LfcodeLen is taken from MaxLfCodeLength so the scale configuration agrees with the
            // six-digit limit in ParseLfCode.
            sb.AppendLine($"LfcodeLen={MaxLfCodeLength}");
            sb.AppendLine();
            sb.AppendLine("[Function]");
            sb.AppendLine("isUseMessage2=0");
            sb.AppendLine("isShowRecomdays=0");
            sb.AppendLine("IsDownloadPLUName2UKR=0");
            // Written as ASCII, which covers every key and value above.
            File.WriteAllText(cfgPath, sb.ToString(), Encoding.ASCII);

            _logger.Info("已生成容大条码秤默认配置文件：" + cfgPath);
            return cfgPath;
        }

        // ------------------------------------------------------------------
        // 回调与辅助
        // ------------------------------------------------------------------

        /// <summary>静态入口</summary>
        private static void OnUploadPluDataReceived(int connid, string sResult, int iRecNO, int ACount)
        {
            try
            {
                // The volatile field is read once into a local so the null check and the call use
                // the same instance, even if Upload clears the field in between.
                var instance = _activeUploadInstance;
                instance?.uploadPluDataCallback(connid, sResult, iRecNO, ACount);
            }
            catch (Exception ex)
            {
                // Every exception from the forwarded call is caught here, so none propagates into
                // the native caller.
                _logger.Error(ex, "容大条码秤上传PLU回调异常(静态入口)");
            }
        }

        /// <summary>
        /// 取消回调：返回 true 即中断。
        /// _isCancelTran 是静态 volatile 字段，外部通过 CancelTransfer 置 true。
        /// </summary>
        private static bool GetIsCancelCallbackCore() => _isCancelTran;

        /// <summary>
        /// 秤上传 PLU 数据回调：每条回调一次，用于进度展示与本地存档。
        /// 回包是 PLU JSON。
        /// </summary>
        public void uploadPluDataCallback(int connid, string sResult, int iRecNO, int ACount)
        {
            try
            {
                // Blank results are ignored and not counted.
                if (string.IsNullOrWhiteSpace(sResult)) return;

                // Interlocked keeps the count exact if the SDK calls in from more than one thread.
                Interlocked.Increment(ref _uploadedPluCount);

                //记录从秤返回的 PLU JSON 里的价格，供后续 UpDatePrice 更新价格使用
                try
                {
                    // Prices reported back by the scale overwrite those seeded from the file for
                    // the same LFCODE. A parse failure is only logged at debug level, and the raw
                    // text is still archived.
                    var rebackPlu = JsonConvert.DeserializeObject<RongDaPluModel>(sResult);
                    if (rebackPlu != null && rebackPlu.LFCode > 0)
                        _uploadedPrices[rebackPlu.LFCode] = rebackPlu.UnitPrice;
                }
                catch (Exception ex)
                {
                    _logger.Debug(ex, "容大条码秤上传回调JSON解析失败：" + sResult);
                }

                //把回调里的原始 PLU JSON 追加写到本地 upload_plu.txt
                AppendToFile(Path.Combine(DataPath, "upload_plu.txt"), sResult);

                //根据回调序号更新上传进度
                if (ACount > 0)
                {
                    // Progress is capped at 99 so that only the end of Upload reports 100: record
                    // 50 of 200 gives 25, and record 200 of 200 gives 99.
                    NotifyProgress(Math.Min(99, (int)((iRecNO / (double)ACount) * 100)));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "容大条码秤上传PLU回调异常");
            }
        }

        /// <summary>请求取消当前传输；在下一包前检测到标记并中断</summary>
        public void CancelTransfer()
        {
            // The flag is static, so this affects the current upload whichever instance calls it;
            // Init resets it.
            _isCancelTran = true;
            _logger.Info("已请求中断容大条码秤传输");
        }

        /// <summary>追加写入文件（UTF-8）</summary>
        private void AppendToFile(string path, string content)
        {
            try
            {
                // Opens and closes the file on every call, appending one line; errors are only
                // logged.
                using (var sw = new StreamWriter(path, append: true, encoding: Encoding.UTF8))
                {
                    sw.WriteLine(content);
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "写入文件失败：" + path);
            }
        }

        /// <summary>把 value 限制在 [min, max] 区间</summary>
        private static int Clamp(int value, int min, int max)
        {
            // For example, Clamp(12000, -9999, 9999) returns 9999, and Clamp(5, -9999, 9999)
            // returns 5.
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        /// <summary>
        /// 用户可见的进度/状态消息：记录日志并转发给进度通知
        /// </summary>
        private void NotifyMessage(string message)
        {
            _logger.Info(message);
            // When IBarcodeProcess is null, the message is only logged.
            IBarcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(message));
        }

        /// <summary>
        /// Unlike messages, progress values are not logged.
        /// </summary>
        private void NotifyProgress(int progress) => IBarcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(progress));
    }
}
