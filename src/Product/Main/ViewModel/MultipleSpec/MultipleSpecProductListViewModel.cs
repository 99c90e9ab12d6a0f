/*
 * Shows saved multi-spec links ten at a time and opens one in AddMultiSpecRelationView, either for
 * editing or read-only viewing. Reload resets to page one, replaces the list and publishes the
 * total count. It runs on each navigation to the view and whenever RefrashMultipleSpecListEvent
 * fires. QueryNextPage appends later pages, sharing pageNum and totalCount with Reload, so Reload
 * has to run first to set the total.
 */
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Model;
using Product.Model.Pack;
using Shared.Language.Strings;
using System.Collections.ObjectModel;

namespace Product.Main.ViewModel.MultipleSpec
{
    /// <summary>
    /// Multi-spec link list: pages through the saved multi-spec links and opens one for edit or view.
    /// </summary>
    public class MultipleSpecProductListViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly INavRegionManager _navRegionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IProductPackService _productPackService;

        /// <summary>
        /// pageNum counts from 1; totalCount is refilled by the service's out parameter on every
        /// fetch and bounds the paging.
        /// </summary>
        private int pageSize = 10;
        private int pageNum = 1;
        private int totalCount;

        public MultipleSpecProductListViewModel(INavRegionManager navRegionManager, IEventAggregator eventAggregator, IProductPackService productPackService)
        {
            _navRegionManager = navRegionManager;
            _eventAggregator = eventAggregator;
            _productPackService = productPackService;
            // Both commands go through OpenDetail; Edit passes true and View passes false, so the
            // detail page always gets opposite values for its two flags.
            EditCommand = new DelegateCommand<MultiSpecProductInfo>(info => OpenDetail(info, true));
            ViewCommand = new DelegateCommand<MultiSpecProductInfo>(info => OpenDetail(info, false));
            // AddMultiSpecRelationViewModel publishes this after a link was saved.
            _eventAggregator.GetEvent<RefrashMultipleSpecListEvent>().Subscribe(Reload);
        }

        private ObservableCollection<MultiSpecProductInfo> productSource = new ObservableCollection<MultiSpecProductInfo>();

        public ObservableCollection<MultiSpecProductInfo> ProductSource
        {
            get => productSource;
            set => SetProperty(ref productSource, value);
        }

        public DelegateCommand<MultiSpecProductInfo> EditCommand { get; }
        public DelegateCommand<MultiSpecProductInfo> ViewCommand { get; }

        private void OpenDetail(MultiSpecProductInfo info, bool isEdit)
        {
            // A null row parameter opens nothing.
            if (info == null) return;
            NavigationParameters paramet = new NavigationParameters();
            paramet.Add("isedit", isEdit);
            paramet.Add("isViewMultiSpecData", !isEdit);
            // The row is sent as JSON text, so the detail page receives a string rather than this
            // row object, and changes made there do not alter the row shown here until a reload.
            paramet.Add("jsondata", JsonConvert.SerializeObject(info));
            _navRegionManager.NavProductRegion("MaskHost_NoClose", Strings.MultiSpecRelation, "AddMultiSpecRelationView", "", "", paramet);
        }

        private void Reload()
        {
            pageNum = 1;
            // A new collection replaces the old one, dropping rows from earlier pages; SetProperty
            // raises the change so the list rebinds.
            ProductSource = new ObservableCollection<MultiSpecProductInfo>(_productPackService.GetAllMultiSpecInfos(out totalCount, pageSize, pageNum));
            // Publishes the full total, e.g. 23 links gives 23 even though only 10 rows are
            // loaded.
            _eventAggregator.GetEvent<RefrashMultipleSpecCountEvent>().Publish(totalCount);
        }

        /// <summary>
        /// Appends the next page once the list is scrolled to its end; stops when all rows are shown.
        /// </summary>
        public void QueryNextPage()
        {
            // With 23 links and 10 per page: Reload loads 10, then scrolling loads page 2 (20
            // rows) and page 3 (23 rows); after that 23 >= 23 stops. An empty list with a total of
            // 0 returns at once.
            if (ProductSource.Count >= totalCount) return;
            pageNum++;
            // The total is refreshed on each fetch, so a changed count on the service side moves
            // where paging stops.
            foreach (var item in _productPackService.GetAllMultiSpecInfos(out totalCount, pageSize, pageNum))
            {
                ProductSource.Add(item);
            }
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance when the view is navigated to again, and
        /// OnNavigatedTo reloads it, so the list is fresh on each visit.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext) => true;

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            Reload();
        }
    }
}
