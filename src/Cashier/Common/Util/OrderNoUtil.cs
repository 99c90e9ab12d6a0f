/*
 * Builds "LS" trace strings from a type code, the padded posNo, local time and six random digits;
 * the class carries an Obsolete attribute. GetTerminalTrace reuses GetOrderNo with dataType 1,
 * which drops posNo entirely.
 */
using Cashier.Common.Enums;
using Cashier.Common.Global;
using System;

namespace Cashier.Common.Util
{
    /// <summary>
    /// 生成订单Id Util
    /// </summary>
    [Obsolete("弃用")]
    public class OrderNoUtil
    {
        /// <summary>
        /// Shared System.Random, created on first use by GetRandom6Len.
        /// </summary>
        private static Random random = null;

        /// <summary>
        /// 生成订单Id
        /// </summary>
        /// <param name="orderType">0-正向订单  1-反向订单</param>
        /// <param name="dataType">0-订单 1-terminalTrace</param>
        /// <param name="isN7"></param>
        /// <returns></returns>
        public static string GetOrderNo(MiveDorSaleOrderType orderType = MiveDorSaleOrderType.Sale, int dataType = 0, bool isN7 = false)
        {
            string posNo = string.Empty;
            posNo = Global.Global.UserInfo?.user_info?.posNo ?? "";

            posNo = GetFixLenStr(posNo, 8);

            // Any non-zero dataType blanks posNo. The terminal trace is then LS + code + W + 12
            // time digits + 6 random digits = 23 characters, while dataType 0 adds 8 posNo
            // characters for 31.
            if (dataType != 0)
            {
                posNo = "";
            }

            // isN7 overrides orderType, and order types other than Return and Recharge keep XS.
            string typeCode = "XS";
            if (isN7)
            {
                typeCode = "N7";
            }
            else if (orderType == MiveDorSaleOrderType.Return)
            {
                typeCode = "TH";
            }
            else if (orderType == MiveDorSaleOrderType.Recharge)
            {
                typeCode = "CZ";
            }

            // posNo comes before the timestamp here, whereas OrderNoHelper.BuildTerminalTrace puts
            // it after.
            return "LS" + typeCode + "W" + posNo + DateTime.Now.ToString("yyMMddHHmmss") + GetRandom6Len();
        }

        /// <summary>
        /// 获取终端流水号
        /// </summary>
        /// <param name="orderType"></param>
        /// <param name="isN7"></param>
        /// <returns></returns>
        public static string GetTerminalTrace(MiveDorSaleOrderType orderType = MiveDorSaleOrderType.Sale, bool isN7 = false)
        {
            return GetOrderNo(orderType, 1, isN7);
        }

        /// <summary>
        /// Same rule as OrderNoHelper.GetFixLenStr: trims to len characters or left-pads with '0'.
        /// </summary>
        private static string GetFixLenStr(string str, int len)
        {
            if (str == null)
            {
                str = "";
            }

            if (len <= 0)
            {
                return "";
            }

            if (str.Length > len)
            {
                str = str.Substring(0, len);
            }
            else if (str.Length < len)
            {
                str = str.PadLeft(len, '0');
            }
            return str;
        }

        private static string GetRandom6Len()
        {
            if (random == null)
            {
                random = new Random();
            }

            // The upper bound is exclusive, so the result is always six digits.
            return random.Next(100000, 1000000).ToString();
        }
    }
}
