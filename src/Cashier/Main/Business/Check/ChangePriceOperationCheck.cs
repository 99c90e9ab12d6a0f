/*
 * Guards cashier operations by checking state and aborting the caller's flow with
 * OperationCancelledException, which the app-wide exception handler drops silently. OperationCheck
 * and PayVoucherCouponCheck ask the user to confirm before the order is changed while certain
 * promotions or voucher coupons apply. ActivetionCheck and AccessCheck gate on activation status
 * and merchant access status, and send the MaskHost region to the matching view. CheckPayAuth
 * queries payment authentication and caches qualifying results, and OfflineFuncCheck blocks
 * features that need a connection. A check that passes simply returns, so callers await it before
 * proceeding.
 */
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Device;
using Cashier.Dtos.Order;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model.Login;
using Cashier.Interfaces;
using Cashier.Main.Assests;
using Cashier.Main.Extens;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Activation;
using Cashier.Model.RequestParam.Pay;
using Cashier.Service;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Infrastructure.Enums;
using Newtonsoft.Json;
using Order.Core.Interfaces;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

namespace Cashier.Main.Business.Check
{
    /// <summary>
    /// 修改电子秤改价位置 新增促销更改商品检查
    /// </summary>
    public class ChangePriceOperationCheck : IOperationCheck
    {
        private readonly IContainerProvider _containerProvider;
        private readonly ILoginService _loginService;
        private readonly NavManager _navManager;
        private readonly IDialogService _dialogService;
        private readonly IMiveDorPayService _miveDorPayService;
        /// <summary>
        /// Top bar view model, resolved lazily by the activation checks and then reused; it
        /// supplies ActivationStatus.
        /// </summary>
        private MainTopBarViewModel mVM;
        public ChangePriceOperationCheck(IContainerProvider containerProvider, ILoginService loginService, NavManager navManager, IDialogService dialogService, IMiveDorPayService miveDorPayService)
        {
            _dialogService = dialogService;
            _containerProvider = containerProvider;
            _loginService = loginService;
            _navManager = navManager;
            _miveDorPayService = miveDorPayService;
        }

        /// <summary>
        /// 修改商品检查
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="viewModel"></param>
        public void OperationCheck<T>(T viewModel)
        {
            // Only PayHomeViewModel is checked; any other view model passes with no effect.
            if(viewModel is PayHomeViewModel payHomeViewModel)
            {
                var appOrderService = _containerProvider.Resolve<IAppOrderService>();
                // Only pair discounts and the two N-full discount types count here; an order with
                // none of them passes without a prompt.
                var isPromotion = appOrderService.OrderDiscounts.Any(x => x.GetActivityTypeEnum() == ActivityType.PairDiscount ||
                x.GetActivityTypeEnum() == ActivityType.NfullPriceDiscount || x.GetActivityTypeEnum() == ActivityType.NfullNumDiscount);
                if (!isPromotion)
                { 
                    return;
                }
                // OK runs ChangePriceCmd when change price is enabled and then returns, so the
                // caller continues. Cancel throws to abort.
                if(CyMessageBox.Show(Strings.ChangePriceMsgTip4, Strings.RefundViewToast2,CyMessageBoxButton.OkCancel,Strings.ChangePriceTip1,Strings.Hardware_ParallelPort))
                {
                    if(payHomeViewModel.OrderPreferentialVM.UseChangePrice)
                    {
                       payHomeViewModel.OrderPreferentialVM.ChangePriceCmd.Execute();
                    }
                }
                else
                {
                   throw new OperationCancelledException(MiveDorErrorCode.Error);
                }
            }
        }
         //e券使用检查
        public async Task PayVoucherCouponCheck()
        {
            var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
            var appOrderService = _containerProvider.Resolve<IAppOrderService>();
            var isUseCoupon = appOrderService.OrderDiscounts.Any(x => x.GetActivityTypeEnum() == ActivityType.VoucherCoupon);
            if (!isUseCoupon)
            {
                return;
            }
            if (CyMessageBox.Show("无法修改商品", "订单已使用代金券付款，请先撤销代金券后再操作", CyMessageBoxButton.OkCancel, "撤销代金券"))
            {
                // Distinct drops repeated activity numbers before they are sent to
                // CancelGroupCoupon as Ecard coupons.
                var activityCodeList = appOrderService.OrderDiscounts.Where(x => x.GetActivityTypeEnum() == ActivityType.VoucherCoupon).Select(x=>x.ActivityNumber).Distinct();
                if (activityCodeList.IsNotNullAndEmpty())
                {
                    var res =await shoppingCartService.CancelGroupCoupon(activityCodeList.ToList(),GroupBuyCouponType.Ecard);
                    if(res.IsNullOrEmpty())
                    {
                        //停留在当前页面
                        throw new OperationCancelledException(MiveDorErrorCode.Error);
                    }
                    var isFial = res.Any(x => !x.result);
                }
               throw new OperationCancelledException(MiveDorErrorCode.Error);
            }
            else
            {
                //停留在当前页面
                throw new OperationCancelledException(MiveDorErrorCode.Error);
            }
        }
        /// <summary>
        /// When activated, opType 1 adds a merchant access check. A not-active status opens
        /// ActivateMainView in MaskHost with that status, then aborts the caller.
        /// </summary>
        public async Task ActivetionCheck(int opType = 0)
        {
            mVM = mVM ?? _containerProvider.Resolve<MainTopBarViewModel>();
            if (mVM.ActivationStatus != ActivationStatus.NotActive)
            {
                if (opType == 1)
                {
                    await AccessCheck(opType);
                }
                return;
            }
            var control = _containerProvider.Resolve<ActivateMainView>();
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("Status", mVM.ActivationStatus);
            _containerProvider.Resolve<NavManager>().RequestNavigate<ActivateMainView>("MaskHost", navigationParameters, false);
            throw new OperationCancelledException(MiveDorErrorCode.Error);
        }

        /// <summary>
        /// Same gate as ActivetionCheck, but not-active is reported as false instead of navigating
        /// and throwing. Access failures with opType 1 still throw from AccessCheck.
        /// </summary>
        public async Task<bool> ActivetionUserCheck(int opType = 0)
        {
            mVM = mVM ?? _containerProvider.Resolve<MainTopBarViewModel>();
            if (mVM.ActivationStatus != ActivationStatus.NotActive)
            {
                if (opType == 1)
                {
                    await AccessCheck(opType);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// opType selects the flow for a status outside 1 to 4: 1 opens MerchantAccessView and 2
        /// opens MerchantMemberAccessView. breakCallBack receives obj just before that abort.
        /// </summary>
        public async Task AccessCheck(int opType, Action<object> breakCallBack = null, object obj = null)
        {
            // The lite app channel, or an access status already recorded as CheckSuccess, skips
            // the remote query entirely.
            if (GlobalData.Instance.CurAppType == AppChannelType.collectAppLite)
            {
                return;
            }
            if (ShareData.AccessStatus == AccessStatus.CheckSuccess)
            {
                return;
            }
            var merResult =await _loginService.MerchantAccessQuery(null);
            // A null, failed or empty response aborts; the server message is toasted only when one
            // came back.
            if(merResult==null || !merResult.Success || String.IsNullOrEmpty(merResult.data))
            {
                if (!String.IsNullOrEmpty(merResult?.message))
                {
                    Toast.Show($"{Strings.查询入网参数出错}:" + merResult.message);
                }
                throw new OperationCancelledException();
            }
            merResult.ReturnData = merResult.data.ToObject<MerchantAccessResultData>();
            // The QR url and login info are refreshed from every parsed response before any status
            // branch. CheckSelfActivation may abort first.
            ShareData.AccessQrCode= merResult.ReturnData.accessUrl;
            AccessHelper.UpdateLogionInfo(merResult.ReturnData);
            CheckSelfActivation(merResult.ReturnData.accessStatus);
            // Example: opType 2 with showAccess 0 returns here whatever the status, so the member
            // flow continues.
            if (merResult.ReturnData.showAccess == 0 && opType == 2)
            {
                return;
            }
            // Only status 1 leaves the switch normally: it records UnCheck and the caller
            // continues. Statuses 2, 3 and 4 show a status or verification view and abort. Status
            // 3 also records CheckSuccess, so later calls return early at the top.
            switch (merResult.ReturnData.accessStatus)
            {
                //待审核
                case 1:
                    ShareData.AccessStatus = AccessStatus.UnCheck;
                    break;
                //商户审核成功
                case 2:
                    ShowAccessStatus(merResult?.ReturnData);
                    throw new OperationCancelledException();
                case 3:
                    ShareData.AccessStatus = AccessStatus.CheckSuccess;
                    _containerProvider.Resolve<MainTopBarViewModel>().ActivationStatusChange();
                    ShowAccessStatus(merResult?.ReturnData);
                    throw new OperationCancelledException();
                //收款账号待确认
                case 4:
                    NavigationParameters nv = new NavigationParameters();
                    nv.Add("Infos", merResult?.ReturnData.receiveAccountInfoResps);
                    nv.Add("Phone", merResult?.ReturnData.phone);
                    _navManager.RequestNavigate<VerifyReceiptPaymentView>("MaskHost", nv, false);
                    throw new OperationCancelledException();
                //未入网
                default:
                    ShareData.AccessStatus = AccessStatus.UnCheck;
                    if (opType == 1)
                    {
                        _navManager.RequestNavigate<MerchantAccessView>("MaskHost", null, false);
                    }
                    else if (opType == 2)
                    {
                        _navManager.RequestNavigate<MerchantMemberAccessView>("MaskHost", null, false);
                    }
                    breakCallBack?.Invoke(obj);
                    throw new OperationCancelledException();
            }

        }
        private void ShowAccessStatus(MerchantAccessResultData resultData)
        {
            var jsonstr = JsonConvert.SerializeObject(resultData);
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("jsondata", jsonstr);
            _navManager.RequestNavigate<AccessStatusView>("MaskHost", parameters, false);
        }
        private void CheckSelfActivation(int accessStatus)
        {
            // Returns when the status is 1 or the user's selfActivationSwitch is empty or "1". Any
            // other switch value shows a no-payment notice and aborts the operation.
            if (accessStatus == 1
                || string.IsNullOrEmpty(((LoginConfirmResultData)Global.UserInfo).selfActivationSwitch)
                || ((LoginConfirmResultData)Global.UserInfo).selfActivationSwitch == "1")
            {
                return;
            }
            CyMessageBox.Show(LocalizationHelper.GetString("Common_Tip"), LocalizationHelper.GetString("暂未开通支付，请联系业务人员处理"), CyMessageBoxButton.OK, LocalizationHelper.GetString("Common_GotIt"));
            throw new OperationCancelledException();
        }
        /// <summary>
        /// Dialog result handler that aborts with OperationCancelledException whatever the result
        /// is.
        /// </summary>
        private void OnCallback(IDialogResult result)
        {
          throw new OperationCancelledException();
        }

       /// <summary>
       /// Returns null when the call fails and ReturnData otherwise. ReturnData is cached on
       /// Pos.Instance for type "wx" or "ali" when authentication_status is "5".
       /// GlobalData.CanQuerStatus is cleared when can_query_status is not 1.
       /// </summary>
       public async Task<MobilePayAuthResult> CheckPayAuth(string type)
        {
            MobilePayAuthReq dataparam = new MobilePayAuthReq
            {
                merchant_no = PosInfo.MerchantNo,
                query_type = type,
            };
           var res= await _miveDorPayService.QueryAuthentication(dataparam);
            if(res!=null && res.Success)
            {
                if(res.ReturnData?.can_query_status==1)
                {
                    if(type == "wx")
                    {
                        if(res.ReturnData?.authentication_status == "5")
                        {
                            Pos.Instance.WX_PayAuthInfo = res.ReturnData;
                        }
                    }
                    if (type == "ali")
                    {
                        if (res.ReturnData?.authentication_status =="5")
                        {
                            Pos.Instance.ZFB_PayAuthInfo = res.ReturnData;
                        }
                    }
                    return res.ReturnData;
                }
                else
                {

                    GlobalData.Instance.CanQuerStatus = false;
                    return res.ReturnData;
                }
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// In offline mode this shows an info toast and aborts the caller; when online it returns
        /// with no effect.
        /// </summary>
        public void OfflineFuncCheck() 
        {
            if(!GlobalData.Instance.IsOnline)
            {
                Toast.Show("当前处于离线收银模式无法使用该功能",IconTypeEnum.Info);
                throw new OperationCancelledException();
            }
        }
    }
}
