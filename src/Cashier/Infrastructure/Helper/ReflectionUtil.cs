/*
 * Collects a model's public property values as text, keyed by property name and sorted by key; a
 * null model gives an empty dictionary. Names in ignorePropertyNames are skipped. Null values are
 * skipped only when ignoreValueNullOrEmptyItem is true, while empty string properties are skipped
 * whatever that flag says.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cashier.Infrastructure.Helper
{
    public static class ReflectionUtil
    {
        public static SortedDictionary<string, string> PropertiesToSortedDictionary(object model, bool ignoreValueNullOrEmptyItem = true, params string[] ignorePropertyNames)
        {
            SortedDictionary<string, string> sortedDictionary = new SortedDictionary<string, string>();
            if (model == null) return sortedDictionary;

            foreach (var p in model.GetType().GetProperties())
            {
                if (!ignorePropertyNames.Contains(p.Name))
                {

                    var value = p.GetValue(model, null);
                    if (ignoreValueNullOrEmptyItem && value == null)
                    {
                        continue;
                    }
                    if (p.PropertyType == typeof(string) && value != null && value.ToString() == "")
                    {
                        continue;
                    }
                    sortedDictionary.Add(p.Name, value.ToStringEx());
                }


            }
            return sortedDictionary;
        }
    }
}
