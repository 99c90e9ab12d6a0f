/*
 * Runs the cashier's product search, the show and clear actions for the search panel, the
 * previous-order popup and the plus/minus quantity buttons for the selected cart line, and holds
 * the bindable properties these actions drive. SearchReal does an exact keyword search, converts
 * the first page of results into panel items on the UI thread, and sets GoodsCount and
 * GoodsVisibility. The clear and hide actions reset ProductCode, GoodsCount and GoodsVisibility to
 * match. ModifyNumCommandMethod runs UpdateItemCheck before it changes SelectedOrderItem, so a
 * failed check stops the change. Most setters skip equal values, so assigning the same value
 * raises no notification.
 */
using Infrastructure.DTO.Product;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Cashier.Business.Product;
using Cashier.Common.Global;
using Cashier.Infrastructure;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Interfaces.HotKey;
using Cashier.Main.Business;
using Cashier.Main.Business.Order;
using Cashier.Main.Extens;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Goods;
using Cashier.Model.Context;
using Cashier.Model.Login;
using Cashier.Model.Product;
using Cashier.Model.ViewBindable;
using Cashier.Service.Singleton;
using Cashier.UIPro.Prompt;
using Infrastructure.DTO.Paramter;
using Infrastructure.Enums;
using Infrastructure.Product;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Cashier.Model.Common.Converter;
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale;
using Microsoft.Win32;
using Shared.Language.Helper;
using Shared.Util;
using Cashier.Main.Views;

namespace Cashier.Main.ViewModels.Goods
{
    public partial class ShoppingCartViewModel : BindableBase, INavigationAware, IHotKey
    {
        /// <summary>
        /// Backing fields for the properties in the 属性 region; in this file each one is read and
        /// written only through its property.
        /// </summary>
        private bool gxz;
        private ProductSearchManager gya;
        private Visibility gyb;
        private Visibility gyc;
        private int gyd;
        private string gye;
        private bool gyf;
        private string gyg;
        private string gyh;
        private string gyi;
        private bool gyj;
        private string gyk;
        private ObservableCollection<PosProductItemsModel> gyl;
        private int gym;
        private int gyn;
        private int gyo;
        private string gyp;
        private string gyq;
        private ObservableCollection<string> gyr;
        private bool gys;
        private DelegateCommand gyt;

        #region 查询相关

        /// <summary>
        /// Resets the count when the code is blank; otherwise it searches and replaces
        /// PosProductItems and GoodsCount with the first page of matches.
        /// </summary>
        public async Task SearchReal(string code)
        {
            // Awaited before any other step, so if it throws, no state changes and no search is
            // made.
            await _operationCheck.ActivetionCheck();

            // An empty or whitespace-only code sets GoodsCount to 0 and returns; PosProductItems
            // and GoodsVisibility keep their previous values.
            if (string.IsNullOrWhiteSpace(code))
            {
                GoodsCount = 0;
                return;
            }

            // The results area is made visible before the awaited search, so it shows the old
            // items until the new list arrives.
            GoodsVisibility = Visibility.Visible;
            // The keyword must match exactly, and OnlySalableStatus is set to false in the search
            // parameters.
            var model = new ProductSearchParamDto()
            {
                Keyword = code,
                KeywordAccuracy = SearchAccuracy.Exact,
                WeightOrCount = null,
                OnlySalableStatus = false
            };
            // Only page 1 of size _pageSize is requested, with the configured sort type and the
            // spec display flag, so GoodsCount below counts at most one page of converted items.
            var (results, totalCount) =
                await _productService.SearchProductsPagingAsync(
                    false, _pageSize, 1, model, Pos.Instance.ProductConfig.SortType, EnumShowMode.PanelGoodsList,
                    Pos.Instance.Data.ProductShowInfo.IsShowProductSpec);
            // The bound collection is replaced on the dispatcher at Background priority; awaiting
            // the operation makes the caller resume only after the list and count are updated.
            await Application.Current.Dispatcher.BeginInvoke(() =>
            {
                // The result list is converted while still on the UI thread, because the
                // conversion reads the current display settings from Pos.Instance.
                var converted = ConvertToProductItems(results);

                var newList = new List<PosProductItemsModel>(converted.Count);
                foreach (var item in converted)
                    newList.Add(item);

                // A new collection is assigned instead of mutating the old one, so the view gets a
                // single PropertyChanged for the whole list.
                PosProductItems = new ObservableCollection<PosProductItemsModel>(newList);
                GoodsCount = PosProductItems.Count;


                // Called after GoodsCount is set, inside the same dispatcher callback.
                _shoppingCartService.UpdateShowOrderCount();


            }, DispatcherPriority.Background);


        }

        /// <summary>
        /// Converts search DTOs into panel items using the current new-product day count, the
        /// weight unit settings and the spec display flag; the unit names become null when their
        /// unit objects are null.
        /// </summary>
        private List<PosProductItemsModel> ConvertToProductItems(List<PosProductModelDto> list)
        {
            var showInfo = Pos.Instance.Data.ProductShowInfo;
            return EntityConverter.ToPosProductItemsModels(list, Pos.Instance.ProductConfig.NewProductDays,
                EnumShowMode.PanelGoodsList, showInfo.IsCheckWeightUnit, showInfo?.weightUnit?.UniName,
                Pos.Instance.Data.ProductShowInfo.IsShowProductSpec, showInfo.IsCheckShowWeightUnit,
                showInfo?.showWeightUnit?.UniName);
        }


        /// <summary>
        /// 清空搜索文本执行方法
        /// </summary>
        private void ClearSearchTextCommandMethod()
        {
            // Hides the results, empties the code and zeroes the count, but leaves
            // SearchVisibility as it is.
            GoodsVisibility = Visibility.Collapsed;
            ProductCode = "";
            GoodsCount = 0;
        }

        /// <summary>
        /// 控制查询显示状态
        /// </summary>
        /// <param name="type">参数 1 显示，其他 隐藏</param>
        private void SearchShowCommandMethod(string type)
        {
            // Only the exact string "1" opens the search panel, and opening does not touch
            // ProductCode or the results; any other value, null included, clears the code, zeroes
            // the count and hides both panels.
            if (type == "1")
            {
                SearchVisibility = Visibility.Visible;
            }
            else
            {
                ProductCode = "";
                GoodsCount = 0;
                GoodsVisibility = Visibility.Collapsed;
                SearchVisibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region 捞单相关

        /// <summary>
        /// 控制历史订单的显示
        /// </summary>
        private void PreOrderCommandMethod()
        {
            // Does nothing when no previous order is held; otherwise the order is serialized to
            // JSON and passed to PreOrderView in the MaskHost region under the key
            // "PreviousPosOrder".
            if (PreviousOrderServer.Instance.PreOrder != null)
            {
                var order = JsonConvert.SerializeObject(PreviousOrderServer.Instance.PreOrder);
                var p = new NavigationParameters { { "PreviousPosOrder", order } };
                _navManager.RequestNavigate<PreOrderView>("MaskHost", p, false);
            }
        }

        /// <summary>
        /// 此处包含购物车加或减的数量
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public async Task ModifyNumCommandMethod(string type)
        {
            // Without a selected line, the buttons do nothing and run no checks.
            if (SelectedOrderItem == null)
            {
                return;
            }

            // Returns without a message unless the line's WeightWay is ThroughMachine, the line is
            // not a promotional gift, and it has no VerifyNo.
            if (SelectedOrderItem.WeightWay != EnumWeightWay.ThroughMachine || SelectedOrderItem.IsPromoGiveProduct || !string.IsNullOrEmpty(SelectedOrderItem.VerifyNo))
            {
                return;
            }

            // Any exception thrown by UpdateItemCheck propagates from here, so the quantity is
            // left unchanged.
            await UpdateItemCheck();
            // "0" subtracts one and any other value adds one; for example, a SaleQuantity of 3
            // with "0" becomes 2 and goes to ChangeQuantity, while 1 with "0" becomes 0 and the
            // line is deleted.
            var quantity = SelectedOrderItem.SaleQuantity;
            if (type == "0")
            {
                quantity--;
            }
            else
            {
                quantity++;
            }
            // Only the upper limit is checked: when an increment goes past ShareData.QuantityMax,
            // a toast is shown and the line keeps its old quantity.
            if (quantity > ShareData.QuantityMax)
            {
                Toast.Show($"数量最大支持【{ShareData.QuantityMax}】");
                return;
            }

            _logger.Info($"购物车加或减商品数量：{quantity}");
            // Only an exact zero removes the line through DeleCurrOrderItem; every other value is
            // sent to ChangeQuantity with the Change type.
            if (quantity == decimal.Zero)
            {
                DeleCurrOrderItem(SelectedOrderItem);
            }
            else
            {
                await _shoppingCartService.ChangeQuantity(ShoppingCartService.ChangeProductType.Change, SelectedOrderItem, quantity);
            }
        }

        /// <summary>
        /// 购物车修改更新商品前的校验
        /// </summary>
        /// <returns></returns>
        public async Task UpdateItemCheck()
        {
            // While an order refresh is in progress, shows a toast and throws
            // OperationCancelledException with the RefreshPromotion code, which stops the caller
            // before any change.
            if (PayConfig.Instance.IsRefreshOrder)
            {
                Toast.Show("订单刷新中,请稍后再试");
                throw new OperationCancelledException(MiveDorErrorCode.RefreshPromotion);
            }
            // The pay view model is taken from the container so the operation check runs against
            // it; the voucher coupon check is awaited last.
            PayHomeViewModel pay = _containerProvider.Resolve<PayHomeViewModel>();
            _operationCheck.OperationCheck(pay);
            await _operationCheck.PayVoucherCouponCheck();
        }


        /// <summary>
        /// 切换选中的商品
        /// </summary>
        /// <param name="gItem"></param>
        private void GroupItemClickComandMethod(GroupItem gItem)
        {
            // Selects the first item of the clicked group, and only when the group's data context
            // is a CollectionViewGroup whose first item is a ShoppingCartItem; otherwise the
            // selection stays the same.
            if (gItem != null)
            {
                if (gItem.DataContext is CollectionViewGroup cvGroup)
                {
                    if (cvGroup.Items != null)
                    {
                        if (cvGroup.Items.First() is ShoppingCartItem item)
                        {
                            SelectedOrderItem = item;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the scale's running total in step with an edited quantity, but only for weighed
        /// items while the scale is connected and in continuous-weight mode; in any other case it
        /// returns and the scale is untouched.
        /// </summary>
        private void UpdateContinuousWeighingItemWeight(ShoppingCartItem orderItem, decimal oldQuantity, decimal newQuantity)
        {
            if (orderItem.IsWeight() == false)
            {
                return;
            }

            if (ScaleManager.Instance.IsConnect == false)
            {
                return;
            }

            if (ScaleManager.Instance.IsContinuousWeight == false)
            {
                return;
            }

            // Both quantities use the same ratio from the item's unit name to kg; with ratio r,
            // going from 2 to 3 removes 2r and adds 3r, a net change of r.
            var oldWeight = oldQuantity * orderItem.UnitName.GetRatio(ScaleUnit.kg.GetDescription());
            var newWeight = newQuantity * orderItem.UnitName.GetRatio(ScaleUnit.kg.GetDescription());

            // 连续称重下编辑商品数量时，显示重量要相应变化
            ScaleManager.Instance.ReduceWeight(oldWeight);
            // The old weight is removed before the new one is added, so the total reflects only
            // the new quantity.
            ScaleManager.Instance.AddWeight(newWeight);
            _logger.Info($"连续称重更新：商品单位={orderItem.UnitName},显示单位={orderItem.ShowWeightUnitName} old={oldWeight},new={newWeight}");
        }

        #endregion
        /// <summary>
        /// Calls OnFreshWeightPayClose only when the business version is TYPE_FRESH; for other
        /// versions it does nothing.
        /// </summary>
        public void CloseFreshMorePayView()
        {
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.TYPE_FRESH)
            {
                this.OnFreshWeightPayClose();
            }

        }


        #region 属性

        /// <summary>
        /// 是否退出键盘事件
        /// </summary>
        public bool ExitKeyBoardEvent
        {
            get { return gxz; }
            set
            {
                if (gxz == value) return;
                gxz = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// 汇总查找API
        /// </summary>
        public ProductSearchManager ProductSearchingProcess
        {
            get { return gya; }
            set
            {
                // Compares with Equals, so assigning the same manager instance again raises no
                // notification.
                if (Equals(gya, value)) return;
                gya = value;
                OnPropertyChanged();
            }
        }

        public Visibility SearchVisibility
        {
            get
            {
                return gyb;
            }
            set
            {
                if (gyb == value) return;
                gyb = value;
                OnPropertyChanged();
            }
        }

        public Visibility GoodsVisibility
        {
            get { return gyc; }
            set
            {
                if (gyc == value) return;
                gyc = value;
                OnPropertyChanged();
            }
        }

        public int GoodsCount
        {
            get { return gyd; }
            set
            {
                if (gyd == value) return;
                gyd = value;
                OnPropertyChanged();
            }
        }

        public string TipTxt
        {
            get { return gye; }
            set
            {
                // Uses ordinal comparison, so strings that differ only in case or culture still
                // count as a change.
                if (string.Equals(gye, value, System.StringComparison.Ordinal))
                    return;
                gye = value;
                OnPropertyChanged();
            }
        }

        public bool IsPrintTicket
        {
            // Each real change persists the flag through the user service, copies it to
            // Global.IsOpenPrint, and raises notifications for the two print command properties so
            // bindings read them again.
            get { return _isPrintTicket; }
            set
            {
                if (_isPrintTicket == value)
                    return;
                SetProperty(ref _isPrintTicket, value);
                _userService.SaveIsPrintTicket(value);
                Cashier.Common.Global.Global.IsOpenPrint = value;
                OnPropertyChanged(nameof(ShowPrintTipCommand));
                OnPropertyChanged(nameof(PrintxpSecodeComfirmCommand));
            }
        }

        /// <summary>
        /// Raises a ScanCmd notification before its own, so the bound scan command is read again
        /// when this flag changes.
        /// </summary>
        public bool IsShowN7
        {
            get { return gyf; }
            set
            {
                if (gyf == value) return;
                gyf = value;
                OnPropertyChanged(nameof(ScanCmd));
                OnPropertyChanged();
            }
        }

        public string PrintTicketKey
        {
            get { return gyg; }
            set
            {
                if (string.Equals(gyg, value, System.StringComparison.Ordinal)) return;
                gyg = value;
                OnPropertyChanged();
            }
        }

        public string ClearGoodsKey
        {
            get { return gyh; }
            set
            {
                if (string.Equals(gyh, value, System.StringComparison.Ordinal)) return;
                gyh = value;
                OnPropertyChanged();
            }
        }

        public string ScanPayText
        {
            get { return gyi; }
            set
            {
                if (string.Equals(gyi, value, System.StringComparison.Ordinal)) return;
                gyi = value;
                OnPropertyChanged();
            }
        }


        public bool IsObtarexNotConnect
        {
            get { return gyj; }
            set
            {
                if (gyj == value) return;
                gyj = value;
                OnPropertyChanged();
            }
        }

        public string CashPayText
        {
            get { return gyk; }
            set
            {
                if (string.Equals(gyk, value, System.StringComparison.Ordinal)) return;
                gyk = value;
                OnPropertyChanged();
            }
        }

        public string DefaultPayButtonText
        {
            // The setter stores the text returned by LocalizationHelper.GetStringByValue for
            // "zh-CN", not the raw value, and its guard compares the incoming value with that
            // stored text.
            get { return defaultPayButtonTex; }
            set
            {
                if (string.Equals(defaultPayButtonTex, value, StringComparison.Ordinal)) return;
                defaultPayButtonTex = LocalizationHelper.GetStringByValue(value, "zh-CN");
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// SearchReal replaces this collection as a whole; assigning the same instance again raises
        /// no notification.
        /// </summary>
        public ObservableCollection<PosProductItemsModel> PosProductItems
        {
            get { return gyl; }
            set
            {
                if (Equals(gyl, value))
                {
                    return;
                }

                gyl = value;
                OnPropertyChanged();
            }
        }

        public int ItemHeight
        {
            get { return gym; }
            set
            {
                if (gym == value) return;
                gym = value;
                OnPropertyChanged();
            }
        }

        public int ItemWidth
        {
            get { return gyn; }
            set
            {
                if (gyn == value) return;
                gyn = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A change in column count also raises notifications for SearchCommand,
        /// SelectedHistoryStrCommand and GoodsItemsLoadedCmd before its own.
        /// </summary>
        public int Columns
        {
            get { return gyo; }
            set
            {
                if (gyo == value) return;
                gyo = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(SelectedHistoryStrCommand));
                OnPropertyChanged(nameof(GoodsItemsLoadedCmd));
                OnPropertyChanged();
            }
        }
        public string LoginShortcutKey
        {
            get { return gyp; }
            set
            {
                if (string.Equals(gyp, value, System.StringComparison.Ordinal)) return;
                gyp = value;
                OnPropertyChanged();
            }
        }
        public string RegisterShortcutKey
        {
            get { return gyq; }
            set
            {
                if (string.Equals(gyq, value, System.StringComparison.Ordinal)) return;
                gyq = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike the fields above, these member and button flags use SetProperty, which raises the
        /// notification itself.
        /// </summary>
        public bool IsShowMemberMoney
        {
            get { return _isShowMemberMoney; }
            set
            {

                if (_isShowMemberMoney == value) return;
                SetProperty(ref _isShowMemberMoney, value);

            }
        }
        public bool IsShowMemberTips
        {
            get { return _isShowMemberTips; }
            set
            {

                if (_isShowMemberTips == value) return;
                SetProperty(ref _isShowMemberTips, value);

            }
        }
        public bool BtnLoginRegVis
        {
            get { return _btnLoginRegVis; }
            set
            {

                if (_btnLoginRegVis == value) return;
                SetProperty(ref _btnLoginRegVis, value);

            }
        }
        public Thickness BtnImageMargin
        {
            get { return _btnImageMargin; }
            set
            {

                if (_btnImageMargin == value) return;
                SetProperty(ref _btnImageMargin, value);

            }
        }
        /// <summary>
        /// Holds the search history strings; assigning the same collection instance is ignored.
        /// </summary>
        public ObservableCollection<string> LstHistory
        {
            get { return gyr; }
            set
            {
                if (Equals(gyr, value))
                {
                    return;
                }

                gyr = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// 是否可以点击现金收款
        /// </summary>
        public bool IsCashExactChange
        {
            get { return gys; }
            set
            {
                if (gys == value) return;
                gys = value;
                OnPropertyChanged();
            }
        }





        /// <summary>
        /// 显示会员余额等信息
        /// </summary>
        
        public bool IsMore
        {
            // The side effect in OnIsMoreChanged runs only when SetProperty reports a real change.
            get => _isMore;
            set
            {
                if (_isMore == value) return;
                if (SetProperty(ref _isMore, value))
                {
                    OnIsMoreChanged();
                }

            }
        }
        /// <summary>
        /// When IsMore becomes true the home pay registration is removed, and when it becomes false
        /// it is added back, so the two calls alternate with each change of the flag.
        /// </summary>
        private void OnIsMoreChanged()
        {
            if (IsMore)
            {
                UnRegisterHomePay();
            }
            else
            {
                RegisterHomePay();
            }
        }
        public bool IsShowVoucherFullPayBtn
        {
            get => _isShowVoucherFullPayBtn;
            set
            {
                if (_isShowVoucherFullPayBtn == value) return;
                SetProperty(ref _isShowVoucherFullPayBtn, value);

            }
        }
        /// <summary>
        /// The close command can be swapped at runtime; a new instance raises a notification so the
        /// bound button uses it.
        /// </summary>
        public DelegateCommand SubTitleBarCloseCommand
        {
            get => gyt;
            set
            {
                if (Equals(gyt, value))
                {
                    return;
                }

                gyt = value;
                OnPropertyChanged();


            }
        }
        #endregion
    }
}
