// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Prism.Regions
{
    /// <summary>A view in a region, with its name and whether it is active.</summary>
    internal sealed class ItemMetadata
    {
        private bool _isActive;

        internal ItemMetadata(object item)
        {
            Item = item;
        }

        internal object Item { get; }

        internal string Name { get; set; }

        internal bool IsActive
        {
            get => _isActive;
            set
            {
                if (_isActive == value) return;
                _isActive = value;
                MetadataChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler MetadataChanged;
    }

    /// <summary>
    /// The views of a region's metadata list that pass a filter (all of them, or the active ones),
    /// in the order they were added, raising Add/Remove with indexes as the list changes.
    /// </summary>
    internal sealed class ViewsCollection : IViewsCollection
    {
        private readonly ObservableCollection<ItemMetadata> _source;
        private readonly Predicate<ItemMetadata> _filter;
        private readonly List<object> _items = new List<object>();

        internal ViewsCollection(ObservableCollection<ItemMetadata> source, Predicate<ItemMetadata> filter)
        {
            _source = source;
            _filter = filter;
            foreach (ItemMetadata metadata in source) metadata.MetadataChanged += OnMetadataChanged;
            _source.CollectionChanged += OnSourceChanged;
            Refresh();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public bool Contains(object value) => _items.Contains(value);

        public IEnumerator<object> GetEnumerator() => _items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (ItemMetadata metadata in e.OldItems) metadata.MetadataChanged -= OnMetadataChanged;
            if (e.NewItems != null)
                foreach (ItemMetadata metadata in e.NewItems) metadata.MetadataChanged += OnMetadataChanged;
            Refresh();
        }

        private void OnMetadataChanged(object sender, EventArgs e) => Refresh();

        private void Refresh()
        {
            // Views stay in the order they were added. Prism's ViewsCollection also sorts them, by
            // default by ViewSortHint attributes, which this stub ignores.
            List<object> wanted = _source.Where(m => _filter(m)).Select(m => m.Item).ToList();
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                object item = _items[i];
                if (wanted.Contains(item)) continue;
                _items.RemoveAt(i);
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, i));
            }
            for (int i = 0; i < wanted.Count; i++)
            {
                if (i < _items.Count && ReferenceEquals(_items[i], wanted[i])) continue;
                _items.Insert(i, wanted[i]);
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, wanted[i], i));
            }
        }
    }
}
