/*
 * Drives a scale through static ZKytPosDll calls on a port chosen by COM number 1 to 8 at a fixed
 * 9600 baud. Each poll reads a text line into the shared _weightBuffer and cuts it at the first
 * character outside the expected weight alphabet. It then splits the text on spaces into a status
 * code, a net weight and an optional tare. ParseStatus turns the code and weight into a
 * WeightStatusNew. A failed read or parse raises _ps1xQueryTimes under _errorCountLock, and
 * reaching Ps1xMaxErrorTimes calls Close, which closes the DLL port and clears the connected flag
 * and counter.
 */
using HardwareDevice.EleScale.DataTransfer;
using NLog;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Paramter.Connect;
using System.Linq;
using System.Text;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// 中科英泰电子秤处理
    /// </summary>
    public class ZKytScale : AbstractScaleProcessor
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");
        private bool _isConnected;
        private int _ps1xQueryTimes;
        public override bool IsConnected => _isConnected;

        /// <summary>
        /// Reused by every call to GetAllValue, which clears it before each read.
        /// </summary>
        private readonly StringBuilder _weightBuffer = new StringBuilder(100); // 超大缓冲区

        public int Ps1xMaxErrorTimes { get; set; } = 15; // 允许连续失败的最大次数，超过则自动断开连接

        // 锁定在 _errorCountLock 对象上，而不是 _weightBuffer 上，避免死锁或异常逻辑
        private readonly object _errorCountLock = new();

        public ZKytScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {

        }
        public override void Zero()
        {
            // Zero and Tare treat only 240 as success and just log any other code.
            int result = ZKytPosDll.send_zero_stdcall();

            if (result != 240)
            {
                _logger.Info($"中科英泰清零失败或不支持，返回码: {result}");
            }
        }
        public override void Close()
        {
            CloseTimer();
            CloseConnect();
        }

        private void CloseConnect()
        {
            try
            {
                // The finally block clears the flag and the counter even when CloseADCom_stdcall
                // throws.
                ZKytPosDll.CloseADCom_stdcall();
                _logger.Info("中科英泰通信已关闭");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "中科英泰关闭通信时发生异常");
            }
            finally
            {
                lock (_errorCountLock)
                {
                    _isConnected = false;
                }
                lock (_errorCountLock)
                {
                    _ps1xQueryTimes = 0;
                }
            }
        }

        public override void OpenCashBox()
        {
            ZKytPosDll.OpenCashDrawerEx_stdcall();
            _logger.Info("中科英泰开钱箱指令已发送");
        }

        public override void Tare()
        {
            int result = ZKytPosDll.send_tare_stdcall(new StringBuilder());

            if (result != 240)
            {
                _logger.Info($"中科英泰去皮失败或不支持，返回码: {result}");
            }
        }



        public override async Task<bool> ConnectAsync(SerialPortConnect config)
        {
            try
            {
                if (IsConnected) { return true; }
                // Only COM1 to COM8 are accepted; config.BaudRate is ignored and 9600 is always
                // used.
                if (!TryParseComNumber(config.PortName, out uint com))
                {
                    _logger.Info("中科英泰端口名称无效，仅支持 COM1-COM8，当前: " + config.PortName);
                    return false;
                }

                // 固定使用 9600 波特率
                _isConnected = false;
                // This call returns a bool rather than the 240 code used elsewhere, and its value
                // becomes the method's return value.
                bool connected = ZKytPosDll.OpenADCom_stdcall(com, 9600u);

                if (connected)
                {
                    _logger.Info($"中科英泰连接成功：{config.PortName} (COM{com}), 波特率 {9600}");
                    // If Init throws, the catch returns false and _isConnected stays false.
                    await Init(config);
                    _isConnected = true;
                }
                else
                {
                    _logger.Info($"中科英泰连接失败：{config.PortName}:{9600}");
                }
                return connected;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "中科英泰连接过程中发生异常");
                return false;
            }
        }

        protected override async Task<ScaleWeightData> GetWeightInternalAsync()
        {
            if (!_isConnected)
            {
                return ScaleResult.Error;
            }

            // A non-240 read gives an empty string, which fails in ResolveData and is counted like
            // a parse error.
            string data = GetAllValue();
            var (success, response) = ResolveData(data);

            lock (_errorCountLock)
            {
                if (success)
                {
                    _ps1xQueryTimes = 0;
                }
                else
                {
                    _ps1xQueryTimes++;
                    if (_ps1xQueryTimes >= Ps1xMaxErrorTimes)
                    {
                        _logger.Info($"中科英泰连续 {Ps1xMaxErrorTimes} 次通信失败，自动断开连接");
                        // Close takes _errorCountLock again inside CloseConnect; Monitor locks are
                        // re-entrant, so the nested lock proceeds, and the counter ends at 0.
                        Close();
                        _ps1xQueryTimes = 0;
                    }
                    else
                    {
                        _logger.Info($"中科英泰通信异常，累计失败: {_ps1xQueryTimes}/{Ps1xMaxErrorTimes}");
                    }
                }
            }

            return response ?? ScaleResult.Error;
        }


        private string GetAllValue()
        {
            _weightBuffer.Clear(); // <--- 每次严格清空旧数据
            int result = ZKytPosDll.read_standard_stdcall(_weightBuffer);
            if (result == 240)
            {
                string data = _weightBuffer.ToString();

                // 1. 找到第一个不属于正常重量格式的字符的位置
                int cutIndex = -1;
                // Example: "3 811.937 0.149" followed by a control byte is cut just before that
                // byte; any character outside the set, including lowercase letters, ends the kept
                // text.
                for (int i = 0; i < data.Length; i++)
                {
                    if (!"0123456789 .-PNOT".Contains(data[i]))
                    { cutIndex = i; break; }
                }

                // 2. 只截取那一段，不拼接状态！
                string cleanData = cutIndex >= 0 ? data.Substring(0, cutIndex) : data;
                return cleanData.Trim(); // 确保没有多余的空格
            }
            else
            {
                _logger.Info($"中科英泰 read_standard_stdcall 返回错误码: {result}");
                return string.Empty;
            }
        }

        /// <summary>
        /// 解析中科英泰r_sc返回的数据
        /// </summary>
        /// <param name="param">重量字符串，例如 "512.462" 或 "3 811  .937  0  .149(末尾有空格)"</param>
        /// <returns>成功与否 + 解析后的数据对象</returns>
        private Tuple<bool, ScaleWeightData?> ResolveData(string param)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(param))
                    return Tuple.Create(false, ScaleResult.Error)!;

                // Empty entries are dropped, so a run of spaces acts as one separator.
                string[] tokens = param.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0)
                {
                    _logger.Info("中科英泰数据为空");
                    return Tuple.Create(false, ScaleResult.Error)!;
                }

                string firstToken = tokens[0];
                int status = 0;
                decimal netWeight = 0;

                // 首段为纯整数时即为状态码，重量在下一段
                if (int.TryParse(firstToken, out int parsedCode))
                {
                    // Example: "3 811.937 0.149" gives status 3, weight 811.937 from the second
                    // token and tare 0.149 from the third.
                    status = parsedCode;

                    // 此时必须验证后面是否存在重量数据
                    if (tokens.Length < 2)
                    {
                        return Tuple.Create(false, ScaleResult.Error)!;
                    }

                    // 只保留数字、小数点和负号
                    string weightStr = new string(tokens[1].Where(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
                    if (!decimal.TryParse(weightStr, out netWeight))
                    {
                        return Tuple.Create(false, ScaleResult.Error)!;
                    }
                }
                // 兼容粘连情况（如 "3811.937" 或 "3811.937  "，开头直接是数字）
                else if (firstToken.Length >= 5 && char.IsDigit(firstToken[0]))
                {
                    // Example: "3811.937 0.149" is not an integer, so its first digit 3 is the
                    // status, "811.937" the weight and the second token 0.149 the tare; a first
                    // token shorter than 5 characters, or one starting with '-', falls to the else
                    // branch.
                    status = firstToken[0] - '0'; // 取出首位作为稳定状态

                    // 剩下的作为重量
                    string weightPart = firstToken.Substring(1);

                    // 从末尾找到最后一个数字、小数点或负号的位置
                    int splitIndex = -1;
                    // Characters after the last digit, '.' or '-' are discarded; if there is none
                    // the read fails.
                    for (int i = weightPart.Length - 1; i >= 0; i--)
                    {
                        var ch = weightPart[i];
                        if (char.IsDigit(ch) || ch == '.' || ch == '-')
                        {
                            splitIndex = i;
                            break;
                        }
                    }

                    if (splitIndex < 0 || !decimal.TryParse(weightPart.Substring(0, splitIndex + 1), out netWeight))
                    {
                        return Tuple.Create(false, ScaleResult.Error)!;
                    }
                }
                else
                {
                    _logger.Info($"中科英泰首段无法识别: '{firstToken}'");
                    return Tuple.Create(false, ScaleResult.Error)!;
                }

                // 2. 【可选】尝试解析皮重（若有）
                decimal tareWeight = 0;
                if (tokens.Length >= 2)
                {
                    // 如果粘连解析成功，皮重在第2个元素；如果分开的，皮重在第3个元素
                    string? data = null;

                    if (!int.TryParse(firstToken, out _))
                    { data = tokens.Length >= 2 ? tokens[1] : null; }
                    else
                    {
                        data = tokens.Length >= 3 ? tokens[2] : null;
                    }

                    if (data != null)
                    {
                        // The tare filter drops '-', so tare is never negative, and an unparseable
                        // tare stays 0 because TryParse writes 0 on failure.
                        decimal.TryParse(new string(data.Where(c => char.IsDigit(c) || c == '.').ToArray()), out tareWeight);
                    }
                }

                // 3. 状态映射（统一规范）
                Enums.WeightStatusNew parsedStatus = ParseStatus(status, netWeight);

                var response = new ScaleWeightData
                {
                    NetWeight = netWeight,
                    TWeight = tareWeight,
                    Status = parsedStatus
                };
                return Tuple.Create(true, response)!;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"中科英泰解析重量数据异常，原始数据: '{param}'");
                return Tuple.Create(false, ScaleResult.Error)!;
            }
        }

        /// <summary>
        /// 解析状态码（含超量程/负载/有重量/无重量）
        /// </summary>
        /// <param name="status">状态码：-2超量程/-1负载/其他按净重量判断</param>
        /// <param name="netWeight">净重量（用于补充判断）</param>
        /// <returns>统一的称重状态枚举</returns>
        private Enums.WeightStatusNew ParseStatus(int status, decimal netWeight)
        {
            // Codes -2 and -1 can only come from the integer-first form, since the fused form
            // yields a single digit 0 to 9; every other code, including 0, is judged by weight
            // alone and never yields Weighting.
            switch (status)
            {
                case -2:
                    return Enums.WeightStatusNew.OverLoad;
                case -1:
                    return Enums.WeightStatusNew.Load;
                // Example: 0.004 gives UnWeight, while -0.010 or 0.005 gives Stable.
                default:
                    // 兜底：根据净重量绝对值补充判断
                    return Math.Abs(netWeight) < 0.005m ? Enums.WeightStatusNew.UnWeight : Enums.WeightStatusNew.Stable;
            }
        }


        /// <summary>
        /// TryParseComNumber - 从 portName 解析 COM 号码（不带异常）
        /// 输入: COM1-COM8
        /// 输出: 成功 = true 并 comNumber= 1-8，失败 = false
        /// </summary>
        public static bool TryParseComNumber(string portName, out uint comNumber)
        {
            comNumber = 6; // 默认 COM6

            // 验证输入不为空
            if (string.IsNullOrEmpty(portName))
                return false;

            // 验证以"COM"开头
            if (!portName.StartsWith("COM", StringComparison.OrdinalIgnoreCase))
                return false;

            // 尝试提取数字
            if (uint.TryParse(portName[3..], out uint result))
            {
                // 验证范围在1-8之间
                if (result >= 1 && result <= 8)
                {
                    // Outside 1 to 8, for example "COM9" or "COM0", false is returned and
                    // comNumber stays 6.
                    comNumber = result;
                    return true;
                }
            }

            return false;
        }

        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes) => throw new NotImplementedException("中科英泰使用 DLL 接口，不走字节解析流程");
        protected override Task SendGetWeightCmd() => throw new NotImplementedException("中科英泰由 DLL 内部轮询，无需主动发命令");
    }
}
