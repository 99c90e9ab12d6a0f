/*
 * Handles four cashier actions on the shopping cart: hanging (suspending) the current order,
 * paying by a scanned member code, applying rounding weight results, and opening the goods-edit
 * dialog. Hanging first removes any whole-order price change and coupons. It then saves the cart,
 * a clone of the activity context, the order flows and any accumulated scale weight as JSON
 * through the hang-order server. After that it cancels the order, logs the member out, republishes
 * the scale weight and refreshes the hung-order list. A scanned member code either logs a member
 * in or, if a member is already set, is checked against that member before paying with the
 * balance.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Resources;

using Cashier.Common;
using Cashier.Common.Global;
using Cashier.Common.Util;
using Cashier.Core;
using Cashier.Core.Event;
using Cashier.Core.Model;
using Cashier.Data;
using Cashier.Dtos;
using Cashier.Dtos.Order;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces.HotKey;
using Cashier.Main.Business;
using Cashier.Main.Business.Order;
using Cashier.Main.Models;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Goods;
using Cashier.Main.Views.Promotion;
using Cashier.Model;
using Cashier.Model.Home;
using Cashier.Model.Message;
using Cashier.Model.Pay;
using Cashier.Model.Promotion;
using Cashier.Model.ViewBindable;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;

using HardwareDevice.EleScale;

using Infrastructure.DTO.Product;

using Member.Share;
using Member.Share.Event;
using Member.Share.Models.Dto;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using NLog;

using Order.Core.Interfaces;

using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;

using ServiceMark.Share.Interfaces;

using Shared.Language.Helper;
using HardwareDevice.Common.Enums;

namespace Cashier.Main.ViewModels.Goods
{
    /// <summary>
    /// 购物车页面逻辑
    /// </summary>
    public partial class ShoppingCartViewModel : BindableBase, INavigationAware, IHotKey
    {     

        /// <summary>
        /// 挂单
        /// </summary>
        public async void HangeOrderImpl()
        {
            // The activation check is awaited before any cart state is read.
            await _operationCheck.ActivetionCheck();
            // While a fetch is pending, HangOutOrder handles the request instead and none of the
            // saving steps below run.
            if (_isFetchPending)
            {
                HangOutOrder();
                return;
            }
            // If HasAnyItemPrompt reports false, the method returns before anything is sent to the
            // hang server.
            if (!HasAnyItemPrompt())
            {
                return;
            }
            // 如果整单改价优惠存在则删除
            var payHome = _containerProvider.Resolve<PayHomeViewModel>();
            if (payHome.OrderPreferentialVM.UseChangePrice)
            {
                // 调用红框的删除整单改价
                payHome.OrderPreferentialVM.ChangePriceCmd.Execute();
            }
            //如果有优惠券，删除优惠券
            if (payHome.OrderPreferentialVM.PreferentialItems.Any(o => o.HasCoupon))
            {
                payHome.DeleteCoupon();
            }
            // The operator name is stamped on the cart before it is serialized, so the hung record
            // carries the current account.
            ShopCartOrder.OprName = Global.UserInfo.accountName;
            var orderService = _containerProvider.Resolve<IAppOrderService>();
            var hangOrderDataInfo = new HangOrderDataInfo
            {
                ShopCart = ShopCartOrder,
                ActivityContext = ActivityContext.AdaptClone()
            };
            // Order flows are stored only when the order service holds a non-empty order with
            // flows; otherwise OrderFlows stays unset in the saved payload.
            if (!orderService.IsEmptyOrder() && orderService.OrderFlows.IsNotNullAndEmpty())
            {
                hangOrderDataInfo.OrderFlows = orderService.OrderFlows.ToList();
            }
            // The accumulated weight is saved only while the scale is connected and in continuous
            // weighing mode.
            if (ScaleManager.Instance.IsConnect && ScaleManager.Instance.IsContinuousWeight)
            {
                hangOrderDataInfo.CurAccumulatedWeight = ScaleManager.Instance.CurAccumulatedWeight;
            }
            // Saving comes before CancelOrder, so the JSON reflects the cart as it was before
            // cancellation.
            _hangOrderServer.HangOrder(hangOrderDataInfo.ToJson());
            CancelOrder("挂单", true);

            // The member is logged out after the cancel, so the next order starts without a
            // member.
            _eventAggregator.GetEvent<OnMemberLogOutEvent>().Publish();
            if (ScaleManager.Instance.IsConnect && ScaleManager.Instance.IsContinuousWeight)
            {
                // In continuous weighing, the current weight is published again once the cart has
                // been cleared.
                await ScaleManager.Instance.PublishWeight();
            }

            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.SuperMarket)
            {
                _navManager.CloseMask("SuperMarket_SelectGoods");
            }
            // The list is refreshed last, so it can include the order just hung.
            RefreshHangOrder();
        }
        /// <summary>
        /// 扫码会员支付
        /// </summary>
        private async Task MemberPayCode(string code, PeriodStopwatch periodStopwatch = null)
        {
            try
            {
                // The access check runs only when the shared access status is not already Passed.
                if (ShareData.AccessStatus != AccessStatus.Passed)
                {
                    await _operationCheck.AccessCheck(EnumBusinessRightType.CMPT);
                }

                //会员功能关闭默认出售，开启按原逻辑执行
                if (!Global.MemberOpenSwitch)
                {
                    // With the member switch off, a scanned code opens the member-buy view and
                    // nothing else happens.
                    var regionManager = _containerProvider.Resolve<ISmNavRegionManager>();
                    regionManager.NavToServiceMarkMemberBuyView();
                    return;
                }
                if (MemberManager.Instance.GetMember() == null)
                {
                    // With no current member, the code logs a member in with type "AUTO". The
                    // continuation runs once SetMember finishes and publishes the member-change
                    // event on the UI thread.
                    await MemberManager.Instance.SetMember(code, "AUTO").ContinueWith(task =>
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _eventAggregator.GetEvent<OnMemberChangeEvent>().Publish();
                        });
                    });
                }
                else
                {
                    // With a member already set, the code is sent as a DYNAMICCODE query to find
                    // out whose code it is.
                    var request = new ReqTerminalQueryMember();
                    request.UserId = code;
                    request.UserIdType = "DYNAMICCODE";
                    await _memberService.QueryMember(request, true).ContinueWith(task =>
                    {
                        // A null or unsuccessful response, or one without data, ends the payment
                        // silently.
                        if (task.Result == null ||
                            !task.Result.Success ||
                            task.Result.Data == null)
                        {
                            return;
                        }
                        // The continuation may run off the UI thread, so the toast and the payment
                        // go through the dispatcher.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            var result = JsonConvert.DeserializeObject<RespTerminalQueryMember>(task.Result.Data);
                            // Data is a JSON string. If its member number differs from the
                            // logged-in member, an error toast is shown and no payment is made.
                            if (result.MemberNo != MemberManager.Instance.GetMember().member_no)
                            {
                                Toast.Show(LocalizationHelper.GetString("请勿重复登录会员"), IconTypeEnum.Error);
                                return;
                            }
                            // Payment uses the current member's balance. The stopwatch records a
                            // period only on this successful path.
                            MemberContext.MemberPay(MemberManager.Instance.GetMember().balance);
                            periodStopwatch?.AddPeriodAndSetNextStart("扫会员码支付");
                        });
                    });
                }

            }
            catch (Exception ex)
            {
                // Failures from the checks or the member calls are logged here and are not
                // rethrown.
                _logger.Error(ex, "会员码扫码异常");
            }
        }

        /// <summary>
        /// 处理凑整
        /// </summary>
        /// <param name="data">The data.</param>
        private async void CombineRes(CombineData data)
        {
            try
            {
                // The handler unsubscribes itself first, so each subscription handles only one
                // CombineEvent.
                _eventAggregator.GetEvent<CombineEvent>().Unsubscribe(CombineRes);
                _logger.Info("收到凑整数据:" + data?.ToJson());
                // Nothing happens when the data is null or no cart item is selected.
                if (data != null && SelectedOrderItem != null)
                {
                    if (data.NetWeight == 0)
                    {
                        //这种情况要删除该商品
                        _logger.Info("凑整重量为0，执行删除商品逻辑");
                        DeleCurrOrderItem(SelectedOrderItem);
                        return;
                    }
                    //换算重量单位(小单位)
                    decimal ratio = SelectedOrderItem.ShowWeightUnitName.GetRatio(SelectedOrderItem.UnitName);
                    var newNum = data.NetWeight * ratio;
                    // If the quantity already matches, ChangeQuantity is not called.
                    if (SelectedOrderItem.SaleQuantity != newNum)
                    {
                        decimal oldNum = SelectedOrderItem.SaleQuantity;
                        var result =
                            await _shoppingCartService.ChangeQuantity(ShoppingCartService.ChangeProductType.Combine, SelectedOrderItem, newNum);
                        if (result)
                        {
                            // The continuous-weighing weight is updated only when ChangeQuantity
                            // reports success, using both the old and new quantities.
                            UpdateContinuousWeighingItemWeight(SelectedOrderItem, oldNum, newNum);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "凑整处理异常");
            }
        }        
        /// <summary>
        /// 商品修改
        /// </summary>
        public async Task ModifyGoodsCommandMethod(string type)
        {
            // UpdateItemCheck is awaited before SelectedOrderItem is read.
            await UpdateItemCheck();
            //通过标签打印的商品不可以修改数量
            if (SelectedOrderItem.IsPromoGiveProduct
                || !string.IsNullOrEmpty(SelectedOrderItem.VerifyNo))
            {
                return;
            }
            // A view that is still visible is dropped so a fresh one is built; a hidden view is
            // reused with its existing handler.
            if (updateGoodsInfoView?.Visibility == Visibility.Visible)
            {
                updateGoodsInfoView = null;
            }

            if (updateGoodsInfoView == null)
            {
                updateGoodsInfoView = new UpdateGoodsInfoView();
                updateGoodsInfoView.NotifyParent += OnCreateUpdateGoodsInfoViewSaveCallback;
            }
            CloseFreshMorePayView();
            // The dialog is initialised with the selected item and the edit type before it is
            // shown as a topmost masked dialog.
            updateGoodsInfoView.Init(SelectedOrderItem, type);
            Toast.ShowDialogTopmostMask(updateGoodsInfoView);
        }
    }
}
