/*
 * Backs the order-level discount controls of the pay screen. It applies and cancels whole-order
 * price changes, jiao and fen rounding (MaLing), member price and member points, and keeps three
 * things in step: the PreferentialItems list, the order service's discounts and the
 * PayHomeViewModel receivable amount. A first application passes a permission check and Verify,
 * which refuses while a group-buy coupon or voucher is in use; running a command again while its
 * Use flag is set cancels instead. DeleteCoupon is the shared undo path and AutoRoundMoney
 * reapplies any still-active rounding after totals change. PayHomeViewModel, ShoppingCartViewModel
 * and ShoppingCartService are resolved from the container on every use rather than held in fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Global;
using static Cashier.Common.MaLing;
using Cashier.Common.Toast;
using Cashier.Core.Event;
using Cashier.Dtos.Order;
using Cashier.Interfaces;
using Cashier.Interfaces.GroupBuy;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business;
using Cashier.Main.Extens;
using Cashier.Main.Mask;
using Cashier.Main.Promotion;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Pay.Operate;
using Cashier.Model.BusinessOrder;
using Cashier.Model.Enums;
using Cashier.Model.Home;
using Cashier.Model.Promotion;
using PropertyChanged;
using Prism.Commands;
using Shared.Language.Strings;
using Shared.Util.Helper;

using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Order.Core.Interfaces;
using NLog;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;

namespace Cashier.Main.ViewModels.Share
{
    public class OrderPreferentialViewModel : INotifyPropertyChanged
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly NavManager _navManager;
        private readonly IContainerProvider _containerProvider;
        private readonly IRoundValidate _roundValidate;
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;
        private readonly IAppOrderService _orderService;
        private readonly IAmountCalculator _amountCalculator;
        private readonly ICouponUsageChecker _couponUsageChecker;
        private readonly IOperationCheck _operationCheck;

        /// <summary>
        /// The event is never raised in this class; the auto-properties depend on the imported
        /// PropertyChanged package to notify bindings.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region 属性

        /// <summary>
        /// 抹角金额
        /// </summary>
        public decimal MoLinMoney { get; set; }

        /// <summary>
        /// 抹分金额
        /// </summary>
        public decimal MoFenMoney { get; set; }


        /// <summary>
        /// 优惠统计
        /// </summary>
        public ObservableCollection<PreferentialItem>
            PreferentialItems { get; set; } = new ObservableCollection<PreferentialItem>();

        // 活动验证实体
        public CartActivityContext ActivityContext => PromotionDataSync.Instance.CalActivityContext;

        /// <summary>
        /// 改价
        /// </summary>
        public DelegateCommand ChangePriceCmd { get; private set; }
        /// <summary>
        /// 抹角
        /// </summary>
        public DelegateCommand RoundJiaoCmd { get; private set; }
        /// <summary>
        /// 抹分
        /// </summary>
        public DelegateCommand RoundFenCmd { get; private set; }

        /// <summary>
        /// 券弹
        /// </summary>
        public DelegateCommand ShowConponsCmd { get; private set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public DelegateCommand MemberPriceCmd { get; private set; }

        /// <summary>
        /// 会员积分
        /// </summary>
        public DelegateCommand MemberPointCmd { get; private set; }

        /// <summary>
        /// 改价快捷键文字
        /// </summary>
        public string ChangePriceShortcutKey { get; set; }

        /// <summary>
        /// 抹角快捷键文字
        /// </summary>
        public string MoJiaoShortcutKey { get; set; }

        /// <summary>
        /// 抹分快捷键文字
        /// </summary>
        public string MoFenShortcutKey { get; set; }

        /// <summary>
        /// 券弹快捷键文字
        /// </summary>
        public string CouponShortcutKey { get; set; }

        /// <summary>
        /// These flags record which whole-order adjustments are active. Each command reads its flag
        /// to choose between applying and cancelling, and the rounding commands use them to keep
        /// jiao and fen from both being active.
        /// </summary>
        public bool UseChangePrice { get; set; }
        public bool UseRoundJiao { get; set; }
        public bool UseRoundFen { get; set; }

        #endregion


        /// <summary>
        /// The commands are built without a CanExecute delegate, so every guard (permission,
        /// Verify, empty cart) runs inside the execute methods themselves.
        /// </summary>
        public OrderPreferentialViewModel(IContainerProvider containerProvider,
            IRoundValidate roundValidate, IEventAggregator eventAggregator,
            IRegionManager regionManager, NavManager navManager, IOperationCheck operationCheck,IAppOrderService orderService ,IAmountCalculator amountCalculator,ICouponUsageChecker couponUsageChecker)
        {
            _amountCalculator = amountCalculator;
            _orderService = orderService;
            _containerProvider = containerProvider;
            _roundValidate = roundValidate;
            _eventAggregator = eventAggregator;
            _regionManager = regionManager;
            ChangePriceCmd = new DelegateCommand(ExecuteChangePriceCmd);
            RoundJiaoCmd = new DelegateCommand(ExecuteRoundJiaoCmd);
            RoundFenCmd = new DelegateCommand(ExecuteRoundFenCmd);
            ShowConponsCmd = new DelegateCommand(ExecuteShowConponsCmd);
            MemberPriceCmd = new DelegateCommand(ExecuteMemberPriceCmd);
            MemberPointCmd = new DelegateCommand(ExecuteMemberPointCmd);
            _navManager = navManager;
            _operationCheck = operationCheck;
            _couponUsageChecker = couponUsageChecker;
        }

        /// <summary>
        /// Removes member pricing from the order. Unlike the other commands, it runs no permission
        /// check and no Verify.
        /// </summary>
        private void ExecuteMemberPriceCmd()
        {
            CloseRightPayEvent();

            var shopCart = _containerProvider.Resolve<ShoppingCartViewModel>();
            // With an empty cart the method stops here, so the MemberPrice item and the order
            // discount are both left in place.
            if (shopCart.ShoppingCartItems.IsNullOrEmpty())
            {
                return;
            }

            // Each line loses its discount list and member-price display, and its subtotal falls
            // back to the plain sales amount.
            foreach (var item in shopCart.ShoppingCartItems)
            {
                item.DiscountList = new List<SymeDorOrderDiscountDto>();
                item.IsShowMemberPrice = false;
                item.ProdSubtotalDiscAmt = 0;
                item.ProdSubtotalAmt = item.ProdSalesAmt;

                // The original price stays visible while it differs from the sales amount: an
                // original subtotal of 12.00 against a sales amount of 10.00 still shows 12.00
                // struck through.
                item.IsShowOriPrice = item.OriginalSubtotalAmt != item.ProdSalesAmt;

            }

            // 删除会员价券
            DeleteCoupon(PreferentialItems.Find(p => p.ActivityType == ActivityType.MemberPrice));

            // 移除订单会员价优惠信息
            var op = _orderService.OrderDiscounts.Where(x => x.ActivityType == (long)ActivityType.MemberPrice).FirstOrDefault();
            // DeleteCoupon returns early when Find yields null, so this direct removal still
            // clears a MemberPrice discount that has no matching preferential item.
            if (op != null)
            {
                _orderService.RemoveDiscount(op.Id);
            }

            // Init, CalcOrderPrice and UpdateShowOrderCount run in this order, so prices are
            // recalculated from the reset lines before the counts are refreshed.
            var service = _containerProvider.Resolve<ShoppingCartService>();
            service.Init();
            service.CalcOrderPrice();
            service.UpdateShowOrderCount();
        }

        /// <summary>
        /// Removes the member-points deduction, then recomputes the payable amount without it and
        /// reapplies any active rounding to that new total.
        /// </summary>
        private void ExecuteMemberPointCmd()
        {
            CloseRightPayEvent();

            DeleteCoupon(PreferentialItems.Find(p => p.ActivityType == ActivityType.MemberPoint));
            // 移除订单积分抵消优惠信息
            var op = _orderService.OrderDiscounts.Where(x => x.ActivityType == (long)ActivityType.MemberPoint).FirstOrDefault();
            if (op != null)
            {
                _orderService.RemoveDiscount(op.Id);
            }

            var payViewModel = _containerProvider.Resolve<PayHomeViewModel>();
            decimal payableMoney = _amountCalculator.GetPayableAmount();
            UpdateReceivableAmount(payableMoney);
            AutoRoundMoney();
        }

        /// <summary>
        /// Toggles a whole-order price change. Verify is only consulted when applying, so a change
        /// already in force can always be cancelled.
        /// </summary>
        private void ExecuteChangePriceCmd()
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.WholeSingleOfferView, true))
            {
                return;
            }
            if (!UseChangePrice && !Verify())
            {
                return;
            }

            CloseRightPayEvent();

            var currentPayableMoney = GetReceivableAmount();
            // Refuses when nothing is owed and there is no discount to undo. For example, a
            // receivable of 0 with an empty list only shows ChangePriceTip.
            if (currentPayableMoney <= 0 && !PreferentialItems.Any())
            {
                SetChangeTipText(Strings.ChangePriceTip);
                return;
            }
            _logger.Info("ExecuteChangePriceCmd");

            // CreatOnceOrder is called before any order discount is read or changed on either
            // branch below.
            _containerProvider.Resolve<ShoppingCartService>().CreatOnceOrder();
            // A second press cancels the change: the whole-sale item goes, then
            // CancelOrderPreferential removes the remaining price-change discount and
            // recalculates.
            if (UseChangePrice)
            {
                DeleteCoupon(PreferentialItems.Find(p => p.IsWholeSale));
                CancelOrderPreferential();
                return;
            }

            // Retail opens ChangePriceView in the PayHome region; every other business version
            // opens the fresh-weight view in MaskHost. Both views receive ChangePriceIni = true.
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Retail)
            {
                RetailChangePrice();
            }
            else
            {
                FreshWeightChangePrice();
            }
        }

        /// <summary>
        /// 生鲜称重改价
        /// </summary>
        private void FreshWeightChangePrice()
        {
            var parameters = new NavigationParameters { { "ChangePriceIni", true } };
            _navManager.RequestNavigate<FreshChangePriceMainView>("MaskHost", parameters);
        }

        /// <summary>
        /// 零售改价
        /// </summary>
        private void RetailChangePrice()
        {
            var parameters = new NavigationParameters { { "ChangePriceIni", true } };
            _navManager.RequestNavigate<Views.Pay.Operate.ChangePriceView>("PayHome", parameters);
        }

        /// <summary>
        /// Only the first discount found of the three whole-order kinds (reduction, discount,
        /// bargain) is removed. The receivable is then reset to the calculator's payable amount and
        /// rounding is reapplied on top of it.
        /// </summary>
        private void CancelOrderPreferential()
        {
            UseChangePrice = false;
            // 移除订单改价优惠信息
            var op = _orderService.OrderDiscounts.Where(x => x.ActivityType == (long)ActivityType.WholeReduction || x.ActivityType == (long)ActivityType.WholeDiscount || x.ActivityType == (long)ActivityType.WholeBargain).FirstOrDefault();
            if (op != null)
            {
                _orderService.RemoveDiscount(op.Id);
            }


            var payViewModel = _containerProvider.Resolve<PayHomeViewModel>();
            
            decimal payableMoney= _amountCalculator.GetPayableAmount();
            UpdateReceivableAmount(payableMoney);
            AutoRoundMoney();


        }

        /// <summary>
        /// Toggles jiao rounding. It shares the fullErase permission with fen rounding.
        /// </summary>
        private void ExecuteRoundJiaoCmd()
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.fullErase, true))
            {
                return;
            }

            if (!UseRoundJiao && !Verify())
            {
                return;
            }

            CloseRightPayEvent();

            var cart = _containerProvider.Resolve<ShoppingCartViewModel>();
            if (cart.ShoppingCartItems.IsNotNullAndEmpty())
            {
                _logger.Info("ExecuteRoundJiaoCmd");
                _containerProvider.Resolve<ShoppingCartService>().CreatOnceOrder();
            }
            // The receivable is read and passed through PriceHelper.RoundAmount before either
            // branch, and the later steps work on that rounded value.
            var currentReceivableAmount =  PriceHelper.RoundAmount(GetReceivableAmount());
           
            // 取消抹角
            if (UseRoundJiao)
            {
                CancelRoundJiao();
                return;
            }

            // 抹分优惠存在，需先取消抹分优惠
            if (UseRoundFen)
            {
                // Jiao rounding replaces active fen rounding. The receivable is read again because
                // DeleteCoupon has just reset it to the payable amount without the fen reduction.
                UseRoundFen = false;
                MoFenMoney = 0;

                var prefFen = PreferentialItems.Find(p => p.IsRoundFen);
                DeleteCoupon(prefFen);

                currentReceivableAmount = PriceHelper.RoundAmount(GetReceivableAmount());

            }

            // RoundValidate returns a pair: Item1 says whether rounding is allowed and Item2 holds
            // the message to show when it is not.
            var status = _roundValidate.RoundValidate(RoundType.RoundJiao, currentReceivableAmount);

            if (!status.Item1)
            {
                SetRoundJiaoText(status.Item2);
                return;
            }

            var roundResult = Tuple.Create<decimal, decimal>(0, 0);

            // The sale configuration decides between the half variant and plain jiao rounding. In
            // both cases Item1 becomes the new receivable and Item2 the amount taken off.
            if (GlobalObject.SaleConfig.MaLingType == RoundType.RoundJiaoHalf)
            {
                roundResult = MaLing.MaLingJiaoHalf(currentReceivableAmount);   
            }
            else
                roundResult = MaLing.MaLingJiao(currentReceivableAmount);
            MoLinMoney = roundResult.Item2;

            // 抹角金额为0 不生效
            if(roundResult.Item2 == 0)
            {
                return;
            }

            UseRoundJiao = true;

            
            // 设置抹角参数
            SetOrderRoundAmount(RoundType.RoundJiao, MoLinMoney);

            // 设置应收金额
            UpdateReceivableAmount(roundResult.Item1);
        }

        private void CancelRoundJiao()
        {
            UseRoundJiao = false;
            MoLinMoney = 0;

            var prefJiao = PreferentialItems.Find(p => p.IsRoundJiao);
            DeleteCoupon(prefJiao);
        }

        /// <summary>
        /// Toggles fen rounding. Unlike the jiao command, it will not displace an active jiao
        /// rounding; it only shows RoundedNoMoreDeduction.
        /// </summary>
        private void ExecuteRoundFenCmd()
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.fullErase, true))
            {
                return;
            }


            if (!UseRoundFen && !Verify())
            {
                return;
            }

            CloseRightPayEvent();

            var cart = _containerProvider.Resolve<ShoppingCartViewModel>();
            if (cart.ShoppingCartItems.IsNotNullAndEmpty())
            {
                _logger.Info("ExecuteRoundFenCmd");
                _containerProvider.Resolve<ShoppingCartService>().CreatOnceOrder();
            }
            var currentReceivableAmount =  PriceHelper.RoundAmount(GetReceivableAmount());

            // 取消抹分
            if (UseRoundFen)
            {
                CancelRoundFen();
                return;
            }

            // 抹角优惠存在，需先取消抹角优惠
            if (UseRoundJiao)
            {
                SetRundFenText(Strings.RoundedNoMoreDeduction);
                return;
            }

            var status = _roundValidate.RoundValidate(RoundType.RoundFen, currentReceivableAmount);
            // A failed validation with an empty or whitespace message stops silently, without
            // changing the fen tip text.
            if (!status.Item1)
            {
                if (!string.IsNullOrWhiteSpace(status.Item2))
                {
                    SetRundFenText(status.Item2);
                }
                return;
            }

            // Here the flag and the order discount are set without checking whether the reduction
            // in Item2 is zero.
            var roundResult = MaLing.MaLingFen(currentReceivableAmount);

            UseRoundFen = true;

            MoFenMoney = roundResult.Item2;

            // 设置抹分参数
            SetOrderRoundAmount(RoundType.RoundFen, MoFenMoney);


            // 设置应收金额
            UpdateReceivableAmount(roundResult.Item1);
        }

        private void CancelRoundFen()
        {
            UseRoundFen = false;
            MoFenMoney = 0;

            var prefFen = PreferentialItems.Find(p => p.IsRoundFen);

            DeleteCoupon(prefFen);
        }

        /// <summary>
        /// Opens promotion selection through the cart's PromotionSelectCmd. This command has no
        /// permission check and no toggle state.
        /// </summary>
        private void ExecuteShowConponsCmd()
        {
            if (!Verify())
            {
                return;
            }
            _containerProvider.Resolve<ShoppingCartViewModel>().PromotionSelectCmd.Execute(null);
        }

        /// <summary>
        /// 删除优惠券
        /// </summary>
        public void DeleteCoupon(PreferentialItem? couponSingleItem)
        {
            if (couponSingleItem == null)
            {
                return;
            }
            if (PreferentialItems.Contains(couponSingleItem))
            {
                PreferentialItems.Remove(couponSingleItem);
            }

            var payHomeViewModel = _containerProvider.Resolve<PayHomeViewModel>();
            // At most one flag is cleared: the price-change, jiao or fen flag that matches the
            // item.
            if (couponSingleItem.IsWholeSale)
            {
                UseChangePrice = false;
            }
            else if (couponSingleItem.IsRoundJiao)
            {
                UseRoundJiao = false;
                MoLinMoney = 0;
            }
            else if (couponSingleItem.IsRoundFen)
            {
                UseRoundFen = false;
                MoFenMoney = 0;
            }

            // Items with ActivityType.None have no order discount behind them. For those, the
            // order and the amount due are left untouched.
            if (couponSingleItem.ActivityType != ActivityType.None)
            {
                // RemoveDiscountByType removes by activity type, not by id. ResetOrderRoundAmount
                // then resets the receivable to the calculator's payable amount, dropping any
                // rounding previously applied to it.
                _orderService.RemoveDiscountByType(couponSingleItem.ActivityType);

                // 重置整单抹分 抹角金额
                ResetOrderRoundAmount();
            }

            // When the last item goes, the displayed discount drops to 0, the discount popup
            // closes and rounding is not reapplied.
            if (PreferentialItems.Count == 0)
            {
                payHomeViewModel.DiscountAmount = 0;
                payHomeViewModel.DisCountPopIsOpen = false;
                return;
            }

            AutoRoundMoney();
            // The displayed discount is the sum of the remaining items, for example 5.00 and 0.30
            // shown as 5.30.
            payHomeViewModel.DiscountAmount = PreferentialItems.Sum(x => x.Money);
        }

        /// <summary>
        /// 重置整单抹分 抹角
        /// </summary>
        public void ResetOrderRoundAmount()
        {
            // 累加订单优惠金额
            // 订单实收金额 = 订单应收金额 - 所有优惠金额
            decimal payableMoney= _amountCalculator.GetPayableAmount();
            UpdateReceivableAmount(payableMoney);
        }

        /// <summary>
        /// True when either a group-buy coupon or a voucher is in use.
        /// </summary>
        private bool IsUseGroupBuy()
        {
            bool isUseGroupBuy = _couponUsageChecker.UsedGroupBuyCoupon() || _couponUsageChecker.UsedVoucher();
            return isUseGroupBuy;
        }

        /// <summary>
        /// 自动抹零
        /// </summary>
        public void AutoRoundMoney()
        {
            if (IsUseGroupBuy())
            {
                // Each command takes its cancel branch here because its flag is set, which also
                // skips Verify. The flags are forced false afterwards even if the permission check
                // stopped the command.
                if (UseRoundJiao)
                {
                    RoundJiaoCmd.Execute();
                }
                if (UseRoundFen)
                {
                    RoundFenCmd.Execute();
                }
                UseRoundJiao = false;
                UseRoundFen = false;
                return;
            }


            if (UseRoundJiao || UseRoundFen)
            {
                var order = _containerProvider.Resolve<IAppOrderService>();
                if (order.IsEmptyOrder())
                {
                    _logger.Info("AutoRoundMoney");
                    _containerProvider.Resolve<ShoppingCartService>().CreatOnceOrder();
                }

                // Rounding is recomputed from the calculator's origin price, not from the current
                // receivable. When both flags are set, jiao wins.
                var originPrice = _containerProvider.Resolve<IAmountCalculator>().GetOriginPrice();

                order.OrderDiscounts.Where(x => x.GetActivityTypeEnum() == ActivityType.RoundFen || x.GetActivityTypeEnum() == ActivityType.RoundJiao);

                Tuple<decimal, decimal> res = new Tuple<decimal, decimal>(0, 0);

                if (GlobalObject.SaleConfig.MaLingType == RoundType.RoundJiaoHalf)
                {
                    res = UseRoundJiao ? MaLing.MaLingJiaoHalf(originPrice) : MaLing.MaLingFen(originPrice);
                }
                else
                    res = UseRoundJiao ? MaLing.MaLingJiao(originPrice) : MaLing.MaLingFen(originPrice);



                // An empty FullEraseUpLimit means there is no cap. With a limit of "0.5" and a
                // reduction of 0.80, the message is shown and the method returns before removing
                // the existing rounding discounts, so they stay in place.
                if (!String.IsNullOrEmpty(Global.CurBusinessPermission.FullEraseUpLimit) && Global.CurBusinessPermission.FullEraseUpLimit.ToDecimal() < res.Item2)
                {
                    SetRoundJiaoText("单次整单抹零金额超过" + Global.CurBusinessPermission.FullEraseUpLimit + "元");
                    return;
                }

                var type = UseRoundJiao ? RoundType.RoundJiao : RoundType.RoundFen;



                if (_orderService.IsEmptyOrder())
                {
                    _logger.Info("AutoRoundMoney2");
                    _containerProvider.Resolve<ShoppingCartService>().CreatOnceOrder();
                }

                // Both rounding discount types are removed before the active one is added again,
                // so repeated calls do not stack rounding discounts.
                _orderService.RemoveDiscountByType(ActivityType.RoundJiao);
                _orderService.RemoveDiscountByType(ActivityType.RoundFen);

                var actualDiscount = res.Item2;
                var actualMoney = res.Item1;
                MoLinMoney = actualDiscount;
                SetOrderRoundAmount(type, actualDiscount);
                UpdateReceivableAmount(actualMoney);
                var cart = _containerProvider.Resolve<ShoppingCartViewModel>();
                if (cart!=null&&cart.ShopCartOrder != null)
                {
                    // The cart order's DisAmt is kept equal to the sum of the preferential items,
                    // like the pay screen's DiscountAmount.
                    cart.ShopCartOrder.DisAmt = PreferentialItems.Sum(x => x.Money);
                }
            }
        }

        /// <summary>
        /// 设置订单抹零/抹分
        /// </summary>
        public void SetOrderRoundAmount(RoundType roundType, decimal money)
        {
            var payHomeViewModel = _containerProvider.Resolve<PayHomeViewModel>();

            var actiontype = roundType == RoundType.RoundJiao || roundType == RoundType.RoundJiaoHalf
                ? ActivityType.RoundJiao
                : ActivityType.RoundFen;
            _orderService.AddDiscount(Cashier.Common.Enums.DiscountObject.OnlyPrice,
                                                        DiscountMode.ReduceAmount,
                                                        (int)actiontype,
                                                        money.Round2Money());

            // 更新优惠项
            var item = new PreferentialItem()
            {
                Title = roundType == RoundType.RoundFen ? "抹分优惠" : "抹角优惠",
                Money = money,
                HasCoupon = false,
                IsRoundFen = roundType == RoundType.RoundFen,
                IsRoundJiao = roundType == RoundType.RoundJiao || roundType == RoundType.RoundJiaoHalf,
                ActivityType = roundType == RoundType.RoundFen ? ActivityType.RoundFen : ActivityType.RoundJiao,
            };

            // The new item is handed to PayHomeViewModel through OnUpdateDistiny.
            payHomeViewModel.OnUpdateDistiny(item);

            ManualWholePreferentialType type = roundType == RoundType.RoundFen ? ManualWholePreferentialType.RoundFen : ManualWholePreferentialType.RoundJiao;
            Cashier.Model.BusinessOrder.DiscountObject? discountObject = new Cashier.Model.BusinessOrder.DiscountObject();
            discountObject.Type = type;
            discountObject.Amount = GetReceivableAmount();
            discountObject.PosWorker = payHomeViewModel.Accreditor;
        }

        /// <summary>
        /// The receivable amount lives on PayHomeViewModel. These helpers read and write it there,
        /// so every method here sees the same value.
        /// </summary>
        private decimal GetReceivableAmount()
        {
            return _containerProvider.Resolve<PayHomeViewModel>().ReceivableMoney;
        }

        private void UpdateReceivableAmount(decimal amount)
        {
            var orderPreferentialViewModel = _containerProvider.Resolve<PayHomeViewModel>();

            orderPreferentialViewModel.ReceivableMoney = amount;
        }

        private void SetChangeTipText(string text)
        {
            var orderViewModel = _containerProvider.Resolve<PayHomeViewModel>();

            orderViewModel.SetChangeTipText(text);
        }

        private void SetRoundJiaoText(string text)
        {
            var orderViewModel = _containerProvider.Resolve<PayHomeViewModel>();

            orderViewModel.SetRoundJiaoText(text);
        }

        private void SetRundFenText(string text)
        {
            var orderViewModel = _containerProvider.Resolve<PayHomeViewModel>();

            orderViewModel.SetRundFenText(text);
        }

        /// <summary>
        /// Only the FreshService business version publishes the close event; the other versions do
        /// nothing here.
        /// </summary>
        private void CloseRightPayEvent()
        {
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.FreshService)
            {
                _eventAggregator.GetEvent<FreshCloseRightPayViewEvent>().Publish();
            }
        }

		/// <summary>
		/// 校验是否已使用团购券，已使用则不允许改价/抹零/券弹
		/// </summary>
		/// <returns></returns>
		private bool Verify()
        {
            // Both checks show the same toast. The voucher full-pay flag is tested before the
            // coupon and voucher usage check.
            if (GlobalData.IsShowVoucherFullPayBtn)
            {
                Toast.Show("团购券已支付，请直接点击【确认结账】");
                return false;
            }


            if (IsUseGroupBuy())
            {
                Toast.Show("团购券已支付，请直接点击【确认结账】");
                return false;
            }

            return true;
        }
    }
}
