// Stand-in for Prism (Prism.Wpf): only the members this program calls.
namespace Prism.Regions
{
    /// <summary>The target and parameters of one past navigation.</summary>
    public interface IRegionNavigationJournalEntry
    {
        Uri Uri { get; set; }

        NavigationParameters Parameters { get; set; }
    }

    /// <summary>A region's navigation history.</summary>
    public interface IRegionNavigationJournal
    {
        bool CanGoBack { get; }

        /// <summary>The entry of the current view. While GoBack navigates it is still the entry being left.</summary>
        IRegionNavigationJournalEntry CurrentEntry { get; }

        /// <summary>Navigates again to the previous entry, with that entry's parameters.</summary>
        void GoBack();

        void Clear();
    }

    internal sealed class RegionNavigationJournalEntry : IRegionNavigationJournalEntry
    {
        public Uri Uri { get; set; }

        public NavigationParameters Parameters { get; set; }
    }

    internal sealed class RegionNavigationJournal : IRegionNavigationJournal
    {
        // The field names are read by reflection in the program's navigation logging.
        private readonly Stack<IRegionNavigationJournalEntry> backStack = new Stack<IRegionNavigationJournalEntry>();
        private readonly Stack<IRegionNavigationJournalEntry> forwardStack = new Stack<IRegionNavigationJournalEntry>();
        private readonly IRegionNavigationService _navigationTarget;
        private bool _isNavigatingInternal;

        internal RegionNavigationJournal(IRegionNavigationService navigationTarget)
        {
            _navigationTarget = navigationTarget;
        }

        public IRegionNavigationJournalEntry CurrentEntry { get; private set; }

        public bool CanGoBack => backStack.Count > 0;

        public void GoBack()
        {
            if (!CanGoBack) return;
            IRegionNavigationJournalEntry entry = backStack.Peek();
            InternalNavigate(entry, succeeded =>
            {
                if (!succeeded) return;
                if (CurrentEntry != null) forwardStack.Push(CurrentEntry);
                backStack.Pop();
                CurrentEntry = entry;
            });
        }

        public void Clear()
        {
            CurrentEntry = null;
            backStack.Clear();
            forwardStack.Clear();
        }

        /// <summary>Records a navigation made through the region (not one made by GoBack).</summary>
        internal void RecordNavigation(IRegionNavigationJournalEntry entry)
        {
            if (_isNavigatingInternal) return;
            if (CurrentEntry != null) backStack.Push(CurrentEntry);
            forwardStack.Clear();
            CurrentEntry = entry;
        }

        private void InternalNavigate(IRegionNavigationJournalEntry entry, Action<bool> callback)
        {
            _isNavigatingInternal = true;
            _navigationTarget.RequestNavigate(entry.Uri, result =>
            {
                _isNavigatingInternal = false;
                if (result.Result.HasValue) callback(result.Result.Value);
            }, entry.Parameters);
        }
    }
}
