/*
 * Reads the scale through the TuoLiDuoFreshStarDll native library instead of serial frames.
 * ConnectAsync opens no port: it runs the base Init and marks the scale connected.
 * GetWeightInternalAsync then fills a 32-byte buffer through read_standard_stdcall and passes the
 * buffer, with the call's return code, to ParseFreshWayData. Zero and tare only log whether the
 * library returned 0xF0.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Paramter.Connect;
using HardwareDevice.Common.Utils;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// 托利多FreshStar
    /// </summary>
    public class TuoLiDFreshStarScale : AbstractScaleProcessor
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        private bool _isConnected = false;
        public override bool IsConnected => _isConnected;

        private const int ItemLength = 16;
        const byte Successed = 0xF0;

        public TuoLiDFreshStarScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        public override void Zero()
        {
            // 0xF0 is the library's success code; any other value is logged as false and not
            // raised.
            bool success = TuoLiDuoFreshStarDll.send_zero_stdcall() == Successed;

            _logger.Debug($"置零结果<{success}>");
        }

        public override void Tare()
        {
            bool success = TuoLiDuoFreshStarDll.clear_tare_stdcall(new byte[10]) == Successed;

            _logger.Debug($"去皮结果<{success}>");
        }

        public override async Task<bool> ConnectAsync(SerialPortConnect config)
        {
            // Close does not clear _isConnected, so a ConnectAsync after Close returns true here
            // without calling Init again.
            if (IsConnected)
                return true;

            _logger.Info($"托利多FreshStar启动状态");

            await Init(config);

            // Connecting always succeeds; no library call checks the scale here.
            _isConnected = true;

            return true;
        }

        protected override async Task<ScaleWeightData> GetWeightInternalAsync()
        {
            if (!IsConnected)
                return ScaleResult.Error;

            try
            {
                Tuple<int, byte[]> dataValues = GetAllValue();


                if (dataValues.Item2 == null || !dataValues.Item2.Any())
                {
                    _logger.Warn($"托利多FreshStar未读取任何重量数据");
                    return ScaleResult.Error;
                }
               
                
                return ParseFreshWayData(dataValues.Item2, dataValues.Item1);
            }
            catch (Exception e)
            {
                _logger.Error($"托利多FreshStar解析重量异常" + e.Message);
                return ScaleResult.Error;
            }
        }

        /// <summary>
        /// 根据中称模块 00 00 2E 30 30 00 00 00 00 00 00 00 00 真实数据
        /// </summary>
        /// <param name="dataArray"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        public ScaleWeightData ParseFreshWayData(byte[] dataArray, int ret)
        {
            if (dataArray.Length < ItemLength)
            {
                return ScaleResult.Error;
            }

            // Bit 0 of byte 0 is the stability flag, and it takes priority over the return code.
            bool isStable = ((dataArray[0] & 0x01) == 1);
            WeightStatusNew status;
            // Bytes 1 to 7 are decoded as text in the system default encoding, then rounded to
            // three decimals.
            var weight = System.Text.Encoding.Default.GetString(dataArray, 1, 7).GetDecimal();
            weight = NumberUtil.RoundFixed(weight, 3);
            // When the reading is not stable, return code -1 gives Load, -2 gives OverLoad and
            // anything else gives UnWeight.
            if (isStable)
                status = WeightStatusNew.Stable;
            else if (ret == -1)
                status = WeightStatusNew.Load;
            else if (ret == -2)
                status = WeightStatusNew.OverLoad;
            else
                status = WeightStatusNew.UnWeight;

            return new ScaleWeightData() { Status = status, NetWeight = weight };
        }

        public override void Close()
        {
            // Only the base timer is stopped; no library close call is made.
            CloseTimer();

            _logger.Info($"托利多FreshStar关闭重量读取");
        }

        public bool Open()
        {
            return true;
        }

        /// <summary>
        /// 读秤信息
        /// </summary>
        /// <returns></returns>
        public Tuple<int, byte[]> GetAllValue()
        {
            // A new buffer is made for each read, so no data carries over between polls; its 32
            // bytes always pass the 16-byte length check.
            byte[] data = new byte[32];
            var result = TuoLiDuoFreshStarDll.read_standard_stdcall(data); //目前（202506）返回有效数据32个
            return new Tuple<int, byte[]>(Convert.ToInt32(result), data);
        }

        protected override Task SendGetWeightCmd()
        {
            // Nothing is sent; each poll calls the library directly.
            return Task.FromResult(0);
        }

        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes)
        { 
            // Readings come only from GetWeightInternalAsync, so this byte-frame parser returns an
            // error.
            return ScaleResult.Error;
        }
    }
}
