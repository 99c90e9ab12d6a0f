/*
 * Shows a store's inventory overview. QueryData asks IProductDataReportService for the current
 * store's figures, copies the totals onto DataModel and turns each inventory-proportion entry into
 * an InventoryDataInfo row. LoadCommand runs that query with the stored date type, QueryCommand
 * runs it with a date type passed from the view, and ToastShowCommand turns on the tip flag named
 * by its string key. A loading window is shown around each query and is closed however the query
 * ends, and leaving the page swaps in a fresh DataModel.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Common.Toast;
using Cashier.Infrastructure.Helper;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Service.Interface;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using Prism.Common;
using Prism.Commands;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Strings;
using Shared.Model.Request;
using Shared.Model.Response;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Cashier.Main.ViewModels.DataView
{
    public class InventoryDataReportViewModel : INavigationAware
    {
        private readonly ILsLogger _lsLogger;

        private readonly NavManager _navManager;

        private readonly IProductDataReportService _productDataReportService;

        public InventoryDataReportModel DataModel { get; set; }

        public DelegateCommand LoadCommand { get; set; }

        public DelegateCommand<string> ToastShowCommand { get; set; }

        public DelegateCommand<DateType?> QueryCommand { get; set; }

        /// <summary>
        /// Date type that LoadCommand uses; it starts at Today and only SetQueryDateTime changes
        /// it.
        /// </summary>
        private DateType _datetime = DateType.Today;



        public InventoryDataReportViewModel(ILsLogger lsLogger,
            NavManager navManager,
            IProductDataReportService productDataReportService)
        {
            this._lsLogger= lsLogger;
            this._navManager= navManager;

            this._productDataReportService = productDataReportService;
            DataModel = new InventoryDataReportModel();
            InitCommand();
        }

        private void InitCommand()
        {
            LoadCommand = new DelegateCommand(LoadData);
            ToastShowCommand = new DelegateCommand<string>(ToastShowMethod);
            QueryCommand = new DelegateCommand<DateType?>(async t =>
            {
                await QueryData(t);
            });

        }

        /// <summary>
        /// Starts the query with the stored date type without awaiting it, so LoadData returns
        /// before the figures arrive; exceptions are handled inside QueryData.
        /// </summary>
        private void LoadData()
        {
            QueryData(_datetime);
        }


        /// <summary>
        /// Only turns a tip flag on. A null, empty or unknown key changes nothing, and nothing here
        /// turns a flag back off.
        /// </summary>
        private void ToastShowMethod(string toast)
        {
            if(string.IsNullOrEmpty( toast))
            {
                return;
            }
            switch (toast)
            {
                case "InvCost":
                    DataModel.IsShowInvCostTips = true;
                    break;
                case "StockSalesRatio":
                    DataModel.IsShowStockSalesRatioTips = true;
                    break;
                case "SumProductInv":
                    DataModel.IsShowSumProductInvTips = true;
                    break;
                case "CostofSales":
                    DataModel.IsShowCostofSalesTips = true;
                    break;
                case "TotalProductValue":
                    DataModel.IsShowTotalProductValueTips = true;
                    break;
                case "DamagedQty":
                    DataModel.IsDamagedQtyTips = true;
                    break;
                case "ZeroStock":
                    DataModel.IsZeroStockTips = true;
                    break;
                case "NegativeStock":
                    DataModel.IsNegativeStockTips = true;
                    break;
            }
        }



        /// <summary>
        /// A null date type skips the query entirely, with no loading window and no change to the
        /// no-data flag. Otherwise the date type is only checked for null: the request carries just
        /// the current store id, which is null when no user info is loaded.
        /// </summary>
        private async Task QueryData(DateType? datetime)
        {
            if (datetime == null)
            {
                return;
            }
            try
            {
                LoadingWindowHelper.ShowLoading("");
                // Rows are cleared before the call, so a failed or empty response leaves the list
                // empty rather than showing earlier rows.
                DataModel.InvDataList.Clear();
                var resultData = await _productDataReportService.GetInvOverView(Global.UserInfo?.user_info?.storeId.ToString());

                if (resultData != null && resultData.Success)
                {
                    if (resultData?.ActualData!= null)
                    {
                        DataModel.InvCost = resultData.ActualData.invCost;
                        // The overview response gives no value for these two, so they are reset to
                        // null instead of keeping an earlier figure.
                        DataModel.I_S = null;
                        DataModel.InvQuantity = resultData.ActualData.invQuantity;
                        DataModel.SaleCost = null;
                        DataModel.TotalPrice = resultData.ActualData.totalPrice;
                        DataModel.WasteQuantity = resultData.ActualData.wasteQuantity;
                        DataModel.ZeroInvProductNum = resultData.ActualData.zeroInvProductNum;
                        DataModel.LossInvProductNum = resultData.ActualData.lossInvProductNum;

                       
                        if (resultData.ActualData.invPropList!=null&& resultData.ActualData.invPropList.Any())
                        {
                            foreach( var item in resultData.ActualData.invPropList)
                            {
                                InventoryDataInfo info = new InventoryDataInfo();
                                // Every row gets Index 0; rows are not numbered here.
                                info.Index = 0;
                                info.ProductType = item.productType;
                                info.Ptype=item.ptype;
                                info.ProductTypeName = item.productTypeName;
                                info.InvQuantity = item.invQuantity;
                                info.InvQuantityProp = item.invQuantityProp;

                                DataModel.InvDataList.Add(info);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, and the view stays on the cleared list.
                _lsLogger.Error("库存报表查询失败，失败原因：" + ex.StackTrace);
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }

            // This runs after the finally block, so the no-data message shows whenever no row was
            // added: after a failed response, an exception or an empty proportion list.
            DataModel.IsShowNoMessage = DataModel.InvDataList?.Any() == false;
        }

        /// <summary>
        /// Builds DateTitle from the range that DateTimeUtilsHelper returns for the given type: a
        /// single date when the stored type is Today, otherwise "start To end". IsDay and the title
        /// format read _datetime before it is overwritten at the end, so they follow the type
        /// stored before this call. datetime must not be null.
        /// </summary>
        private void SetQueryDateTime(DateType? datetime)
        {
            DataModel.IsDay = _datetime == DateType.Today;
            var timeResult = DateTimeUtilsHelper.StartToEndTime(datetime.Value);
            if (_datetime == DateType.Today)
            {
                DataModel.DateTitle = CommonMethods.ConvertStringToData(timeResult.Item1);
            }
            else
            {
                DataModel.DateTitle = CommonMethods.ConvertStringToData(timeResult.Item1) + " " + Strings.To + " " + CommonMethods.ConvertStringToData(timeResult.Item2);
            }
            _datetime = datetime.Value;
        }

        #region 导航
        /// <summary>
        /// Returning false makes Prism create a new instance for each navigation instead of reusing
        /// this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        /// <summary>
        /// Replaces the model so that no totals, rows or tip flags carry over to the next visit.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            DataModel = new InventoryDataReportModel();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {

        }
        #endregion
    }
}
