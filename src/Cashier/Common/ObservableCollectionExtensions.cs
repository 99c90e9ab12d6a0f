/*
 * Extension methods that give ObservableCollection List-style RemoveAll, Find and FindAll, all
 * built on LINQ over the collection.
 */
using System.Collections.ObjectModel;

namespace Cashier.Common;

public static class ObservableCollectionExtensions
{
    /// <summary>
    ///     根据条件删除满足条件的成员
    /// </summary>
    /// <typeparam name="T">成员类型</typeparam>
    /// <param name="collection">要操作的集合</param>
    /// <param name="predicate">判定删除的条件</param>
    public static void RemoveAll<T>(this ObservableCollection<T> collection, Func<T, bool> predicate)
    {
        // Matches are copied to a list first so the collection is not changed while it is being
        // enumerated. Each Remove then raises its own change notification.
        var listToRemove = collection.Where(predicate).ToList();
        foreach (var item in listToRemove) collection.Remove(item);
    }

    /// <summary>
    ///     第一个满足条件的成员；没有时为默认值（同 List.Find）
    /// </summary>
    public static T Find<T>(this ObservableCollection<T> collection, Predicate<T> match) =>
        collection.FirstOrDefault(o => match(o));

    /// <summary>
    ///     满足条件的全部成员（同 List.FindAll）
    /// </summary>
    public static List<T> FindAll<T>(this ObservableCollection<T> collection, Predicate<T> match) =>
        collection.Where(o => match(o)).ToList();
}
