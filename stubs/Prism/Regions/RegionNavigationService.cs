// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using Prism.Mvvm;
using Prism.Navigation.Regions;

namespace Prism.Regions
{
    /// <summary>Navigates one region and keeps its journal.</summary>
    public interface IRegionNavigationService
    {
        IRegion Region { get; }

        IRegionNavigationJournal Journal { get; }

        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    /// <summary>
    /// Navigation of a region, as Prism does it: the active views (and their view models) get
    /// OnNavigatedFrom; the target is an existing view of that name whose view model accepts it
    /// (IsNavigationTarget), else a new one resolved by its registered name and added; it is
    /// activated, recorded in the journal, and it and its view model get OnNavigatedTo; then the
    /// callback gets the result. A failure reaches the callback as a false result.
    /// </summary>
    internal sealed class RegionNavigationService : IRegionNavigationService
    {
        private readonly RegionNavigationJournal _journal;

        internal RegionNavigationService(IRegion region)
        {
            Region = region;
            _journal = new RegionNavigationJournal(this);
        }

        public IRegion Region { get; }

        public IRegionNavigationJournal Journal => _journal;

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            if (navigationCallback == null) throw new ArgumentNullException(nameof(navigationCallback));
            NavigationContext context = null;
            try
            {
                if (target == null) throw new ArgumentNullException(nameof(target));
                context = new NavigationContext(this, target, navigationParameters);
                object[] activeViews = Region.ActiveViews.ToArray();
                foreach (object activeView in activeViews)
                    MvvmHelpers.ViewAndViewModelAction<INavigationAware>(activeView, n => n.OnNavigatedFrom(context));

                object view = RegionNavigationContentLoader.LoadContent(Region, context);
                Region.Activate(view);

                var entry = new RegionNavigationJournalEntry { Uri = context.Uri, Parameters = context.Parameters };
                _journal.RecordNavigation(entry);

                MvvmHelpers.ViewAndViewModelAction<INavigationAware>(view, n => n.OnNavigatedTo(context));
                navigationCallback(new NavigationResult(context, true));
            }
            catch (Exception)
            {
                navigationCallback(new NavigationResult(context ?? new NavigationContext(this, target), false));
            }
        }
    }
}
