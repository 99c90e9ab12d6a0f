// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using Prism.Constants;

namespace Prism.Regions
{
    /// <summary>A region manager's regions. Looking them up first brings the hosts' regions up to date (RegionManager.UpdateRegions).</summary>
    internal sealed class RegionCollection : IRegionCollection
    {
        private readonly IRegionManager _owner;
        private readonly List<IRegion> _regions = new List<IRegion>();

        internal RegionCollection(IRegionManager owner)
        {
            _owner = owner;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public IRegion this[string regionName]
        {
            get
            {
                RegionManager.UpdateRegions();
                return GetRegionByName(regionName)
                    ?? throw new KeyNotFoundException(string.Format(CultureInfo.CurrentCulture, ErrorMessages.RegionNotFound, regionName));
            }
        }

        /// <summary>
        /// Unlike Prism's collection, Add and Remove do not first bring the hosts' regions up to
        /// date; only lookups and enumeration do.
        /// </summary>
        public void Add(IRegion region)
        {
            if (region == null) throw new ArgumentNullException(nameof(region));
            if (region.Name == null) throw new InvalidOperationException("The region name cannot be null or empty.");
            if (GetRegionByName(region.Name) != null)
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ErrorMessages.RegionNameExists, region.Name));
            _regions.Add(region);
            region.RegionManager = _owner;
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, region, _regions.Count - 1));
        }

        public bool Remove(string regionName)
        {
            IRegion region = GetRegionByName(regionName);
            if (region == null) return false;
            int index = _regions.IndexOf(region);
            _regions.RemoveAt(index);
            region.RegionManager = null;
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, region, index));
            return true;
        }

        public bool ContainsRegionWithName(string regionName)
        {
            RegionManager.UpdateRegions();
            return GetRegionByName(regionName) != null;
        }

        public IEnumerator<IRegion> GetEnumerator()
        {
            // Enumerates a copy, so regions may be added or removed during a loop. Prism's
            // collection enumerates its live list.
            RegionManager.UpdateRegions();
            return _regions.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private IRegion GetRegionByName(string regionName) => _regions.FirstOrDefault(r => r.Name == regionName);
    }
}
