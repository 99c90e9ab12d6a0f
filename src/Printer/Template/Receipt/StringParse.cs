using Printer.Template.Enums;
using Printer.Template.Receipt.Template;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Printer.Template.Receipt
{
    public class StringParse
    {
        /// <summary>
        /// 字符串内容处理截取
        /// </summary>
        /// <param name="content">待处理的内容</param>
        /// <param name="maxLength">最大截取长度</param>
        /// <param name="alignStyle">对齐方式</param>
        /// <param name="fontStyle">每行文字大小枚举</param>
        /// <param name="lineStyle">占位内容</param>
        /// <returns></returns>
        public static string ReplaceArgs(string content, int maxLength, AlignStyle alignStyle, FontStyle fontStyle, LineStyle lineStyle)
        {
            int length = 0;//不换行时,获取截取字符串长度
            var tuples = GetPrintStringLength(content, maxLength, fontStyle);
            length = tuples.Item1;
            List<string> strList = tuples.Item2;

            string result = string.Empty;//返回结果
            for (var index = 0; index < strList.Count; index++)
            {
                var item = strList[index];
                int len = GetPrintStringLength(item, fontStyle);
                var times = 0;

                // times turns a unit shortfall into a count of fill characters. Each fill
                // character is one unit wide in normal and tall fonts (times 2) and two units wide
                // in wide fonts (times 4).
                switch (fontStyle)
                {
                    case FontStyle.NomalFont://这几个倍数为2 的字体
                    case FontStyle.HeightBold:
                        times = 2;
                        break;
                    case FontStyle.WidthBold:
                    case FontStyle.W_H_Bold:
                        times = 4;//这几个倍数为4 的字体
                        break;
                    default:
                        times = 2;//默认初始化为2
                        break;
                }

                //条码截取以后可能长度不够 导致无法显示出来

                var loss = 0;
                string tainkuang = LineTemplate.ParseLineToString(lineStyle);
                switch (alignStyle)
                {
                    case AlignStyle.Left:
                        // Example: with maxLength 32 and NomalFont, item "总计12" has width 2+2+1+1
                        // = 6, so loss = (26*2)/2 = 26 fill characters after it. With W_H_Bold the
                        // width is 12 and loss = (20*2)/4 = 10 double-width fill characters, still
                        // 20 units.
                        loss = ((maxLength - len) * 2) / times;//计算占位长度 loss内容(本身算上中文的倍数了)
                        // Convert.ToChar requires the fill string to be exactly one character, or
                        // it throws. A negative loss, from a line wider than maxLength, adds no
                        // padding.
                        result = result + item + "".PadRight(loss < 0 ? 0 : loss, Convert.ToChar(tainkuang));//占位符填充
                        break;
                    case AlignStyle.Center:
                        // An odd shortfall puts the extra fill character on the right: loss 25
                        // gives 12 on the left and 13 on the right.
                        loss = ((maxLength - len) * 2) / times;//计算占位长度 loss内容(本身算上中文的倍数了)
                        result = result + "".PadLeft(loss < 0 ? 0 : (loss / 2), Convert.ToChar(tainkuang)) +
                            item +
                            "".PadRight(loss < 0 ? 0 : (Math.Ceiling((loss.ToDecimal() / 2)).ToInt()), Convert.ToChar(tainkuang));//占位符填充
                        break;
                    case AlignStyle.Right:
                        loss = ((maxLength - len) * 2) / times;//计算占位长度 loss内容(本身算上中文的倍数了)
                        result = result + "".PadLeft(loss < 0 ? 0 : loss, Convert.ToChar(tainkuang)) + item;//占位符填充
                        break;
                }

                if (index + 1 != strList.Count)
                {
                    result += Environment.NewLine;
                }
            }
            // Empty content yields no lines, so the result becomes a full line of fill characters:
            // maxLength 32 gives 32 of them in normal fonts and 16 in wide fonts. Any other empty
            // result, such as an unmatched alignStyle on a single line, is filled the same way.
            if (string.IsNullOrEmpty(result))
            {
                var times = 0;
                switch (fontStyle)
                {
                    case FontStyle.NomalFont:
                    case FontStyle.HeightBold:
                        times = 2;
                        break;
                    case FontStyle.W_H_Bold:
                    case FontStyle.WidthBold:
                        times = 4;
                        break;
                    default:
                        times = 2;
                        break;
                }
                string tainkuang = LineTemplate.ParseLineToString(lineStyle);
                result = "".PadRight(maxLength * 2 / times, Convert.ToChar(tainkuang));
            }
            return result;
        }
        /// <summary>
        /// Pads content to maxLength without splitting it. Text wider than maxLength gives a
        /// negative loss and comes back unpadded. This overload is reached only when isRightPad is
        /// passed explicitly.
        /// </summary>
        public static string ReplaceArgs(string content, int maxLength, AlignStyle alignStyle, FontStyle fontStyle, LineStyle lineStyle, bool isRightPad = true)
        {

            string result = string.Empty;
            int loss = 0;//占位计算
            var len = GetLength(content, maxLength, fontStyle);
            string tainkuang = LineTemplate.ParseLineToString(lineStyle);//占位符内容

            int times = 0;
            switch (fontStyle)
            {
                case FontStyle.NomalFont:
                case FontStyle.HeightBold:
                    times = 2;
                    break;
                case FontStyle.W_H_Bold:
                case FontStyle.WidthBold:
                    times = 4;
                    break;
                default:
                    times = 2;
                    break;
            }

            switch (alignStyle)
            {
                case AlignStyle.Left:

                    // With isRightPad false, left-aligned text gets no trailing fill, so nothing
                    // follows it on the line.
                    if (isRightPad)
                    {
                        loss = ((maxLength - len) * 2) / times;//计算占位长度 loss内容(本身算上中文的倍数了)
                        result = result + content + "".PadRight(loss < 0 ? 0 : loss, Convert.ToChar(tainkuang));//占位符填充
                    }
                    else
                    {
                        result = result + content;
                    }
                    break;
                case AlignStyle.Center:
                    loss = ((maxLength - len) * 2) / times;//计算占位长度 loss内容(本身算上中文的倍数了)
                    result = result + "".PadLeft(loss < 0 ? 0 : (loss / 2), Convert.ToChar(tainkuang)) +
                        content +
                        "".PadRight(loss < 0 ? 0 : (Math.Ceiling(loss.ToDecimal() / 2).ToInt()), Convert.ToChar(tainkuang));//占位符填充
                    break;
                case AlignStyle.Right:
                    loss = ((maxLength - len) * 2) / times;//计算占位长度 loss内容(本身算上中文的倍数了)
                    result = result + "".PadLeft(loss < 0 ? 0 : loss, Convert.ToChar(tainkuang)) + content;//占位符填充
                    break;
                // An unmatched alignStyle returns an empty string here, whereas the first overload
                // would fill the line.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the same total width as GetLength(str, fontStyle); maxLength does not affect the
        /// result. A null str throws on str.Length.
        /// </summary>
        public static int GetLength(string str, int maxLength, FontStyle fontStyle)
        {
            int len = 0;
            var strArr = new List<string>();
            var item = "";
            // Each character is tested on its own, so the pattern asks whether that one character
            // lies in the range. Everything from Greek capital alpha through the full-width forms
            // counts as double width, including CJK ideographs and also scripts such as Cyrillic.
            string ptn = @"^[\u0391-\uFFE5]+$";//解析英文和中文的
            for (int i = 0; i < str.Length; i++)
            {
                var itemStr = str[i].ToString();
                if (Regex.IsMatch(itemStr, ptn))//中文字符长度为2
                {
                    switch (fontStyle)
                    {
                        case FontStyle.NomalFont:
                        case FontStyle.HeightBold:
                            len += 2;
                            break;
                        case FontStyle.W_H_Bold:
                        case FontStyle.WidthBold://这些都为4
                            len += 4;
                            break;
                        default:
                            len += 2;
                            break;
                    }

                }
                else//英文、数字、空格、符号为1
                {
                    switch (fontStyle)
                    {
                        case FontStyle.NomalFont:
                        case FontStyle.HeightBold:
                            len += 1;
                            break;
                        case FontStyle.W_H_Bold:
                        case FontStyle.WidthBold:
                            len += 2;
                            break;
                        default:
                            len += 1;
                            break;
                    }

                }
                item = item + itemStr;

            }

            if (!string.IsNullOrEmpty(item))
            {
                strArr.Add(item);//最后为了保险起见 还是加进去吧
            }
            return len;
        }
        /// <summary>
        /// Width in half-width units. For example, "A中" is 1+2 = 3 in NomalFont and 2+4 = 6 in
        /// WidthBold.
        /// </summary>
        public static int GetLength(string str, FontStyle fontStyle)
        {

            int len = 0;
            string ptn = @"^[\u0391-\uFFE5]+$";//解析英文和中文的
            for (int i = 0; i < str.Length; i++)
            {
                var itemStr = str[i].ToString();
                if (Regex.IsMatch(itemStr, ptn))//中文字符长度为2
                {
                    switch (fontStyle)
                    {
                        case FontStyle.NomalFont:
                        case FontStyle.HeightBold:
                            len += 2;
                            break;
                        case FontStyle.W_H_Bold:
                        case FontStyle.WidthBold://这些都为4
                            len += 4;
                            break;
                        default:
                            len += 2;
                            break;
                    }

                }
                else//英文、数字、空格、符号为1
                {
                    switch (fontStyle)
                    {
                        case FontStyle.NomalFont:
                        case FontStyle.HeightBold:
                            len += 1;
                            break;
                        case FontStyle.W_H_Bold:
                        case FontStyle.WidthBold:
                            len += 2;
                            break;
                        default:
                            len += 1;
                            break;
                    }

                }


            }
            return len;

        }

        ///<summary>
        ///捕获换行的长度字符串
        ///</summary>
        ///<param name="str"></param>
        ///<param name="fontStyle"></param>
        ///<param name="maxLenght"></param>
        ///<returns></returns>
        public static int CaptureLineBreak(string str, FontStyle fontStyle, int maxLenght)
        {
            int len = 0;
            string ptn = @"^[\u0391-\uFFE5]+$";//解析英文和中文的
            for (int i = 0; i < str.Length; i++)
            {
                //先进行适用判断是否已经大于最大长度，小于仍继续
                if (maxLenght - 1 <= len)
                {
                    // With maxLenght 1 or less, the test passes at i = 0 and -1 is returned.
                    return i - 1;
                }

                //当判断小于时，走正常的计算字符出来
                var itemStr = str[i].ToString();
                if (Regex.IsMatch(itemStr, ptn))//中文字符长度为2
                {
                    switch (fontStyle)
                    {
                        case FontStyle.NomalFont:
                        case FontStyle.HeightBold:
                            len += 2;
                            break;
                        case FontStyle.W_H_Bold:
                        case FontStyle.WidthBold://这些都为4
                            len += 4;
                            break;
                        default:
                            len += 2;
                            break;
                    }

                }
                else//英文、数字、空格、符号为1
                {
                    switch (fontStyle)
                    {
                        case FontStyle.NomalFont:
                        case FontStyle.HeightBold:
                            len += 1;
                            break;
                        case FontStyle.W_H_Bold:
                        case FontStyle.WidthBold:
                            len += 2;
                            break;
                        default:
                            len += 1;
                            break;
                    }

                }
            }

            // A string that never reaches the limit is kept whole; an empty string gives -1.
            return str.Length - 1;
        }
        /// <summary>
        /// Greedily fills lines up to maxLength units. A character that lands exactly on maxLength
        /// closes the line including itself; one that would overshoot closes the line before it and
        /// starts the next. Example with maxLength 4 and NomalFont: "ab中c" gives "ab中" (1+1+2 = 4)
        /// and "c". The returned int is the width of the last, still open line, or 0 when the text
        /// ended exactly on a line end.
        /// </summary>
        private static Tuple<int, List<string>> GetPrintStringLength(string str, int maxLength, FontStyle fontStyle)
        {
            int len = 0;
            List<string> strArr = new List<string>();
            var item = "";
            string ptn = @"^[\u0391-\uFFE5]+$";//解析英文和中文的
            var times = 0;
            for (int i = 0; i < str.Length; i++)
            {
                var itemStr = str[i].ToString();
                // times here is the current character's own width in units: 1 or 2 from the font,
                // doubled for characters in the wide range.
                switch (fontStyle)
                {
                    case FontStyle.NomalFont:
                    case FontStyle.HeightBold:
                        times = 1;
                        break;
                    case FontStyle.WidthBold:
                    case FontStyle.W_H_Bold:
                        times = 2;
                        break;
                    default:
                        times = 1;
                        break;
                }
                if (Regex.IsMatch(itemStr, ptn))//中文字符长度为2
                {
                    times *= 2;
                }
                var ceng = len + times;
                if (ceng == maxLength)//正好等于
                {
                    item = item + itemStr;
                    strArr.Add(item);
                    item = "";
                    len = 0;
                }
                else if (ceng > maxLength)  //超出
                {
                    // If a single character is wider than maxLength while the current line is
                    // empty, an empty line is added before it.
                    strArr.Add(item);
                    item = itemStr;
                    len = times;
                }
                else  //小于
                {
                    item = item + itemStr;
                    len = ceng;
                }
            }
            if (!string.IsNullOrEmpty(item))
            {
                strArr.Add(item);//最后为了保险起见 还是加进去吧
            }
            //打印非枚举的长度，这是为了判断是否需要加行！！关键字：CPCL
            return new Tuple<int, List<string>>(len, strArr);
        }
        /// <summary>
        /// Same measure as GetLength(str, fontStyle); ReplaceArgs uses it to size each split line
        /// before padding.
        /// </summary>
        public static int GetPrintStringLength(string str, FontStyle fontStyle)
        {

            int len = 0;
            string ptn = @"^[\u0391-\uFFE5]+$";//解析英文和中文的
            for (int i = 0; i < str.Length; i++)
            {
                var itemStr = str[i].ToString();
                if (Regex.IsMatch(itemStr, ptn))//中文字符长度为2
                {
                    switch (fontStyle)
                    {
                        case FontStyle.NomalFont:
                        case FontStyle.HeightBold:
                            len += 2;
                            break;
                        case FontStyle.W_H_Bold:
                        case FontStyle.WidthBold://这些都为4
                            len += 4;
                            break;
                        default:
                            len += 2;
                            break;
                    }

                }
                else//英文、数字、空格、符号为1
                {
                    switch (fontStyle)
                    {
                        case FontStyle.NomalFont:
                        case FontStyle.HeightBold:
                            len += 1;
                            break;
                        case FontStyle.W_H_Bold:
                        case FontStyle.WidthBold:
                            len += 2;
                            break;
                        default:
                            len += 1;
                            break;
                    }

                }
            }
            return len;
        }

        /// <summary>
        /// Converts a width given in normal half-width characters into how many characters of the
        /// given kind fit, rounding down. From 32, this gives 32 normal ASCII, 16 wide-font ASCII
        /// or normal Chinese, and 8 wide-font Chinese. Font styles not listed keep a factor of 1.
        /// </summary>
        public static int GetCharCapacity(int lengthInAscIINormal, FontStyle fontStyle, bool isChinese)
        {
            var times = 1;
            switch (fontStyle)
            {
                case FontStyle.NomalFont:
                case FontStyle.HeightBold:
                    //一倍大小不需要处理
                    break;
                case FontStyle.WidthBold:
                case FontStyle.W_H_Bold:
                    times *= 2;
                    break;
            }
            if (isChinese)
            {
                times *= 2;
            }

            return lengthInAscIINormal / times;
        }

        /// <summary>
        /// 字符串转码方法，将数字转换为GBK
        /// 目前打印机支持GBK和UTF8的转换、在这不加{W、允许截取并且转码
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static Tuple<int, string> ParseNumber2Code(string content)
        {
            StringBuilder builder = new StringBuilder();
            int loss = 0;
            if (content.Length > 0)//先检查有没有值需要处理，
            {
                // An odd length sends its first character alone after "{B", so an even number of
                // characters remains to pair up.
                if (content.Length % 2 != 0)
                {
                    //如果是单数，说明第一个值为首值，需要编码为标准GBK
                    var key = content.Substring(0, 1);
                    content = content.Remove(0, 1);
                    builder.Append("{B").Append(key);
                    loss += 3;//因为是大于小于关系。所以只是相当于0和1，所个当个了
                }
                // For a single-character input nothing is left after the lead digit, so no "{C"
                // marker is written.
                if (content.Length > 1)
                {
                    builder.Append("{C");
                    loss += 2;
                }

                List<byte> dataArr = new List<byte>();
                while (content.Length > 1)
                {
                    var key = content.Substring(0, 2);
                    content = content.Remove(0, 2);
                    // A pair of digits becomes one byte from 0 to 99. A pair that does not parse
                    // as a number makes Convert.ToByte throw.
                    dataArr.Add(Convert.ToByte(key));
                    loss++;
                }
                // The bytes are turned back into characters with Encoding.Default, so the exact
                // characters produced depend on the runtime's default encoding.
                builder.Append(Encoding.Default.GetString(dataArr.ToArray()));
            }
            return new Tuple<int, string>(loss, builder.ToString());
        }
    }
}
