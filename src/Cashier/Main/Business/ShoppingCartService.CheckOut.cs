/*
 * Restores a hung order into the live shopping cart. CheckOutPosOrderInternal cancels the current
 * order, resets the cart and deserializes the stored HangOrderDataInfo. If items remain after the
 * inventory check, it rebuilds cart items, selection, promotion context, scale weight, remark and
 * member from that data. It then compares the hung order's joined promotions with those now in
 * PromotionDataSync, lists the missing ones in a message box, and refreshes the cart view.
 */
using Cashier.Common;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Dtos.Order;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Main.Business.Order;
using Cashier.Main.Extens;
using Cashier.Main.Promotion;
using Cashier.Main.Views.Promotion;
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;
using Cashier.Model.Promotion;
using Cashier.Model.ViewBindable;
using Cashier.Service.Sys;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Windows;
using HardwareDevice.EleScale;
using Member.Share;
using Member.Share.Event;
using Order.Core.Extensions;
using Order.Core.Interfaces;
using Order.Core.Models;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Shared.Model;
using Shared.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;

namespace Cashier.Main.Business
{
    public partial class ShoppingCartService
    {
        /// <summary>
        /// The Description texts are the display labels for each value.
        /// </summary>
        public enum ChangeProductType
        {
            [Description("凑整")]
            Combine,

            [Description("修改商品")]
            Change,
        }

        /// <summary>
        /// The method returns void, so callers cannot await its completion.
        /// </summary>
        public async void CheckOutPosOrderInternal(pos_hangOrder_info info)
        {
            // Null info or a blank HangOrderInfo makes the method do nothing, leaving the current
            // order untouched.
            if (info != null && !string.IsNullOrEmpty(info.HangOrderInfo))
            {
                // The current order is cancelled and the cart reset before the stored data is
                // parsed, so both are gone even if that data yields no items.
                await CancelOrder("取单");
                Init();
                var hangOrderInfo = info.HangOrderInfo.ToObject<HangOrderDataInfo>();
                if (hangOrderInfo != null &&
                    hangOrderInfo.ShopCart != null &&
                    hangOrderInfo.ShopCart.ShoppingCartItems.IsNotNullAndEmpty())
                {
                    // The list is checked again after the inventory check; if it is now empty, the
                    // method returns before restoring anything and skips the final refresh.
                    CheckHandOutOrderInventory(hangOrderInfo.ShopCart.ShoppingCartItems);
                    if (!hangOrderInfo.ShopCart.ShoppingCartItems.Any())
                    {
                        return;
                    }

                    _shoppingCart.ShopCartOrder = hangOrderInfo.ShopCart;
                    _shoppingCart.ShoppingCartItems = ShopCartOrder.ShoppingCartItems;
                    _shoppingCart.InitDataView();
                    // Items with a VerifyNo take priority for selection; otherwise the first item
                    // is selected, and the emptiness checks above guarantee it exists.
                    if (ShopCartOrder.ShoppingCartItems.Any(x => !string.IsNullOrEmpty(x.VerifyNo)))
                    {
                        _shoppingCart.SelectedOrderItem =
                            ShopCartOrder.ShoppingCartItems.FirstOrDefault(x => !string.IsNullOrEmpty(x.VerifyNo));
                    }
                    else
                    {
                        _shoppingCart.SelectedOrderItem = ShopCartOrder.ShoppingCartItems[0];
                    }

                    // Only the first order flow's number is used to fetch the app order.
                    var orderNo = hangOrderInfo.OrderFlows.IsNotNullAndEmpty() ? hangOrderInfo.OrderFlows[0].OrderNo : "";
                    if (!string.IsNullOrEmpty(orderNo))
                    {
                        _containerProvider.Resolve<IAppOrderService>().GetOrder(orderNo, true);
                    }

                    PromotionDataSync.Instance.CopyFrom(hangOrderInfo.ActivityContext.AdaptClone());
                    // Weight is restored and published only when the scale is connected and in
                    // continuous-weight mode.
                    if (ScaleManager.Instance.IsConnect && ScaleManager.Instance.IsContinuousWeight)
                    {
                        ScaleManager.Instance.ReSetWeight(hangOrderInfo.CurAccumulatedWeight);
                        await ScaleManager.Instance.PublishWeight();
                    }

                    if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Member)
                    {
                        _containerProvider.Resolve<ViewModels.Pay.Home.PayHomeViewModel>().Remark =
                            hangOrderInfo.ShopCart.Remark;
                    }

                    //是否恢复会员
                    if (_shoppingCart.ShopCartOrder.CurMemberInfo != null &&
                        !string.IsNullOrEmpty(_shoppingCart.ShopCartOrder.CurMemberInfo
                            .phone))
                    {
                        // A stored phone triggers an AUTO member lookup, where success publishes a
                        // member change and failure a logout; stored member info without a phone
                        // publishes a logout, and no member info publishes nothing.
                        if (await MemberManager.Instance
                                .SetMember(_shoppingCart.ShopCartOrder.CurMemberInfo.phone,
                                    "AUTO"))
                        {
                            _eventAggregator.GetEvent<OnMemberChangeEvent>().Publish();
                        }
                        else
                        {
                            _eventAggregator.GetEvent<OnMemberLogOutEvent>().Publish();
                        }
                    }
                    else
                    {
                        if (_shoppingCart.ShopCartOrder.CurMemberInfo != null)
                        {
                            _eventAggregator.GetEvent<OnMemberLogOutEvent>()
                                .Publish();
                        }
                    }
                }

                //恢复订单中的优惠活动上下文，以体现 【当前已添加的优惠信息】
                HashSet<string> curJoinedIds = new( PromotionDataSync.Instance.CalActivityContext.JoinedActivityItems.Select(x => x.ActivityId));

                //过滤掉拿的货品已经无效的活动
                if (hangOrderInfo?.ActivityContext != null)
                {

                    // This also runs when the cart block above was skipped for having no items;
                    // activities joined in the hung order but absent from the current context are
                    // listed as expired, so a hung order with A and B and only A now joined lists
                    // B.
                    var invalidActInfos = hangOrderInfo.ActivityContext.JoinedActivityItems.Where(a => !curJoinedIds.Contains(a.ActivityId)).ToList();

                    if (invalidActInfos.Count > 0)
                    {
                        // 创建MessagePart列表
                        var parts = new CyMessagePart[]
                                {
                                    new CyMessagePart
                                    {
                                        Text = "以下优惠已失效",
                                        Color =CustomBrushes.ColorF33B04
                                    }
                                };
                        var contentList = invalidActInfos.Select(a => new PromotionMsgContent
                        {
                            MainMsg = a.ActivityName
                        }).ToList();
                        PromotionMessageBox.Show(CyMessageBoxButton.OK, "我知道了", parts, contentList);
                    }

                }
                // The cart display is refreshed after restoration and the expired-promotion
                // notice.
                RefreshShoppingCartItem(true);
            }
        }
    }
}
