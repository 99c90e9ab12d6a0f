/*
 * LINQ-style helpers for null-tolerant emptiness checks, comma-joined text, dictionaries that keep
 * the first item per key, Guid-based distinct adds, and wrapping a List in an
 * ObservableCollection.
 */
using System.Collections.ObjectModel;

namespace System;

public static class CollectionExtensions
{
    /// <summary>
    /// null 或没有元素
    /// </summary>
    public static bool IsNullOrEmpty<T>(this IEnumerable<T> source) => source == null || !source.Any();

    /// <summary>
    /// 不为 null 且至少有一个元素
    /// </summary>
    public static bool IsNotNullAndEmpty<T>(this IEnumerable<T> source) => source != null && source.Any();

    /// <summary>
    /// 以逗号连接各项，每项前后加 quote（如 SQL 字符串值用 "'"）；null 为空字符串
    /// </summary>
    public static string ToCommaSeparatedString<T>(this IEnumerable<T> source, string quote = "") =>
        source == null ? string.Empty : string.Join(",", source.Select(o => quote + o + quote));

    /// <summary>
    /// 转为字典；键重复时保留第一项
    /// </summary>
    public static Dictionary<TKey, T> ToDictionaryUnique<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector) =>
        source.ToDictionaryUnique(keySelector, o => o);

    /// <summary>
    /// 转为字典；键重复时保留第一项
    /// </summary>
    public static Dictionary<TKey, TValue> ToDictionaryUnique<T, TKey, TValue>(this IEnumerable<T> source, Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
    {
        var result = new Dictionary<TKey, TValue>();
        foreach (var item in source)
        {
            // TryAdd ignores later items whose key is already present, so for keys [a, b, a] the
            // first a is kept. A null key still throws from the dictionary.
            result.TryAdd(keySelector(item), valueSelector(item));
        }
        return result;
    }

    /// <summary>
    /// 添加不重复项, 如果重复将不再添加, 然后返回添加状态
    /// </summary>
    public static bool TryAddDistinct<T>(this ICollection<T> collection, T item, Func<T, Guid> idSelector)
    {
        // Every call scans the whole collection and compares selected Guids, so adding n items
        // this way costs O(n²). Items count as duplicates only when their Guids are equal.
        if (collection.Any(x => idSelector(x) == idSelector(item)))
        {
            return false;
        }

        collection.Add(item);
        return true;
    }

    /// <summary>
    /// List转换为可观测集合
    /// </summary>
    public static ObservableCollection<T> ToObservableCollection<T>(this List<T> list)
    {
        if (list == null) return null;
        return new ObservableCollection<T>(list);
    }
}
