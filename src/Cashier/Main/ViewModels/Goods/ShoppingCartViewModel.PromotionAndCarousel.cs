/*
 * Extends the shopping cart view model with payment entry points, the home carousel and the cart's
 * promotion state. Promotion state lives in the shared CartActivityContext from
 * PromotionDataSync.Instance. The selection commands, display refresh, member-limit prefetch and
 * ClearPromotionActivity all read and write that one object. Most promotion changes end with
 * RefreshShoppingCartItem(true), which asks the cart service to recalculate. Manual selection
 * hands PromotionSelectionView two delegates: one previews the discount for a candidate ActivityId
 * list, and the other commits the chosen list back into the context. The carousel holds a Welcome
 * page and an optional Advertisement page, and their Index values are renumbered to match
 * collection order.
 */
using Cashier.Main.Business;
using Cashier.Main.Extens;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.Promotion;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Promotion;
using Cashier.Model.Promotion;
using Cashier.Model.ViewBindable;
using Cashier.Service.GroupBuy;
using Cashier.Service.Interface;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Helper;
using Shared.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Cashier.Common;
using Cashier.Common.Util;
using Cashier.Model.Pay;
using Prism.Common;
using Cashier.Common.Base;
using Cashier.Common.Model;
using System.Windows.Media;
using Cashier.UIPro.Prompt;
using Cashier.Main.Views.Goods;
using Cashier.Core.Event;
using Cashier.Interfaces.Advertisement;
using Infrastructure.Enums;
using Cashier.Common.Extens;
using Cashier.UIPro.Windows;
using Cashier.UIPro.Extensions;
using Shared.Services;


namespace Cashier.Main.ViewModels.Goods
{
    public partial class ShoppingCartViewModel : BindableBase, INavigationAware, Cashier.Interfaces.HotKey.IHotKey
    {
        /// <summary>更多支付传递到新建拆分订单页面的参数</summary>
        public NavigationParameters GetGroupBuyParamter()
        {
            // Coupons are read from the container-resolved ShoppingCartViewModel instance rather
            // than through this. When that order has no coupons the method returns null, so
            // callers must handle a null parameter set.
            ShoppingCartViewModel model = _containerProvider.Resolve<ShoppingCartViewModel>();
            //扫码团购券暂时不走到新建拆分订单，需要先确认是团购券的情况
            if (model.ShopCartOrder?.Coupons?.Any() != true)
            {
                return null;
            }
            var coupons = model.ShopCartOrder?.Coupons;
            _logger.Info("更多支付取出团购券信息{@coupons}", coupons);
            // Each coupon dictionary value contributes its groupVoucherInfo, and the service sums
            // that same list, so voucherSumAmt and payVoucherLst come from one snapshot.
            var vouchers = coupons.Values.Select(v => v.groupVoucherInfo).ToList();
            var total = _groupBuyService.GetGroupBuyTotalAmount(vouchers);

            // The context is flagged as both group buy and more-pay. It is stored under the type
            // name as its key, and the receiving page must use that key to read it back.
            var context = new MergeGroupBuyContext();
            context.isGroupBuy = true;
            context.isMorePay = true;
            context.voucherSumAmt = total;
            context.payVoucherLst = vouchers;
            var param = new NavigationParameters();
            param.Add(nameof(MergeGroupBuyContext), context);
            return param;
        }

        /// <summary>
        /// More-pay skips the empty-cart check. Any other payment button first requires at least
        /// one cart item, then runs the default pay path with the button's payment type and model.
        /// </summary>
        public async void OnHomePay(PaySettingItem item)
        {
            if (item.IsMorePay)
            {
                PerformMorePayCmd();
                return;
            }
            if (ShoppingCartItems.Count == 0)
            {
                Toast.Show("请选购商品");
                return;
            }
            PerformDefaultPayCmd(item.PaymentType, item.PayModel);
        }

        /// <summary>
        /// Publishes the close event for the right-side pay view, closes the mask registered under
        /// the FreshWeight_MorePay key, and clears IsMore.
        /// </summary>
        private void OnFreshWeightPayClose()
        {
            _eventAggregator.GetEvent<FreshCloseRightPayViewEvent>().Publish();
            _navManager.CloseMask("FreshWeight_MorePay");
            IsMore = false;
        }

        public void ShowToast(string tipContent)
        {
            Toast.Show(tipContent);
        }

        #region 广告轮播图

        /// <summary>
        /// Rebuilds the carousel as if advertising were unavailable. This removes the Advertisement
        /// page if present and renumbers the remaining pages.
        /// </summary>
        public DelegateCommand RemoveUnavailableAdvertisementCommand => this._removeUnavailableAdvertisementCommand ??= new DelegateCommand(() =>
        {
            BuildCarouselItems(false);
        });
        /// <summary>
        /// A null result or any exception from the advertisement query counts as unavailable, so a
        /// failed query still builds the carousel with only the Welcome page.
        /// </summary>
        private async Task InitShowCarouselPageAsync()
        {
            bool isAdvertisementAvailable = false;
            try
            {
                AdvertisementInfo advertisementInfo = await _containerProvider.Resolve<IAdvertisementService>().GetAsync(AdvertisementModule.ShoppingCartView);
                isAdvertisementAvailable = advertisementInfo != null;
            }
            catch (Exception e)
            {

                _logger.Error(e, "查询购物车广告可用状态失败");
            }
            BuildCarouselItems(isAdvertisementAvailable);
        }
        /// <summary>
        /// 构建轮播图项并更新菜单标题可见性。
        /// </summary>
        public void BuildCarouselItems(bool isAdvertisementAvailable)
        {
            // Collection changes are marshalled through UIThreadHelper.Invoke because this method
            // can be reached after an awaited service call.
            UIThreadHelper.Invoke(() =>
            {
                // Seeding happens only on the first build. Later calls keep the existing pages and
                // leave adding or removing Advertisement to the synchronize step.
                if (CarouselItems.Count == 0)
                {
                    var index = 0;
                    //作为轮播页面的索引
                    CarouselItems.Add(new CarouselPageItem
                    {
                        Name = "Welcome",
                        Index = index++,
                    });
                    if (isAdvertisementAvailable)
                    {
                        CarouselItems.Add(new CarouselPageItem
                        {
                            Name = "Advertisement",
                            Index = index++
                        });
                    }
                }
                // Also runs right after seeding; the freshly seeded list is already consistent, so
                // that call only renumbers it.
                SynchronizeAdvertisementCarouselItem(isAdvertisementAvailable);
            });
        }
        /// <summary>
        /// 根据广告可用状态增删广告轮播项，并按当前集合顺序重建索引。
        /// </summary>
        /// <param name="isAdvertisementAvailable">广告是否可用。</param>
        private void SynchronizeAdvertisementCarouselItem(bool isAdvertisementAvailable)
        {
            // Only the first item named Advertisement is considered.
            var advertisementItem = CarouselItems.FirstOrDefault(item => item.Name == "Advertisement");
            if (!isAdvertisementAvailable)
            {
                if (advertisementItem != null)
                {
                    CarouselItems.Remove(advertisementItem);
                }
            }
            else if (advertisementItem == null)
            {
                var welcomeItem = CarouselItems.FirstOrDefault(item => item.Name == "Welcome");
                // Advertisement goes directly after Welcome, or at position 0 if Welcome is
                // missing. For example, with [Welcome] it is inserted at 1, giving [Welcome,
                // Advertisement].
                var insertIndex = welcomeItem == null ? 0 : CarouselItems.IndexOf(welcomeItem) + 1;
                CarouselItems.Insert(insertIndex, new CarouselPageItem
                {
                    Name = "Advertisement",
                    Index = insertIndex
                });
            }

            // Renumbering keeps each Index equal to its position after removals or insertions.
            // Removing Advertisement from [Welcome, Advertisement, X] gives X an Index of 1
            // instead of 2.
            for (var index = 0; index < CarouselItems.Count; index++)
            {
                CarouselItems[index].Index = index;
            }
        }
        #endregion

        public ICommand DraveRioCmd => draveRioCmd ?? (draveRioCmd = new DelegateCommand(PerformDraveRioCmd));
        private void PerformDraveRioCmd()
        {
            // Delegates to the container-resolved MainLeftBarViewModel instead of opening anything
            // here.
            var mainLeftBarViewModel = _containerProvider.Resolve<MainLeftBarViewModel>();
            mainLeftBarViewModel.OpenDraveRio(2);
        }
        #region 关联购物车 - 促销活动状态管理

        /// <summary>促销活动上下文（对接已有逻辑，所有参数都集成进 PromotionContext）</summary>
        public CartActivityContext ActivityContext => PromotionDataSync.Instance.CalActivityContext;

        /// <summary>是否显示活动选择按钮 </summary>
        public bool IsShowActivity
        {
            get => _isShowActivity;
            set
            {
                if(_isShowActivity == value)
                {
                    return;
                }
                SetProperty(ref _isShowActivity, value);
            }
        }

        /// <summary>
        /// 刷新活动显示状态（是否显示活动按钮）
        /// </summary>
        public void UpdateIsShowActivity()
        {
            // Alias that simply runs RefreshPromotionActivityDisplay.
            RefreshPromotionActivityDisplay();
        }

        /// <summary> 刷新是否显示活动 </summary>
        public void RefreshPromotionActivityDisplay()
        {
            // Counts only cart items that pass the filter in GetPromotionCartItems, which includes
            // items held in ShoppingCartItemCache.
            var hasProductInCart = GetPromotionCartItems().Count() > 0; //购物车商品 > 0
            // Joined activities count too. With CanJoinActNum 0 and JoinedActNum 1, the button
            // stays visible as long as the cart has an eligible item.
            var hasSelectableActs = ActivityContext.CanJoinActNum > 0 || ActivityContext.JoinedActNum > 0; //可用商品促销活动数量 > 0
            IsShowActivity = hasProductInCart && hasSelectableActs;
            // 触发 ActivityContext 变更通知
            RaisePropertyChanged(nameof(ActivityContext));
        }

        /// <summary>
        /// 刷新会员促销使用上限状态缓存（异步，进入 Home 页时后台预取）
        /// 后端返回 null 时将 MemberPromotionActs 设为空列表，防止陈旧数据
        /// </summary>
        public async Task RefreshMemberPromotionUseAsync()
        {
            try
            {
                // Without a logged-in member who has a member number, the limit cache is reset to
                // an empty list rather than keeping a previous member's entries.
                if (MemberContext.CurrentMember == null || string.IsNullOrEmpty(MemberContext.CurrentMember.member_no))
                {
                    ActivityContext.MemberPromotionActs = new List<MemberPromotionAct>();
                    return;
                }
                // The promotion service is resolved lazily and cached in the field;
                // PreloadPromotionCache follows the same pattern.
                if (_promotionService == null)
                {
                    _promotionService = _containerProvider.Resolve<IPromotionService>();
                }
                // The context is captured before the await, so the result is written to the object
                // that was current when the call started.
                var activityContext = ActivityContext;
                var memberPromotionActs = await _promotionService.QueryPromotionMemberUse(MemberContext.CurrentMember.member_no);
                // The result is assigned exactly as returned. On an exception the error is logged
                // and the previous list stays in place.
                activityContext.MemberPromotionActs = memberPromotionActs;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "RefreshMemberPromotionUseAsync 执行出错");
            }
        }

        /// <summary>
        /// 确认会员登出导致的促销失效
        /// 当已选中的 MEMBER 类型促销被取消选择时，需用户确认
        /// </summary>
        /// <returns>true=用户确认继续，false=用户取消</returns>
        public bool ConfirmLogoutMemberPromotionInvalid()
        {
            // Joined IDs go into a set so the scan over ProductPromotionInfos checks membership
            // without rescanning the joined list each time.
            var joinedIds = new HashSet<string>(
                ActivityContext.JoinedActivityItems.Select(x => x.ActivityId));

            // Only joined activities whose user condition type is MEMBER count. A null
            // UserCondition is treated as not member-only.
            var joinedMemberItems = ActivityContext.ProductPromotionInfos
                .Where(x => joinedIds.Contains(x.ActivityId) && x.UserCondition?.Type == "MEMBER")
                .ToList();

            // When no member-only activity is joined, nothing would be lost, so the operation
            // proceeds without a prompt.
            if (joinedMemberItems.Count == 0)
            {
                return true;
            }
            // The prompt is built from three localized segments with the middle one in a highlight
            // brush, followed by one line per affected activity name.
            var messageParts = new[]
            {
                new CyMessagePart {Text = LocalizationHelper.GetStringByValue("该操作将","zh-CN"),Color = CustomBrushes.Color333},
                new CyMessagePart {Text = LocalizationHelper.GetStringByValue("导致以下优惠失效","zh-CN"),Color = CustomBrushes.ColorF33B04},
                new CyMessagePart {Text = "," + LocalizationHelper.GetStringByValue("是否继续","zh-CN") + "?",Color = CustomBrushes.Color333}
            };

            var msgs = joinedMemberItems.Select(a => new PromotionMsgContent
            {
                MainMsg = a.ActivityName,
            }).ToList();
            // Returns the dialog result: true when the user picks continue, false on cancel.
            return PromotionMessageBox.Show(CyMessageBoxButton.OkCancel, "继续操作", "取消", messageParts, msgs);
        }

        private IEnumerable<ShoppingCartItem> GetPromotionCartItems()
        {
            // Merges visible cart items with a ToArray snapshot of the cache. It then keeps only
            // items whose IsPromotionExclude() is true and whose price was not set manually. Null
            // collections are skipped, so the result can be empty but is never null.
            var items = new List<ShoppingCartItem>();

            if (ShoppingCartItems != null)
                items.AddRange(ShoppingCartItems);

            if (ShoppingCartItemCache != null)
                items.AddRange(ShoppingCartItemCache.ToArray());

            // 过滤（参考Commands里的Where(x => x.IsPromotionExclude() && !x.IsManualPrice)）
            items = items.Where(x => x.IsPromotionExclude() && !x.IsManualPrice).ToList();
            return items;
        }

        #endregion

        #region 活动按钮命令

        /// <summary> 自动使用最优活动命令 </summary>
        public ICommand AutoUseBestPromotionCmd => _autoUseBestPromotionCmd ??= new DelegateCommand(PerformAutoUseBestPromotion);

        /// <summary> 活动选择页凑活动免费商品命令(由类别中点击凑满免费商品后触发) </summary>
        public ICommand PromotionSelectGiveCmd => _promotionSelectGiveCmd ??= new DelegateCommandAsync<PromotionActivityItem>(PerformPromotionSelectGive);

        /// <summary> 活动选择页各促销选中状态命令 </summary>
        public ICommand PromotionSelectCmd => _promotionSelectCmd ??= new DelegateCommandAsync(PerformPromotionSelect);

        private void PerformAutoUseBestPromotion()
        {
            // Turning auto mode back on and forcing a refresh leaves activity choice to the cart
            // service.
            ActivityContext.IsAutoUseAct = true;
            _shoppingCartService.RefreshShoppingCartItem(true);
        }

        private async Task PerformPromotionSelectGive(PromotionActivityItem item)
        {
            // The operation checks run before the null check, so they execute even when no item is
            // passed.
            var viewModel = _containerProvider.Resolve<PayHomeViewModel>();
            _operationCheck.OperationCheck(viewModel);
            await _operationCheck.PayVoucherCouponCheck();

            if (item == null)
            {
                return;
            }

            try
            {
                var actCtx = ActivityContext;

                //检查该 GiveAct 是否已存在于 JoinedActivityItems 中
                var existItem = actCtx.JoinedActivityItems
                    .FirstOrDefault(x => x.ActivityId == item.ActivityId);

                //已存在时不需要再添加到JoinedActivityItems，已存在时正常刷新
                if (existItem == null || existItem.IsGiveAct)
                {
                    // Nothing changes when the activity is already joined as a regular, non-give
                    // entry. If it is missing, a selected copy flagged as a give activity, with an
                    // empty gift selection, is appended to the joined list. An existing give entry
                    // is kept as is and only refreshed.
                    if (existItem == null)
                    {
                        // 已选赠促销，新增 GiveAct 到候选池
                        var givePromotion = new PromotionActivityItem
                        {
                            ActivityId = item.ActivityId,
                            ActivityName = item.ActivityName,
                            ActivityType = item.ActivityType,
                            ActivityTypeName = item.ActivityTypeName,
                            DiscountType = item.DiscountType,
                            TotalDiscount = item.TotalDiscount,
                            Applicable = true,
                            IsSelected = true,
                            IsGiveAct = true,  // 标记为滿送活動，不顯示在活動選擇頁
                            Benefit = item.Benefit,
                            Gifts = item.Gifts,
                            SelectGiveProducts = new List<GiftProductItem>(),
                        };
                        actCtx.JoinedActivityItems.Add(givePromotion);
                    }

                    // Both the incoming item and the matching ProductPromotionInfos entry, if one
                    // exists, are marked selected.
                    item.IsSelected = true;

                    //ProductPromotionInfos中对应GiveAct无论是否已存在都设置为IsSelected=true
                    var GivePromotionItem = ActivityContext.ProductPromotionInfos
                        .FirstOrDefault(x => x.ActivityId == item.ActivityId);
                    if (GivePromotionItem != null) GivePromotionItem.IsSelected = true;

                    // JoinedActNum is recomputed from the list count, so give activities are
                    // included in it.
                    actCtx.JoinedActNum = actCtx.JoinedActivityItems.Count;
                    _shoppingCartService.RefreshShoppingCartItem(true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "PerformPromotionSelectGive 执行出错");
            }
        }

        private async Task PerformPromotionSelect()
        {
            // Same operation checks as the give command; they run before the selection page opens.
            var viewModel = _containerProvider.Resolve<PayHomeViewModel>();
            _operationCheck.OperationCheck(viewModel);
            await _operationCheck.PayVoucherCouponCheck();

            // 预判算：向服务层传入“用户勾选的 ActId 列表”
            Func<List<string>, Task<DiscountResult>> preCalcAction = async (actIdList) =>
            {
                // Preview delegate: the chosen IDs are sent as a manual selection with AutoSwitch
                // off, and a null list is treated as no selection.
                var selectedIds = actIdList ?? new List<string>();
                var result = await _shoppingCartService.PreCalcPromotionActive(null, (input) =>
                 {
                     input.InPara.AutoSwitch = false;
                     input.InPara.ManualSelectActivityId = selectedIds;
                 });
                return result;
            };

            // 最终执行：用户确认选择后，自动标记选中状态
            Action<List<string>> finalAction = (actIdList) =>
            {
                var actCtx = ActivityContext;
                if (actCtx == null || actCtx.ProductPromotionInfos == null) return;

                // Commit delegate: an info is selected only if its ID was chosen and CanSelect is
                // true. A chosen ID whose CanSelect is false ends up neither selected nor joined.
                var selectedSet = new HashSet<string>(actIdList ?? new List<string>());

                foreach (var info in actCtx.ProductPromotionInfos)
                {
                    info.IsSelected = selectedSet.Contains(info.ActivityId) && info.CanSelect;
                }

                //若用户未选择此活动前，活动将免费商品添加到商品列表中的，在用户选择页面取消后需要删除免费商品
                if (selectedSet.Count == 0)
                {
                    // 取消全部赠送活动
                    _shoppingCartService.RemoveOrphanGiftItems(new HashSet<string>());
                    // Because the keep set passed just above is empty, no give activity is kept.
                    // The joined state is then reset with auto-use off, BestPromoAmt 0, and the
                    // whole MaxDiscount reported in MorePromoAmt.
                    actCtx.JoinedActivityItems.Clear();
                    actCtx.JoinedActNum = 0;
                    actCtx.IsAutoUseAct = false;
                    actCtx.BestPromoAmt = 0;
                    actCtx.MorePromoAmt = actCtx.MaxDiscount;
                    _shoppingCartService.RefreshShoppingCartItem(true);
                    return;
                }

                // The keep set holds only IDs of joined give activities that are still in the
                // selection, and it is passed to RemoveOrphanGiftItems before the joined list is
                // cleared.
                var giveActKeepIds = new HashSet<string>(
                    actCtx.JoinedActivityItems
                        .Where(x => x.IsGiveAct && selectedSet.Contains(x.ActivityId))
                        .Select(x => x.ActivityId));
                _shoppingCartService.RemoveOrphanGiftItems(giveActKeepIds);

                // The joined list is rebuilt, in ProductPromotionInfos order, from entries that
                // are both chosen and selectable.
                actCtx.JoinedActivityItems.Clear();

                foreach (var item in actCtx.ProductPromotionInfos.Where(x => selectedSet.Contains(x.ActivityId) && x.CanSelect))
                {
                    actCtx.JoinedActivityItems.Add(item);
                }

                actCtx.JoinedActNum = actCtx.JoinedActivityItems.Count;
                actCtx.CanJoinActNum = actCtx.ProductPromotionInfos.Count(x => x.CanSelect);
                actCtx.IsAutoUseAct = false;

                // 注意：这里不需要再调一遍 PreCalcPromotionActive(true)，已经由服务内部完成
                var totalDiscount = actCtx.JoinedActivityItems.Sum(x => x.TotalDiscount);
                // MorePromoAmt is the discount not yet claimed. For example, a MaxDiscount of 30
                // with joined TotalDiscount values of 10 and 5 gives 15.
                actCtx.MorePromoAmt = actCtx.MaxDiscount - totalDiscount;
                _shoppingCartService.RefreshShoppingCartItem(true);

                return;
            };
            // The delegates are passed under the keys PreviewAction and Action, and the selection
            // view is opened in MaskHost.
            var navigationParameters = new NavigationParameters();
            navigationParameters.Add("PreviewAction", preCalcAction);
            navigationParameters.Add("Action", finalAction);
            _navManager.RequestNavigate<PromotionSelectionView>("MaskHost", navigationParameters);
        }

        #endregion

        #region 预加载

        /// <summary>首次加载商品价格后预加载活动缓存（在后台线程静默执行）</summary>
        private async Task PreloadPromotionCache()
        {
            try
            {
                // Activities are saved only when the local list is null or empty. Any error is
                // logged and swallowed, so a failed preload does not reach the caller.
                if (_promotionService == null) _promotionService = _containerProvider.Resolve<IPromotionService>();

                var acts = _promotionService.GetPromotionActivitys();
                if (acts == null || acts.Count == 0)
                {
                    await _promotionService.SaveActivityAsync();
                }
                // 会员促销使用状态已移交 RefreshMemberPromotionUseAsync，此处不再查询
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "PreloadPromotionCache 执行出错");
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Resets the shared context to empty with auto-use on. Unlike an empty manual selection,
        /// this removes no gift items and triggers no cart refresh.
        /// </summary>
        public void ClearPromotionActivity()
        {
            var activityContext = this.ActivityContext;
            activityContext.ProductPromotionInfos.Clear();
            activityContext.JoinedActivityItems.Clear();
            activityContext.JoinedActNum = 0;
            activityContext.CanJoinActNum = 0;
            activityContext.IsAutoUseAct = true;
            activityContext.MaxDiscount = 0m;
            activityContext.BestPromoAmt = 0m;
            activityContext.MorePromoAmt = 0m;
        }

        #endregion

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private async void OnCreateUpdateGoodsInfoViewSaveCallback(object s, RoutedEventArgs args)
        {
            // The old unit price is captured before any quantity change, so the comparison below
            // uses the price in effect when the edit was saved.
            Decimal oldPrice = this.SelectedOrderItem.FinalPrice;
            Decimal newQuantity = updateGoodsInfoView.Quantity;
            Decimal _cash;
            // A receivable amount that fails to parse leaves _cash at 0.
            Decimal.TryParse(updateGoodsInfoView.Receivableamount, out _cash);
            if (SelectedOrderItem.SaleQuantity != newQuantity)
            {
                var oldQ = SelectedOrderItem.SaleQuantity;
                // If the cart service rejects the quantity, the price edit is skipped as well. On
                // success, the continuous-weighing weight is updated from the old quantity to the
                // new one.
                if (!await _shoppingCartService.ChangeQuantity(ShoppingCartService.ChangeProductType.Change, SelectedOrderItem, newQuantity))
                {
                    return;
                }
                UpdateContinuousWeighingItemWeight(SelectedOrderItem, oldQ, newQuantity);
            }
            //不为空且价格不一样需要修改价格,手动计算换算小数点问题
            if (!string.IsNullOrEmpty(updateGoodsInfoView.Receivableamount))
            {
                var cashValue = updateGoodsInfoView.IsSyncEditSalePrice ? updateGoodsInfoView.Price : updateGoodsInfoView.Receivableamount;
                // Without sync editing, nothing changes when the entered amount equals the old
                // unit price times the new quantity rounded to money. For example, 2.5 at quantity
                // 3 gives 7.50, so entering 7.5 is ignored. With sync editing, the unit price
                // field is applied instead.
                if (!updateGoodsInfoView.IsSyncEditSalePrice && System.DecimalExtensions.Round2Money(oldPrice * newQuantity) == _cash)
                {
                    return;
                }

                SingleModifyPriceResult(cashValue, updateGoodsInfoView.IsSyncEditSalePrice);
            }
        }



        private void LoadPrintTaskConfig()
        {
            // Refreshes the school-pay settings first, then the cart pay methods.
            OnSchoolPayPareChangeed();
            LoadCartPayMethod();
        }


        /// <summary>
        /// 初始化智能促销配置状态
        /// </summary>
        private async void InitPromotionConfigStateAsync()
        {
            try
            {
                //检查促销配置
                (bool enablePromoSetting, bool cashBackSafeMode, bool allowCashBackWithPoints) =
                    await _shoppingCartService.QueryActivityConfigAsync();
                this._eventAggregator.GetEvent<PromotionConfigChangedEvent>()
                    .Publish(new PromotionConfigChangedEventParams()
                    {
                        EnablePromoSetting = enablePromoSetting,
                        CashBackSafeMode = cashBackSafeMode,
                        AllowCashBackWithPoints = allowCashBackWithPoints,
                    });
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        }
    }
}
