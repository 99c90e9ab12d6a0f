/*
 * Base class for barcode-scale drivers. Each subclass supplies its model, Init, PLU and hotkey
 * file generation, and Upload. DoUpload runs the shared sequence, one call at a time per instance:
 * drop invalid products, pad barcodes, report counts, check reachability for IP addresses, call
 * Init, generate the files, then upload. Progress goes to the caller's IBarcodeProcess and to the
 * log. File locations come from ScaleConfig for the model, and SavePluFile/SaveHotkeyFile
 * overwrite those files.
 */
using HardwareDevice.BarcodeScale;
using HardwareDevice.Common.Exceptions;
using HardwareDevice.Enums;
using System.IO;
using HardwareDevice.Extens;
using HardwareDevice.Interface;
using HardwareDevice.Model;
using NLog;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HardwareDevice.Factory.BarCode
{
    /// <summary>
    /// 秤基类
    /// </summary>
    public abstract class BarcodeScaleBase : IBarcodeScale
    {
        /// <summary>
        /// 静态日志对象
        /// </summary>
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        /// <summary>
        /// 最大条码长度 PLU条码通常是6位的
        /// </summary>
        public const int MaxBarCodeLength = 6;

        /// <summary>
        /// 斜杠
        /// </summary>
        public const string BACKSLASH = "\\";
        /// <summary>
        /// PLU文件名
        /// </summary>
        public const string PLU_FILE_NAME = "plu.txt";
        /// <summary>
        /// 热键文件名
        /// </summary>
        public const string HOTKEY_FILE_NAME = "hotkey.txt";

        /// <summary>
        /// 秤型号标识
        /// </summary>
        public abstract BarCodeScaleModel ScaleModel { get; }

        /// <summary>
        /// 检测dll和程序版本
        /// </summary>
        /// <returns></returns>
        public abstract bool CheckDll();

        /// <summary>
        ///  初始化 如sdk初始化
        /// </summary>
        /// <param name="scaleItem"></param>
        /// <param name="barcodeConfig"></param>
        public abstract void Init(BarcodeScaleItem scaleItem, BarcodeScaleRule barcodeConfig);

        /// <summary>
        /// 文件上传
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public abstract Task<bool> Upload(string ip, int port);

        /// <summary>
        /// 生成热键文件(热键设置文件格式)
        /// </summary>
        /// <param name="scaleProducts"></param>
        /// <param name="barcodeConfig"></param>
        public abstract Task<bool> GenerateHotKeyFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleRule barcodeConfig);

        /// <summary>
        /// 生成PLU文件（价格文件）
        /// </summary>
        /// <param name="scaleProducts"></param>
        /// <param name="barcodeScaleItem"></param>
        /// <param name="Rules"></param>
        public abstract Task<bool> GeneratePLUFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleItem barcodeScaleItem, BarcodeScaleRule Rules);

        /// <summary>
        /// 进度报告接口
        /// </summary>
        protected IBarcodeProcess IBarcodeProcess { get; private set; }

        /// <summary>
        /// 处理类总线程安全锁
        /// </summary>
        private readonly SemaphoreSlim _asyncLock = new(1, 1);

        /// <summary>
        /// 秤数据目录
        /// data
        /// 200s-logo
        /// plu.txt
        /// hotkey.txt
        /// </summary>
        public string DataPath => ScaleConfig.Instance.GetDataPath(ScaleModel);

        /// <summary>
        /// 秤端头SDK目录
        /// </summary>
        public virtual string SdkPath => ScaleConfig.Instance.GetBasePath(ScaleModel);
        /// <summary>
        /// PLU文件路径
        /// </summary>
        protected virtual string PluFile => Path.Combine(DataPath, PLU_FILE_NAME);

        /// <summary>
        /// 热键文件路径
        /// </summary>
        protected virtual string HotkeyFile => Path.Combine(DataPath, HOTKEY_FILE_NAME);
        /// <summary>
        /// 需要同步的文件，最好是SDK dll, 如data//200s-logo//1.jpg
        /// </summary>
        public virtual string[] SdkFiles { get; }

        /// <summary>
        /// 是否使用自定义端口 - 大华、融达
        /// </summary>
        public virtual bool IsUserPort => false;

        /// <summary>
        /// 执行统一的上传步骤
        /// 1.验证/预处理商品
        /// 2.校验ip
        /// 3.生成PLU文件
        /// 4.生成热键文件
        /// 5.上传
        /// </summary>
        /// <param name="scaleItem">秤信息</param>
        /// <param name="scaleProducts">商品集合 上传的全部商品集合</param>
        /// <param name="barcodeScaleRule">条码秤配置规则，如条码标识，条码规则，（温馨提示长度少于6位的条码秤会补0对齐【数字条码： 如877 规则认为是一个 000877的条码】）</param>
        /// <param name="barcodeProcess">执行过程通知，通常是UI界面 如转圈圈+文字提示</param>
        /// <returns>执行结果 商品数和校验后的商品数是不一致的</returns>
        public async Task<bool> DoUpload(BarcodeScaleItem scaleItem, List<ScaleBarProductItem>? scaleProducts, BarcodeScaleRule? barcodeScaleRule, IBarcodeProcess? barcodeProcess)
        {
            // This serializes DoUpload on this instance, since the shared IBarcodeProcess property
            // is replaced on every call. The semaphore is released in finally, or just below for
            // the one return that happens before the try.
            await _asyncLock.WaitAsync();

            IBarcodeProcess = barcodeProcess;
            if (scaleItem == null)
            {
                // This return is outside the try, so the finally block does not run: the lock is
                // released here by hand, and no "操作完成" notification is sent.
                _asyncLock.Release();
                return false;
            }
            string msg = string.Empty;
            try
            {
                string scaleTag = GetFriendlyTag(scaleItem);

                if (scaleProducts == null || !scaleProducts.Any())
                {
                    _logger.Info(scaleTag + "没有需要上传的商品");
                    return false;
                }
                if (barcodeScaleRule == null)
                {
                    msg = scaleTag + "条码秤规则未配置";
                    _logger.Info(msg);
                    barcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(msg));
                    return false;
                }
                var productSign = barcodeScaleRule.ProductSign;

                if (string.IsNullOrEmpty(productSign))
                {
                    msg = scaleTag + "条码标识未配置";
                    _logger.Info(msg);
                    barcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(msg));
                    return false;
                }
                // A barcode is rejected if it is empty, longer than 6, or exactly 6 characters
                // when the rule uses 5-digit codes. E.g. with ProductCodeLength 5, "12345" is kept
                // and "123456" is dropped.
                var badBarcodeItems = scaleProducts.Where(item => string.IsNullOrEmpty(item.ScaleBarCode)
                  || item.ScaleBarCode.Length > MaxBarCodeLength
                  || (barcodeScaleRule.ProductCodeLength == 5 && item.ScaleBarCode.Length == 6))
                  .ToList();
                var missingPluItems = scaleProducts.Where(item => string.IsNullOrWhiteSpace(item.SteelyardCode)).ToList();
                // Both lists hold the same objects taken from scaleProducts, so a product that
                // fails both checks counts once in the removal list and once in the invalid total.
                var toBeRemoved = badBarcodeItems.Union(missingPluItems).ToList();
                // 使用 RemoveAll 方法移除商品
                if (toBeRemoved.Any())
                {
                    // This changes the caller's list in place, and the generators later receive
                    // only the remaining items.
                    scaleProducts.RemoveAll(p => toBeRemoved.Contains(p));
                }
                //条码秤对齐
                if (barcodeScaleRule.ProductCodeLength == 6)
                {
                    // Padding happens only when the rule says 6 digits, e.g. "877" becomes
                    // "000877". Under a 5-digit rule, shorter codes are left as they are.
                    scaleProducts.ForEach(item =>
                    {
                        if (item.ScaleBarCode.Length < 6)
                        {
                            item.ScaleBarCode = item.ScaleBarCode.PadLeft(MaxBarCodeLength, '0');
                        }
                    });
                }
                // This is taken after removal, so it counts only the products that will actually
                // be written to the files.
                int validCount = scaleProducts.Count;

                //告诉前端我接下来的任务 如UI界面修改一下文本提示
                string summary = $"{scaleTag}条码标识：{productSign}, 校验成功的商品数：{validCount}, 无效商品总数：{toBeRemoved.Count}";
                barcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(summary));

                // A product with both faults appears in this report and in the PLU report below.
                if (badBarcodeItems.Any())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine($"以下 {badBarcodeItems.Count} 个商品由于条码不合法被拦截：");
                    foreach (var item in badBarcodeItems)
                    {
                        sb.AppendLine($"商品名称：{item.pName}，条码秤条码：{item.ScaleBarCode}");
                    }
                    _logger.Warn(sb.ToString());
                    barcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(sb.ToString()));
                }

                if (missingPluItems.Any())
                {
                    StringBuilder sb = new();
                    sb.AppendLine($"以下 {missingPluItems.Count} 个商品由于 PLU 为空被拦截：");
                    foreach (var item in missingPluItems)
                    {
                        sb.AppendLine($"商品名称：{item.pName}，条码秤条码：{item.ScaleBarCode}");
                    }
                    _logger.Warn(sb.ToString());
                    barcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(sb.ToString()));
                }

                //Ip地址才需要校验ping和连接 - 因为有些条码秤是USB连接的 - 虽然输入的是条码秤名字和appid key默认10001端口导致误认为Ip地址
                if (NetUtil.IsIp(scaleItem.IpAddress))
                {
                    // Non-IP values, such as device names for USB scales, skip this check and go
                    // straight to Init.
                    bool isIpAlive = await CheckPingOrClientConnect(scaleItem.IpAddress, scaleItem.Port);
                    if (!isIpAlive)
                    {
                        msg = scaleTag + "连接失败，请检查网络或客户端连接";
                        _logger.Info(msg);
                        barcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(msg));
                        return false;
                    }
                }
                // Init runs only after every validation and reachability check has passed, and
                // before either file is generated.
                this.Init(scaleItem, barcodeScaleRule);
                //生成价格档案文件\属性文件\图片文件 开始
                bool bPLU = await GeneratePLUFile(scaleProducts, scaleItem, barcodeScaleRule);
                msg = "生成PLU文件" + BoolToSuccessOrFailed(bPLU);
                barcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(msg));
                // The hotkey file is generated even when the PLU file failed. Only the PLU result
                // stops the upload; a hotkey failure is only reported.
                bool bHot = await GenerateHotKeyFile(scaleProducts, barcodeScaleRule);
                msg = "生成热键文件" + BoolToSuccessOrFailed(bHot);
                barcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(msg));
                if (!bPLU)
                {
                    return false;
                }

                bool bUpload = await Upload(scaleItem.IpAddress, scaleItem.Port);
                msg = scaleTag + "传秤" + BoolToSuccessOrFailed(bUpload);
                if (bUpload)
                {
                    //最后结果的察看就可以从完成来看
                    string numMsg = validCount > 0 ? $"{validCount}个" : "无";
                    msg += $"（{numMsg}商品更新）";
                    return true;
                }
                else
                {
                    barcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(msg));
                    return false;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the subclass steps end up here: they are logged, the message is
                // forwarded to the caller, and the result is false.
                _logger.Error(e, "传秤失败");
                barcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs(e.Message));
                return false;
            }
            finally
            {
                // This runs for every path inside the try, including the early validation returns,
                // so the caller always gets a 100% progress event before the lock is freed.
                barcodeProcess?.NotifyProcess(new BarCodeProgressEventArgs() { ProgressValue = 100, Message = "操作完成" });
                _asyncLock.Release();
            }
        }

        /// <summary>
        /// Gives the success or failure suffix added to the progress messages.
        /// </summary>
        public string BoolToSuccessOrFailed(bool value)
        {
            if (!value)
            {
                return "失败";
            }
            return "成功";
        }

        public string GetFriendlyTag(BarcodeScaleItem scaleItem)
        {
            string port = "";
            if (scaleItem.Port > 0)
            {
                port = $":{scaleItem.Port}";
            }
            return $"条码秤[{this.ScaleModel.GetDesc()} {scaleItem.IpAddress}{port}]";
        }
        /// <summary>
        /// 保存PLU文件
        /// </summary>
        /// <param name="content"></param>
        protected void SavePluFile(string content, Encoding encoding)
        {
            // Writes to DataPath/plu.txt unless a subclass overrides PluFile.
            SaveFileInternal(PluFile, content, encoding);
        }

        /// <summary>
        /// 保存热键文件
        /// </summary>
        /// <param name="content"></param>
        protected void SaveHotkeyFile(string content, Encoding encoding)
        {
            // Writes to DataPath/hotkey.txt unless a subclass overrides HotkeyFile.
            SaveFileInternal(HotkeyFile, content, encoding);
        }

        /// <summary>
        /// 写入文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="content"></param>
        private static void SaveFileInternal(string filePath, string content, Encoding encoding)
        {
            using StreamWriter sw = new(filePath, false, encoding);
            // The writer was opened with append set to false, so any existing file content is
            // replaced.
            sw.Write(content);
            sw.Flush();
            sw.Close();
        }

        /// <summary>
        /// Runs on the thread pool because both probes block. A TCP connect is tried only when the
        /// subclass enables IsUserPort and the port is positive; otherwise the check is a ping with
        /// a 1-second timeout.
        /// </summary>
        public Task<bool> CheckPingOrClientConnect(string ip, int port)
        {
            return Task.Run(() =>
            {
                if (IsUserPort && port > 0)
                {
                    return SocketHelper.CheckSocketConnect(ip, port);
                }
                return NetUtil.Ping(ip, 1);
            });
        }
    }
}
