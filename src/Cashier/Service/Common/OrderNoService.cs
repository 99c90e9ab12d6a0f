/*
 * Builds order, shift and trade numbers for the POS. Order and shift numbers join four parts: the
 * date as yyMMdd, a business code, an eight-digit code, and a per-day serial persisted through
 * DictionaryService. The eight-digit code is derived from the tenant, store, POS, device and a
 * per-process random id. Trade numbers append a two-digit cycling counter, also persisted, to a
 * given business order number. Until ConfigDeviceId is called, a random per-process device id is
 * used, and a logged-in user must be present in Global.UserInfo.
 */
using Cashier.Common;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Common.Validation;
using Cashier.Model.Enums;
using Cashier.Service.Sys;
using Shared.Util.Helper;
using System;

namespace Cashier.Service.Common
{
    /// <summary>
    /// 订单服务
    /// </summary>
    /// <remarks>
    /// 提供订单号构造函数
    /// </remarks>
    public static class OrderNoService
    {
        /// <summary>
        /// Shared store for every persisted counter this class reads and updates.
        /// </summary>
        private static readonly DictionaryService _dictionaryService;

        /// <summary>
        /// 序列号重新循环累计的长度
        /// </summary>
        private static readonly int SerialLength = 4;

        /// <summary>
        /// Width of the trade-number suffix; the counter never exceeds 99, so the suffix always
        /// fits.
        /// </summary>
        private static readonly int TradeSerialLength = 2;

        /// <summary>
        /// 交易流水号持久化键名
        /// </summary>
        private const string TradeSerialKey = "sn_trade_serial";

        /// <summary>
        /// 班次子业务码（需同步修改）
        /// </summary>
        private const string ShiftBizCode = "66";

        /// <summary>
        /// 设备ID，用于生成单号
        /// </summary>
        private static string _deviceId;

        /// <summary>
        /// Random for each process, and used in place of the device id until ConfigDeviceId sets
        /// one.
        /// </summary>
        private static readonly string DefaultDeviceId;

        /// <summary>
        /// 该值不会进入数据库，为了防止初始店号和设备号相同的情况
        /// </summary>
        private static readonly string GlobalUniqueId;

        static OrderNoService()
        {
            _dictionaryService = new DictionaryService();
            DefaultDeviceId = Guid.NewGuid().ToString();
            GlobalUniqueId = RandomUtil.GetGuid();
        }

        public static void ConfigDeviceId(string deviceId)
        {
            _deviceId = deviceId;
        }

        /// <summary>
        /// 生成销售单号
        /// </summary>
        /// <returns></returns>
        public static string GenerateSaleOrderNo()
        {
            return GenerateOrderNo(TradeOrderType.Sale);
        }

        /// <summary>
        /// 生成班次单号
        /// </summary>
        /// <returns></returns>
        public static string GenerateShiftNo()
        {
            return GenerateOrderNo(ShiftBizCode);
        }

        /// <summary>
        /// 生成订单编号（YYMMDD+SA/SR(2)+CODE(8)+SN(4))
        /// </summary>
        /// <param name="tradeOrderType">操作类型</param>
        /// <returns></returns>
        /// <remarks>
        /// # 2023/08/11 之前版本规则：日期(YYMMDD) + 店号（若无则为设备号）后三位自增(3) + 设备号(1) 
        /// </remarks>
        public static string GenerateOrderNo(TradeOrderType tradeOrderType = TradeOrderType.Sale)
        {
            // Casts the enum to its integer and pads it to two digits, so a value of 1 becomes
            // "01"; a value of 100 or more gives three characters.
            var businessCode = ((int)tradeOrderType).ToString().PadLeft(2, '0');
            var date = DateTime.Today.ToString("yyMMdd");

            var serialNo = GenerateSerial(tradeOrderType, date);

            return GenerateOrderNoCore(businessCode, date, serialNo);
        }

        private static string GenerateOrderNoCore(string businessCode, string date, string serialNo)
        {
            // Requires Global.UserInfo to hold a LoginConfirmResultData carrying user info; the
            // cast throws otherwise.
            var userInfo = ((LoginConfirmResultData)Global.UserInfo).user_info;
            // Widths 4, 2, 5 and 6 cap each part. For example, store "001234" becomes 1234 and POS
            // "7" becomes 70.
            var storeHash = GetSubHashValue(userInfo.storeCode ?? "", 4);
            var posHash = GetSubHashValue(userInfo.posNo ?? "", 2);
            var deviceHash = GetSubHashValue(_deviceId ?? DefaultDeviceId, 5);
            var guidHash = GetSubHashValue(GlobalUniqueId, 6);

            // The parts are added as integers, not concatenated; a tenantCode that does not
            // convert to an integer counts as 0.
            var codeCore = userInfo.tenantCode.ToInt(0) + storeHash + posHash + deviceHash + guidHash;

            // Forces exactly eight characters. A sum of 123456 is padded to "12345600", while
            // 123456789 keeps its last eight digits, "23456789".
            var code = codeCore.ToString().PadRight(8, '0');
            if (code.Length > 8) code = code.Substring(code.Length - 8);

            // With a two-character business code and a four-digit serial, the result is 20
            // characters: 6 date, 2 business, 8 code, 4 serial.
            return $"{date}{businessCode}{code}{serialNo}";
        }

        /// <summary>
        /// Uses the same layout as the enum overload, but with a business code given by the caller,
        /// such as the shift code; its serial key gets no migration from an older key.
        /// </summary>
        public static string GenerateOrderNo(string businessCode)
        {
            var date = DateTime.Today.ToString("yyMMdd");
            var serialNo = GenerateSerial(businessCode, date);

            return GenerateOrderNoCore(businessCode, date, serialNo);
        }

        /// <summary>
        /// 为业务订单生成交易订单号（用于区分一个业务订单中分多次支付的情形）
        /// </summary>
        /// <param name="businessOrderNo">业务订单编号</param>
        /// <returns></returns>
        public static string GenerateTradeNo(string businessOrderNo)
        {
            Assert.NotNullAndEmpty(businessOrderNo, () => "businessOrderNo参数不能为空");

            var snString = _dictionaryService.GetConfigInt(TradeSerialKey);
            // Keeps the counter within 1 to 99. A stored 99 or a negative value restarts it, so 99
            // becomes 0 then 1, giving suffix "01", while a stored 5 gives "06".
            if (snString < 0 || snString >= 99) snString = 0;

            snString++;
            // The new value is saved before the number is returned, so each call uses up a number
            // whether or not the trade number is used.
            _dictionaryService.SaveConfig(TradeSerialKey, snString.ToString());

            var tradeNoSuffix = snString.ToString().PadLeft(TradeSerialLength, '0');
            return businessOrderNo + tradeNoSuffix;
        }

        /// <summary>
        /// 获取子哈希值
        /// </summary>
        /// <param name="rawString"></param>
        /// <returns></returns>
        private static int GetSubHashValue(string rawString, int subLength)
        {
            // Digit-only strings are used as they are; other strings are replaced by the absolute
            // value of their hash code. Leading zeros are then dropped.
            var value = NumberUtil.IsInteger(rawString) ? rawString : Math.Abs(rawString.GetHashCode()).ToString();
            value = value.TrimStart('0');

            string code;
            // Short values are padded with trailing zeros and long ones keep their rightmost
            // digits. For example, "12" at width 4 gives 1200, and "987654" at width 4 gives 7654.
            if (value.Length < subLength)
                code = value.PadRight(subLength, '0');
            else if (value.Length > subLength)
                code = value.Substring(value.Length - subLength);
            else
                code = value;

            return Math.Abs(code.ToInt(0));
        }

        private static string GenerateSerial(TradeOrderType orderType, string date)
        {
            // 如果当天序列号不存在，则复制旧格式数据库记录值
            var newSnKey = $"sn_{(int) orderType}_{date}";
            var snString = _dictionaryService.GetConfigValue(newSnKey);
            // Because the key includes the date, each day's serial starts under a fresh key. A
            // value stored under the older key without a date is moved to today's key once, and
            // the old key is deleted.
            if (string.IsNullOrEmpty(snString))
            {
                var oldSnKey = $"sn_{(int) orderType}";
                snString = _dictionaryService.GetConfigValue(oldSnKey);
                if (!string.IsNullOrEmpty(snString))
                {
                    _dictionaryService.SaveConfig(newSnKey, snString);
                    _dictionaryService.DeleteByKey(oldSnKey);
                }
            }
            return GenerateSerialCore(newSnKey, snString);
        }

        private static string GenerateSerialCore(string newSnKey, string snString)
        {
            // Adds a random step from RandomUtil.NextInt(1, 4) to the stored value, or to 0 when
            // nothing is stored, so serials rise by varying amounts. For example, a stored 41 plus
            // a step of 2 saves "43" and returns "0043". PadLeft never truncates, so values above
            // 9999 come back longer than four digits.
            var serialNo = !snString.IsNullOrEmpty() ? snString.ToInt(0) : 0;
            serialNo = serialNo + RandomUtil.NextInt(1, 4);
            var newSnString = serialNo.ToString();

            _dictionaryService.SaveConfig(newSnKey, newSnString);

            return newSnString.PadLeft(4, '0');
        }

        /// <summary>
        /// 生成SN
        /// </summary>
        /// <param name="businessCode"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string GenerateSerial(string businessCode, string date)
        {
            // The key uses the code string as given, so it matches the enum overload's key only
            // when the string equals the enum's integer without padding.
            var newSnKey = $"sn_{businessCode}_{date}";
            var snString = _dictionaryService.GetConfigValue(newSnKey);
            return GenerateSerialCore(newSnKey, snString);
        }
    }
}
