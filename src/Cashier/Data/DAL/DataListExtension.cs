/*
 * Gives any IList a Find that returns the first element matching the predicate, or default when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cashier.Data.DAL;

internal static class DataListExtension
{
    public static T? Find<T>(this IList<T> list, Predicate<T> match)
    {
        if (list is List<T> concreteList)
        {
            return concreteList.Find(match);
        }
        else
        {
            // Other IList types are copied to an array before searching.
            return list.ToArray().FirstOrDefault(e => match(e));
        }
    }
}
