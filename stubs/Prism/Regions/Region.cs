// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using Prism.Constants;
using Prism.Navigation;

namespace Prism.Regions
{
    /// <summary>
    /// A region: its views in the order added, each active or not. A view added is given the
    /// region's manager (RegionManager attached property), so regions inside it register there;
    /// a view removed loses it and, when IDestructible (or its view model is), is destroyed.
    /// </summary>
    internal class Region : IRegion
    {
        private readonly ObservableCollection<ItemMetadata> _items = new ObservableCollection<ItemMetadata>();
        private readonly ViewsCollection _views;
        private readonly ViewsCollection _activeViews;
        private string _name;

        internal Region()
        {
            _views = new ViewsCollection(_items, _ => true);
            _activeViews = new ViewsCollection(_items, m => m.IsActive);
            // Builds its own navigation service. Prism's Region resolves IRegionNavigationService
            // from the container the first time NavigationService is read, so a registered
            // replacement would be used there but not here.
            NavigationService = new RegionNavigationService(this);
        }

        public string Name
        {
            get => _name;
            set
            {
                if (_name != null && _name != value)
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Cannot change the region name once is set. The current region name is '{0}'.", _name));
                if (string.IsNullOrEmpty(value)) throw new ArgumentException("The region name cannot be null or empty.", nameof(value));
                _name = value;
            }
        }

        public virtual IViewsCollection Views => _views;

        public virtual IViewsCollection ActiveViews => _activeViews;

        public IRegionManager RegionManager { get; set; }

        public IRegionNavigationService NavigationService { get; set; }

        public IRegionManager Add(object view) => Add(view, null);

        public IRegionManager Add(object view, string viewName)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            if (_items.Any(m => ReferenceEquals(m.Item, view))) throw new InvalidOperationException(ErrorMessages.RegionViewExists);
            var metadata = new ItemMetadata(view);
            if (!string.IsNullOrEmpty(viewName))
            {
                if (_items.Any(m => m.Name == viewName))
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, ErrorMessages.RegionViewNameExists, viewName));
                metadata.Name = viewName;
            }
            if (view is DependencyObject dependencyObject)
                Regions.RegionManager.SetRegionManager(dependencyObject, RegionManager);
            _items.Add(metadata);
            return RegionManager;
        }

        public void Remove(object view)
        {
            ItemMetadata metadata = GetMetadataOrThrow(view);
            _items.Remove(metadata);
            if (view is DependencyObject dependencyObject && Regions.RegionManager.GetRegionManager(dependencyObject) == RegionManager)
                dependencyObject.ClearValue(Regions.RegionManager.RegionManagerProperty);
            Destroy(view);
        }

        public void RemoveAll()
        {
            foreach (object view in Views.ToList()) Remove(view);
        }

        public virtual void Activate(object view)
        {
            GetMetadataOrThrow(view).IsActive = true;
        }

        public virtual void Deactivate(object view)
        {
            GetMetadataOrThrow(view).IsActive = false;
        }

        public object GetView(string viewName)
        {
            if (string.IsNullOrEmpty(viewName)) throw new ArgumentException("The view name cannot be null or empty.", nameof(viewName));
            return _items.FirstOrDefault(m => m.Name == viewName)?.Item;
        }

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback) =>
            RequestNavigate(target, navigationCallback, null);

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters) =>
            NavigationService.RequestNavigate(target, navigationCallback, navigationParameters);

        private ItemMetadata GetMetadataOrThrow(object view)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            return _items.FirstOrDefault(m => ReferenceEquals(m.Item, view))
                ?? throw new ArgumentException(ErrorMessages.ViewNotInRegion, nameof(view));
        }

        /// <summary>
        /// Destroys the DataContext before the view, and only once when the view is its own
        /// DataContext. Prism destroys the view first and then its DataContext, and does it from a
        /// region behavior rather than inside Remove.
        /// </summary>
        private static void Destroy(object view)
        {
            if (view is FrameworkElement element && element.DataContext is IDestructible viewModel && !ReferenceEquals(viewModel, view))
                viewModel.Destroy();
            (view as IDestructible)?.Destroy();
        }
    }

    /// <summary>A region showing one view at a time: activating a view deactivates the active one (ContentControl hosts).</summary>
    internal sealed class SingleActiveRegion : Region
    {
        public override void Activate(object view)
        {
            object current = ActiveViews.FirstOrDefault();
            if (current != null && !ReferenceEquals(current, view) && Views.Contains(current)) base.Deactivate(current);
            base.Activate(view);
        }
    }

    /// <summary>A region where every view is active (ItemsControl hosts); views cannot be deactivated.</summary>
    internal sealed class AllActiveRegion : Region
    {
        public override IViewsCollection ActiveViews => Views;

        public override void Deactivate(object view)
        {
            throw new InvalidOperationException(ErrorMessages.DeactivateNotAllowed);
        }
    }
}
