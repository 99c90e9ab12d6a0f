/*
 * Formats decimals with the local currency symbol and puts the minus sign before the symbol. The
 * three variants differ only in decimal places.
 */
using Shared.Language.Strings;
using Shared.Util.Helper;

namespace System;

public static class MoneyFormatExtensions
{
    public static string TostringFormat(this decimal money)
    {
        // "0.00##" keeps two to four decimals, so 5 gives 5.00 and 1.23456 gives 1.2346. The other
        // variants allow 0–2 and 0–4 decimals.
        if (money >= 0)
            return Strings.LocalCurrencySymbol + money.ToString("0.00##");
        return "-" + Strings.LocalCurrencySymbol + Math.Abs(money).ToString("0.00##");
    }

    public static string DecimalTostringFormat(this decimal money)
    {
        if (money >= 0)
            return Strings.LocalCurrencySymbol + money.ToString("0.##");
        return "-" + Strings.LocalCurrencySymbol + Math.Abs(money).ToString("0.##");
    }

    public static string FormatCurrency(this decimal money)
    {
        if (money >= 0)
            return Strings.LocalCurrencySymbol + money.ToString("0.####");
        return "-" + Strings.LocalCurrencySymbol + Math.Abs(money).ToString("0.####");
    }
}
