/*
 * Static string and value helpers for the cashier. They cover character-class checks on Regex
 * fields built once, phone, URL and COM-port parsing, and lenient int and decimal conversion with
 * defaults. They also format amounts, convert them to Chinese uppercase money text, and truncate
 * or split text by display width. Every width helper goes through IsChinese, so the single
 * RegexChineseChar pattern decides which characters count as two units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Cashier.Common.Util
{
    public class StringUtils
    {
        /// <summary>
        /// In .NET, \d matches any Unicode decimal digit, so full-width and other script digits
        /// pass as well as 0-9.
        /// </summary>
        public static readonly Regex RegexNumberOnly = new Regex("^\\d+$");//调用此方法开头的$与^不能省略
        public static readonly Regex RegexAlphaNumber = new Regex("^[\\da-zA-Z]+$");
        public static readonly Regex RegexAlpha = new Regex("^[a-zA-Z]+$");
        /// <summary>
        /// Matches exactly one character from U+0391 to U+FFE5. That span also covers Greek,
        /// Cyrillic, kana and fullwidth forms, and all of these count as Chinese for the width
        /// helpers.
        /// </summary>
        public static readonly Regex RegexChineseChar = new Regex("^[\u0391-\uffe5]$");

        /// <summary>
        /// 判断是否为纯数字
        /// </summary>
        /// <param name="value">待判断字符串</param>
        /// <returns>true：是纯数字；false：不是</returns>
        public static bool IsNumber(string value)
        {
            if (value.IsNullOrEmpty())
            {
                return false;
            }

            return RegexNumberOnly.IsMatch(value);
        }

        /// <summary>
        /// 判断是否为字母与数字混合
        /// </summary>
        /// <param name="value">待判断字符串</param>
        /// <returns>true：是字母与数字混合；false：不是</returns>
        public static bool IsAlphaNumber(string value)
        {
            if (value.IsNullOrEmpty())
            {
                return false;
            }

            return StringUtils.RegexAlphaNumber.IsMatch(value);
        }

        /// <summary>
        /// 判断是否为纯字母
        /// </summary>
        /// <param name="value">待判断字符串</param>
        /// <returns>true：是纯字母；false：不是</returns>
        public static bool IsAlpha(string value)
        {
            if (value.IsNullOrEmpty())
            {
                return false;
            }

            return StringUtils.RegexAlpha.IsMatch(value);
        }

        /// <summary>
        /// 判断是否为手机号码
        /// </summary>
        /// <param name="input">待判断字符串</param>
        /// <returns>true：是手机号码；false：不是</returns>
        public static bool IsMobilePhone(string input)
        {
            if (input.IsNullOrEmpty())
            {
                return false;
            }

            // Eleven digits: a leading 1, then a digit from 3 to 9, then nine more; 13812345678
            // matches, 12812345678 does not.
            var regex = new Regex("^1[3456789]\\d{9}$");
            return regex.IsMatch(input);
        }

        /// <summary>
        /// 判断是否为中文字符
        /// </summary>
        /// <param name="ch">待判断字符</param>
        /// <returns>true：是中文；false：不是</returns>
        public static bool IsChinese(char ch)
        {
            // The null character '\0' is rejected before the regex runs.
            if (ch == default(char))
            {
                return false;
            }

            return StringUtils.RegexChineseChar.IsMatch(ch.ToString());
        }

        /// <summary>
        /// 判断是否为大写字母
        /// </summary>
        /// <param name="ch">待判断字符</param>
        /// <returns>ture：是大写字母；false：不是</returns>
        public static bool IsAlphaUppercase(char ch)
        {
            return ch >= 'A' && ch <= 'Z'; //字符支持大小比较
        }

        /// <summary>
        /// 判断一个url是否为http或https开头
        /// </summary>
        /// <param name="value">网址字符串</param>
        /// <returns></returns>
        public static bool IsUrlLeading(string value)
        {
            return value != null && (value.StartsWith("http://") || value.StartsWith("https://"));
        }

        /// <summary>
        /// 判断一个url是否为微信的url地址
        /// 微信的付款码的格式为
        /// 13www  丶  wxpay://xx
        /// </summary>
        /// <param name="value">微信url字符串</param>
        /// <returns></returns>
        public static bool IsWechatUrl(string value)
        {
            return value != null && value.StartsWith("wxp://");
        }

        /// <summary>
        /// 检查多个字符串是否都为null或者空
        /// </summary>
        /// <param name="items">字符串</param>
        /// <returns></returns>
        public static bool IsAllNullOrEmpty(params string[] items)
        {
            // An empty argument list returns true because All holds vacuously; a null array
            // throws.
            return items.All((o) => o.IsNullOrEmpty());

        }

        /// <summary>
        /// 判断文件后缀名
        /// </summary>
        /// <param name="fileData"></param>
        /// <returns></returns>
        public static string GetFileSuffix(byte[] fileData)
        {
            // At least 10 bytes are needed because the JPEG check reads index 9. Checks run in the
            // order GIF, PNG, JFIF JPEG, BMP. PNG is matched on bytes 1-3 only, and a JPEG without
            // 'JFIF' at bytes 6-9, such as one with an Exif header, returns null.
            if (fileData == null || fileData.Length < 10) { return null; }

            if (fileData[0] == 'G' && fileData[1] == 'I' && fileData[2] == 'F')
            { return "GIF"; }
            else if (fileData[1] == 'P' && fileData[2] == 'N' && fileData[3] == 'G')
            { return "PNG"; }
            else if (fileData[6] == 'J' && fileData[7] == 'F' && fileData[8] == 'I' && fileData[9] == 'F')
            { return "JPG"; }
            else if (fileData[0] == 'B' && fileData[1] == 'M')
            { return "BMP"; }
            else
            { return null; }

        }
        /// <summary>
        /// 将字符串转换为小写的Int型，默认为0
        /// </summary>
        /// <param name="obj">字符串</param>
        /// <returns></returns>
        public static int GetInt(object obj)
        {
            return GetInt(obj, 0);
        }

        /// <summary>
        /// 格式转换(字符串转小写int)
        /// </summary>
        /// <param name="obj">字符串</param>
        /// <returns></returns>
        public static int GetInt(object obj, int defaulVale)
        {
            int _result = defaulVale;
            // A null obj parses the default's own text and so returns defaulVale; TryParse sets
            // _result to 0 on failure, hence the reassignment. For example, '42' gives 42, ' 7 '
            // gives 7 and '12.5' gives defaulVale.
            if (!int.TryParse(obj != null ? obj.ToString() : defaulVale.ToString(), out _result))
            {
                _result = defaulVale;
            }
            return _result;
        }

        /// <summary>
        /// 提取COM数字 返回对应的Int型
        /// </summary>
        /// <param name="obj">字符串</param>
        /// <returns></returns>
        public static int GetCom(object obj)
        {
            string strPortName = obj?.ToString(); // 确保不为 null
            if (string.IsNullOrWhiteSpace(strPortName))
            {
                return -1;
            }

            // 使用正则匹配 COM 后面的数字
            var match = Regex.Match(strPortName, @"^COM(\d+)$", RegexOptions.IgnoreCase);
            // The whole string must be COM followed by digits, ignoring case. 'COM3' gives 3 and
            // 'com12' gives 12, while 'COM3:' and 'COM' give -1; a number too large for int fails
            // TryParse and also gives -1.
            if (match.Success)
            {
                if (int.TryParse(match.Groups[1].Value, out int portNumber))
                {
                    return portNumber;
                }
            }

            return -1; // 不符合 COM[数字] 格式或数字非法
        }

        /// <summary>
        /// 格式转换 Decimal型,默认为0
        /// </summary>
        /// <param name="obj">字符串</param>
        /// <returns></returns>
        public static decimal GetDecimal(object obj)
        {
            return GetDecimal(obj, 0);
        }

        /// <summary>
        /// 格式转换 Decimal型
        /// </summary>
        /// <param name="obj">字符串</param>
        /// <returns></returns>
        public static decimal GetDecimal(object obj, decimal defaulVale)
        {
            decimal _result;
            // Parsing uses the current culture's number format; null or unparsable input returns
            // defaulVale.
            if (obj == null || !decimal.TryParse(obj.ToString(), out _result))
            {
                _result = defaulVale;
            }
            return _result;
        }

        /// <summary>
        /// 格式化金额，保留两位小数
        /// </summary>
        /// <param name="num">金额</param>
        /// <returns></returns>
        public static string FormatDataNoDigit(decimal num)
        {
            // '0.##' keeps at most two decimals and drops trailing zeros: 12.50 gives '12.5', 3.00
            // gives '3' and 1.236 gives '1.24'.
            return FormatData(num, "0.##");
        }

        /// <summary>
        /// 格式化金额
        /// </summary>
        /// <param name="num">金额</param>
        /// <param name="format">格式化规则</param>
        /// <returns></returns>
        public static string FormatData(decimal num, string format)
        {
            return num.ToString(format);
        }

        /// <summary>
        /// 金额转大写
        /// </summary>
        /// <param name="lowerMoney"></param>
        /// <returns></returns>
        public static string MoneyToUpper(decimal lowerMoney)
        {
            // The amount is first rounded to two decimals through FormatDataNoDigit and then
            // parsed back.
            lowerMoney = Convert.ToDecimal(StringUtils.FormatDataNoDigit(lowerMoney));
            // The custom format interleaves the digits with letter placeholders ('.0B0A' after the
            // point), and the inner regex strips redundant zeros and unit letters. The outer
            // replace then maps each remaining character through the lookup string by its code
            // minus 45. So '-' (45) becomes 负, '.' becomes 元, '0'-'9' become 零-玖, 'A' and 'B'
            // become 分 and 角, 'C'-'E' become 拾佰仟, and 'F'-'L' become the larger units from 万
            // upward.
            return Regex.Replace(
                Regex.Replace(lowerMoney.ToString("#L#E#D#C#K#E#D#C#J#E#D#C#I#E#D#C#H#E#D#C#G#E#D#C#F#E#D#C#.0B0A")
                    , @"((?<=-|^)[^1-9]*)|((?'z'0)[0A-E]*((?=[1-9])|(?'-z'(?=[F-L\.]|$))))|((?'b'[F-L])(?'z'0)[0A-L]*((?=[1-9])|(?'-z'(?=[\.]|$))))"
                    , "${b}${z}"), ".", m => "负元空零壹贰叁肆伍陆柒捌玖空空空空空空空分角拾佰仟万亿兆京垓秭穰"[m.Value[0] - 45].ToString());
        }

        /// <summary>
        /// 根据布尔类型获取成功或失败
        /// </summary>
        /// <param name="success"></param>
        /// <returns></returns>
        public static string GetResultDescription(bool success)
        {
            if (!success)
            {
                return "失败";
            }

            return "成功";
        }

        /// <summary>
        /// 根据UIE设定的UI长度去截断字符串
        /// </summary>
        /// <param name="originalText">原有的字符串</param>
        /// <param name="lengthDBCS">UIE设定的长度</param>
        /// <param name="upperWithOneHalf">大小写英文字母加一半长度，true表示加是按照每行显示准确显示</param>
        /// <returns></returns>
        public static string SubStringFontWidthFit(string originalText, int lengthDBCS, bool upperWithOneHalf = true)
        {
            // Null or empty input is returned unchanged.
            if (originalText.IsNullOrEmpty())
            {
                return originalText;
            }
            int count;
            decimal counter;
            StringBuilder resultText = new StringBuilder();

            counter = 0;            // 计算长度,双字节
            // The budget is counted in half-width units, so lengthDBCS 4 allows 8 units.
            count = lengthDBCS * 2; // 字符串的最大长度
            foreach (char ch in originalText)
            {//char.IsUpper(ch)大写可以这样判断
                // A Chinese character counts 2, A-Z counts 1.5 only when upperWithOneHalf is true,
                // and everything else counts 1. With lengthDBCS 2 (4 units), 'AB中' keeps 'AB': 1.5
                // + 1.5 = 3, and adding 2 would exceed 4.
                var widthChar = StringUtils.IsChinese(ch) ? 2 : (StringUtils.IsAlphaUppercase(ch) && upperWithOneHalf ? 1.5m : 1m);
                if (counter + widthChar > count)
                {
                    // Truncation stops at the first character that does not fit, even if later,
                    // narrower characters would.
                    break;
                }
                resultText.Append(ch);
                counter += widthChar;
            }

            return resultText.ToString();
        }

        /// <summary>
        /// 根据UIE设定的UI长度去截断字符串（中文长度算两个）
        /// </summary>
        /// <param name="originalText">原有的字符串</param>
        /// <param name="length">UIE设定的长度</param>
        /// <returns></returns>
        public static string SubStringChinese(string originalText, int length)
        {
            // Same as SubStringFontWidthFit, except that uppercase letters count 1.
            return SubStringFontWidthFit(originalText, length, false);
        }

        /// <summary>
        /// 计算Unicode下字符长度, 一个双字节的算两个长度单位
        /// </summary>
        /// <param name="str">要计算的字符串</param>
        /// <returns></returns>
        public static int GetLengthWithChineseDouble(string str)
        {
            if (str.IsNullOrEmpty())
            {
                return 0;
            }

            int result = 0; // 计算长度,双字节

            foreach (char ch in str)
            {
                // For example, 'a中b' gives 4.
                result += StringUtils.IsChinese(ch) ? 2 : 1;
            }

            return result;
        }

        /// <summary>
        /// 将字符串每指定长度(按双字节计算)分隔为字符串数组
        /// </summary>
        /// <param name="str">原始字符串</param>
        /// <param name="maxLength">每个字符串的最大长度</param>
        /// <returns></returns>
        public static string[] SplitByLengthWithChineseDouble(string str, int maxLength)
        {
            if (str.IsNullOrEmpty())
            {
                return Array.Empty<string>();
            }
            List<string> result = new List<string>();
            StringBuilder builder = new StringBuilder();
            int length = 0; // 计算长度,双字节

            foreach (char ch in str)
            {
                // Example with maxLength 3 and 'ab中c': 'ab' reaches 2, and 中 would make 4, so 'ab'
                // is emitted and 中 starts the next piece at 2. Then c brings it to exactly 3 and
                // '中c' is emitted, giving ['ab', '中c'].
                var singleStrLength = StringUtils.IsChinese(ch) ? 2 : 1;
                length += singleStrLength;
                // A character wider than maxLength still starts a piece: with maxLength 1, '中'
                // yields an empty first piece followed by '中'.
                if (length > maxLength)
                {
                    result.Add(builder.ToString());
                    builder.Clear();
                    builder.Append(ch);
                    length = singleStrLength;
                }
                else if (length == maxLength)
                {
                    builder.Append(ch);
                    result.Add(builder.ToString());
                    builder.Clear();
                    // Reset to 0 because the emitted piece was exactly full.
                    length = 0;
                }
                else
                {
                    builder.Append(ch);
                }
            }

            if (builder.Length > 0)
            {
                result.Add(builder.ToString());
            }

            return result.ToArray();
        }

        /// <summary>
        /// 去前或末尾指定字符，非破坏性，返回去除特定字符串的原材料新字符串
        /// </summary>
        /// <param name="source">原始字符串</param>
        /// <param name="checkString">检查的字符串</param>
        /// <param name="comparison">字符串对比的方式</param>
        /// <returns></returns>
        public static string RemoveIfEndsWith(string source, string checkString, StringComparison comparison = StringComparison.CurrentCulture)
        {
            // 1. 判空处理
            if (string.IsNullOrEmpty(source))
                return source;

            if (string.IsNullOrEmpty(checkString))
                return source;

            // 2. 判断是否以 checkString 结尾
            if (source.EndsWith(checkString, comparison))
            {
                // Only one trailing occurrence is removed: 'abcc' with 'c' gives 'abc'. The
                // default comparison is culture-sensitive.
                return source.Substring(0, source.Length - checkString.Length);
            }

            // 3. 不是结尾 → 返回原字符串
            return source;
        }

        /// <summary>
        /// 稍微复杂一点逻辑 检查当前名字是否匹配EC20重量尾数
        /// </summary>
        /// <param name="str">原始字符串</param>
        /// <returns></returns>
        public static bool IsRightWeightMatch(string str)
        {
            // True for a non-empty string made only of digits and hyphens, e.g. '12-345'; a null
            // str makes Regex.IsMatch throw.
            return Regex.IsMatch(str, @"^[\d-]+$");
        }
    }
}
