/*
 * Maps a payment sign string to an integer pay type: listed two-digit codes return fixed values,
 * and any other sign falls back to the calculated entry.
 */
using System;
using System.Collections.Generic;

namespace Cashier.Main.Converters;

// 支付方式映射器
public static class PayTypeConverter
{
    // 计算类在映射表里的键名（动态大于 21 的方式）
    private const string CalcKey = "__calc__";

    /// <summary>
    /// A null pmSign throws from the dictionary lookup. For example, "25" is not listed, so the
    /// calc entry builds "225" and converts it, while "abc" or "20" gives 0.
    /// </summary>
    public static int PayType(string pmSign)
    {
        // Listed entries ignore their argument; only the calc entry reads it.
        if (_map.TryGetValue(pmSign, out var fn))
            return fn(pmSign);
        // 未在表内的走“大于 21”计算
        return _map[CalcKey](pmSign);
    }

    // 默认映射表（主要关系）
    private static readonly IReadOnlyDictionary<string, Func<string, int>> _map = new Dictionary<string, Func<string, int>>
    {
        ["01"] = static _ => 0,
        ["02"] = static _ => 100,
        ["03"] = static _ => 97,
        ["04"] = static _ => 0,
        ["07"] = static _ => 0,
        ["08"] = static _ => 0,
        ["09"] = static _ => 98,
        ["10"] = static _ => 210,
        ["11"] = static _ => 95,
        ["12"] = static _ => 93,
        ["13"] = static _ => 94,
        ["16"] = static _ => 92,
        ["05"] = static _ => 0,

        // 与“当 pmSign 是数字且 >= 21”对应的计算项
        ["__calc__"] = static sign =>
            int.TryParse(sign, out var pm) && pm >= 21 ? $"2{pm}".ToInt() : 0
    };
}
