/*
 * Shows a paged list of per-cashier sales figures for the date range handed over on navigation.
 * OnNavigatedTo deserializes the "jsonstr" parameter into TopModel and starts the first query.
 * ScrollChangedMethod asks for the next page once the list is scrolled near its bottom.
 * QueryCashierData builds the request from the date part of TopModel's times, appends numbered
 * rows and sets the empty-message flag. The paging fields and _queryTask are shared by these
 * paths, and _queryTask keeps a second page request from starting while one is still running.
 */
using Cashier.Common.Helper;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Service.Interface;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using Shared.Model.Request;
using Shared.Model.Response;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Cashier.Main.ViewModels.DataView
{
    /// <summary>
    /// 数据详情
    /// </summary>
    public class CashierDataReportViewModel : Prism.Regions.INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly NavManager _navManager;
        private readonly IPaymentReportService _paymentReportService;
        /// <summary>
        /// One-based page counter; a value of 1 or less makes the next query rebuild the list from
        /// the start.
        /// </summary>
        private int _pageNum = 1;
        private int _pageSize = 20;
        private bool _isInit = true;
        /// <summary>
        /// Running row number for the next row; it continues across pages, so with a page size of
        /// 20 the first row of page 2 gets 21.
        /// </summary>
        private int _num = 1;
        private bool _isLastPage = false;
        private ScrollViewer? _scrollViewer;
        /// <summary>
        /// Most recent query; the scroll handler checks it so overlapping page requests are
        /// skipped.
        /// </summary>
        private Task? _queryTask;
        public DataListCommanTopModel TopModel { get; set; }
        public CashierDataReportModel DataModel { get; set; }
        #region
        public DelegateCommand CloseCommand { get; set; }

        public DelegateCommand LoadCommand { get; set; }

        public DelegateCommand<object> ScrollChangedCommand { get; set; }
        #endregion


        public CashierDataReportViewModel(IContainerProvider containerProvider,
               NavManager navManager, IPaymentReportService paymentReportService)
        {
            this._containerProvider = containerProvider;
            this._navManager = navManager;
            this._paymentReportService = paymentReportService;
            DataModel = new();
            InitCommands();
        }

        private void InitCommands()
        {
            CloseCommand = new DelegateCommand(Close);
            LoadCommand = new DelegateCommand(LoadDataMethod);
            ScrollChangedCommand = new DelegateCommand<object>(ScrollChangedMethod);
        }
        private void Close()
        {
            this._navManager.CloseMask("MaskHost");
        }

        private void LoadDataMethod()
        {

        }

        /// <summary>
        /// Does nothing until navigation has supplied TopModel.
        /// </summary>
        private async Task QueryCashierData()
        {
            if (TopModel == null) return;
            if (_pageNum <= 1)
            {
                DataModel.InfosList.Clear();
                _num = 1;
            }
            // Substring(0, 10) keeps only the "yyyy-MM-dd" part of times such as "2024-01-05
            // 00:00:00"; a time string shorter than ten characters throws here.
            var req = new CashierSaleReq()
            {
                startDateTime = TopModel.StartTime.Substring(0, 10),
                endDateTime = TopModel.EndTime.Substring(0, 10),
                included = "",
                pageNum = this._pageNum,
                pageSize = this._pageSize
            };
            var queryRes = await this._paymentReportService.QueryCashierSaleList(req);
            if (queryRes is not null && queryRes.Success && queryRes.ActualData is not null)
            {
                // The service marks the final page with isLastPage == 1, after which scrolling
                // requests no more pages.
                _isLastPage = queryRes.ActualData.isLastPage == 1;
                if (queryRes.ActualData.slideList is not null && queryRes.ActualData.slideList.Any())
                {
                    foreach (var item in queryRes.ActualData.slideList)
                    {
                        DataModel.InfosList.Add(new CashierDataInfo()
                        {
                            No = _num++,
                            CashierId = item.cashierId,
                            CashierName = item.cashierName,
                            DiscountAmt = item.discountAmt,
                            MemberAmt = item.memberAmt,
                            NetSalesAmt = item.netSalesAmt,
                            OrderNum = item.orderNum,
                            RefundAmt = item.refundAmt,
                            SaleAmt = item.saleAmt,
                            StoreId = item.storeId,
                            StoreName = item.storeName
                        });
                    }
                }
            }
            else if (_pageNum > 1)
            {
                // A failed later page rolls the counter back so the next scroll asks for it again;
                // e.g. if page 3 fails, _pageNum returns to 2 and the next scroll requests 3.
                _pageNum--;
            }

            // The empty message follows the list itself, so it also shows after a failed first
            // page.
            if (DataModel.InfosList is not null && DataModel.InfosList.Any())
            {
                DataModel.IsShowMessage = false;
            }
            else
            {
                DataModel.IsShowMessage = true;
            }
        }
        private void ScrollChangedMethod(object scroll)
        {
            _scrollViewer = scroll as ScrollViewer;
            // Loads more when fewer than 20 units of scroll remain; e.g. ScrollableHeight 500 and
            // VerticalOffset 485 leave 15, which triggers a load.
            if ((_scrollViewer.ScrollableHeight - _scrollViewer.VerticalOffset) < 20)
            {
                if (_isLastPage || (_queryTask != null && !_queryTask.IsCompleted)) return;
                this._pageNum = this._pageNum + 1;
                _queryTask = this.QueryCashierData();
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a fresh view and view model for each navigation
            // instead of reusing this one.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            DataModel = new();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Shows the empty message until rows arrive.
            DataModel.IsShowMessage = true;
            string jsonstr = navigationContext.Parameters.GetValue<string>("jsonstr");
            if (!string.IsNullOrEmpty(jsonstr))
            {
                TopModel = JsonConvert.DeserializeObject<DataListCommanTopModel>(jsonstr);
                _isInit = true;
                // The task is stored rather than awaited, so the scroll handler can see that the
                // first page is still loading.
                _queryTask = QueryCashierData();
                _isInit = false;
            }
        }
    }
}
