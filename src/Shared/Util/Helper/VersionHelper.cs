using System;

namespace Shared.Util.Helper
{
    /// <summary>
    /// 版本号工具类
    /// </summary>
    public static class VersionHelper
    {
        /// <summary>
        /// 单段版本号允许的最大长度（例如每段最多 3 位数字，如 “089”）
        /// </summary>
        private const int MaxVersionSectionLength = 3;

        /// <summary>
        /// 将版本名称（如 "v1.03.001" 或 "2.5.0"）转换为数字格式（如 "10003001"）
        /// </summary>
        /// <param name="versionName">原始版本名称，可带小写/大写 "v" 前缀，以点分隔</param>
        /// <returns>拼接后的整数版本号，如果未提供小数点则返回原始数值</returns>
        public static int GetVersionNum(string versionName)
        {
            // Blank input gives 0; "v" and dots are removed, so "2.5.0" gives 250 and "v1.03.001"
            // gives 103001. Non-digit text left over throws.
            if(string.IsNullOrWhiteSpace(versionName))return 0;
            // 去掉大小写 'v' 前缀和所有分隔点
            versionName = versionName.Replace("v", "").Replace("V", "").Replace(".", "");
            return Convert.ToInt32(versionName);
        }

        /// <summary>
        /// 将数字格式的版本号（如 "001003001"）转换回标准版本字符串（如 "v1.03.001"）
        /// </summary>
        /// <param name="numStr">数字格式的版本号字符串</param>
        /// <returns>格式化后的带 "v" 前缀的版本字符串，非法输入则返回空字符串</returns>
        public static string GetVersionStr(string numStr)
        {
            long versionNumber = 0;

            // 确保可以转换为长整型值，并且长度足以包含至少三段版本段，每段三位数
            long.TryParse(numStr, out versionNumber);
            // Needs at least ten digits; unparsable input becomes 0 and returns empty.
            if (versionNumber < 1000000000)
            {
                return "";
            }
            else
            {
                var numStrNew = versionNumber.ToString();
                // Only the last nine digits are used, as three 3-digit sections, e.g. "1001003001"
                // gives "v1.3.1"; higher digits are dropped.
                return  "v" + VerFormat(numStrNew.Substring(numStrNew.Length - MaxVersionSectionLength * 3, MaxVersionSectionLength)) + "." + VerFormat(numStrNew.Substring(numStrNew.Length - MaxVersionSectionLength * 2, MaxVersionSectionLength)) + "." + VerFormat(numStrNew.Substring(numStrNew.Length - MaxVersionSectionLength, MaxVersionSectionLength));
            }
        }

        /// <summary>
        /// 格式化单段字符，去除前导零，但至少保留一位数字
        /// </summary>
        /// <param name="str">单段数字字符串，如 "001" 或 "089"</param>
        /// <returns>去除前导零后的字符串，如 "1" 或 "89"</returns>
        private static string VerFormat(string str)
        {
            if (str.TrimStart('0').Length > 00)
            {
                return str.TrimStart('0');
            }
            else
            {
                return "0";
            }
        }
    }
}
