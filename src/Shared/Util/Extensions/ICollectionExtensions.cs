/*
 * Small extension methods for ICollection<T>: an array copy taken while holding a lock on the
 * collection, and two guarded Add helpers.
 */
using System.Collections.Generic;

namespace Shared.Util.Extensions
{
    public static class ICollectionExtensions
    {
        /// <summary>
        ///  比ToArray方法高效率，列表为空时，返回一个长度为0的Array
        /// </summary>       
        public static T[] ToArray<T>(this ICollection<T> collection)
        {
            // A null collection returns null rather than an empty array, and an empty one returns
            // a new zero-length array.
            if (collection == null) return null;
            // Locking the collection keeps Count and CopyTo consistent only against other code
            // that also locks this same instance.
            lock (collection)
            {
                int count = collection.Count;
                if (count == 0)
                    return new T[0];
                T[] array = new T[count];
                collection.CopyTo(array, 0);
                return array;
            }
        }

        /// <summary>
        /// 添加元素到列表（如果不为空）
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="value"></param>
        /// <typeparam name="T"></typeparam>
        public static void AddIfNotNull<T>(this ICollection<T> collection, T value)
        {
            // For non-nullable value types this check never matches, so every value is added.
            if (value == null) return;

            collection.Add(value);
        }

        /// <summary>
        /// 添加元素到列表（如果条件为真）
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="condition">条件</param>
        /// <param name="value"></param>
        /// <typeparam name="T"></typeparam>
        public static void AddIf<T>(this ICollection<T> collection, bool condition, T value)
        {
            if (!condition) return;
            collection.Add(value);
        }
    }
}
