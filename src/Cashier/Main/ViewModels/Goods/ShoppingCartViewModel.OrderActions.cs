/*
 * Runs the cart screen's order-level actions. These are hotkey labels on the operation buttons,
 * changing a line's price or subtotal, zeroing and taring the price scale, deleting lines,
 * cancelling or clearing the whole order, and hanging and fetching orders. Most actions first
 * change SelectedOrderItem, ShoppingCartItems or ShopCartOrder and then ask _shoppingCartService
 * to refresh, so field edits must come before that refresh call. Cancellation runs CancelOrder,
 * then CancelShopCartOrder, which has the service cancel and then ClearOrder wipes local order and
 * view state; ClearPlatReal also logs the member out and resets accumulated scale weight. The hang
 * button's text and badge come from RefreshHangOrder, which the HangButtonContent setter and the
 * cart state drive. The scale properties at the end also raise change notifications for commands
 * whose availability depends on weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Extens;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Core.Event;
using Cashier.Data.DAL;
using Cashier.Dtos;
using Cashier.Dtos.Order;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Interfaces.HotKey;
using Cashier.Main.Business;
using Cashier.Main.Business.HotKey;
using Cashier.Main.Extens;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Goods;
using Cashier.Model;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.Pay;
using Cashier.Model.ViewBindable;
using Cashier.Service.Singleton;
using Cashier.UI;
using Cashier.UI.Controls;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using HardwareDevice.EleScale;
using HardwareDevice.Enums;
using Member.Share.Event;
using NLog;
using Order.Core.Interfaces;
using Order.Core.Models.OrderEntitys;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Product.Core.Interfaces;
using Shared.Language.Strings;
using OperationMenu = Cashier.Model.OperationMenus;

namespace Cashier.Main.ViewModels.Goods
{
    public partial class ShoppingCartViewModel : BindableBase, INavigationAware, IHotKey
    {
        /// <summary>
        /// Backing fields for the scale-section properties further down (ProductCode,
        /// StableVisibility, weightStatus, WeightUnit, WeightIsUseJin, TareWeight, NetWeight); each
        /// setter compares against its field before raising notifications.
        /// </summary>
        private string gyu;
        private Visibility gyv;
        private WeightStatusNew gyw;
        private string gyx;
        private bool gyy;
        private decimal gyz;
        private decimal gza;

        #region 操作菜单 -- 操作菜单集合

        /// <summary>
        /// When UserService reports shortcut keys are shown, reads the hotkey list once and fills
        /// the common labels and each operation button's ShortcutKey from it; otherwise blanks them
        /// all. Both branches end in SetMemberModuleStyle, which reads the login and register
        /// labels set here.
        /// </summary>
        private void ShowCommUseHotKey()
        {
            //个性化快捷键开关开启
            if (_containerProvider.Resolve<UserService>().IsShowShortcutKey())
            {
                //更新通用快捷键显示
                var allHotKey = _hotkeyDAL.GetAll();
                // Each GetHotKeyStr call looks up one hotkey type in the list read just above, so
                // _hotkeyDAL is queried once per call of this method.
                this.PrintTicketKey = HotKeyManager.GetHotKeyStr(allHotKey, MivedorHotKeyType.PrintTicket);
                this.ClearGoodsKey = HotKeyManager.GetHotKeyStr(allHotKey, MivedorHotKeyType.M_GoodsClear);
                this.LoginShortcutKey = HotKeyManager.GetHotKeyStr(allHotKey, MivedorHotKeyType.M_MemberLogin);
                this.RegisterShortcutKey = HotKeyManager.GetHotKeyStr(allHotKey, MivedorHotKeyType.M_MemberRegister);

                //获取按钮绑定快捷键类型
                var hotKeyType = MivedorHotKeyType.Undefined;
                //更新按钮快捷键枚举
                foreach (var btn in OperationButtons)
                {
                    // Group-buy coupon buttons get no label in this branch, so their ShortcutKey
                    // keeps whatever value it already had.
                    if (btn.OperationType == OperationMenu.GroupBuyCoupon)
                    {
                        //跳过团购券按钮
                        continue;
                    }

                    // Maps a menu operation to the hotkey whose text it shows; for example
                    // InquirePrices displays the QueryTheItems key and OtherOperations the
                    // SpecialPayment key.
                    switch (btn.OperationType)
                    {
                        case OperationMenu.HangOrder:
                            hotKeyType = MivedorHotKeyType.M_HangOrder;
                            break;
                        case OperationMenu.CheckoutOrder:
                            hotKeyType = MivedorHotKeyType.CheckOutOrder;
                            break;
                        case OperationMenu.IntegralExchange:
                            hotKeyType = MivedorHotKeyType.IntegralExchange;
                            break;
                        case OperationMenu.CancelOrder:
                            hotKeyType = MivedorHotKeyType.CancelOrder;
                            break;
                        case OperationMenu.InquirePrices:
                            hotKeyType = MivedorHotKeyType.QueryTheItems;
                            break;
                        case OperationMenu.MemberCenter:
                            hotKeyType = MivedorHotKeyType.B_Member;
                            break;
                        case OperationMenu.ReceptionEquipment:
                            hotKeyType = MivedorHotKeyType.ReceptionEquipment;
                            break;
                        case OperationMenu.OtherOperations:
                            hotKeyType = MivedorHotKeyType.SpecialPayment;
                            break;
                        case OperationMenu.AssociatePhone:
                            hotKeyType = MivedorHotKeyType.AssociatePhone;
                            break;
                        case OperationMenu.GroupBuyFunc:
                            hotKeyType = MivedorHotKeyType.GroupBuyVoucher;
                            break;
                    }

                    if (hotKeyType == MivedorHotKeyType.Undefined || btn.OperationType == OperationMenu.WholeDiscount)
                    {
                        return;
                    }

                    // Setting ShortcutKey on the bound button item is what updates the shortcut
                    // text shown on that operation button.
                    btn.ShortcutKey = HotKeyManager.GetHotKeyStr(allHotKey, hotKeyType);
                }
            }
            else
            {
                //关闭通用快捷键显示
                ClearGoodsKey = string.Empty;
                PrintTicketKey = string.Empty;
                LoginShortcutKey = string.Empty;
                RegisterShortcutKey = string.Empty;
                //关闭 操作菜单 列表快捷键显示
                foreach (var btn in OperationButtons)
                {
                    // Every button is blanked here, including the group-buy coupon buttons that
                    // the enabled branch skips.
                    btn.ShortcutKey = string.Empty;
                }
            }
            // Runs after both branches because it depends on whether LoginShortcutKey or
            // RegisterShortcutKey ended up non-empty.
            SetMemberModuleStyle();
        }

        /// <summary>
        /// 设置会员模块的样式
        /// </summary>
        private void SetMemberModuleStyle()
        {
            // Only the Member business version is affected; if either the login or register
            // shortcut label is non-empty, the combined login/register button is hidden. This
            // method never sets BtnLoginRegVis back to true.
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Member)
            {
                if (!string.IsNullOrEmpty(LoginShortcutKey) ||
                    !string.IsNullOrEmpty(RegisterShortcutKey))
                {
                    BtnLoginRegVis = false;
                }
            }
        }


        #endregion

        #region 单价单笔改价

        /// <summary>
        /// 弹窗确认改价成功
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isSyncUpdateSalePrice"></param>
        public void SingleModifyPriceResult(string value, bool isSyncUpdateSalePrice = false)
        {
            // Declared outside the branch so the background task's log line and the outer log can
            // both use them.
            decimal oldProdUnitAmt;
            decimal newProdUnitAmt;

            // Empty, non-numeric and negative input each show a toast and return with the line
            // unchanged; zero passes all three checks and is accepted.
            if (string.IsNullOrEmpty(value))
            {
                ShowToast("改价金额输入为空,请确认!");
                return;
            }
            if (!decimal.TryParse(value, out var outValue))
            {
                ShowToast("改价金额输入有误");
                return;
            }

            if (outValue < 0)
            {
                ShowToast("改价金额不能为负!");
                return;
            }

            //修改单价并同步零售价
            if (isSyncUpdateSalePrice && SelectedOrderItem.ProdUnitAmt != outValue)
            {
                // This branch treats value as a new unit price. It runs only when syncing was
                // requested and the price actually differs; a sync request with the same price
                // falls through to the else branch, which treats value as a subtotal.
                oldProdUnitAmt = SelectedOrderItem.ProdUnitAmt;
                newProdUnitAmt = outValue;
                #region 计算相关小计信息
                // Dropping the manual subtotal puts the line back to pricing by unit price, so a
                // previous subtotal override does not survive a unit-price change.
                SelectedOrderItem.ManualPriceSubtotalAmt = null;
                SelectedOrderItem.IsManualPrice = false;
                _logger.Info($"修改商品单价，同步修改零售价：{SelectedOrderItem.ProductId}, ProductName:{SelectedOrderItem.ProductName},原单价:{oldProdUnitAmt}，修改后单价:{newProdUnitAmt}");
                // Not awaited: the cart is recalculated below at once, while the product price
                // update runs in the background. A failure there is only logged. On success
                // RefreshSingleProcudeEvent carries the product, spec and new sale price to
                // subscribers.
                _ = Task.Run(async () =>
                {
                    try
                    {
                        var result = await _productDetailInfoService.UpdateProductInfoPrice(SelectedOrderItem.ProductId, newProdUnitAmt, SelectedOrderItem.PurchasePrice, SelectedOrderItem.VipPrice);
                        if (result)
                        {
                            var productData = new ProductData
                            {
                                ProductId = SelectedOrderItem.ProductId,
                                SpecId = SelectedOrderItem.SpecId,
                                SalePrice = newProdUnitAmt
                            };
                            _eventAggregator.GetEvent<RefreshSingleProcudeEvent>().Publish(productData);
                        }
                    }
                    catch (Exception exc)
                    {
                        _logger.Info($"修改商品单价,同步修改零售价：[{SelectedOrderItem.ProductId}, ProductName:{SelectedOrderItem.ProductName},原单价:{oldProdUnitAmt}，修改后单价:{newProdUnitAmt}]发生错误。错误原因：{exc}");
                    }
                });

                // 修改单价后重新计算小计
                var subtotal = (SelectedOrderItem.SaleQuantity * newProdUnitAmt).Round2Money();
                // The recomputed subtotal goes into original, sales and final subtotal alike, so
                // no discount appears. Example: quantity 2.5 at new price 3.99 gives 9.975 before
                // Round2Money.
                SelectedOrderItem.OriginalSubtotalAmt = subtotal;
                SelectedOrderItem.ProdUnitAmt = newProdUnitAmt;
                SelectedOrderItem.ProdSalesAmt = subtotal;
                SelectedOrderItem.ProdPrice = newProdUnitAmt;
                SelectedOrderItem.ProdSubtotalAmt = subtotal;
                // Both flags are off because there is no longer a different original or member
                // price to show beside the new one.
                SelectedOrderItem.IsShowOriPrice = false;
                SelectedOrderItem.IsShowMemberPrice = false;
                // CalcFinalPrice runs only after every amount above has been set, since it works
                // from those fields.
                SelectedOrderItem.CalcFinalPrice();
                // 改价后需要移除当前商品已有的优惠小计信息
                SelectedOrderItem.DiscountList = new List<SymeDorOrderDiscountDto>();
                #endregion
            }
            else
            {
                //原小计
                var oldProdSalesAmt = SelectedOrderItem.ProdSalesAmt;
                #region 计算相关小计信息
                // This branch treats value as the desired line subtotal, not a unit price. The
                // original subtotal is rebuilt from quantity times the unchanged unit price.
                SelectedOrderItem.OriginalSubtotalAmt = (SelectedOrderItem.SaleQuantity * SelectedOrderItem.ProdUnitAmt).Round2Money();
                SelectedOrderItem.ManualPriceSubtotalAmt = outValue.Round2Money();
                // IsManualPrice is true only when the entered subtotal really differs from the
                // computed one; typing the same amount leaves the line unmarked.
                SelectedOrderItem.IsManualPrice = outValue.Round2Money() != SelectedOrderItem.OriginalSubtotalAmt;
                // The sales amount keeps the larger of the two. Example: quantity 3 at 4.00 gives
                // original 12.00. Entering 10 yields ProdSalesAmt 12.00 and a 2.00 discount;
                // entering 15 yields ProdSalesAmt 15.00 and no discount.
                SelectedOrderItem.ProdSalesAmt = Math.Max(SelectedOrderItem.OriginalSubtotalAmt, outValue.Round2Money());
                SelectedOrderItem.ProdSubtotalAmt = outValue.Round2Money();
                //只有改价后的小计 小于 原小计 的时候， 才会计算出优惠金额
                if (outValue.Round2Money() < SelectedOrderItem.OriginalSubtotalAmt)
                {
                    // The discount is the drop from the original subtotal, e.g. 12.00 - 10.00 =
                    // 2.00, and it feeds the single discount entry built next.
                    SelectedOrderItem.ProdSubtotalDiscAmt = SelectedOrderItem.OriginalSubtotalAmt - outValue.Round2Money();
                    SelectedOrderItem.DiscountList = new List<SymeDorOrderDiscountDto>()
                {
                    new SymeDorOrderDiscountDto()
                    {
                        // The new list replaces any earlier discounts on this line with one entry.
                        // It is typed as a one-off, price-type staff discount and stamped with the
                        // current local time.
                        ActivityType = (int)ActivityType.StaffDiscount,
                        DiscountMode = (int)DiscountMode.OneOff,
                        DiscountType = (int)DiscountType.Price,
                        DiscAmt = SelectedOrderItem.ProdSubtotalDiscAmt,
                        LabelType = (int)ActivityType.StaffDiscount,
                        CreateTime = DateTime.Now.DateToString("yyyy-MM-dd HH:mm:ss")
                    }
                };
                }
                else
                {
                    // An equal or higher subtotal produces no discount amount.
                    SelectedOrderItem.ProdSubtotalDiscAmt = 0;
                    // 改价后需要移除当前商品已有的优惠小计信息
                    SelectedOrderItem.DiscountList = new List<SymeDorOrderDiscountDto>();
                }
                // ProdPrice becomes the effective unit price, e.g. 10.00 / 3 = 3.333… rounds to
                // 3.33. SaleQuantity must be non-zero here, because decimal division by zero
                // throws.
                SelectedOrderItem.ProdPrice = (SelectedOrderItem.ProdSubtotalAmt / SelectedOrderItem.SaleQuantity).Round2Money();
                // The original price is displayed alongside only when the final subtotal differs
                // from it, higher or lower.
                SelectedOrderItem.IsShowOriPrice = SelectedOrderItem.OriginalSubtotalAmt != SelectedOrderItem.ProdSubtotalAmt;
                SelectedOrderItem.IsShowMemberPrice = false;
                SelectedOrderItem.CalcFinalPrice();
                #endregion
                // Logs the previous sales amount next to the raw entered value, before rounding.
                _logger.Info($"修改商品小计Productid：{SelectedOrderItem.ProductId}, ProductName:{SelectedOrderItem.ProductName},原小计:{oldProdSalesAmt}，修改后小计:{outValue}");
            }

            // Both branches end here so the cart totals and view reflect the changed line.
            _shoppingCartService.RefreshShoppingCartItem(true);
        }

        #endregion

        #region 计价秤

        /// <summary>
        /// 清零
        /// </summary>
        public void WeightClear()
        {
            // Both scale actions check the connection first and show an error toast instead of
            // sending anything when no scale is connected.
            if (!ScaleManager.Instance.IsConnect)
            {
                Cashier.UIPro.Prompt.Toast.Show("未连接电子秤", Cashier.UIPro.Prompt.IconTypeEnum.Error);
                return;
            }
            // Clearing also resets the accumulated weight before zeroing the scale itself.
            ScaleManager.Instance.AccumulatedWeightResetToZero();
            ScaleManager.Instance.SetZero();
        }

        /// <summary>
        /// 去皮
        /// </summary>
        public void Peel()
        {
            if (!ScaleManager.Instance.IsConnect)
            {
                Cashier.UIPro.Prompt.Toast.Show("未连接电子秤", Cashier.UIPro.Prompt.IconTypeEnum.Error);
                return;
            }
            // Taring needs the same connection check as zeroing; it sends only the tare request.
            ScaleManager.Instance.Tare();
        }

        #endregion

        #region 清空当前订单

        /// <summary>
        /// The expression-bodied getter builds a new DelegateCommand on every read.
        /// </summary>
        public DelegateCommand<ShoppingCartItem> DeleCurrOrderItemCommand => new DelegateCommand<ShoppingCartItem>(DeleCurrOrderItem);

        /// <summary>
        /// 删除一个商品
        /// </summary>
        /// <param name="obj"></param>
        public void DeleCurrOrderItem(ShoppingCartItem obj)
        {
            // The fixed operation type labels both the removal and, if the cart becomes empty, the
            // cancellation reason.
            DeleteOne(obj, "删除按钮");
        }

        /// <summary>
        /// 删除购物车商品 【单个删除】
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="opType"></param>
        public async void DeleteOne(ShoppingCartItem obj, string opType)
        {
            // A null item is ignored silently.
            if (obj == null)
            {
                return;
            }
            // While a payment flow is still marked as running, deletion is refused and only
            // logged, so the cart cannot change under an open payment.
            if (PayConfig.Instance.IsPay)
            {
                _logger.Info("由于上笔订单流程未完结，忽略本次删除按钮操作");
                return;
            }
            // UpdateItemCheck completes before any coupon check or removal.
            await this.UpdateItemCheck();
            // A line with a VerifyNo carries a group-buy coupon. It is removed only if the user
            // confirms and CancelGroupCoupon reports success. Declining the dialog short-circuits,
            // so the service is not called at all.
            if (!string.IsNullOrEmpty(obj.VerifyNo))
            {
                if (!ShowDelteCouponDialog("【" + obj.ProductName + "】", 1) ||
                   !(await _shoppingCartService.CancelGroupCoupon(obj.VerifyNo, global::Infrastructure.Enums.GroupBuyCouponType.Delete)))
                {
                    return;
                }
            }

            // The fresh-weight multi-payment view is closed before the item is removed.
            CloseFreshMorePayView();
            // Removal is followed by a full order refresh so totals and listeners see the new
            // contents.
            _shoppingCartService.RemoveCurOrderItem(obj, opType);
            _shoppingCartService.RefreshOrderDataAndNotify();

            // Removing the last line cancels the whole order, with a reason built from opType.
            if (ShoppingCartItems.IsNullOrEmpty())
            {
                CancelShopCartOrder($"手动{opType}删除完商品");
            }
        }

        #endregion 清空当前订单

        #region 整单取消

        /// <summary>
        /// As with the delete command, every read of this property returns a new command instance.
        /// </summary>
        public DelegateCommand WholeOrderCancleCommand => new DelegateCommand(WholeOrderCancle);

        private void WholeOrderCancle()
        {
            // The full-order cancel button always goes through the confirmation path.
            CancelOrder("整单取消");
        }



        /// <summary>
        /// 取消本单
        /// </summary>
        /// <param name="opType"></param>
        /// <param name="notNotice">不提示</param>
        private bool CancelOrder(string opType, bool notNotice = false)
        {
            // An empty cart shows a toast and returns false before any dialog or event.
            if (!HasAnyItemPrompt())
            {
                return false;
            }
            bool re = false;

            // notNotice skips every dialog, including the coupon one, and cancels at once.
            if (notNotice) //不提示
            {
                CancelShopCartOrder(opType);
                re = true;
            }
            else //其他情况
            {
                // Without group-buy coupons a plain OK/Cancel confirmation is shown.
                if (ShopCartOrder.Coupons.IsNullOrEmpty())
                {
                    if (CyMessageBox.Show(Strings.OKCancelDialog7, Strings.OKCancelDialog20, CyMessageBoxButton.OKCancel,
                            Strings.Confirm_Clear1, Strings.Common_Cancel))
                    {
                        CancelShopCartOrder(opType);
                        re = true;
                    }
                }
                else
                {
                    // With coupons, tgNum is the total coupon count and coupons are grouped by
                    // product name for the dialog text.
                    var tgNum = ShopCartOrder.Coupons.Count;
                    Dictionary<string, int> dicTg = new Dictionary<string, int>();
                    foreach (var coupon in ShopCartOrder.Coupons)
                    {
                        // A missing coupon or CouponData gives the key with empty brackets, so
                        // such coupons are grouped together.
                        var nameKey = "【" + coupon.Value?.CouponData?.ProductName + "】";
                        if (dicTg.ContainsKey(nameKey))
                        {
                            dicTg[nameKey] += 1;
                        }
                        else
                        {
                            dicTg.Add(nameKey, 1);
                        }
                    }

                    string nameNumTg = "";
                    foreach (var item in dicTg)
                    {
                        // Names with one coupon appear bare and repeats get a count. Example: two
                        // coupons for A and one for B produce "【A】x2【B】" with tgNum 3.
                        if(item.Value == 1)
                            nameNumTg += item.Key;
                        else
                            nameNumTg += item.Key + "x" + item.Value;
                    }
                    if (ShowDelteCouponDialog(nameNumTg, tgNum))
                    {
                        CancelShopCartOrder(opType);
                        re = true;
                    }
                }
            }
            // Published whenever the cart was non-empty, even if the user declined the cancel, so
            // the weighed-payment view is closed either way.
            _eventAggregator.GetEvent<FreshWeightPayCloseEvent>().Publish();//关闭称重支付
            return re;
        }

        /// <summary>
        /// 是否删除团购券弹窗
        /// </summary>
        private bool ShowDelteCouponDialog(string name, int tgNum)
        {
            // Returns true only when the user presses OK. The message names the coupons and says
            // the customer receives tgNum new codes and the matching cart packages are deleted.
            return CyMessageBox.Show(262, "确认清空并撤销团购券？", CyMessageBoxButton.OKCancel,
                $"删除并撤销{tgNum}张团购券",
                new CyMessagePart
                {
                    Text = "清空后" + name + "也同步撤销，",
                    Color = CustomBrushes.Color666,
                },
                new CyMessagePart
                {
                    Text = $"顾客将收到{tgNum}张新的券码",
                    Color = CustomBrushes.Color157CF6
                },
                new CyMessagePart
                {
                    Text = "，购物车对应团购套餐一并删除",
                    Color = CustomBrushes.Color666,
                });
        }

        /// <summary>
        /// 取消购物车 OpType取消原因
        /// </summary>
        /// <param name="OpType"></param>
        /// <returns></returns>
        private async Task<string> CancelShopCartOrder(string OpType)
        {
            // Waits for the service's cancel before clearing local order state, resetting the pay
            // home view and disabling the voucher pay button through the published false.
            await _shoppingCartService.CancelOrder(OpType);
            ClearOrder();
            _containerProvider.Resolve<PayHomeViewModel>().Clear();
            _eventAggregator.GetEvent<RefreshVocherPayBtnStatus>().Publish(false);
            return "";
        }

        /// <summary>
        /// 清空本单与平台
        /// </summary>
        private void ClearPlat(string OpType = "结账")
        {
            // Restores the receipt-printing choice to the global default before the order is
            // cleared; OpType defaults to checkout.
            IsPrintTicket = Cashier.Common.Global.Global.IsDefaultPrintReceipt;
            ClearPlatReal(OpType);
        }

        /// <summary>
        /// Besides cancelling the order, logs the member out through an event, resets accumulated
        /// scale weight and clears promotion activity state.
        /// </summary>
        public void ClearPlatReal(string OpType)
        {
            CancelShopCartOrder(OpType);
            //通知会员清空退出
            _eventAggregator.GetEvent<OnMemberLogOutEvent>().Publish();
            //去皮清零
            ScaleManager.Instance.AccumulatedWeightResetToZero();
            //用户后续的标识
            ClearPromotionActivity();
        }

        /// <summary>
        /// 清空订单（订单数据和视图数据）
        /// </summary>
        private void ClearOrder()
        {
            // Empties the cart lines and resets every order total and display flag to zero or
            // false. Coupons are cleared only if the collection exists.
            ShoppingCartItems.Clear();
            ShopCartOrder.Remark = "";
            ShopCartOrder.Coupons?.Clear();
            ShopCartOrder.CurOrderQuatity = 0;
            ShopCartOrder.CurOrderOriAmount = 0;
            ShopCartOrder.DisAmt = 0;
            ShopCartOrder.IsShowOriAmount = false;
            ShopCartOrder.IsShowStillNeedAmt = false;
            ShopCartOrder.CurOrderFinalAmount = 0;
            ShopCartOrder.CurOrderStillNeedAmt = 0;
            ClearPromotionActivity();
            // The app order service is cleared only if the container resolves one; a null result
            // is skipped.
            _containerProvider.Resolve<IAppOrderService>()?.ClearAll();
            // Clears the scale reading so the next order does not start with the previous weight.
            ScaleManager.Instance.ClearWeight();//清空重量
        }

        #endregion 整单取消

        #region 挂单

        /// <summary>
        /// Text of the hang/fetch button. Equal values are ignored. A change is copied onto the
        /// HangOrder operation button and triggers RefreshHangOrder.
        /// </summary>
        public string HangButtonContent
        {
            get { return _hangButtonContent; }
            set
            {
                if (string.Equals(_hangButtonContent, value))
                {
                    return;
                }

                _hangButtonContent = value;
                RaisePropertyChanged(nameof(HangButtonContent));
                if (OperationButtons != null)
                {
                    var btn = OperationButtons.FirstOrDefault(o => o.OperationType.Equals(OperationMenu.HangOrder));
                    if (btn != null)
                    {
                        btn.Content = value;
                        // RefreshHangOrder sets this property again. Because the setter returns
                        // early on an equal value, the nesting stops after at most one extra
                        // level.
                        RefreshHangOrder();
                    }
                }
            }
        }

        public DelegateCommand HangOrderCommand => new DelegateCommand(HangeOrder);

        /// <summary>
        /// 挂单取单操作
        /// </summary>
        public void HangeOrder()
        {
            // The hang/fetch work is queued onto the UI thread without waiting for it, so the
            // command handler returns at once.
            InvocationHelper.DispatchInUiThreadAsync(HangeOrderImpl);
        }

        /// <summary>
        /// 购物车中是否有商品 没有商品提示并返回false
        /// </summary>
        /// <returns></returns>
        private bool HasAnyItemPrompt()
        {
            // Shared guard that shows a toast and returns false for a null or empty cart.
            if (ShoppingCartItems.IsNullOrEmpty())
            {
                Cashier.UIPro.Prompt.Toast.Show("暂无选购商品", Cashier.UIPro.Prompt.IconTypeEnum.Error);
                return false;
            }
            return true;
        }


        /// <summary>
        /// 根据购物车是否要已结算，显示挂单或者取单
        /// 挂单取单更新操作菜单串口数据
        /// </summary>
        public void RefreshHangOrder()
        {
            //操作菜单 气泡值设置
            //有项目，则显示 挂单，没项目显示 取单
            if (ShoppingCartItems.IsNotNullAndEmpty())
            {
                // A cart with lines offers hanging the order; an empty cart offers fetching one,
                // and _isFetchPending records which mode applies.
                HangButtonContent = "挂单";
                _isFetchPending = false;
            }
            else
            {
                HangButtonContent = "取单";
                _isFetchPending = true;
            }

            var btn = OperationButtons.FirstOrDefault(o => o.OperationType.Equals(OperationMenu.HangOrder));
            if (btn != null)
            {
                // The badge shows how many orders are currently hung, counted from
                // _hangOrderServer.
                btn.Badge = _hangOrderServer.GetAllOrder().Count();
                return;
            }
            // When no HangOrder button exists, the button list is logged as JSON instead of
            // updating the badge.
            _logger.Warn("未找到挂单按钮，无法更新数量,当前OperationButtons集合为" + OperationButtons?.ToJson());
        }

        /// <summary>
        /// 清空气泡数量
        /// </summary>
        public void ClearHangOrderCount()
        {
            // Same lookup as RefreshHangOrder, but forces the badge to 0.
            var btn = OperationButtons.FirstOrDefault(o => o.OperationType.Equals(OperationMenu.HangOrder));
            if (btn != null)
            {
                btn.Badge = 0;
                return;
            }
            _logger.Warn("清空挂单气泡数量失败，未找到HangOrder类型，当前OperationButtons集合为" + OperationButtons?.ToJson());
        }



        public DelegateCommand HangOutOrderCommand => new DelegateCommand(HangOutOrder);

        /// <summary>
        /// 取单
        /// </summary>
        private void HangOutOrder()
        {
            // Behaviour depends on how many hung orders exist: none, exactly one, or several.
            var ordersList = _hangOrderServer.GetAllOrder();
            if (ordersList.Count == 0)//没有挂单信息
            {
                // With no hung orders, a tip popup is anchored to the hang button, found by
                // matching its text to the HangOrder description among the containers of the
                // "btns" ItemsControl. It returns silently if the popup, the list or the button
                // cannot be found.
                MiveDorPopup popup = gridMain.FindVisualChildItem<MiveDorPopup>("pop");
                ItemsControl itemsControl = gridMain.FindVisualChildItem<ItemsControl>("btns");
                if (popup == null || itemsControl == null || itemsControl.Items.Count == 0)
                {
                    return;
                }
                for (int i = 0; i < itemsControl.Items.Count; i++)
                {
                    CustomButton? button = itemsControl.ItemContainerGenerator.ContainerFromIndex(i).FindVisualFristChildItem<CustomButton>();
                    if (button != null && button.Content.ToString() == OperationMenu.HangOrder.GetDescription())
                    {
                        //显示popup
                        TipTxt = "无可取订单";
                        popup.PlacementTarget = button;
                        popup.IsOpen = true;
                        return;
                    }
                }

            }
            else if (ordersList.Count == 1)//只有一条结账
            {
                // A single hung order is loaded straight into the cart and then removed from the
                // hang store, in that order.
                _shoppingCartService.CheckOutPosOrderInternal(ordersList[0]);
                _hangOrderServer.DelteOne(ordersList[0].id);
            }
            else//有多条结账
            {
                // With several orders the list goes to a selection view as the "Orders" parameter.
                // The supermarket version first publishes RequestGetOrderView and uses the
                // SuperMarket_SelectGoods region; all other versions open FW_GetOrderView in
                // MaskHost.
                var parameters = new NavigationParameters { { "Orders", ordersList } };
                if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.SuperMarket)
                {
                    _eventAggregator.GetEvent<SelectedGoodsMessageEvent>().Publish(new MessageBase(MessageOpType.RequestGetOrderView));
                    _navManager.RequestNavigate<GetOrderView>("SuperMarket_SelectGoods", parameters, false);
                }
                else
                {
                    _navManager.RequestNavigate<Cashier.Main.Views.FreshWeight.FW_GetOrderView>("MaskHost", parameters, false);
                }
            }
        }

        #endregion

        #region 计价秤

        /// <summary>
        /// Uses ordinal comparison. A change also raises notifications for SearchCommand and
        /// SelectedHistoryStrCommand so bindings re-read those commands.
        /// </summary>
        public string ProductCode
        {
            get { return gyu; }
            set
            {
                if (string.Equals(gyu, value, StringComparison.Ordinal))
                {
                    return;
                }
                gyu = value;
                RaisePropertyChanged(nameof(SearchCommand));
                RaisePropertyChanged(nameof(SelectedHistoryStrCommand));
                RaisePropertyChanged(nameof(ProductCode));

            }
        }

        /// <summary>
        /// Plain notifying property; equal values raise nothing.
        /// </summary>
        public Visibility StableVisibility
        {
            get => this.gyv;
            set
            {
                if (this.gyv == value)
                {
                    return;
                }

                this.gyv = value;
                this.RaisePropertyChanged(nameof(StableVisibility));
            }
        }

        /// <summary>
        /// A weight status change also notifies AddProductCommand, whose availability is bound to
        /// it.
        /// </summary>
        public WeightStatusNew weightStatus
        {
            get { return this.gyw; }
            set
            {
                if (this.gyw == value)
                {
                    return;
                }

                this.gyw = value;
                this.RaisePropertyChanged(nameof(AddProductCommand));
                this.RaisePropertyChanged(nameof(weightStatus));
            }
        }

        /// <summary>
        /// Ordinal comparison means a change only in letter case still counts as new and raises a
        /// notification.
        /// </summary>
        public string WeightUnit
        {
            get { return gyx; }
            set
            {
                if (string.Equals(gyx, value, StringComparison.Ordinal))
                {
                    return;
                }
                gyx = value;
                RaisePropertyChanged(nameof(WeightUnit));
            }
        }

        /// <summary>
        /// Plain notifying flag; an unchanged value raises nothing.
        /// </summary>
        public bool WeightIsUseJin
        {
            get { return gyy; }
            set
            {
                if (gyy == value)
                {
                    return;
                }
                gyy = value;
                RaisePropertyChanged(nameof(WeightIsUseJin));
            }
        }

        /// <summary>
        /// decimal.Equals ignores scale, so setting 1.00 after 1.0 counts as unchanged and raises
        /// no notification.
        /// </summary>
        public decimal TareWeight
        {
            get { return gyz; }
            set
            {
                if (decimal.Equals(gyz, value))
                {
                    return;
                }
                gyz = value;
                RaisePropertyChanged(nameof(TareWeight));
            }
        }

        /// <summary>
        /// A net weight change also notifies AddProductCommand and CombineCmd, both of which depend
        /// on the current weight.
        /// </summary>
        public decimal NetWeight
        {
            get { return gza; }
            set
            {
                if (decimal.Equals(gza, value))
                {
                    return;
                }
                gza = value;
                RaisePropertyChanged(nameof(AddProductCommand));
                RaisePropertyChanged(nameof(CombineCmd));
                RaisePropertyChanged(nameof(NetWeight));
            }
        }

        #endregion

        /// <summary>
        /// 初始化付款界面数据
        /// </summary>
        /// <returns></returns>
        public void Init()
        {
            //监听称台（称台线程必须先启动，否则会导致卡顿）
            try
            {
                // Scale listening starts first. Each setup step has its own try so a scale failure
                // is handled and logged without stopping the statistics update.
                StartBalanceListeningAsync();
            }
            catch (Exception ex)
            {
                Infrastructure.ExceptionHandling.ExceptionHandler.Handle(ex, "初始化付款界面数据（监听计价秤）出错");
            }

            //更新当日当班数据
            try
            {
                // Statistics and the carousel share one try, so an exception in
                // UpdateStatisticsInfo prevents the carousel from starting.
                UpdateStatisticsInfo();

                //开始轮循轮播页面
                InitShowCarouselPageAsync();
            }
            catch (Exception ex)
            {
                Infrastructure.ExceptionHandling.ExceptionHandler.Handle(ex, "初始化付款界面数据（更新当日当班数据）出错");
            }
        }

        void RegisterMessenger()
        {
            // Routes product-add events to AddSelectedProduct and member-rights switch events to
            // OnMemberRightShowSwitch.
            _eventAggregator.GetEvent<ShoppingCartAddProductEvent>().Subscribe(AddSelectedProduct);
            _eventAggregator.GetEvent<MemberRightShowSwitchEvent>().Subscribe(OnMemberRightShowSwitch);
        }

        /// <summary>
        /// 点击了会员权益开关
        /// </summary>
        /// <param name="switchValue"></param>
        private void OnMemberRightShowSwitch(bool switchValue)
        {
            // Saves the switch through the user service and also sets the global flag, so the
            // current session uses the new value at once.
            _userService.SaveMemberRightShowSwitch(switchValue);

            Cashier.Common.Global.Global.LoginShowMemberRight = switchValue;
        }
    }
}
