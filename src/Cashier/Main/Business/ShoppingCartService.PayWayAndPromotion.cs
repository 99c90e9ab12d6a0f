/*
 * Links the chosen payment method to promotion rules and drives promotion recalculation of the
 * cart. CheckPayWay finds promotions limited by pay method and asks the cashier whether to keep
 * paying; on yes it drops the conflicting selections and reloads the calculation. PackageInPara
 * builds the engine input from cart items, member data and activity selections,
 * PreCalcPromotionActive sends it to V8EngineCalculate, and LoadCalResult applies the result. The
 * refresh methods either reset prices when no promotion is active or cancel any running
 * calculation through the shared cts under _ctsLock before starting a new one.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Windows;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Device;
using Cashier.Dtos;
using Cashier.Dtos.Order;
using Cashier.Main.Extens;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Order;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Promotion;
using Cashier.Model;
using Cashier.Model.Home;
using Cashier.Model.Promotion;
using Cashier.Model.ViewBindable;
using Cashier.Service.Interface;
using Cashier.Service.Sys;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Windows;
using Member.Share;
using Member.Share.Models;

using Newtonsoft.Json;

using NLog;
using Prism.Ioc;
using Shared.Language.Helper;

namespace Cashier.Main.Business
{
	public partial class ShoppingCartService
	{
        public async Task<bool> CheckPayWay(PmSignType pmSign, long id = 0L, Action<bool>? noticeCallback = null)
		{
            var payConfigService = _containerProvider.Resolve<PayConfigService>();
			// An empty pay-mode list, an unmatched pay mode and a mode with no limited activities
			// all return true without showing a prompt.
			List<SymeDorPayMode> list = payConfigService.GetAllPayMasterList();
			if (list.IsNullOrEmpty<SymeDorPayMode>())
			{
				return true;
			}
			SymeDorPayMode? useSymeDorPayMode = null;
			if (id > 0L)
			{
				useSymeDorPayMode = (from l in list
				where l.Id == id
				select l).FirstOrDefault<SymeDorPayMode>();
			}
			else
			{
				// With no positive id, only Cash maps to the Cash pay mode. Any other sign
				// finds nothing, and the method returns true without asking.
				useSymeDorPayMode = (from l in list
				where pmSign == PmSignType.Cash && l.PmSign.PmsignToPaymentType() == PmSignType.Cash
				select l).FirstOrDefault<SymeDorPayMode>();
			}
			if (useSymeDorPayMode == null)
			{
				return true;
			}
			string payId = useSymeDorPayMode.Id.ToString();
			// The second argument is true for TraceType and group-buy signs, which also take the
			// shortcut path after confirmation.
			List<PromotionActivity> limitActList = this.GetLimitActList(payId, pmSign == PmSignType.TraceType || pmSign.IsGroupBuy());
            if (limitActList.Count <= 0) return true;
			var message = new[]
			{
				new CyMessagePart
				{
					Text = LocalizationHelper.GetString("使用当前支付方式将"),
					Color = CustomBrushes.Color333
				},
				new CyMessagePart
				{
					Text = LocalizationHelper.GetString("导致以下优惠失效") + "，\r\n",
					Color = CustomBrushes.ColorF33B04
				},
				new CyMessagePart
				{
					Text = LocalizationHelper.GetString("继续支付吗") + "？",
					Color = CustomBrushes.Color333
				}
			};
			var promotionMsgList = new List<PromotionMsgContent>();
			var promotionMainMsgList = limitActList?.Where((p) => !p.ActivityName.StartsWith("<s>"))?.SelectMany(p => p.ActivityName.Split(['，','|'], StringSplitOptions.RemoveEmptyEntries))?.Distinct()?.ToList();
			// Keyed by the pay mode id as a string so the string entries in
			// LimitCondition.PayMethods can be matched to display names; duplicate ids would make
			// ToDictionary throw.
			var payItemDict = list?.ToDictionary(t => t.Id.ToString(), t => t) ?? new Dictionary<string, SymeDorPayMode>();

			foreach (var activityItem in limitActList)
			{
				var promotionMsgContent = new PromotionMsgContent() { MainMsg = activityItem.ActivityName };
				var limitCondition = activityItem.LimitCondition;
				if (limitCondition != null)
				{
					var payMethods = limitCondition.PayMethods;
					if(payMethods != null && payMethods.Any())
					{
						// "ALL" is dropped and unknown ids yield null names, which string.Join
						// renders as empty text. For example ["ALL"] gives "" and no sub message,
						// while ["3","7"] with only 3 known gives "name3、".
						var names = payMethods.Where((p) => p != "ALL").Select((p) => payItemDict?.GetValueOrDefault(p)?.PmName).ToList();
						
						string payMethodNames = string.Join("、", names);
						if (!string.IsNullOrEmpty(payMethodNames))
						{
							promotionMsgContent.SubMsgParts = [
								new CyMessagePart()
                                {
									Color = CustomBrushes.Color666,
									Text = $"{LocalizationHelper.GetString("可用支付方式")}：{payMethodNames}"
								}
							];
						}
					}
				}
				promotionMsgList.Add(promotionMsgContent);
			}

			var payHomeVm = _containerProvider.Resolve<PayHomeViewModel>();
			// An enabled whole-order price change is listed too, because confirming removes it
			// below.
			var orderPreferential = payHomeVm.OrderPreferentialVM.PreferentialItems.Where(t => t.IsEnabled && t.ActivityType == ActivityType.WholeBargain)
				.FirstOrDefault();
			if (orderPreferential != null)
			{
				promotionMsgList.Add(new PromotionMsgContent()
				{
					MainMsg = LocalizationHelper.GetString("整单改价")
				});
			}
			var result = PromotionMessageBox.Show(CyMessageBoxButton.YesNo, LocalizationHelper.GetString("继续支付"), LocalizationHelper.GetString("切换支付方式"), message, promotionMsgList, []);
			// On confirmation the whole-order price change is removed, automatic activity use is
			// switched off, and each selected product promotion whose pay-method list is
			// non-empty, lacks "ALL" and lacks this pay id is deselected.
			if (result)
			{
                if (orderPreferential != null)
                {
                    payHomeVm.DeleteCoupon(orderPreferential);
                    _containerProvider.Resolve<ShoppingCartService>().CancelCartActive(orderPreferential);
                }
                // With auto use off, PackageInPara sends the IsSelected flags as
                // ManualSelectActivityId, so the deselection above reaches the engine.
                this._shoppingCart.ActivityContext.IsAutoUseAct = false;
				foreach (PromotionActivityItem promotionActivityItem in this._shoppingCart.ActivityContext.ProductPromotionInfos.Where((PromotionActivityItem p) => p.IsSelected))
				{
					if (promotionActivityItem.LimitCondition != null && !promotionActivityItem.LimitCondition.PayMethods.IsNullOrEmpty<string>() && !promotionActivityItem.LimitCondition.PayMethods.Contains("ALL") && !promotionActivityItem.LimitCondition.PayMethods.Contains(payId))
					{
						promotionActivityItem.IsSelected = false;
					}
				}

				var paramsDetail = new PromInParamsDetail();
				//团购验券需跳过促销/折扣/会员价计算
				if (pmSign == PmSignType.TraceType || pmSign.IsGroupBuy())
				{
					// Group-buy and trace payments load a failed DiscountResult so no promotion
					// prices apply, and return before noticeCallback runs.
					paramsDetail = this.PackageInPara(null);
					LoadCalResult(new DiscountResult()
					{
						IsSuccess = false,

					}, paramsDetail.Lst, paramsDetail.SelectItem);
					return result;
				}
                // The callback captures the built input so LoadCalResult gets the same cart list
                // and selection used for the calculation; if no input is built, paramsDetail stays
                // an empty detail.
                var promotionResult = await this.PreCalcPromotionActive(null, (input) =>
				{
					paramsDetail = input;
                });
                LoadCalResult(promotionResult, paramsDetail.Lst, paramsDetail.SelectItem);
			}
			// Runs for both answers, so the caller learns whether the cashier kept this pay
			// method.
			noticeCallback?.Invoke(result);
			return result;
		}

		/// <summary>
		/// Returns an empty list both when nothing is joined and when the limited activities share
		/// no method, and ["ALL"] when no joined activity limits payment.
		/// </summary>
		public List<string>? GetSupportPayWayList()
		{
			this.Init();
			if (this._shoppingCart.ActivityContext.JoinedActivityItems.Count <= 0)
			{
				return [];
			}
			List<string> activityIds = (from x in this._shoppingCart.ActivityContext.JoinedActivityItems
			select x.ActivityId).ToList<string>();
			List<PromotionActivity> promotionActivitys = this._promotionService.GetPromotionActivitys(activityIds);
			if (promotionActivitys == null || promotionActivitys.Count == 0)
			{
				return [];
			}
			List<PromotionActivity> payLimitedActivities = (from a in promotionActivitys
			where a.LimitCondition?.PayMethods != null && a.LimitCondition.PayMethods.Any<string>() && !a.LimitCondition.PayMethods.Contains("ALL")
			select a).ToList<PromotionActivity>();
			if (payLimitedActivities.Any<PromotionActivity>())
			{
				List<string>? commonPayMethods = new(payLimitedActivities.First<PromotionActivity>().LimitCondition.PayMethods);
				using (IEnumerator<PromotionActivity> enumerator = payLimitedActivities.Skip(1).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						PromotionActivity item = enumerator.Current;
						// Intersects each limited activity's methods in turn: ["1","2","3"] and
						// ["2","3","4"] give ["2","3"]; a further ["5"] gives an empty list and
						// the loop stops early.
						commonPayMethods = commonPayMethods.Intersect(item.LimitCondition.PayMethods).ToList<string>();
						if (!commonPayMethods.Any<string>())
						{
							break;
						}
					}
				}
				return commonPayMethods;
			}
			return ["ALL"];
		}

		public void RemoveOrphanGiftItems(HashSet<string>? activeGiveActIds)
		{
			if (!this.EnsureShoppingCart())
			{
				return;
			}
			bool IsOrphanGift(ShoppingCartItem o)
			{
				// A gift counts as orphaned only if it is a zero-priced promo gift with a non-null
				// DiscountList holding no give-promotion entry, and its activity id is empty or
				// absent from the active set; a null or empty set makes every such gift orphaned.
				return o.IsPromoGiveProduct && (string.IsNullOrEmpty(o.ActivityId) || activeGiveActIds == null || activeGiveActIds.Count == 0 || !activeGiveActIds.Contains(o.ActivityId)) && o.OriginalPrice == 0m && o.DiscountList != null && !o.DiscountList.Any((SymeDorOrderDiscountDto d) => d.POrderDiscSign == ProIndexConst.GiveProIndex.ToString());
			}
			// The matches are copied with ToList first so removing them does not change the
			// collection being enumerated.
			foreach (ShoppingCartItem shoppingCartItem in (from o in this._shoppingCart.ShoppingCartItems
			where IsOrphanGift(o)
			select o).ToList<ShoppingCartItem>())
			{
				this._shoppingCart.ShoppingCartItems.Remove(shoppingCartItem);
			}
			if (this._shoppingCart.ShoppingCartItemCache != null)
			{
				List<ShoppingCartItem> list = this._shoppingCart.ShoppingCartItemCache.ToList<ShoppingCartItem>();
				// ConcurrentQueue has no removal, so the cache is rebuilt from the surviving items
				// in their original order.
				this._shoppingCart.ShoppingCartItemCache = new ConcurrentQueue<ShoppingCartItem>(list.Where((ShoppingCartItem o) => !IsOrphanGift(o)));
			}
		}

		public async Task<DiscountResult?> PreCalcPromotionActive(bool? memberRight = null, Action<PromInParamsDetail>? modifyInParaAction = null)
		{
			if (!this.EnsureShoppingCart())
			{
				return null;
			}
			var paramsDetail = this.PackageInPara(memberRight, false);
            // The callback runs before the HasPromotionProduct check, so callers get the built
            // input even when null is returned.
            modifyInParaAction?.Invoke(paramsDetail);
            if (!paramsDetail.HasPromotionProduct)
			{
				return null;
			}
			return await this._promotionService.V8EngineCalculate(paramsDetail.InPara);
		}

		public async Task PreCalcAndLoadResult(bool? memberRight = null, Action<PromInParamsDetail>? modifyInParaAction = null)
		{
			if (!this.EnsureShoppingCart())
			{
				return;
			}
			PromInParamsDetail sourceParamsDetail = new();
			DiscountResult? promotionResult = await this.PreCalcPromotionActive(memberRight, (input) =>
            {
				sourceParamsDetail = input;
				modifyInParaAction?.Invoke(input);
            });

			// Without an engine result the cart is still reloaded, using a failed DiscountResult,
			// so prices from an earlier calculation are replaced.
			if (promotionResult != null && sourceParamsDetail != null && sourceParamsDetail.HasPromotionProduct)
			{
				this.LoadCalResult(promotionResult, sourceParamsDetail.Lst, sourceParamsDetail.SelectItem);
				return;
			}
            if (sourceParamsDetail != null)
			{
				this.LoadCalResult(new DiscountResult()
				{
					IsSuccess = false
				}, sourceParamsDetail.Lst, sourceParamsDetail.SelectItem);
			}
		}

		private PromInParamsDetail PackageInPara(bool? memberRight = null, bool containsAll = false)
		{
			if (!this.EnsureShoppingCart())
			{
                return new PromInParamsDetail(false, null, new List<ShoppingCartItem>(), null);
            }

            var shoppingCartAndSelectItem = this.GetCalcShoppingCartItems();
			var shoppingCart = shoppingCartAndSelectItem.Item1;
			// Only items passing IsPromotionExclude that have no manual price and no VerifyNo
			// enter the calculation.
			List<ShoppingCartItem> current = shoppingCart.Where((ShoppingCartItem x) => x.IsPromotionExclude() && !x.IsManualPrice && string.IsNullOrEmpty(x.VerifyNo) == true).ToList<ShoppingCartItem>();
			//显示抵扣价时，需把团购也纳入计算
			if (containsAll)
			{
				current = [.. shoppingCart];
            }
			// With nothing to calculate, HasPromotionProduct is false but the full cart lists are
			// still returned for LoadCalResult.
			if (current.IsNullOrEmpty<ShoppingCartItem>())
			{
				return new PromInParamsDetail(false, null, shoppingCartAndSelectItem.Item1, shoppingCartAndSelectItem.Item2);
			}
			DiscountInput discountInput = new()
			{
				ActivityInfo = this.GetLocalActList()
			};
			// The engine receives the current time as a Unix timestamp string and the holiday flag
			// as 1 or 0.
			discountInput.Env.CurTime = DateTime.Now.ToUnixTimestamp().ToString();
			discountInput.Env.IsPH = (this._promotionService.IsHolidayTime() ? 1 : 0);
			MemberDetail? member = MemberManager.Instance.GetMember();
			if (member != null)
			{
				discountInput.UserInfo = new PromotionUserInfo
				{
					Vip = "1",
					VipLevel = member.level ?? string.Empty
				};
				if (this._shoppingCart.ActivityContext.MemberPromotionActs != null)
				{
					// The activity record is cleared before refilling so repeated packaging does
					// not duplicate member usage counts.
					discountInput.UserInfo.ActivityRecord.Clear();
					foreach (MemberPromotionAct memberPromotionAct in this._shoppingCart.ActivityContext.MemberPromotionActs)
					{
						discountInput.UserInfo.ActivityRecord.Add(new PromotionActivityRecord
						{
							ActivityId = memberPromotionAct.activityId,
							ToDayNum = memberPromotionAct.todayNum.ToString(),
							WeekNum = memberPromotionAct.weekNum.ToString(),
							MonthNum = memberPromotionAct.monthNum.ToString(),
							Total = memberPromotionAct.total.ToString()
						});
					}
				}
			}
			// Auto mode sends an empty manual list; otherwise the selected activity ids are sent,
			// and with no promotion infos the DiscountInput default is left unchanged.
			if (this._shoppingCart.ActivityContext.IsAutoUseAct)
			{
				discountInput.ManualSelectActivityId = new List<string>();
			}
			else if (this._shoppingCart.ActivityContext.ProductPromotionInfos.IsNotNullAndEmpty<PromotionActivityItem>())
			{
				discountInput.ManualSelectActivityId = (from x in this._shoppingCart.ActivityContext.ProductPromotionInfos
				where x.IsSelected
				select x.ActivityId).ToList<string>();
			}
			discountInput.AutoSwitch = this._shoppingCart.ActivityContext.IsAutoUseAct;
			discountInput.OrderChannel = "1";
			discountInput.PlaceType = "instant";
			// Gift items are excluded from the priced items; BuildGiftItems receives both the
			// priced items and the full selection, and its result replaces the cart list.
			var withPrice = current.Where(t => !t.IsPromoGiveProduct).ToList();
			List<PromotionCartItem> pricedCartItems = ConvertCartItem(withPrice, 1, memberRight);
			discountInput.CartItems.AddRange(pricedCartItems);
			shoppingCartAndSelectItem.Item1 = BuildGiftItems(discountInput, shoppingCartAndSelectItem.Item1, current, pricedCartItems, memberRight);
			return new PromInParamsDetail(true, discountInput, shoppingCartAndSelectItem.Item1, shoppingCartAndSelectItem.Item2);
		}

		public void RefreshShoppingCartItem(bool isSync = true)
		{
			try
			{
				if (!this.EnsureShoppingCart())
				{
					return;
				}
				// The non-short-circuit & evaluates both operands; the no-promotion reset runs
				// only when isSync is true, so with isSync false a calculation starts even without
				// active promotions.
				if (!this._promotionService.IsHasPromotionActive & isSync)
				{
					this.NoPromotionProc();
				}
                else
                {

				    CancellationToken token;

                    // Cancelling the old source under the lock signals any calculation still
                    // running, and the new token ties the next CalcPromotion to this refresh; the
                    // call is not awaited, so this method returns before it finishes.
                    lock (_ctsLock)
                    {
                        cts?.Cancel();

                        // 2. 用完旧的再释放
                        cts?.Dispose();
                        cts = new CancellationTokenSource();
                        token = cts.Token;
                    }

                    // 3. 调用计算
                    CalcPromotion(token);
                }
			}
			catch (Exception ex)
			{
				this._logger.Error(ex, "刷新购物车出错");
			}
		}

        private void NoPromotionProc()
        {
            foreach (ShoppingCartItem shoppingCartItem in this._shoppingCart.ShoppingCartItems)
            {
				// With a member whose member right is in use, the member price is applied;
				// otherwise items whose first activity is a promotion lose their discounts and
				// their subtotal falls back to the sales amount.
				if (MemberManager.Instance.GetMember() != null && MemberManager.Instance.IsUseMemberRight)
				{
					this.AddVipPriceDiscount(shoppingCartItem, false);
				}
				else if (shoppingCartItem.FirstActivityType.IsPromotionActivity())
				{
					shoppingCartItem.DiscountList = [];
					shoppingCartItem.IsShowMemberPrice = false;
					shoppingCartItem.ProdSubtotalDiscAmt = 0m;
					shoppingCartItem.ProdSubtotalAmt = shoppingCartItem.ProdSalesAmt;
					// The original price is shown only when the original subtotal differs from the
					// sales amount, for example 12 against 10.
					shoppingCartItem.IsShowOriPrice = (shoppingCartItem.OriginalSubtotalAmt != shoppingCartItem.ProdSalesAmt);
				}
                shoppingCartItem.CalcFinalPrice();
            }
            // Activity state is cleared and order totals are refreshed only after every item's
            // final price is recalculated.
            this.ClearActivity();
            this.RefreshOrderDataAndNotify();
            this._logger.Info("未进入促销流程");
        }

        public async Task<bool> RefreshShoppingCartItemAsync()
        {
            if (!this.EnsureShoppingCart())
            {
                // Returns false only when the cart is not available; unlike
                // RefreshShoppingCartItem there is no isSync switch and no catch, so calculation
                // errors propagate to the caller.
                return false;
            }
            if (!this._promotionService.IsHasPromotionActive)
            {
                this.NoPromotionProc();
            }
            else
            {
                CancellationToken token;

                lock (_ctsLock)
                {
                    cts?.Cancel();

                    // 2. 用完旧的再释放
                    cts?.Dispose();
                    cts = new CancellationTokenSource();
                    token = cts.Token;
                }

                
                // 3. 调用计算（带 token）
                await this.CalcPromotion(token);
            }
            return true;
        }
	}
}
