/*
 * Reads a LongFei scale through native LongFei_Dll functions rather than through the serial
 * channel, which this class does not use. GetWeightInternalAsync fetches the reading as text
 * through GetAllValue, turns it into bytes and passes them to ResolveWeightData. That method
 * handles the limit markers, the stability code, and the net and tare weights split at 'P'. Zero,
 * Tare and OpenCashBox call the matching DLL functions and only log their results, and
 * SendGetWeightCmd does nothing because each read is a direct DLL call.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using HardwareDevice.Common.Attr;
using Printer.HardwareDevice.Device.Channel;
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using NLog;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// 龙飞电子秤
    /// 因开发者未提供串口通讯说明，仅提供了windos dll封装，所以只能依赖Dll实现
    /// </summary>
    [ClassType(GetDataType.Timer)]
    public class LongFei : AbstractScaleProcessor
    {
        private static readonly Encoding _encoding = Encoding.UTF8;
        private static readonly Logger _logger = LogManager.GetLogger("hardware");
        //上/下限
        private const string LongFeiUp = "┗━┛"; //上限-下限
        private const string LongFeiDown = "┏━┓"; //下限-上限

        /// <summary>
        /// Success code of the DLL calls; Tare logs only when it gets this value.
        /// </summary>
        private const int HS_OK = 240;
        private const int HS_ERROR = 255;
        /// <summary>
        /// Caps failed-read warnings at ten per instance; _currentCount only goes up, so later
        /// failures are silent.
        /// </summary>
        private const int MaxLog = 10;

        private int _currentCount;

        /// <summary>
        /// Buffer the DLL fills on each read; GetAllValue clears it first, and two overlapping
        /// reads would share it.
        /// </summary>
        StringBuilder getValue = new StringBuilder();
        

        /// <inheritdoc />
        public LongFei(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        /// <inheritdoc />
        public override void Zero()
        {
           var result = LongFei_Dll.send_zero();
           _logger.Info($"龙飞清零，结果：{result == 1}");
        }

        /// <inheritdoc />
        public override void Tare()
        {
            var msgValue = new StringBuilder(32);
            int result = LongFei_Dll.clear_tare(msgValue);
            if (HS_OK == result)
            {
                _logger.Info($"龙飞去皮成功，结果：{result},msg={msgValue}");
            }
        }

        /// <inheritdoc />
        public override void OpenCashBox()
        {
            var result = LongFei_Dll.OpenCashDrawerEx();
            _logger.Info($"龙飞开钱箱，结果：{result == HS_OK}");
        }

        /// <summary>
        /// Cuts a value to a fixed number of decimals through its text form and keeps trailing
        /// zeros. With scale 0 it formats to at most three decimals, so 1.23456 becomes 1.235
        /// rather than an integer.
        /// </summary>
        public decimal ToRound(decimal num, int scale)
        {
            string strData = string.Empty;
            if (scale == 0)
            {
                strData = num.ToString("0.###");
            }
            else
            {
                strData = Math.Round(num, scale, MidpointRounding.AwayFromZero).ToString();
                int pointIndex = strData.IndexOf(".");
                // Example, scale 3: 1.23456 rounds to 1.235, whose text is five characters, so
                // Substring keeps '1.235'. For 2 the text has no point, so it is formatted as
                // '2.000' instead.
                if (pointIndex == -1 || strData.Length < pointIndex + scale + 1)
                {
                    strData = string.Format("{0:F" + scale.ToString() + "}", num);
                }
                else
                {
                    var dotIndex = pointIndex;
                    if (scale != 0)
                    {
                        dotIndex = pointIndex + scale + 1;
                    }
                    strData = strData.Substring(0, dotIndex);
                }
            }
            decimal.TryParse(strData, out var htData); //标签可能会丢失小数点后面的0，如-1.00会装换成-1.如下，故做此转换
            // Text that fails to parse yields 0.
            return htData;
        }

        /// <inheritdoc />
        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes)
        {
            // Decoded with the system default code page; blank text counts as an empty reading,
            // not an error.
            var weightData = System.Text.Encoding.Default.GetString(weightDataBytes);
            if (string.IsNullOrWhiteSpace(weightData))
                return ScaleResult.EmptyWeight;
            // A limit marker anywhere in the text ends parsing and returns an empty weight with
            // Load, or with OverLoad for the other marker.
            if (weightData.Contains(LongFeiUp)) //上下限
            {
                var data = ScaleResult.EmptyWeight;
                data.Status = WeightStatusNew.Load;
                return data;
            }

            if (weightData.Contains(LongFeiDown))
            {
                var data = ScaleResult.EmptyWeight;
                data.Status = WeightStatusNew.OverLoad;
                return data;
            }

            if(weightData.Length < 16)
            {
                DebugLog("龙飞电子秤获取数据长度<16");
                return ScaleResult.EmptyWeight;
            }

            // 稳定性解析
            var stable = (weightData.Substring(0, 1)).GetInt();
            // 重量值解析
            string[] partials = weightData.Split('P');
            // 确保分割后的数据长度正确
            if (partials.Length != 2)
            {
                _logger.Warn("龙飞电子秤数据格式异常，无法解析: " + weightData);
                return ScaleResult.EmptyWeight;
            }

            var scaleData = new ScaleWeightData();
            // The net part is everything before 'P' except the leading stability digit, and the
            // tare is everything after it. Example: '1001.250P0000.100' gives code 1 (Stable), net
            // from '001.250' and tare from '0000.100'.
            string strData = partials[0].Substring(1);

            scaleData.NetWeight = ToRound(strData.GetDecimal(), 3);
            scaleData.TWeight = ToRound(partials[1].GetDecimal(), 3);
            var status = WeightStatusNew.UnWeight;
            // Codes 0 to 7 fall into pairs four apart: 0 and 4 Weighting, 1 and 5 Stable, 2, 3, 6
            // and 7 UnWeight; any other value is Error.
            switch (stable)
            {
                case 0:
                    status = WeightStatusNew.Weighting; //"秤体不稳定 未取零或去皮";
                    break;
                case 1:
                    status = WeightStatusNew.Stable; //"秤体稳定 已取零或去皮";
                    break;
                case 2:
                case 3:
                    status = WeightStatusNew.UnWeight; //"没有称到重量";
                    break;
                case 4:
                    status = WeightStatusNew.Weighting; //"秤体不稳定 未取零或去皮";
                    break;
                case 5:
                    status = WeightStatusNew.Stable; //"秤体稳定 已取零或去皮";
                    break;
                case 6:
                case 7:
                    status = WeightStatusNew.UnWeight; //"没有称到重量";
                    break;
                default:
                    status = WeightStatusNew.Error; //"错误";
                    break;
            }

            // A negative net weight overrides whatever the code gave with Load.
            if (scaleData.NetWeight < 0)
            {
                status = WeightStatusNew.Load;
            }

            scaleData.Status = status;
            return scaleData;
        }

        private void DebugLog(String msg)
        {
        }
        
        protected override async Task<ScaleWeightData> GetWeightInternalAsync()
        {
            var valueAll = GetAllValue();
            DebugLog("龙飞电子秤获取数据=" + valueAll);
            // An empty DLL result yields Error here, whereas ResolveWeightData reports blank text
            // as EmptyWeight.
            if(string.IsNullOrWhiteSpace(valueAll)){
                return ScaleResult.Error;
            }
            var bytes = _encoding.GetBytes(valueAll);
            return ResolveWeightData(bytes);
        }

        /// <inheritdoc />
        protected override Task SendGetWeightCmd()
        {
            return Task.FromResult(0);
        }

        private string GetAllValue()
        {
            getValue.Clear();
            int result = LongFei_Dll.read_standard_stdcall(getValue);
            // The text is returned even after a failed call, leaving ResolveWeightData to judge
            // its content.
            if (result != HS_OK && _currentCount < MaxLog)
            {
                _currentCount++;
                _logger.Warn($"龙飞电子秤取重失败,返回值={result}");
            }
            return getValue.ToString();
        }
    }
}
