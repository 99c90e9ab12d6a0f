/*
 * Masks a phone number with four asterisks for display, and any exception returns the input
 * unchanged.
 */
using System;
using System.Linq;
using System.Text;

namespace Cashier.UIPro.Utils
{
    public class MoblieConvertHelper
    {
        public static string MobileReplace(string mobile)
        {
            try
            {
            


            // 处理null或空值情况
            if (string.IsNullOrEmpty(mobile))
                return "";

            // 检查是否已经替换过（返回原值避免二次处理）
            if (mobile.Contains("****"))
                return mobile;

            int length = mobile.Length;

            // 超短号码直接返回首字符+**
            if (length <= 4)
                return $"{mobile[0]}**";

                // 固定保留规则（针对大陆手机号）
                if (length == 11)
                    return mobile.Substring(0, 3) + "****" + mobile.Substring(7);

                // 通用处理逻辑
                int remaining = length - "****".Length;
                // Outside the 11-character case, the kept characters are split with the prefix
                // taking the ceiling. Length 8 gives remaining 4, prefix 2 and suffix 2
                // ("12****78"), and length 5 gives prefix 1 and suffix 0 ("1****"). Length 15
                // keeps only 3 and 4, so the result is shorter than the input.
                int prefixKeep = (int)Math.Min(Math.Ceiling(remaining / 2.0), 3);
                int suffixKeep = Math.Min(remaining - prefixKeep, 4);

                StringBuilder sb = new StringBuilder();

                if (prefixKeep > 0)
                    sb.Insert(0, mobile.Substring(0, prefixKeep));

                sb.Append("****");

                if (suffixKeep > 0)
                    sb.Append(mobile.Substring(length - suffixKeep));

                return sb.ToString();
            }
            catch (Exception)
            { return mobile; }
        }
    }
}
