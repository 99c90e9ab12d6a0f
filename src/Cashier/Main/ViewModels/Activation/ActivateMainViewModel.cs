/*
 * Drives the terminal activation screen, which can either buy a service plan or activate the
 * terminal with a typed or pasted 16-character code. On navigation it reads optional close-region
 * and member-recharge settings, subscribes to device-activation events and loads the plan SKUs. If
 * any SKU is returned, the main button opens the purchase view for the checked SKU. Otherwise it
 * sends the code to the server. On success it updates the global and top-bar activation state,
 * saves it, and shows the success view in PayResultRegion.
 */
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Http;
using Cashier.Common.Toast;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Main.Views.Activation;
using Cashier.Model.Context;
using Cashier.Service.ServerApi;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Cashier.Model.Login;
using ServiceMark.Share.Interfaces;
using Cashier.Common.Model;
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Language.Strings;
using System.Windows;
using BuyServiceView = ServiceMark.Main.Views.BuyServiceView;

namespace Cashier.Main.ViewModels.Activation
{
    public class ActivateMainViewModel : INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly NavManager _navManager;
        private readonly UserApi _userApi;
        private readonly UserService _userService;

        private readonly IServiceMarkService _serviceMarkService;
        const string _productSpuCode = "MKT001"; //接收端卡密产品code
        private readonly String ErrTip = Strings.ActivatMainErrorTip1;
        /// <summary>
        /// Set from navigation parameters. When true, purchases open in PayResultRegion instead of
        /// MaskHost.
        /// </summary>
        private bool _IsMemberRecharge = false;
        /// <summary>
        /// Empty means closing dismisses the MaskHost mask. Otherwise the named region is closed.
        /// </summary>
        private string _CloseRegionName = string.Empty;

        public ActivateMainModel DataModel { get; set; }
        /// <summary>
        /// Resolved from the container on each access and used to read and update the activation
        /// status shown in the top bar.
        /// </summary>
        public MainTopBarViewModel TopBarVM { get { return _containerProvider.Resolve<MainTopBarViewModel>(); } }
        private ICommand LoadCommand { get; set; }
        public ICommand ClearTextCommand { get; private set; }
        public ICommand OKCommand { get; private set; }
        public ICommand CloseCommand { get; private set; }
        public ICommand PasteCmd { get; private set; }

        public ICommand SelectSkuCommand { get; set; } = null;
        public ICommand QuerySkuCommand { get; set; } = null;
        public ActivateMainViewModel(IContainerProvider containerProvider, IEventAggregator eventAggregator, NavManager navManager, UserService userService, UserApi userApi, IServiceMarkService serviceMarkService)
        {
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _navManager = navManager;
            _userService = userService;
            _userApi = userApi;

            _serviceMarkService = serviceMarkService;
            DataModel = new ActivateMainModel();
            OKCommand = new DelegateCommand(ActivationMethod);
            CloseCommand = new DelegateCommand(CloseMethod);
            PasteCmd = new DelegateCommand(PasteMethod);
            ClearTextCommand = new DelegateCommand(ClearTextMethod);
            SelectSkuCommand = new DelegateCommand<SkuListInfo>(SelectSkuMethod);
            QuerySkuCommand = new DelegateCommand(QuerySkuMethod);

        }

        private void LoadMethod()
        {

            FindSukList();

        }

        /// <summary>
        /// 查询库存列表
        /// </summary>
        /// <returns></returns>
        private async Task FindSukList()
        {
            DataModel.SkuList.Clear();
            //查询sku
            var req = new ServiceMark.Share.Model.Request.FindSkuListReq();
            req.productSpuCode = _productSpuCode;
            var res = await this._serviceMarkService.FindSkuList(req);
            if (res == null)
            {
                return;
            }
            if (res != null && res.Success && res.ActualData != null && res.ActualData.skuList.Any())
            {
                foreach (var item in res.ActualData.skuList)
                {
                    var data = new SkuListInfo();
                    data.ProductSpuId = item.productSpuId;
                    data.ProductSkuId = item.productSkuId;
                    data.ProductName = item.productName;
                    data.MainPicUrl = item.mainPicUrl;
                    data.Introduction = item.introduction;
                    data.SalePrice = item.salePrice;
                    data.Number = item.number;
                    data.UnitName = item.unitName;
                    data.FreeType = item.freeType;
                    data.FreeLimitEndTime = item.freeLimitEndTime;
                    DataModel.SkuList.Add(data);
                }
            }

            if (DataModel.SkuList.Any())
            {
                // Set true only when exactly one SKU came back.
                DataModel.IsMulti = DataModel.SkuList.Count == 1;
                DataModel.IsShowTwoBtn = true;
                DataModel.IsCheckSku = true;
                DataModel.BtnText = Strings.BtnBuy;
                // Pre-checks the first SKU so that ActivationMethod has a selection even if the
                // user never picks one.
                DataModel.SkuList.FirstOrDefault().IsCheck = true;
            }
            else
            {
                DataModel.IsShowTwoBtn = false;
                DataModel.IsCheckSku = false;
                DataModel.BtnText = Strings.Activate;
                DataModel.IsMulti = false;
            }


        }
        private void QuerySkuMethod()
        {
            // IsCheckSku chooses the purchase path. Turning it on reloads the SKUs, and turning it
            // off only relabels the button for code activation.
            if (DataModel.IsCheckSku)
            {
                FindSukList();
            }
            else
            {
                DataModel.BtnText = Strings.Activate;
            }
        }
        /// <summary>
        /// 选择sku
        /// </summary>
        private void SelectSkuMethod(SkuListInfo obj)
        {
            if (obj == null) return;
            // Single selection by ProductSkuId: every other item is unchecked, though items
            // sharing the same id would all stay checked.
            foreach (var item in DataModel.SkuList)
            {
                item.IsCheck = item.ProductSkuId == obj.ProductSkuId;
            }
        }

        private void CloseMethod()
        {
            // Picks the close path from _CloseRegionName. It is also reached from OnDeviceActive.
            if (string.IsNullOrEmpty(_CloseRegionName))
                _navManager.CloseMask("MaskHost");
            else
            {
                _navManager.CloseNavMaskHostRegion(_CloseRegionName, nameof(ActivateMainView), true);
            }
        }

        private void ClearTextMethod()
        {
            DataModel.ActivationCode = "";
            DataModel.ErrText = "";
        }

        /// <summary>
        /// Fills the code box from the clipboard only when the box is empty, so existing input is
        /// never overwritten.
        /// </summary>
        private void PasteMethod()
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(DataModel.ActivationCode))
                {
                    return;
                }

                string pasteContent = Clipboard.GetText();
                if (!String.IsNullOrWhiteSpace(pasteContent))
                {
                    // Worked example: "ABCD EFGH 中文 IJKL MNOP QR" loses its spaces and the CJK
                    // ideographs, leaving 18 characters. That is cut to the first 16,
                    // "ABCDEFGHIJKLMNOP".
                    pasteContent = pasteContent.Replace(" ", "");
                    string pattern = "[\\u4e00-\\u9fa5]"; //剔除中文的正则
                    pasteContent = Regex.Replace(pasteContent, pattern, "");

                    if (pasteContent.Length > 16)
                    {
                        pasteContent = pasteContent.Substring(0, 16);
                    }

                    DataModel.ActivationCode = pasteContent;

                    // The clipboard is emptied after a successful paste. Exceptions thrown while
                    // reading or clearing it are swallowed, leaving the box unchanged.
                    Clipboard.Clear();
                }
            }
            catch
            {

            }
        }

        private void ActivationMethod()
        {
            if (DataModel.IsCheckSku)
            {
                // Nothing happens if no SKU is checked.
                var item = DataModel.SkuList.FirstOrDefault(f => f.IsCheck);
                if (item == null) return;
                NavigationParameters param = new NavigationParameters();
                param.Add("productSpuId", item.ProductSpuId);
                param.Add("productSpuCode", _productSpuCode);
                param.Add("productSkuId", item.ProductSkuId);
                var reg = "MaskHost";
                // In member-recharge mode the purchase view opens in PayResultRegion and is also
                // given that region name as CloseRegion.
                if (_IsMemberRecharge)
                {
                    param.Add("CloseRegion", "PayResultRegion");
                    param.Add("IsMemberRecharge", _IsMemberRecharge);
                    reg = "PayResultRegion";
                }
                _navManager.NavProductRegion(reg, Strings.BuyOnline, nameof(BuyServiceView), string.Empty, string.Empty, param);
            }
            else
            {
                // An already activated terminal ignores the button.
                if (TopBarVM.ActivationStatus == ActivationStatus.Activated) return;
                // Spaces are ignored when counting, so "ABCD EFGH IJKL MNOP" passes with 16
                // characters. Any other length shows the error tip without calling the server.
                if (DataModel.ActivationCode.Replace(" ", "").Length != 16)
                {
                    DataModel.HasErr = true;
                    DataModel.ErrText = ErrTip;

                    return;
                }
                //激活终端
                ActivationAsync();
            }
        }

        /// <summary>
        /// 激活终端
        /// </summary>
        private async void ActivationAsync()
        {
            // Started without being awaited, so the activated check is repeated here before the
            // request.
            if (TopBarVM.ActivationStatus == ActivationStatus.Activated) return;
            try
            {

                // The loading overlay is closed straight after the request and again in finally,
                // so it is also closed when the call throws.
                LoadingWindowHelper.ShowLoading("");

                var result = await _userApi.TerminalActivateAsync(DataModel.ActivationCode.Replace(" ", ""));

                LoadingWindowHelper.CloseLoading();
                if (result == null)
                    return;
                // Only the response code "200" counts as success. Any other code shows the server
                // message as the error.
                if (result != null && result.Code == "200")
                {
                    #region 激活成功
                    // The activation mask is closed before the success view is requested in
                    // PayResultRegion. Global state, the top bar and the saved device status are
                    // all set to activated in between.
                    _navManager.CloseMask("MaskHost");
                    Global.IsActivation = true;
                    Global.ActivationStatus = 1;
                    TopBarVM.IsActivation = true;//首页激活状态
                    TopBarVM.ActivationStatus = ActivationStatus.Activated;
                    _userService.SaveActiveStatus(new DeviceActiveInfo() { activeStatus = 1 });
                    _navManager.RequestNavigate<ActivatSuccessView>("PayResultRegion");
                    #endregion
                }
                else
                {
                    DataModel.ErrText = result.Msg;
                    DataModel.HasErr = true;
                }

            }
            catch (Exception)
            {

            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// Applies a device activation result the same way as ActivationAsync, but tests Success
        /// instead of a code. It does not set Global.ActivationStatus.
        /// </summary>
        private void ActivationSuccess(Shared.Model.Response.DeviceActiveResultModel result)
        {
            if (result != null && result.Success)
            {
                #region 激活成功
                _navManager.CloseMask("MaskHost");

                Global.IsActivation = true;
                TopBarVM.IsActivation = true;//首页激活状态
                TopBarVM.ActivationStatus = ActivationStatus.Activated;
                _userService.SaveActiveStatus(new DeviceActiveInfo() { activeStatus = 1, });
                _navManager.RequestNavigate<ActivatSuccessView>("PayResultRegion");


                #endregion
            }
            else
            {
                DataModel.ErrText = result.Message;
                DataModel.HasErr = true;
            }
        }

        private void OnDeviceActive(MessageBase obj)
        {
            if (obj == null) return;
            // Only Edit-type activation messages close the screen.
            if (obj.OpType == MessageOpType.Edit)
            {
                CloseMethod();
            }
        }



        /// <summary>
        /// Returning false makes Prism create a new view and view model for each navigation instead
        /// of reusing this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Pairs with the Subscribe in OnNavigatedTo, so the handler only runs while this
            // screen is shown.
            _eventAggregator.GetEvent<DeviceActiveEvent>().Unsubscribe(OnDeviceActive);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<DeviceActiveEvent>().Subscribe(OnDeviceActive);
            // The close region and recharge flag change only when their keys are present.
            if (navigationContext.Parameters.ContainsKey("CloseRegionName"))
            {
                _CloseRegionName = navigationContext.Parameters.GetValue<string>("CloseRegionName");
            }
            if (navigationContext.Parameters.ContainsKey("IsMemberRecharge"))
            {
                _IsMemberRecharge = navigationContext.Parameters.GetValue<bool>("IsMemberRecharge");
            }

            // An expired trial gets its own description text. Any other status shows the buy
            // prompt.
            if (TopBarVM.ActivationStatus == ActivationStatus.Expired)
            {
                DataModel.ActivationDesc = Strings.试用已过期;
            }
            else
            {
                DataModel.ActivationDesc = Strings.BuyNow;
            }
            // The error, code and two-button state are reset before the SKU load, which then sets
            // the final button mode.
            DataModel.HasErr = false;
            DataModel.ActivationCode = String.Empty;
            DataModel.IsShowTwoBtn = false;
            LoadMethod();
        }
    }
}
