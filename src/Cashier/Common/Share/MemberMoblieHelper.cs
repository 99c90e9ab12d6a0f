/*
 * Masks a phone number or other member identifier by putting four asterisks in its middle. Null or
 * empty input gives an empty string. Any exception is logged and the input is returned unchanged.
 */
using System;
using System.Text;

namespace Cashier.Common.Share
{
    public class MemberMoblieHelper
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        public static string MobileReplace(string mobile)
        {
            try
            {
                if (string.IsNullOrEmpty(mobile))
                {
                    return "";
                }
                // Anything already containing "****" is returned as is, so masking twice changes
                // nothing.
                if (mobile.Contains("****"))
                {
                    return mobile;
                }

                int totalLength = mobile.Length;
                string starStr = "****";
                if (totalLength > 4)
                {
                    int reserveLength = totalLength - starStr.Length;
                    int firstPartLength;
                    int secondPartLength;

                    // An 11-character number keeps 3 leading and 4 trailing characters, for
                    // example "13812345678" becomes "138****5678".
                    if (totalLength == 11)
                    {
                        firstPartLength = 3;
                        secondPartLength = 4;
                    }
                    else
                    {
                        // Other lengths over 4: reserve = length − 4, first = min(ceil(reserve /
                        // 2), 3), and second = min(reserve − first, 4). For length 8: reserve 4,
                        // first 2, second 2, so "12345678" becomes "12****78". For length 5: first
                        // 1, second 0, giving "1****". For length 12, the middle characters beyond
                        // 3 + 4 are dropped.
                        firstPartLength = Math.Min(Math.Ceiling(reserveLength * 1.0 / 2).ToInts(), 3);
                        secondPartLength = Math.Min(reserveLength - firstPartLength, 4);
                    }

                    StringBuilder resultBuilder = new StringBuilder();


                    if (firstPartLength > 0)
                    {
                        resultBuilder.Insert(0, mobile.Substring(0, firstPartLength));
                    }
                    resultBuilder.Append(starStr);

                    if (secondPartLength > 0)
                    {
                        resultBuilder.Append(mobile.Substring(totalLength - secondPartLength));
                    }

                    return resultBuilder.ToString();
                }
                else
                {
                    // Lengths 1 to 4 keep only the first character, for example "1234" becomes
                    // "1**".
                    return $"{mobile[0]}**";
                }
            }
            catch (Exception e)
            {
                _logger.Error("处理会员信息隐藏时发生错误,错误原因：" + e.Message);
                return mobile;
            }
        }
    }
}
