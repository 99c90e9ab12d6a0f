/*
 * Edits the shelf-life and production-date settings of one stock batch shown in the MaskHost
 * region. Navigation passes the batch as JSON, and OnNavigatedTo stores it in DataModel.ExpireInfo
 * before loading that batch's current settings from the stock service. Ok validates the input,
 * asks for confirmation and sends the update. It then publishes the server's reply through
 * UpdateListSingleDataEvent, so a list can refresh that one row, and closes the region. Close
 * leaves without saving.
 */
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Newtonsoft.Json;
using Product.Controls.Controls;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Model;
using Product.Model.Response;
using Product.Stock.Model;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Model.Request;
using Shared.Language.Strings;
using System;
using System.Linq;
using System.Threading.Tasks;
using Shared.Util;
using System.Windows;
using Shared.Language.Helper;

namespace Product.Stock.ViewModels
{
    public class BatchNoExpireWarnViewModel : INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly INavRegionManager _navRegionManager;
        private readonly IDialogService _dialogService;
        private readonly IProductStockService _productStockService;
        public BatchNoExpireWarnModel DataModel { get; set; }
        public BatchNoExpireWarnViewModel(IContainerProvider containerProvider, IRegionManager regionManager, IEventAggregator eventAggregator,
          INavRegionManager navRegionManager, IDialogService dialogService, IProductStockService productStockService)
        {
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _navRegionManager = navRegionManager;
            _dialogService = dialogService;
            _productStockService = productStockService;
            DataModel = new BatchNoExpireWarnModel();
            InitData();
        }

        /// <summary>
        /// Fills the unit picker with Ids 1, 2 and 3. These Ids are matched against ExpireType when
        /// loading, and Ok sends the chosen one back. The first entry stays selected until a load
        /// replaces it.
        /// </summary>
        private void InitData()
        {
            DataModel.SellByDateList.Clear();
            DataModel.SellByDateList.Add(new LabelInfo() { Id = 1, Name = Strings.年 });
            DataModel.SellByDateList.Add(new LabelInfo() { Id = 2, Name = Strings.个月 });
            DataModel.SellByDateList.Add(new LabelInfo() { Id = 3, Name = Shared.Language.Strings.Strings.Day });
            DataModel.SelectSellByDate = DataModel.SellByDateList.FirstOrDefault();
        }

        /// <summary>
        /// Loads the saved settings of DataModel.ExpireInfo's batch. A missing batch number stops
        /// with a toast before any request is made, and a successful response with no Data changes
        /// nothing.
        /// </summary>
        public async void GetSelectProductProductionTime()
        {
            if (string.IsNullOrEmpty(DataModel.ExpireInfo.BatchNo))
            {
                Toast.ShowTwo("批次号为空", MessageBoxImage.None);
                return;
            }
            SelectProductProductionTimeReq req = new SelectProductProductionTimeReq();
            req.batchNo = DataModel.ExpireInfo.BatchNo;
            var result = await _productStockService.SelectProductProductionTime(req);
            if (result != null && result.Success)
            {
                if (result?.Data != null)
                {
                    var resData = JsonConvert.DeserializeObject<InvBatchAuthorityResp>(result.Data);
                    DataModel.ProductSpecId = resData.ProductSpecId;
                    DataModel.ExpireDays = resData.ExpireDays;
                    DataModel.ExpireType = resData.ExpireType;
                    DataModel.CustomShelfLife = resData.CustomShelfLife;

                    // ExpireType arrives as text and is converted with ToInt. An unknown value,
                    // such as 5, matches no entry and falls back to Id 3 below.
                    DataModel.SelectSellByDate = DataModel.SellByDateList?.ToList()?.Find(f => f.Id == resData.ExpireType.ToInt());
                    //选中的对象，在列表中找不到对应
                    if (DataModel.SelectSellByDate == null)
                    {
                        DataModel.SelectSellByDate = DataModel.SellByDateList?.FirstOrDefault(f => f.Id == 3);
                    }

                    DataModel.ShelfLifeWarning = resData.ShelfLifeWarning;
                    // Each case sets one flag to true, and none is set to false here. A value
                    // outside "0", "1" and "2" leaves all three flags as they were.
                    switch (resData.ShelfLifeWarning)
                    {
                        case "0":
                            //关闭
                            DataModel.IsCloseExpire = true;
                            break;
                        case "1":
                            DataModel.IsExpireShelfLife = true;
                            break;
                        case "2":
                            DataModel.IsCustomExpire = true;
                            break;
                    }
                    if (!string.IsNullOrEmpty(resData?.ProductionDate))
                    {
                        // The date is normalised to yyyy-MM-dd for display and for Ok. If parsing
                        // fails, dt keeps DateTime.MinValue, and that value is what gets
                        // formatted.
                        DateTime.TryParse(resData.ProductionDate, out DateTime dt);
                        DataModel.ProductionDate = dt.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        DataModel.ProductionDate = string.Empty;
                    }
                }
            }
            else
            {
                Toast.ShowTwo(result?.Message, MessageBoxImage.None);
            }
        }


        public DelegateCommand CloseCommand
        {
            get
            {
                return new DelegateCommand(Close);
            }
        }
        public DelegateCommand OkCommand
        {
            get
            {
                return new DelegateCommand(Ok);
            }
        }

        public void Close()
        {
            // Closes this view in the MaskHost region without saving; a successful Ok ends with
            // the same call.
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "BatchNoExpireWarnView", false);
        }
        /// <summary>
        /// Saves the edited settings. Both required fields are checked first, then a modal
        /// confirmation is shown. Only an explicit true from ShowDialog continues, so closing that
        /// window without confirming cancels the save.
        /// </summary>
        public async void Ok()
        {
            if (string.IsNullOrEmpty(DataModel.ExpireDays))
            {
                Toast.Show(Strings.保质期不能为空, MessageBoxImage.None);
                return;
            }
            if (string.IsNullOrEmpty(DataModel.ProductionDate))
            {
                Toast.Show(Strings.生产日期不能为空, MessageBoxImage.None);
                return;
            }
            Window window = new ShowMessageDialog() { CustomTitle = Strings.ConfirmModify, CustomText = Strings.ShowMsgDialog2, ConfirmText = Strings.Confirm, TipTxt3TextVisVisibility = Visibility.Visible };
            bool? dialogResult = window.ShowDialog();
            if (dialogResult != true)
            {
                return;
            }
            LoadingWindowHelper.ShowLoading("设置中");
            UpdateProductProductionTimeReq frmdata = new UpdateProductProductionTimeReq();
            frmdata.BatchNo = DataModel.ExpireInfo.BatchNo;
            frmdata.CustomShelfLife = DataModel.CustomShelfLife;
            frmdata.ExpireDays = DataModel.ExpireDays;
            // The picker's Id is sent as text, so it round-trips with the ExpireType read in
            // GetSelectProductProductionTime.
            frmdata.ExpireType = DataModel.SelectSellByDate.Id.ToString();
            // The date holds only yyyy-MM-dd, so midnight is appended: a yyyy-MM-dd value is sent
            // as yyyy-MM-dd 00:00:00.
            frmdata.ProductProductionTime = DataModel.ProductionDate + " 00:00:00";

            // The three flags map back to "0", "1" and "2" in this order. If several are true, the
            // first one wins; if none is true, ShelfLifeWarning is left unset.
            if (DataModel.IsCloseExpire)
            {
                frmdata.ShelfLifeWarning = "0";
            }
            else if (DataModel.IsExpireShelfLife)
            {
                frmdata.ShelfLifeWarning = "1";
            }
            else if (DataModel.IsCustomExpire)
            {
                frmdata.ShelfLifeWarning = "2";
            }

            var result = await _productStockService.UpdateProductProductionTime(frmdata);
            // The loading window is closed before the result is checked, so it closes on success
            // and failure alike.
            LoadingWindowHelper.CloseLoading();
            await Task.Delay(100);
            if (result != null && result.Success)
            {
                Toast.ShowTwo("修改成功", MessageBoxImage.None);
                var outData = JsonConvert.DeserializeObject<InvBatchExpireResp>(result?.Data);
                // The reply's BatchNo and Id are overwritten with the edited batch's values,
                // because ExpireManagementViewModel finds the row to patch by BatchNo.
                outData.BatchNo = DataModel.ExpireInfo.BatchNo;
                outData.Id = DataModel.ExpireInfo.Id;
                _eventAggregator.GetEvent<UpdateListSingleDataEvent>().Publish(outData);
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "BatchNoExpireWarnView", false);
            }
            else
            {
                Toast.ShowTwo(result?.Message??"", MessageBoxImage.None);
            }
        }
        public DelegateCommand SelectDateCommand
        {
            get
            {
                return new DelegateCommand(SelectDateMethod);
            }
        }
        public void SelectDateMethod()
        {
            // Hands the current production date to the DateSelectedView dialog under the "Date"
            // key; the chosen date comes back in SelectDateCallBack.
            DialogParameters pari = new DialogParameters();
            pari.Add("Date", DataModel.ProductionDate);
            _dialogService.ShowDialog("DateSelectedView", pari, SelectDateCallBack);
        }
        private void SelectDateCallBack(IDialogResult dr)
        {
            // Only an OK result with a non-empty "SeleteExprieDate" value changes the date. The
            // value is normalised to yyyy-MM-dd, and text that cannot be parsed becomes
            // DateTime.MinValue formatted the same way.
            if (dr.Result == ButtonResult.OK)
            {
                string time = dr.Parameters.GetValue<string>("SeleteExprieDate");
                if (!string.IsNullOrEmpty(time))
                {
                    DateTime.TryParse(time, out DateTime date);
                    DataModel.ProductionDate = date.ToString("yyyy-MM-dd");
                }
            }
        }
        #region INavigationAware
        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to the view, so
        /// DataModel and its flags carry over between batches.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The batch arrives as JSON under "jsondata", in the form UpdateWarnInfo in
            // ExpireManagementViewModel writes it. If it deserializes to null, nothing is loaded.
            string jsonStr = navigationContext.Parameters.GetValue<string>("jsondata");
            ExpireInfo expireInfo = JsonConvert.DeserializeObject<ExpireInfo>(jsonStr);
            if (expireInfo != null)
            {
                DataModel.ExpireInfo = expireInfo;
                GetSelectProductProductionTime();

            }
        }
        #endregion
    }
}
