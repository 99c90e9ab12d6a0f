/*
 * Shows a paged ranking of product categories by net sales for the date range and category level
 * passed on navigation. OnNavigatedTo deserializes TopModel and awaits QueryVolumeData. On first
 * load, that method takes the level from TopModel, resets paging through Clear and calls
 * QueryCategoryVolumeData. When the list is scrolled near its bottom, _pageNum goes up and
 * QueryNextPage fetches the next page for the level stored in DataModel.CategoryLevel. Rows are
 * numbered from _num, which runs on across pages until Clear resets it.
 */
using Cashier.Common.Helper;
using Cashier.Main.Models;
using Cashier.Service.Interface;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Regions;
using Shared.Model.Request;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Cashier.Main.ViewModels.DataView
{
    /// <summary>
    /// 品类销量
    /// </summary>
    public class CategoryAllVolumeViewModel : Prism.Regions.INavigationAware
    {
        private readonly IProductDataReportService _productDataReportService;
        private int _pageNum = 1;
        private int _pageSize = 20;
        private bool _isInit = true;
        /// <summary>
        /// Starts at 0 and is raised before each row is added, so the first row is numbered 1.
        /// </summary>
        private int _num = 0;
        private ScrollViewer? _scrollViewer;
        private bool _isLastPage = false;
        /// <summary>
        /// Set while a next-page query runs; QueryNextPage clears it in a finally block, so an
        /// exception does not block later pages.
        /// </summary>
        private bool _isLoadingNextPage = false;
        public DataListCommanTopModel TopModel { get; set; }

        public ProductDataReportModel DataModel { get; set; }

        public DelegateCommand<object> ScrollChangedCommand { get; set; }


        public CategoryAllVolumeViewModel(IProductDataReportService productDataReportService)
        {
            _productDataReportService = productDataReportService;
            ScrollChangedCommand = new DelegateCommand<object>(ScrollChangedMethod);
            DataModel = new();
        }


        /// <summary>
        /// While _isInit is set, the argument is replaced by TopModel.Categorylevel. A non-empty
        /// level resets paging and the scroll position before querying.
        /// </summary>
        private async Task QueryVolumeData(string categotyLevel)
        {
            if (TopModel == null) return;
            if (_isInit)
            {
                categotyLevel = TopModel.Categorylevel;
            }
            if (!string.IsNullOrEmpty(categotyLevel))
            {
                DataModel.ProductVolumeName = categotyLevel;
                Clear();
            }

            await QueryCategoryVolumeData(categotyLevel);
        }
        private async Task QueryCategoryVolumeData(string categotyLevel)
        {
            // With no level nothing is queried, and the empty-message flag is left as it was.
            if (string.IsNullOrEmpty(categotyLevel)) return;
            // Stored so that later pages from scrolling query the same level.
            DataModel.CategoryLevel = categotyLevel;
            if (_pageNum <= 1)
            {
                DataModel.CategoryVolumeList.Clear();

            }

            // isAsc false asks for a descending ranking; Substring(0, 10) keeps the date part of
            // the "yyyy-MM-dd HH:mm:ss" times and throws on shorter strings.
            var request = new ProductCategoryRankReq()
            {
                startTime = TopModel.StartTime.Substring(0, 10),
                endTime = TopModel.EndTime.Substring(0, 10),
                pageNum = this._pageNum,
                pageSize = this._pageSize,
                isAsc = false,
                categoryLevel = categotyLevel
            };
            var queryRes = await this._productDataReportService.GetProductCategoryRank(request);
            if (queryRes is not null)
            {
                if (queryRes is not null && queryRes.Success)
                {
                    if (queryRes?.ActualData is not null)
                    {
                        // The service marks the final page with isLastPage == 1, which stops
                        // further scroll loads.
                        _isLastPage = queryRes.ActualData.isLastPage == 1;
                        var actuaData = queryRes.ActualData.slideList;
                        if (actuaData is not null && actuaData.Any())
                        {
                            foreach (var item in actuaData)
                            {
                                // Incremented before use, so on page 2 with 20 rows per page the
                                // rows are numbered 21 to 40.
                                _num++;
                                DataModel.CategoryVolumeList.Add(new ProductVolumeInfo()
                                {
                                    No = this._num,
                                    CategoryName = item.categoryName,
                                    NetSalesAmtProp = item.netSalesAmtProp,
                                    SaleAmount = item.netSalesAmt.TostringFormat()
                                });
                            }
                        }
                    }
                }
            }
            if (DataModel.CategoryVolumeList is not null && DataModel.CategoryVolumeList.Any())
            {
                DataModel.IsShowNoMessage = false;
            }
            else
            {
                DataModel.IsShowNoMessage = true;
            }
        }

        private void ScrollChangedMethod(object scroll)
        {
            _scrollViewer = scroll as ScrollViewer;
            // Triggers when fewer than 20 units of scroll remain below the current offset.
            if ((_scrollViewer.ScrollableHeight - _scrollViewer.VerticalOffset) < 20)
            {
                if (_isLastPage || _isLoadingNextPage) return;
                // The flag is raised before the page number changes, so repeated scroll events
                // during the load return early.
                _isLoadingNextPage = true;
                this._pageNum = this._pageNum + 1;
                _ = this.QueryNextPage(); ;
            }
        }

        private async Task QueryNextPage()
        {
            try
            {
                await this.QueryCategoryVolumeData(DataModel.CategoryLevel);
            }
            finally
            {
                _isLoadingNextPage = false;
            }
        }
        /// <summary>
        /// Does not empty the list itself; it sets _pageNum to 1, and QueryCategoryVolumeData
        /// clears the list when it sees that value.
        /// </summary>
        private void Clear()
        {
            _pageNum = 1;
            _num = 0;
            _isLastPage = false;
            if (_scrollViewer is not null)
            {
                // Only possible after a scroll event has supplied the ScrollViewer.
                _scrollViewer.ScrollToTop();
            }
        }
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// _isInit stays true until the awaited first query finishes, so QueryVolumeData uses the
        /// level from TopModel.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            string jsonstr = navigationContext.Parameters.GetValue<string>("jsonstr");
            if (!string.IsNullOrEmpty(jsonstr))
            {
                TopModel = JsonConvert.DeserializeObject<DataListCommanTopModel>(jsonstr);
                _isInit = true;
                await QueryVolumeData(TopModel.Categorylevel);
                _isInit = false;
            }
        }
    }
}
