/*
 * Builds a product sales dashboard for a chosen period: overview totals, the top five products by
 * net sales amount and the top five first-level categories. QueryOrderStatistics first resolves
 * the period through SetQueryDateTime, which may open a date-range dialog. It then runs the
 * overview, product ranking and category ranking requests at the same time under a loading
 * overlay. All three read StartTime and EndTime from DataModel, so the period must be set before
 * they start. The two All commands navigate to a full ranking view and pass the current period and
 * the ordering column or category level as navigation parameters.
 */
using Cashier.Common.Enums;
using Cashier.Common.Helper;
using Cashier.Common.Toast;
using Cashier.Infrastructure.Helper;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.Views.DataView;
using Cashier.Service.Interface;
using Infrastructure.Interfaces;
using Prism.Commands;
using Prism.Services.Dialogs;
using Shared.Language.Strings;
using Shared.Model.Request;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Regions;
using Shared.Model.Response;
using SelectedDateTimeView = Order.Main.Views.SelectedDateTimeView;

namespace Cashier.Main.ViewModels.DataView
{
    public class ProductDataReportViewModel : INavigationAware
    {
        private readonly ILsLogger _lsLogger;
        private readonly NavManager _navManager;
        private readonly IProductDataReportService _productDataReportService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// 商品报表详情
        /// </summary>
        public ProductDataReportModel DataModel { get; set; }

        /// <summary>
        /// 用来加载数据
        /// </summary>
        public DelegateCommand LoadCommand { get; set; }

        /// <summary>
        /// 用来傲娇标题问题
        /// </summary>
        public DelegateCommand<string> ToastShowCommand { get; set; }

        /// <summary>
        /// 查询时间段数据
        /// </summary>
        public DelegateCommand<DateType?> QueryOrderDetailCommand { get; set; }

        /// <summary>
        /// 查询商品销售量
        /// </summary>
        public DelegateCommand<string> ProductVolumeCommand { get; set; }

        /// <summary>
        /// 查询商品分类销售量
        /// </summary>
        public DelegateCommand<string> CategoryVolumeCommand { get; set; }

        /// <summary>
        /// 销售量跳转详细报表
        /// </summary>
        public DelegateCommand SalesVolumeCommand { get; set; }

        /// <summary>
        /// 退货数量跳转详细报表
        /// </summary>
        public DelegateCommand RefundCountCommand { get; set; }

        /// <summary>
        /// 跳转商品销售量详情
        /// </summary>
        public DelegateCommand AllProductVolumeCommand { get; set; }

        /// <summary>
        /// 跳转商品分类销售详情
        /// </summary>
        public DelegateCommand AllCategoryVolumeCommand { get; set; }

        /// <summary>
        /// Period applied last. LoadData reuses it, and it changes only when SetQueryDateTime
        /// succeeds.
        /// </summary>
        private DateType _datetime = DateType.Today;

        /// <summary>
        /// Ordering column the product ranking uses on every period change, whatever column
        /// ProductVolumeCommand chose before.
        /// </summary>
        private const string _volumeName = "netSalesAmt";
        /// <summary>
        /// Category level the category ranking uses on every period change.
        /// </summary>
        private const string _categoryLevel = "1";

        public ProductDataReportViewModel(ILsLogger lsLogger, NavManager navManager, IProductDataReportService productDataReportService, IDialogService dialogService)
        {
            _lsLogger = lsLogger;
            _navManager = navManager;
            _productDataReportService = productDataReportService;
            _dialogService = dialogService;
            DataModel = new ProductDataReportModel();
            InitCommand();
        }
        private void InitCommand()
        {
            LoadCommand = new DelegateCommand(LoadData);
            ToastShowCommand = new DelegateCommand<string>(ToastShow);
            // Each command wraps a Task-returning query in an async lambda so it can be bound as a
            // plain delegate.
            QueryOrderDetailCommand = new DelegateCommand<DateType?>(async (type) => { await QueryOrderStatistics(type); });
            ProductVolumeCommand = new DelegateCommand<string>(async (obj) => { await QueryProductVolumeData(obj); });
            CategoryVolumeCommand = new DelegateCommand<string>(async (obj) => { await QueryCategoryVolumeData(obj); });
            SalesVolumeCommand = new DelegateCommand(QueryVolumeData);
            RefundCountCommand = new DelegateCommand(QueryVolumeData);
            AllProductVolumeCommand = new DelegateCommand(QueryAllProductVolume);
            AllCategoryVolumeCommand = new DelegateCommand(QueryAllCategoryVolume);
        }

        /// <summary>
        /// Starts the query for the stored period without waiting for it. QueryOrderStatistics
        /// closes its own overlay.
        /// </summary>
        public void LoadData()
        {
            QueryOrderStatistics(_datetime);
        }

        /// <summary>
        /// A null period does nothing. A cancelled custom range returns before the overlay opens,
        /// so the shown data stays as it was. Errors from any of the three requests are logged with
        /// their message, and finally closes the overlay.
        /// </summary>
        private async Task QueryOrderStatistics(DateType? datetime)
        {
            if (!datetime.HasValue)
            {
                return;
            }
            try
            {
                if (!SetQueryDateTime(datetime))
                {
                    return;
                }

                LoadingWindowHelper.ShowLoading("");
                // All three tasks start before any is awaited, so the requests run concurrently.
                // Each writes to its own DataModel members. Awaiting WhenAll rethrows a failure
                // into the catch.
                var overviewTask = GetProductOverView();
                var productVolumeTask = QueryProductVolumeData(_volumeName);
                var categoryVolumeTask = QueryCategoryVolumeData(_categoryLevel);
                await Task.WhenAll(overviewTask,productVolumeTask,categoryVolumeTask);
            }
            catch (Exception e)
            {
                _lsLogger.Error("商品排序报表查询错误，错误原因：" + e.Message);
            }
            finally
            {
                await Task.CompletedTask;
                LoadingWindowHelper.CloseLoading();
            }
        }

        private bool SetQueryDateTime(DateType? datetime)
        {
            // Turns the preset period into a start and end string pair. For Custom, the pair is
            // replaced by the range chosen in the dialog.
            var time = DateTimeUtilsHelper.StartToEndTime(datetime.Value);
            if (datetime == DateType.Custom)
            {
                // The dialog opens with the current range. drResult is checked right after
                // ShowDialog, so the check relies on the callback having run by the time
                // ShowDialog returns, as it does for a modal dialog. Chosen times are formatted
                // yyyy-MM-dd HH:mm:ss, the form the request builders later cut to ten characters.
                DialogParameters param = new DialogParameters();
                param.Add("start", DataModel.StartTime);//设置开始时间
                param.Add("end", DataModel.EndTime);//设置结束时间
                var drResult = ButtonResult.None;
                _dialogService.ShowDialog(nameof(SelectedDateTimeView), param, dr =>
                {
                    drResult = dr.Result;
                    if (dr.Result == ButtonResult.OK)
                    {
                        var start = dr.Parameters.GetValue<DateTime>("start");
                        var end = dr.Parameters.GetValue<DateTime>("end");
                        time = new Tuple<string, string>(start.ToString("yyyy-MM-dd HH:mm:ss"), end.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                });
                if (drResult != ButtonResult.OK)
                {
                    return false;
                }
            }
            else
            {
                time = DateTimeUtilsHelper.StartToEndTime(datetime.Value);
            }

            // The period is stored only after it is confirmed, so a cancelled dialog leaves
            // _datetime unchanged.
            _datetime = datetime.Value;
            // Today and Month titles show only the start date. Other periods show the start, the
            // To text and the end.
            if (_datetime == DateType.Today || _datetime == DateType.Month)
            {
                DataModel.DateTitle = CommonMethods.ConvertStringToData(time.Item1);
            }
            else
            {
                DataModel.DateTitle = CommonMethods.ConvertStringToData(time.Item1) + " " + Strings.To + " " +CommonMethods.ConvertStringToData(time.Item2);
            }
            DataModel.StartTime = time.Item1;
            DataModel.EndTime = time.Item2;
            DataModel.IsDay = _datetime == DateType.Today;
            DataModel.DateType = _datetime;
            return true;
        }

        void ToastShow(string toast)
        {
        }

        /// <summary>
        /// 查询概览数据
        /// </summary>
        private async Task GetProductOverView()
        {
            ProductOverviewReq req = new ProductOverviewReq();
            // Dates are sent as the first ten characters of StartTime and EndTime. The store id
            // uses null-conditional access, so missing user info sends a null store id instead of
            // throwing.
            req.startTime = DataModel.StartTime.Substring(0, 10);
            req.endTime = DataModel.EndTime.Substring(0, 10);
            req.storeId = Common.Global.Global.UserInfo?.user_info?.storeId.ToString();
            var res = await _productDataReportService.GetProductOverView(req);
            // The totals are overwritten only by a successful response with data; otherwise the
            // earlier values stay on screen.
            if (res != null && res.Success)
            {
                if (res?.ActualData != null)
                {
                    DataModel.DiscountAmt = res.ActualData.discountAmt;
                    DataModel.SaleNum = res.ActualData.saleNum;
                    DataModel.RefundNum = res.ActualData.refundNum;
                }
            }
        }

        /// <summary>
        /// 查询商品销售量
        /// </summary>
        private async Task QueryProductVolumeData(string volumeName)
        {
            // Asks for six rows but shows at most five; a sixth row only reveals the All button.
            // With six rows returned, rows 1 to 5 are added and the loop returns on the sixth with
            // IsShowAllBtn true. With three rows, all three are added and the button stays hidden.
            if (string.IsNullOrEmpty(volumeName))
            {
                return;
            }
            // The no-data message is turned on before the request and turned off only when rows
            // arrive.
            DataModel.IsShowNoMessage = true;
            DataModel.ProductVolumeName = volumeName;
            ProductRankReq req = new ProductRankReq();
            req.startTime = DataModel.StartTime.Substring(0, 10);
            req.endTime = DataModel.EndTime.Substring(0, 10);
            req.pageNum = 1;
            req.pageSize = 6;
            req.isAsc = false;
            req.orderColumn = volumeName;
            var res = await _productDataReportService.GetProductRank(req);
            if (res != null && res.Success)
            {
                if (res?.ActualData == null)
                {
                    return;
                }

                // The list is cleared only after a successful response that carries data.
                DataModel.ProductVolumeList.Clear();
                List<ProductRank> res1 = res?.ActualData.slideList;
                if (res1 != null && res1.Any())
                {
                    DataModel.IsShowNoMessage = false;
                    DataModel.IsShowAllBtn = false;
                    int i = 0;
                    foreach (var item in res1)
                    {
                        i++;
                        if (i > 5)
                        {
                            DataModel.IsShowAllBtn = true;
                            return;
                        }
                        ProductVolumeInfo data = new ProductVolumeInfo();
                        data.No = i;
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

        /// <summary>
        /// 查询商品分类销售量
        /// </summary>
        /// <param name="obj"></param>
        private async Task QueryCategoryVolumeData(string obj)
        {
            // Only a null level skips the query; an empty string is still sent.
            if (obj == null)
            {
                return;
            }

            DataModel.IsShowNoData = true;
            DataModel.CategoryLevel = obj;
            ProductCategoryRankReq req = new ProductCategoryRankReq();
            req.startTime = DataModel.StartTime.Substring(0, 10);
            req.endTime = DataModel.EndTime.Substring(0, 10);
            req.pageNum = 1;
            req.pageSize = 6;
            req.isAsc = false;
            req.categoryLevel = obj;
            ProductCategoryRankResultModel res = await _productDataReportService.GetProductCategoryRank(req);
            // Any non-null response clears the category list, even an unsuccessful one.
            // IsShowNoData, set above, stays true unless rows arrive.
            if (res != null)
            {
                DataModel.CategoryVolumeList.Clear();
                if (res != null && res.Success)
                {
                    if (res?.ActualData == null)
                    {
                        return;
                    }

                    List<ProductCategoryRank> res1 = res.ActualData.slideList;
                    // Follows the same six-for-five rule as the product ranking, with
                    // IsShowCategoryBtn showing that more categories exist.
                    if (res1 != null && res1.Any())
                    {
                        DataModel.IsShowNoData = false;
                        DataModel.IsShowCategoryBtn = false;
                        int i = 0;
                        foreach (var item in res1)
                        {
                            i++;
                            if (i > 5)
                            {
                                DataModel.IsShowCategoryBtn = true;
                                return;
                            }
                            ProductVolumeInfo data = new ProductVolumeInfo();
                            data.No = i;
                            data.CategoryName = item.categoryName;
                            data.NetSalesAmtProp = item.netSalesAmtProp;
                            data.SaleAmount = item.netSalesAmt.TostringFormat();
                            DataModel.CategoryVolumeList.Add(data);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 销售量详细报表
        /// </summary>
        private void QueryVolumeData()
        {
        }

        //查询商品详细报表
        private void QueryAllProductVolume()
        {
            // Navigates DataListCommanTopView into the MaskHost region with the current period,
            // the period type and the ordering column in use.
            NavigationParameters param = new NavigationParameters();
            param.Add("title", Strings.Product_ranking);
            param.Add("opType", DataViewEnumType.ProductVolumeReport);
            param.Add("startTime", DataModel.StartTime);
            param.Add("endTime", DataModel.EndTime);
            param.Add("dateType", DataModel.DateType);
            param.Add("productVolumnName", DataModel.ProductVolumeName);//传销售量
            _navManager.RequestNavigate<DataListCommanTopView>("MaskHost", param, true);
        }

        //查询分类详细报表
        private void QueryAllCategoryVolume()
        {
            // Works like the product navigation but passes the category level instead of the
            // ordering column.
            NavigationParameters param = new NavigationParameters();
            param.Add("title", Strings.Classification_ranking);
            param.Add("opType", DataViewEnumType.CategoryVolumeReport);
            param.Add("startTime", DataModel.StartTime);
            param.Add("endTime", DataModel.EndTime);
            param.Add("dateType", DataModel.DateType);
            param.Add("categoryLevel", DataModel.CategoryLevel);
            _navManager.RequestNavigate<DataListCommanTopView>("MaskHost", param, true);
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
        }
    }
}
