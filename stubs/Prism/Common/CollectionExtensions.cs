// Stand-in for Prism (Prism.Core): only the members this program calls.
namespace System.Collections.ObjectModel
{
    /// <summary>Prism's Collection&lt;T&gt; helper.</summary>
    public static class CollectionExtensions
    {
        /// <summary>Adds each item in order (one change notification per item) and returns the collection.</summary>
        public static Collection<T> AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
        {
            if (collection == null) throw new ArgumentNullException(nameof(collection));
            if (items == null) throw new ArgumentNullException(nameof(items));
            foreach (var item in items)
            {
                collection.Add(item);
            }
            return collection;
        }
    }
}
