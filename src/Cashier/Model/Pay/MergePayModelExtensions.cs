using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cashier.Model.Pay;

/// <summary>
/// Totals over the rows of a combined payment. A blank or unreadable Amount counts as 0.
/// </summary>
public static class MergePayModelExtensions
{
    /// <summary>
    /// Sum of the amounts entered in every row.
    /// </summary>
    public static decimal GetAllAmount(this IEnumerable<MergePayModel> mergePayModels)
    {
        return mergePayModels.Sum(p => p.Amount.ToDecimal(0.0M, NumberStyles.Currency));
    }

    /// <summary>
    /// Sum of the rows that carry an amount, i.e. what the combined payment collects.
    /// </summary>
    public static decimal GetReceivedAmount(this IEnumerable<MergePayModel> mergePayModels)
    {
        return mergePayModels.Where(p => !string.IsNullOrWhiteSpace(p.Amount))
            .Sum(p => p.Amount.ToDecimal(0.0M, NumberStyles.Currency));
    }
}
