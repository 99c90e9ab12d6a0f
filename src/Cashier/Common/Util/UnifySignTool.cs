/*
 * Adds signing fields to a request dictionary in place and returns the same instance. The mode
 * depends on PosInfo. If PosInfo.Token and TerminalNo are both set, sign_type is "2" and
 * terminal_no is used. Otherwise sign_type is "4", pos_no is used, and PosInfo.PosToken is passed
 * to the signer. key_sign is computed last, over every field already present.
 */
using Cashier.Common.Config;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cashier.Common.Util
{
    public class UnifySignTool
    {
        [Obsolete("禁止使用该签名方式，后面需要逐步替换到签名工具类中")]
        public static Dictionary<string, string> UnifyAddSign(Dictionary<string, string> dic)
        {
            // Add throws ArgumentException if the input holds sign_type without terminal_no.
            // key_sign must also be absent, so the same dictionary cannot be signed twice.
            if (!dic.Keys.Contains("terminal_no"))
            {
                dic.Add("sign_type", "2");
            }
            string sign = "";
            if (string.IsNullOrEmpty(PosInfo.Token) || string.IsNullOrEmpty(PosInfo.TerminalNo))
            {
                sign = PosInfo.PosToken;
                dic["sign_type"] = "4";
                //移除字段
                if (dic.Keys.Contains("terminal_no"))
                {
                    dic.Remove("terminal_no");
                }
                if (!dic.Keys.Contains("pos_no"))
                {
                    dic.Add("pos_no", PosInfo.PosNo);
                }
                dic["pos_no"] = PosInfo.PosNo;
            }
            else
            {
                sign = PosInfo.Token;
                dic["sign_type"] = "2";
                //移除字段
                if (dic.Keys.Contains("pos_no"))
                {
                    dic.Remove("pos_no");
                }
                if (!dic.Keys.Contains("terminal_no"))
                {
                    dic.Add("terminal_no", PosInfo.TerminalNo);
                }
                dic["terminal_no"] = PosInfo.TerminalNo;
            }
            dic.Add("key_sign", KeySignUtil.KeySign(dic, sign));
            return dic;
        }
    }
}
