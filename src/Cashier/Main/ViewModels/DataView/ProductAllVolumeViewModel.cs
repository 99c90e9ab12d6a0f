/*
 * Shows a paged, descending product ranking for a date range, ordered by a chosen column such as
 * net sales amount, sale count or refund count, and optionally filtered by product type.
 * OnNavigatedTo deserializes the date filter and starts the first query. QueryVolumeData,
 * ChangedProductTypeQuery and ScrollChangedMethod all lead into QueryProductVolumeData. They share
 * the paging state _pageNum, _num and _isLastPage: Clear resets it before a new ordering or
 * filter, and scrolling near the bottom advances _pageNum so the next page is appended.
 * _isLoadingPage stops scroll events from starting overlapping page loads.
 */
using Cashier.Main.Models;
using Cashier.Service.Interface;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Shared.Language.Strings;
using Shared.Model.Request;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Newtonsoft.Json;
using Shared.Model.Response;

namespace Cashier.Main.ViewModels.DataView
{
    public class ProductAllVolumeViewModel : INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IProductDataReportService _productDataReportService;

        /// <summary>
        /// Last scroll viewer passed in by ScrollChangedCommand. It is kept so Clear can scroll it
        /// back to the top.
        /// </summary>
        private ScrollViewer _scrollViewer;
        /// <summary>
        /// Set from the response's isLastPage flag. Once true, scrolling requests no more pages
        /// until Clear resets it.
        /// </summary>
        private bool _isLastPage;
        private bool _isLoadingPage;

        /// <summary>
        /// 查询总数据
        /// </summary>
        public DataListCommanTopModel TopModel { get; set; }

        /// <summary>
        /// 商品报表详情
        /// </summary>
        public ProductDataReportModel DataModel { get; set; }

        /// <summary>
        /// 查询商品销售量
        /// </summary>
        public DelegateCommand<string> ProductVolumeCommand { get; set; }

        /// <summary>
        /// 切换查询商品类型
        /// </summary>
        public DelegateCommand ChangedPTypeQueryCommand { get; set; }

        /// <summary>
        /// 滚动查询
        /// </summary>
        public DelegateCommand<object> ScrollChangedCommand { get; set; }

        /// <summary>
        /// Page to request next. Page 1 rebuilds the list and higher pages append to it. With a
        /// page size of 20, page 3 asks for rows 41 to 60.
        /// </summary>
        private int _pageNum = 1;
        private int _pageSize = 20;
        /// <summary>
        /// Row number that keeps counting across pages, so the first row of page 2 is numbered 21,
        /// not 1.
        /// </summary>
        private int _num;
        /// <summary>
        /// While true, QueryVolumeData ignores its argument and takes the ordering column from
        /// TopModel.
        /// </summary>
        private bool _isInit = true;

        public ProductAllVolumeViewModel(IEventAggregator eventAggregator, IProductDataReportService productDataReportService)
        {
            _eventAggregator = eventAggregator;
            _productDataReportService = productDataReportService;
            ProductVolumeCommand = new DelegateCommand<string>(QueryVolumeData);
            ChangedPTypeQueryCommand = new DelegateCommand(ChangedProductTypeQuery);
            ScrollChangedCommand = new DelegateCommand<object>(ScrollChangedMethod);
            DataModel = new ProductDataReportModel();
            LoadData();
        }

        private void LoadData()
        {
            // The All entry starts checked and carries an empty OtherType, which
            // QueryProductVolumeData treats as no type filter. The other entries send the
            // ProductType enum name.
            DataModel.ProductTypeList = new ObservableCollection<ComboxInfo>()
            {
                new ComboxInfo(){Index = 0,Name = Strings.All_Products,OtherType = string.Empty,IsChecked = true},
                new ComboxInfo(){Index = 1,Name = Strings.标准商品,OtherType = ProductType.COMMON.ToString()},
                new ComboxInfo(){Index = 2,Name = Strings.AddProduct_Type2,OtherType = ProductType.UNCOMMON.ToString()},
                new ComboxInfo(){Index = 3,Name = Strings.组合商品,OtherType = ProductType.BINDING.ToString()}
            };
        }

        /// <summary>
        /// 查询指标数据
        /// </summary>
        /// <param name="volumeName"></param>
        private async void QueryVolumeData(string volumeName)
        {
            // Nothing is queried until navigation has supplied the date filter.
            if (TopModel == null)
            {
                return;
            }
            if (_isInit)
            {
                volumeName = TopModel.ProductVolumeName;
            }
            // A non-empty column name starts a fresh ranking: the name is stored first, then Clear
            // resets paging and highlights the matching toggle. An empty name skips the reset, and
            // QueryProductVolumeData then returns without querying.
            if (!string.IsNullOrEmpty(volumeName))
            {
                DataModel.ProductVolumeName = volumeName;
                Clear();
            }
            await QueryProductVolumeData(volumeName,DataModel.ProductType);
        }

        /// <summary>
        /// 切换商品类型
        /// </summary>
        private void ChangedProductTypeQuery()
        {
            // Uses the first checked entry and does nothing if none is checked. The query is
            // started without being awaited.
            ComboxInfo check = DataModel.ProductTypeList.FirstOrDefault(f => f.IsChecked);
            if (check != null )
            {
                Clear();
                DataModel.ProductType = check.OtherType;
                QueryProductVolumeData(DataModel.ProductVolumeName,check.OtherType);
            }
        }

        /// <summary>
        /// 查询商品详情指定分类
        /// </summary>
        private async Task QueryProductVolumeData(string volumeName, string productType = null)
        {
            if (string.IsNullOrEmpty(volumeName))
            {
                return;
            }
            DataModel.ProductVolumeName = volumeName;
            // The list is cleared only on page 1. Later pages keep the existing rows and append to
            // them.
            if (_pageNum <= 1)
            {
                DataModel.ProductVolumeList.Clear();
            }
            ProductRankReq req = new ProductRankReq();
            req.startTime = TopModel.StartTime.Substring(0, 10);
            req.endTime = TopModel.EndTime.Substring(0, 10);
            req.pageNum = _pageNum;
            req.pageSize = _pageSize;
            req.isAsc = false;
            req.orderColumn = volumeName;
            // An empty type leaves productType unset, which is how the All entry asks for every
            // type.
            if (!string.IsNullOrEmpty(productType))
            {
                req.productType = productType;
            }
            var res = await _productDataReportService.GetProductRank(req);
            // On a null or unsuccessful response nothing is appended and _isLastPage keeps its
            // value.
            if (res != null && res.Success)
            {
                if (res?.ActualData != null)
                {
                    // Only an isLastPage of 1 marks the end. Any other value keeps scrolling
                    // enabled.
                    _isLastPage = res.ActualData.isLastPage == 1;

                    List<ProductRank> res1 = res?.ActualData.slideList;
                    if (res1 != null && res1.Any())
                    {
                        foreach (var item in res1)
                        {
                            _num++;
                            ProductVolumeInfo data = new ProductVolumeInfo();
                            data.No = _num;
                            data.ProductName = item.productName;
                            data.NetSalesAmtProp = item.netSalesAmtProp;
                            data.SaleAmount = item.netSalesAmt.TostringFormat();
                            data.SaleNum = item.saleNum;
                            data.SaleNumProp = item.saleNumProp;
                            data.RefundNum = item.refundNum;
                            data.RefundNumProp = item.refundNumProp;
                            DataModel.ProductVolumeList.Add(data);
                        }
                    }
                }
            }

            // The no-data message depends on the whole accumulated list, so an empty later page
            // does not show it while earlier rows remain.
            if (DataModel.ProductVolumeList != null && DataModel.ProductVolumeList.Any())
            {
                DataModel.IsShowNoMessage = false;
            }
            else
            {
                DataModel.IsShowNoMessage = true;
            }
        }
        private async void ScrollChangedMethod(object scroll)
        {
            _scrollViewer = scroll as ScrollViewer;
            // Loads the next page when the view is less than 20 units from the bottom; for
            // example, ScrollableHeight 500 and VerticalOffset 485 leave 15. _isLoadingPage is set
            // before the await and reset in finally, so a thrown exception does not block later
            // loads.
            if (_scrollViewer.ScrollableHeight - _scrollViewer.VerticalOffset < 20)
            {
                if (_isLastPage || _isLoadingPage)
                {
                    return;
                }
                _isLoadingPage = true;
                _pageNum++;
                try
                {
                    await QueryProductVolumeData(DataModel.ProductVolumeName,DataModel.ProductType);
                }
                finally
                {
                    _isLoadingPage = false;
                }
            }
        }

        private void Clear()
        {
            _pageNum = 1;
            _num = 0;
            _isLastPage = false;
            // Reads DataModel.ProductVolumeName as the caller left it, which is why
            // QueryVolumeData stores the new name before calling Clear.
            SetIsCheckedButton(DataModel.ProductVolumeName);
            if (_scrollViewer != null)
            {
                _scrollViewer.ScrollToTop();
            }
        }
        private void SetIsCheckedButton(string volumeName)
        {
            // A name other than these three columns leaves all the toggle flags unchanged.
            switch (volumeName)
            {
                case "netSalesAmt":
                    DataModel.IsCheckNetSalesAmt = true;
                    DataModel.IsCheckSaleNum = false;
                    DataModel.IsCheckRefundNum = false;
                    break;
                case "saleNum":
                    DataModel.IsCheckNetSalesAmt = false;
                    DataModel.IsCheckSaleNum = true;
                    DataModel.IsCheckRefundNum = false;
                    break;
                case "refundNum":
                    DataModel.IsCheckNetSalesAmt = false;
                    DataModel.IsCheckSaleNum = false;
                    DataModel.IsCheckRefundNum = true;
                    break;
            }
        }

        /// <summary>
        /// Returning false makes Prism create a new instance for each navigation instead of reusing
        /// this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var jsonstr = navigationContext.Parameters.GetValue<string>("jsonstr");
            if (!string.IsNullOrEmpty(jsonstr))
            {
                TopModel = JsonConvert.DeserializeObject<DataListCommanTopModel>(jsonstr);
                // _isInit is true only while the synchronous start of QueryVolumeData runs, and
                // that is where the flag is read, before the first await. After that, commands
                // from the view use the argument they pass.
                _isInit = true;
                QueryVolumeData(TopModel.ProductVolumeName);
                _isInit = false;
            }
        }
    }
}
