/*
 * Drives the payment home screen. It keeps the amount receivable for the current order, the
 * order-level preferential items held by the shared OrderPreferentialViewModel (coupons, rounding,
 * whole-order price change and member points) and the order remark, and copies changes into the
 * shopping cart's order and the customer display. Most input comes through Prism events subscribed
 * in the constructor: UpdatePayAmountEvent sets the receivable, UpdateDistinyEvent adds a
 * preferential item and recomputes the discount and payable amount, and SaleConfigChangedEvent
 * realigns the automatic rounding mode. Shortcut keys are bound on HomeHotHeyLoadEvent and
 * released on HomeHotHeyUnLoadEvent, and their on-screen labels are reread from the pos_hotkey_new
 * table. Remark editing opens RemarkView in the MaskHost region, with a callback that writes the
 * result back to the cart order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Toast;
using Cashier.Core.Event;
using Cashier.Data.DAL;
using Cashier.Device.CustomerShow;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces.HotKey;
using Cashier.Interfaces.Pay;
using Cashier.Main.Business;
using Cashier.Main.Business.HotKey;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Head;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Main.ViewModels.Share;
using Cashier.Main.Views.Pay.Home;
using Cashier.Model.DbEntity;
using Cashier.Model.Home;
using Cashier.Model.ViewBindable;
using Cashier.Interfaces;
using Cashier.Model.Context;

namespace Cashier.Main.ViewModels.Pay.Home
{
    /// <summary>
    /// IsNavigationTarget always returns true, so Prism reuses an existing instance of this view
    /// model on each navigation to it, and its state lasts until Clear resets it.
    /// </summary>
    public class PayHomeViewModel : MiveDorViewModelBase, INavigationAware,IHotKey
    {
        #region 一般属性

        /// <summary>
        /// 导航管理器
        /// </summary>
        private readonly NavManager _navManager;

        /// <summary>
        /// 事件管理器
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 账务计算类
        /// </summary>
        private readonly IAmountCalculator _amountCalculator;

        /// <summary>
        /// Each call resolves ShoppingCartViewModel, ShoppingCartService, MainTopBarViewModel and
        /// ChangeAccountViewModel through this provider at use time, so it gets whatever instance
        /// the container returns at that moment.
        /// </summary>
        private readonly IContainerProvider _containerProvider;
        /// <summary>
        /// Points deduction and member login/register shortcuts are delegated to this member view
        /// model's commands.
        /// </summary>
        private readonly MemberViewModel _memberViewModel;

        /// <summary>
        /// 会员ViewModel
        /// </summary>
        public MemberViewModel MemberContext => _memberViewModel;
        /// <summary>
        /// CanExecute is CanDeduct, which combines the member command's own state with the
        /// group-buy voucher check. The command is created on first read and cached.
        /// </summary>
        private DelegateCommand _deductPointsCmd;
        /// <summary>
        /// 积分抵扣命令
        /// </summary>
        public ICommand DeductPointsCmd =>
            _deductPointsCmd ?? (_deductPointsCmd = new DelegateCommand(OnDeduct, CanDeduct));

        /// <summary>
        /// 支付命令管理
        /// </summary>
        private PayCommandManager _payCommandManager;

        /// <summary>
        /// OnReceivableMoneyChanged, UpdateOrderRemark and PerformClearRemarkCmd reach the cart
        /// order through a container-resolved ShoppingCartViewModel, not through this property.
        /// </summary>
        private ShoppingCartViewModel _shopCartOrder;

        /// <summary>
        /// 购物车对象
        /// </summary>
        public ShoppingCartViewModel ShopCartOrder
        {
            get => _shopCartOrder;
            set
            {
                if (Equals(_shopCartOrder, value))
                {
                    return;
                }
                _shopCartOrder = value;
                OnPropertyChanged(() => ShopCartOrder);
            }
        }

        /// <summary>
        /// Bound in the constructor to DeleteCoupon(PreferentialItem); the item to remove arrives
        /// as the command parameter.
        /// </summary>
        public ICommand DeleteDisItemCommand { get; }

        /// <summary>
        /// Holds the sum of Money over all preferential items. OnUpdateDistiny recomputes it, and
        /// Clear resets it to 0.
        /// </summary>
        private decimal discountAmount;

        /// <summary>
        /// 线上优惠金额
        /// </summary>
        public decimal DiscountAmount
        {
            get => discountAmount;
            set
            {
                if (decimal.Equals(discountAmount, value))
                {
                    return;
                }
                this.SetProperty(ref discountAmount, value);
            }
        }

        private int _couponCount;

        public int CouponCount
        {
            get => _couponCount;
            set
            {
                if (_couponCount == value)
                {
                    return;
                }
                _couponCount = value;
                OnPropertyChanged(() => CouponCount);
            }
        }

        /// <summary>
        /// 应收
        /// </summary>
        private decimal receivableMoney;

        /// <summary>
        /// 客户实付
        /// </summary>
        public decimal ReceivableMoney
        {
            get { return receivableMoney; }
            set
            {
                if (decimal.Equals(receivableMoney, value))
                {
                    return;
                }
                this.SetProperty(ref receivableMoney, value);
                // The method runs only when the value really changed, because the setter returns
                // early on an equal value. Callers that must refresh the cart and display with an
                // unchanged amount call OnReceivableMoneyChanged directly, as OnUpdateDistiny and
                // OnUpdatePayAmount do.
                OnReceivableMoneyChanged();
            }
        }

        /// <summary>
        /// 应收金额变化
        /// </summary>
        private void OnReceivableMoneyChanged()
        {
            // If the cart view model or its order is null, the cart fields and the customer
            // display are skipped. The vice-screen refresh at the end still runs.
            var shopCartViewModel = _containerProvider.Resolve<ShoppingCartViewModel>();
            if (shopCartViewModel != null && shopCartViewModel.ShopCartOrder != null)
            {
                shopCartViewModel.ShopCartOrder.CurOrderFinalAmount = receivableMoney;
                // The still-needed amount is taken from the amount calculator, not derived from
                // receivableMoney here.
                shopCartViewModel.ShopCartOrder.CurOrderStillNeedAmt = _amountCalculator.GetPendingAmount();
                // The customer display shows the receivable with two decimals; for example, 12.5
                // is sent as "12.50".
                CustomerShowUtils.Instance.DisplayDataAsync(CustomerDisplayType.Price, receivableMoney.ToString("f2"));
                // Each flag is true when the two amounts differ. For example, with an original
                // amount of 100.00 and a final amount of 95.00, IsShowOriAmount becomes true; if
                // the still-needed amount also equals 95.00, IsShowStillNeedAmt is false.
                shopCartViewModel.ShopCartOrder.IsShowOriAmount = shopCartViewModel.ShopCartOrder.CurOrderFinalAmount != shopCartViewModel.ShopCartOrder.CurOrderOriAmount;
                shopCartViewModel.ShopCartOrder.IsShowStillNeedAmt = shopCartViewModel.ShopCartOrder.CurOrderFinalAmount != shopCartViewModel.ShopCartOrder.CurOrderStillNeedAmt;
                // When the extension check on PreferentialItems passes, DisAmt is the total of the
                // items' Money, for example 5.00 + 0.30 = 5.30. Otherwise DisAmt is set to 0.
                if (OrderPreferentialVM.PreferentialItems.IsNotNullAndEmpty())
                {
                    shopCartViewModel.ShopCartOrder.DisAmt = OrderPreferentialVM.PreferentialItems.Sum(x => x.Money);

                }
                else
                {
                    shopCartViewModel.ShopCartOrder.DisAmt = 0;
                }
            }
            _containerProvider.Resolve<ShoppingCartService>().RefreshViceScreenInfo();
        }

        /// <summary>
        /// A null member command yields false through "?. == true". Because &amp;&amp;
        /// short-circuits, CanDeductPoints and its toast run only when the member command can
        /// execute.
        /// </summary>
        private bool CanDeduct()
        {
            return _memberViewModel.MemberPointsDeductionCmd?.CanExecute(null) == true && CanDeductPoints();
        }
        /// <summary>
        /// 检查积分抵扣
        /// </summary>
        /// <returns></returns>
        private bool CanDeductPoints()
        {
            // While the group-buy voucher full-pay flag is set, deduction is refused. A toast then
            // tells the cashier to confirm checkout directly, and it shows on each CanExecute
            // evaluation in that state.
            if (GlobalData.IsShowVoucherFullPayBtn)
            {
                Toast.Show("团购券已支付，请直接点击【确认结账】", MessageBoxImage.None);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Executes without checking again; it relies on DelegateCommand having consulted CanDeduct
        /// first.
        /// </summary>
        private void OnDeduct()
        {
            _memberViewModel.MemberPointsDeductionCmd.Execute(null);
        }

        private bool _isChangePrice;

        /// <summary>
        /// 是否改价
        /// </summary>
        public bool IsChangePrice
        {
            get { return _isChangePrice; }
            set
            {
                if (_isChangePrice == value) return;
                this.SetProperty(ref _isChangePrice, value);
            }
        }

        /// <summary>
        /// 提示弹出框
        /// </summary>
        private bool disCountPopIsOpen;

        /// <summary>
        /// 提示弹出框
        /// </summary>
        public bool DisCountPopIsOpen
        {
            get => disCountPopIsOpen;
            set
            {
                if (disCountPopIsOpen == value)
                {
                    return;
                }
                disCountPopIsOpen = value;
                OnPropertyChanged(() => DisCountPopIsOpen);
            }
        }

        /// <summary>
        /// This and the following shortcut label fields are filled by ShowCommUseHotKey from the
        /// hotkey table, or set to empty strings when shortcuts are not shown.
        /// </summary>
        private string loginShortcutKey;

        /// <summary>
        /// 会员登录快捷键
        /// </summary>
        public string LoginShortcutKey
        {
            get
            {
                return loginShortcutKey;
            }
            set
            {
                if (string.Equals(loginShortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                loginShortcutKey = value;
                OnPropertyChanged(() => LoginShortcutKey);
            }
        }

        private string registerShortcutKey;

        /// <summary>
        /// 会员登记快捷键
        /// </summary>
        public string RegisterShortcutKey
        {
            get
            {
                return registerShortcutKey;
            }
            set
            {
                if (string.Equals(registerShortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                registerShortcutKey = value;
                OnPropertyChanged(() => RegisterShortcutKey);
            }
        }
        private string remarkShortcutKey;

        /// <summary>
        /// 订单备注快捷键
        /// </summary>
        public string RemarkShortcutKey
        {
            get
            {
                return remarkShortcutKey;
            }
            set
            {
                if (string.Equals(remarkShortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                remarkShortcutKey = value;
                OnPropertyChanged(() => RemarkShortcutKey);
            }
        }

        /// <summary>
        /// Set to 16 when shortcut labels are shown and to 18 when they are hidden.
        /// </summary>
        private double shortcutFontSize;

        /// <summary>
        /// 快捷键字号
        /// </summary>
        public double ShortcutFontSize
        {
            get
            {
                return shortcutFontSize;
            }
            set
            {
                if (shortcutFontSize == value)
                {
                    return;
                }
                shortcutFontSize = value;
                OnPropertyChanged(() => ShortcutFontSize);
            }
        }

        private string changePriceShortcutKey;
        /// <summary>
        /// 改价快捷键
        /// </summary>
        public string ChangePriceShortcutKey
        {
            get
            {
                return changePriceShortcutKey;
            }
            set
            {
                if (string.Equals(changePriceShortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                changePriceShortcutKey = value;
                OnPropertyChanged(() => ChangePriceShortcutKey);
            }
        }

        private string moJiaoShortcutKey;

        /// <summary>
        /// 抹角快捷键
        /// </summary>
        public string MoJiaoShortcutKey
        {
            get
            {
                return moJiaoShortcutKey;
            }
            set
            {
                if (string.Equals(moJiaoShortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                moJiaoShortcutKey = value;
                OnPropertyChanged(() => MoJiaoShortcutKey);
            }
        }

        private string moFenShortcutKey;

        /// <summary>
        /// 抹分快捷键
        /// </summary>
        public string MoFenShortcutKey
        {
            get
            {
                return moFenShortcutKey;
            }
            set
            {
                if (string.Equals(moFenShortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                moFenShortcutKey = value;
                OnPropertyChanged(() => MoFenShortcutKey);
            }
        }

        private string couponShortcutKey;

        /// <summary>
        /// 查看优惠券快捷键
        /// </summary>
        public string CouponShortcutKey
        {
            get
            {
                return couponShortcutKey;
            }
            set
            {
                if (string.Equals(couponShortcutKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                couponShortcutKey = value;
                OnPropertyChanged(() => CouponShortcutKey);
            }
        }

        /// <summary>
        /// 订单备注
        /// </summary>
        private string _remark;

        /// <summary>
        /// 订单备注
        /// </summary>
        public string Remark
        {
            get => _remark;
            set
            {
                if (string.Equals(_remark, value, StringComparison.Ordinal))
                {
                    return;
                }
                // After the remark is stored, change notifications are raised for the three remark
                // command properties, so bindings that depend on them read them again.
                this.SetProperty(ref _remark, value);
                OnPropertyChanged(() => InputRemarkCmd);
                OnPropertyChanged(() => ClearRemarkCmd);
                OnPropertyChanged(() => UpdateRemarkCmd);
            }
        }

        /// <summary>
        /// Opens the Popup passed as the parameter. Any other parameter, including null, does
        /// nothing.
        /// </summary>
        private DelegateCommand<object> showDetailCmd;
        /// <summary>
        /// 显示完整内容命令
        /// </summary>
        public ICommand ShowDetailCmd => showDetailCmd ?? (showDetailCmd = new DelegateCommand<object>(o =>
        {
            var popup = o as Popup;
            if (popup != null)
            {
                popup.IsOpen = true;
            }
        }));

        /// <summary>
        /// Owns the preferential item list, the rounding and change-price flags, and the commands
        /// for price change, rounding, member points and coupons. Most methods here read or change
        /// it.
        /// </summary>
        private OrderPreferentialViewModel _orderPreferentialVM;

        /// <summary>
        /// 订单优惠ViewModel
        /// </summary>
        public OrderPreferentialViewModel OrderPreferentialVM
        {
            get => _orderPreferentialVM;
            set
            {
                if (Equals(_orderPreferentialVM, value))
                {
                    return;
                }
                _orderPreferentialVM = value;
                OnPropertyChanged(() => OrderPreferentialVM);
            }
        }


        #endregion

        #region 构造函数

        private readonly IOperationCheck _operationCheck;
        /// <summary>
        /// Order of work: dependencies are stored, the events are subscribed, the receivable is
        /// initialised, the delete command is built, and the shortcut labels are computed.
        /// </summary>
        public PayHomeViewModel(
            IRegionManager regionManager,
            NavManager navManager,
            IEventAggregator eventAggregator,
            IContainerProvider containerProvider,
            OrderPreferentialViewModel orderPreferentialViewModel,
            IAmountCalculator amountCalculator,
            IOperationCheck operationCheck,
            MemberViewModel memberViewModel) : base(regionManager)
        {
            _amountCalculator = amountCalculator;
            _navManager = navManager;
            _eventAggregator = eventAggregator;
            _containerProvider = containerProvider;
            OrderPreferentialVM = orderPreferentialViewModel;
            _memberViewModel = memberViewModel;

            // Prism subscriptions with no thread option run their handlers on the publisher's
            // thread.
            _eventAggregator.GetEvent<UpdatePayAmountEvent>().Subscribe(OnUpdatePayAmount);
            _eventAggregator.GetEvent<UpdateDistinyEvent>().Subscribe(OnUpdateDistiny);
            _eventAggregator.GetEvent<SaleConfigChangedEvent>().Subscribe(OnSaleConfigChanged);
            _eventAggregator.GetEvent<HomeHotHeyLoadEvent>().Subscribe(OnHotKeyLoad);
            _eventAggregator.GetEvent<HomeHotHeyUnLoadEvent>().Subscribe(OnHotKeyUnLoad);

            // The backing field already starts at 0, so the setter returns early here and
            // OnReceivableMoneyChanged does not run during construction.
            ReceivableMoney = 0;

            DeleteDisItemCommand = new DelegateCommand<PreferentialItem>(DeleteCoupon);

            // Labels are computed once now, and again on each ShowCommUseHotKeyEvent and each
            // hotkey load.
            ShowCommUseHotKey();

            _eventAggregator.GetEvent<ShowCommUseHotKeyEvent>().Subscribe(ShowCommUseHotKey);
            _operationCheck = operationCheck;
        }
        /// <summary>
        /// 显示常用支付的默认快捷键值
        /// </summary>
        private void ShowCommUseHotKey()
        {

            // When the user service allows shortcuts, every call reads all rows of pos_hotkey_new
            // and asks HotKeyManager for the label of each of the seven keys.
            if (GlobalContainer.Resolve<UserService>().IsShowShortcutKey())
            {
                ShortcutFontSize = 16;
                var bll = new EntityBaseDAL<pos_hotkey_new>();
                var hotKeys = bll.GetAll();
                LoginShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, MivedorHotKeyType.M_MemberLogin);
                RegisterShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, MivedorHotKeyType.M_MemberRegister);
                RemarkShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, MivedorHotKeyType.P_OrderRemark);
                ChangePriceShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, MivedorHotKeyType.P_WholeModifyPrice);
                MoJiaoShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, MivedorHotKeyType.P_MoLingJiao);
                MoFenShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, MivedorHotKeyType.P_MoLingFen);
                CouponShortcutKey = HotKeyManager.GetHotKeyStr(hotKeys, MivedorHotKeyType.P_Coupon);
            }
            else
            {
                ShortcutFontSize = 18;
                LoginShortcutKey = string.Empty;
                RegisterShortcutKey = string.Empty;
                RemarkShortcutKey = string.Empty;
                ChangePriceShortcutKey = string.Empty;
                MoJiaoShortcutKey = string.Empty;
                MoFenShortcutKey = string.Empty;
                CouponShortcutKey = string.Empty;
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 销售方案类型变化
        /// </summary>
        /// <param name="config"></param>
        private void OnSaleConfigChanged(SaleConfig config)
        {
            // The switch reads GlobalObject.SaleConfig rather than the config argument. MaLingType
            // values without a case leave the rounding state unchanged.
            switch (GlobalObject.SaleConfig.MaLingType)
            {
                // With no rounding configured, each rounding command runs only when that rounding
                // is currently in use.
                case RoundType.None://不抹零
                    if (OrderPreferentialVM.UseRoundFen)
                    {
                        OrderPreferentialVM.RoundFenCmd.Execute();
                    }
                    if (OrderPreferentialVM.UseRoundJiao)
                    {
                        OrderPreferentialVM.RoundJiaoCmd.Execute();
                    }
                    break;

                // RoundJiao and Mo are handled the same way. The fen command runs first if fen
                // rounding is in use, then the jiao flag is set directly rather than through its
                // command.
                case RoundType.RoundJiao://抹角
                case RoundType.Mo:
                    if (OrderPreferentialVM.UseRoundFen)
                    {
                        OrderPreferentialVM.RoundFenCmd.Execute();
                    }
                    OrderPreferentialVM.UseRoundJiao = true;
                    break;

                // Mirror of the jiao case: the jiao command runs if jiao rounding is in use, then
                // the fen flag is set directly.
                case RoundType.RoundFen://抹分
                    if (OrderPreferentialVM.UseRoundJiao)
                    {
                        OrderPreferentialVM.RoundJiaoCmd.Execute();
                    }
                    OrderPreferentialVM.UseRoundFen = true;
                    break;
            }
        }
        /// <summary>
        /// 清理状态
        /// </summary>
        public void Clear()
        {
            // Resets the order-level state, then turns automatic rounding back on according to the
            // current sale config. The mapping is the same as in OnSaleConfigChanged: RoundJiao or
            // Mo enables jiao, and RoundFen enables fen. Setting Remark here does not update the
            // cart order's remark.
            Remark = string.Empty;
            OrderPreferentialVM.UseChangePrice = false;
            OrderPreferentialVM.UseRoundFen = false;
            OrderPreferentialVM.UseRoundJiao = false;
            // Requires PreferentialItems to be non-null.
            OrderPreferentialVM.PreferentialItems.Clear();
            DiscountAmount = 0;
            CouponCount = 0;
            // OnReceivableMoneyChanged is triggered only if the receivable was non-zero before
            // this reset.
            ReceivableMoney = 0;
            if (GlobalObject.SaleConfig.MaLingType == RoundType.RoundJiao)
            {
                OrderPreferentialVM.UseRoundJiao = true;
            }
            if (GlobalObject.SaleConfig.MaLingType == RoundType.Mo)
            {
                OrderPreferentialVM.UseRoundJiao = true;
            }
            if (GlobalObject.SaleConfig.MaLingType == RoundType.RoundFen)
            {
                OrderPreferentialVM.UseRoundFen = true;
            }
        }

        /// <summary>
        /// 入库订单备注
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateOrderRemark(string obj)
        {
            // Requires the resolved cart view model and its ShopCartOrder to be non-null;
            // PerformClearRemarkCmd checks for this, but this method does not.
            Remark = obj;
            _containerProvider.Resolve<ShoppingCartViewModel>().ShopCartOrder.Remark = Remark;
        }

        /// <summary>
        /// Returns quietly on a null or empty list.
        /// </summary>
        private void RemoveMatchingItems(Func<PreferentialItem, bool> predicate)
        {
            if (OrderPreferentialVM.PreferentialItems == null)
            {
                return;
            }

            if (!OrderPreferentialVM.PreferentialItems.Any())
            {
                return;
            }

            // Matches are copied with ToList before removal, because removing from a collection
            // while enumerating it would throw.
            foreach (var item in OrderPreferentialVM.PreferentialItems.Where(predicate).ToList())
            {
                OrderPreferentialVM.PreferentialItems.Remove(item);
            }
        }

        /// <summary>
        /// 线上优惠券订阅
        /// </summary>
        public void OnUpdateDistiny(PreferentialItem couponSingleItem)
        {
            // Items with ActivityType None are added without removing anything. Promotion
            // activities replace only items with the same type and the same ActivityNumber. Any
            // other type replaces every existing item of that type, so the list keeps at most one
            // of it.
            if (couponSingleItem.ActivityType != ActivityType.None)
            {
                if (couponSingleItem.ActivityType.IsPromotionActivity())
                {
                    RemoveMatchingItems(p=>p.ActivityType == couponSingleItem.ActivityType && p.ActivityNumber == couponSingleItem.ActivityNumber);
                }
                else
                {
                    RemoveMatchingItems(p => p.ActivityType == couponSingleItem.ActivityType);
                }
            }

            // Guards the Add below; RemoveMatchingItems has already skipped a null list.
            if (OrderPreferentialVM.PreferentialItems == null)
            {
                return;
            }

            OrderPreferentialVM.PreferentialItems.Add(couponSingleItem);

            // The discount is the total over all items; for example, a 3.00 coupon plus a 2.00
            // promotion gives 5.00.
            DiscountAmount = OrderPreferentialVM.PreferentialItems.Sum(x => x.Money);
            // The payable amount is taken from the calculator after the list changes. If it equals
            // the current receivable, the refresh is called directly, because the setter would
            // skip it.
            decimal newAmount = _amountCalculator.GetPayableAmount();
            if (receivableMoney == newAmount)
            {
                OnReceivableMoneyChanged();
            }
            else
            {   
                ReceivableMoney = newAmount;
            }
        }

        /// <summary>
        /// 删除优惠券项
        /// </summary>
        public void DeleteCoupon()
        {
            // Picks the first item flagged HasCoupon; when there is none, null is passed to
            // OrderPreferentialVM.DeleteCoupon.
            var couponSingleItem = OrderPreferentialVM.PreferentialItems?.FirstOrDefault(o => o.HasCoupon);
            OrderPreferentialVM.DeleteCoupon(couponSingleItem);
        }

        /// <summary>
        /// A null item is ignored. Otherwise the flags are checked in order (whole-sale price
        /// change, fen rounding, jiao rounding, member points), and the first match decides which
        /// OrderPreferentialVM command runs. Any other item is passed to
        /// ShoppingCartService.CancelCartActive.
        /// </summary>
        public void DeleteCoupon(PreferentialItem couponSingleItem)
        {
            if (couponSingleItem == null)
            {
                return;
            }
            if (couponSingleItem.IsWholeSale)
            {
                OrderPreferentialVM.ChangePriceCmd.Execute();
            }
            else if (couponSingleItem.IsRoundFen)
            {
                OrderPreferentialVM.RoundFenCmd.Execute();
            }
            else if (couponSingleItem.IsRoundJiao)
            {
                OrderPreferentialVM.RoundJiaoCmd.Execute();
            }
            else if (couponSingleItem.ActivityType == ActivityType.MemberPoint)
            {
                OrderPreferentialVM.MemberPointCmd.Execute();
            }
            else
            {
                _containerProvider.Resolve<ShoppingCartService>().CancelCartActive(couponSingleItem);
            }
            // The discount popup is closed only when the extension check on the remaining items
            // passes.
            if (OrderPreferentialVM.PreferentialItems.IsNotNullAndEmpty())
            {
                DisCountPopIsOpen = false;
            }
        }

        /// <summary>
        /// 应付金额更新订阅
        /// </summary>
        public void OnUpdatePayAmount(decimal obj)
        {
            // The same equal-value pattern as OnUpdateDistiny: an unchanged amount still refreshes
            // the cart and the display.
            if (receivableMoney == obj)
            {
                OnReceivableMoneyChanged();
            }
            else
            {
                ReceivableMoney = obj;
            }
            // Runs on every update, after the receivable has been set.
            OrderPreferentialVM.AutoRoundMoney();
        }

        #endregion

        private DelegateCommand<object> inputRemarkCmd;

        /// <summary>
        /// 订单备注命令
        /// </summary>
        public DelegateCommand<object> InputRemarkCmd => inputRemarkCmd ?? (inputRemarkCmd = new DelegateCommand<object>(obj =>
        {
            PerformInputRemarkCmd(obj);
        }));

        private void PerformInputRemarkCmd(object obj)
        {
            // Users without the orderDetail resource cannot open the remark editor; the extra
            // argument true is passed through to the permission check.
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.orderDetail, true))
            {
                return;
            }

            // Marks the routed mouse event as handled, so it does not travel further up the WPF
            // element tree.
            if (obj is MouseButtonEventArgs)
            {
                (obj as MouseButtonEventArgs).Handled = true;
            }

            // RemarkView receives the current remark and a callback. The callback stores the
            // edited text in Remark and in the cart order through UpdateOrderRemark.
            var navigationParameters = new NavigationParameters
                {
                    { "remark", Remark },
                    {
                        "callback", new Action<string>(result =>
                            {
                                UpdateOrderRemark(result);
                            }
                            )
                    }
                };
            _regionManager.RequestNavigate("MaskHost", "RemarkView", navigationParameters);
        }


        private PosWorker accreditor;
        /// <summary>
        /// 当前操作人
        /// </summary>
        public PosWorker Accreditor
        {
            get { return accreditor; }
            set
            {
                if (Equals(accreditor, value))
                {
                    return;
                }
                accreditor = value;
                OnPropertyChanged(() => Accreditor);
            }
        }


        /// <summary>
        /// 导航至时
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each arrival on this view navigates PayTypeTabView into the target named "PayHome"
            // through NavManager.
            _navManager.RequestNavigate<PayTypeTabView>("PayHome");
        }
        /// <summary>
        /// 判断是否是导航目标
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this instance instead of creating a new one.
            return true;
        }
        /// <summary>
        /// 导航离开时
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// 热健释放订阅事件
        /// </summary>
        private void OnHotKeyUnLoad()
        {
            UnRegisterHotHey();
        }
        /// <summary>
        /// 热健加载订阅事件
        /// </summary>
        private void OnHotKeyLoad()
        {
            // Existing bindings are released before new ones are bound, so repeated load events do
            // not register the same keys twice. The labels are then refreshed.
            UnRegisterHotHey();
            RegisterHotHey();
            ShowCommUseHotKey();
        }
        /// <summary>
        /// 释放当前视图快捷键
        /// </summary>
        public void UnRegisterHotHey()
        {
            // This list mirrors the keys bound in RegisterHotHey; keep the two in step when a key
            // is added. The member login and register keys are added only for the SaaS business
            // version, matching the register side.
            List<MivedorHotKeyType> hotKeyTypes = new List<MivedorHotKeyType>()
            {
                MivedorHotKeyType.P_OrderRemark,
                MivedorHotKeyType.P_WholeModifyPrice,
                MivedorHotKeyType.P_MoLingJiao,
                MivedorHotKeyType.P_MoLingFen,MivedorHotKeyType.P_Coupon,MivedorHotKeyType.后台功能_锁定收银台
                ,MivedorHotKeyType.B_Min,MivedorHotKeyType.B_Close
                ,MivedorHotKeyType.收银台_切换账户,MivedorHotKeyType.B_LoginOut
            };
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.SaaS)
            {
                List<MivedorHotKeyType> hotKeyType1 = new List<MivedorHotKeyType>();
                hotKeyType1.Add(MivedorHotKeyType.M_MemberRegister);
                hotKeyType1.Add(MivedorHotKeyType.M_MemberLogin);
                HotKeyManager.UnRegisterMainHotHey(hotKeyType1);
            }
            HotKeyManager.UnRegisterMainHotHey(hotKeyTypes);
        }
        /// <summary>
        /// 绑定快捷键
        /// </summary>
        public void RegisterHotHey()
        {
            // When hotkeys are disabled, nothing is bound, although OnHotKeyLoad has already
            // released the previous bindings.
            if (!HotKeyManager.IsEnableHotKey()) return;
            var dal = new EntityBaseDAL<pos_hotkey_new>();
            var hotKeys = dal.GetAll();
            // Member register and login shortcuts are bound only in the SaaS business version.
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.SaaS)
            {
                HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.M_MemberRegister, MemberContext.MemberRegisterCmd);
                HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.M_MemberLogin, MemberContext.MemberLoginCmd);
            }
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.P_OrderRemark, InputRemarkCmd);
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.P_WholeModifyPrice, OrderPreferentialVM.ChangePriceCmd);
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.P_MoLingJiao, OrderPreferentialVM.RoundJiaoCmd);
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.P_MoLingFen, OrderPreferentialVM.RoundFenCmd);
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.P_Coupon, OrderPreferentialVM.ShowConponsCmd);

            // The top-bar and change-account view models are resolved at bind time. Their commands
            // back the lock, minimise, close, switch-account and logout keys.
            var topBarViewModel = _containerProvider.Resolve<MainTopBarViewModel>();
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.后台功能_锁定收银台, topBarViewModel.LockScreenCommand);
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.B_Min, topBarViewModel.MinCommand);
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.B_Close, topBarViewModel.ExitCommand);
            var changeAccountVM = _containerProvider.Resolve<ChangeAccountViewModel>();
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.收银台_切换账户, changeAccountVM.AsyncDataCmd);
            HotKeyManager.BindMainHotKey(hotKeys, MivedorHotKeyType.B_LoginOut, changeAccountVM.ExitCmd);
        }

        /// <summary>
        /// 清除备注
        /// </summary>
        private DelegateCommand _clearRemarkCmd;
        /// <summary>
        /// 清除备注
        /// </summary>
        public ICommand ClearRemarkCmd => _clearRemarkCmd ?? (_clearRemarkCmd = new DelegateCommand(PerformClearRemarkCmd));

        /// <summary>
        /// Clears the remark locally, and on the cart order only when one exists.
        /// </summary>
        private void PerformClearRemarkCmd()
        {
            Remark = string.Empty;
            var model = _containerProvider.Resolve<ShoppingCartViewModel>().ShopCartOrder;
            if (model != null)
                model.Remark = Remark;
        }

        DelegateCommand udateRemarkCmd;
        /// <summary>
        /// 编辑备注命令
        /// </summary>
        public ICommand UpdateRemarkCmd => udateRemarkCmd ?? (udateRemarkCmd = new DelegateCommand(PerformUpdateRemarkCmd));

        /// <summary>
        /// Same navigation as PerformInputRemarkCmd, but without the permission check or the
        /// mouse-event handling.
        /// </summary>
        private void PerformUpdateRemarkCmd()
        {
            var navigationParameters = new NavigationParameters
                {
                    { "remark", Remark },
                    {
                        "callback", new Action<string>(result =>
                            {
                                UpdateOrderRemark(result);
                            }
                            )
                    }
                };
            _regionManager.RequestNavigate("MaskHost", "RemarkView", navigationParameters);
        }
        #region 自定义Tip提示框

        private string _tipText;
        /// <summary>
        /// 提示内容
        /// </summary>
        public string TipText
        {
            get
            {
                return _tipText;
            }
            set
            {
                if (string.Equals(_tipText, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.SetProperty(ref _tipText, value);
            }
        }
        /// <summary>
        /// All three tips share TipText, so the last call decides the text. None of these methods
        /// closes a tip, and because the setters skip equal values, a tip that is already open
        /// stays open and only its text changes.
        /// </summary>
        public void SetChangeTipText(string text)
        {
            TipText = text;
            ChangePriceTipIsOpen = true;
        }
        public void SetRoundJiaoText(string text)
        {
            TipText = text;
            RoundJiaoTipIsOpen = true;
        }
        public void SetRundFenText(string text)
        {
            TipText = text;
            RoundFenTipIsOpen = true;
        }
        private bool changePriceTipIsOpen;

        /// <summary>
        /// 改价的tipIsOpen提示
        /// </summary>
        public bool ChangePriceTipIsOpen
        {
            get
            {
                return changePriceTipIsOpen;
            }
            set
            {
                if (changePriceTipIsOpen == value)
                {
                    return;
                }
                this.SetProperty(ref changePriceTipIsOpen, value);
            }

        }
        /// <summary>
        /// 抹分的tipIsOpen提示
        /// </summary>
        private bool roundFenTipIsOpen;
        public bool RoundFenTipIsOpen
        {
            get
            {
                return roundFenTipIsOpen;
            }
            set
            {
                if (roundFenTipIsOpen == value)
                {
                    return;
                }
                this.SetProperty(ref roundFenTipIsOpen, value);
            }

        }
        private bool roundJiaoTipIsOpen;

        /// <summary>
        /// 抹角的tipIsOpen提示
        /// </summary>
        public bool RoundJiaoTipIsOpen
        {
            get
            {
                return roundJiaoTipIsOpen;
            }
            set
            {
                if (roundJiaoTipIsOpen == value)
                {
                    return;
                }
                this.SetProperty(ref roundJiaoTipIsOpen, value);
            }

        }

        #endregion
    }
}
