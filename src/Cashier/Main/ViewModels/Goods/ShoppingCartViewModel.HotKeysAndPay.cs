/*
 * Handles the goods grid layout, the cart toolbar commands, the main-window hotkeys and the
 * payment entry points of the shopping cart view model. Most toolbar commands check a permission
 * and then queue async work on the UI thread. That work awaits _operationCheck.ActivetionCheck(0)
 * before it navigates or opens a view. OnHotKeyLoad removes the existing key bindings and then
 * registers them again. RefreshDefaultPayButton sets _defaultPayType and _defaultPayMode, which
 * the pay button text and the default branch of PerformDefaultPayCmd read. The last region loads
 * the cart's pay-method list and sends the cart to the order service before opening the more-pay
 * view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Data.DAL;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces.HotKey;
using Cashier.Main.Business.DownData;
using Cashier.Main.Business.HotKey;
using Cashier.Main.Views.FreshWeight;
using Cashier.Main.Views.Goods;
using Cashier.Main.Views.OperationArea;
using Cashier.Main.Views.Pay.PayVerify;
using Cashier.Main.Views.Pay.Quick;
using Cashier.Model.DbEntity;
using Cashier.Model.Home;
using Cashier.Model.ViewBindable;
using Cashier.Service.Singleton;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Infrastructure.DTO.Product;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Helper;
using Shared.Language.Strings;

namespace Cashier.Main.ViewModels.Goods
{
    public partial class ShoppingCartViewModel:BindableBase,INavigationAware,IHotKey
    {
        /// <summary>
        /// Backing field of OperationButtons; the setter raises a change notification only when a
        /// different collection is assigned.
        /// </summary>
        private ObservableCollection<ButtonBindingInfo> gzb;
        /// <summary>
        /// Backing field of ShowPayItems, with the same notify-on-change setter.
        /// </summary>
        private ObservableCollection<PaySettingItem> gzc;

        /// <summary>
        /// Picks the item template and item height from GoodsShowType: "0" is text only, "2" is
        /// picture on the left, and "1" or any other value is picture on top. It then fits as many
        /// columns as the grid width allows. A null productShowInfo leaves the current layout as it
        /// is.
        /// </summary>
        private void ConfigProductShowInfo(ProductShowInfo productShowInfo)
        {
            if (productShowInfo == null)
            {
                return;
            }
            int width = 0;
            DataTemplate template = null;
            switch (productShowInfo.GoodsShowType)
            {
                case "0":
                    template = (DataTemplate)Application.Current.FindResource("OnlyTextDataTemplate");
                    ItemHeight = 106;
                    width = 140;
                    break;
                case "2":
                    template = (DataTemplate)Application.Current.FindResource("LeftPicDataTemplate");
                    ItemHeight = 80;
                    width = 220;
                    break;
                case "1":
                default:
                    template = (DataTemplate)Application.Current.FindResource("TopPicDataTemplate");
                    ItemHeight = 154;
                    width = 135;
                    break;
            }
            // ItemHeight is set even when GoodsItems is null; only the template and the column
            // sizing need the control.
            if (GoodsItems != null)
            {
                // Each column takes its nominal width plus a 4 px gap. For example, with
                // ActualWidth 600 and width 135, (600-4)/139 is about 4.29, which floors to 4
                // columns. Before layout, ActualWidth is 0 and the floor gives -1, so the guard
                // below skips the width.
                Columns = (int)Math.Floor((GoodsItems.ActualWidth - 4) / (width + 4));
                GoodsItems.ItemTemplate = template;
                if (Columns > 0) {
                   // Spreads the full width over the columns after taking out the Columns-1 gaps,
                   // so items grow past the nominal width. For example, (600 - 12) / 4 gives
                   // ItemWidth 147.
                   ItemWidth= (int)Math.Floor((GoodsItems.ActualWidth - (4*(Columns-1))) / Columns);
                }
            }

        }
        /// <summary>
        /// Each read of this property returns a new command instance; the pay and order commands
        /// below cache theirs in fields.
        /// </summary>
        public DelegateCommand ShowGoodsCmd => new DelegateCommand(ShowGoodsCmdMethod);

        private void ShowGoodsCmdMethod() {
            // The stopwatch is restarted between the two log lines, so one line times the
            // activation check and the other times the navigation to SelectGoodsView.
            InvocationHelper.DispatchInUiThreadAsync(async () =>
            {
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                await _operationCheck.ActivetionCheck(0);
                _logger.Info($"取出SelectGoodsView耗时: {stopwatch.ElapsedMilliseconds} 毫秒");
                stopwatch.Restart();
                _navManager.RequestNavigate<SelectGoodsView>("SuperMarket_SelectGoods");
                _logger.Info($"加载SelectGoodsView耗时: {stopwatch.ElapsedMilliseconds} 毫秒");
            });
        }

        public DelegateCommand AddTempGoodsCmd => new DelegateCommand(AddTempGoodsCmdMethod);
        /// <summary>
        /// Adds an item without a barcode. The cart needs a local placeholder product with barcode
        /// "999999" for this. If it is missing and the till is offline, a ValidationException is
        /// thrown. If online, the user may start a data download, and the command ends without
        /// opening the entry view.
        /// </summary>
        private void AddTempGoodsCmdMethod() {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.TemporaryGoodsView, true)) {
                return;
            }

            InvocationHelper.DispatchInUiThreadAsync(async () =>
            {
                await _operationCheck.ActivetionCheck(0);
                await UpdateItemCheck();
                var barCodes = new List<string> { "999999" };
                List<PosProductModelDto> products = _productService.GetTemporaryProduct(barCodes, true);
                if (!products.Any(t => t.barCode.Equals("999999")))
                {
                    if (!GlobalData.Instance.IsOnline)
                    {
                        throw new ValidationException("暂无无码商品,请前往商户后台添加");
                    }

                    if (CyMessageBox.Show(Strings.OKCancelDialog17, Strings.OKCancelDialog18, CyMessageBoxButton.OKCancel, Strings.Common_Confirm, Strings.Common_Cancel))
                    {
                        // The boolean flags tell DownLoadData which data sets to fetch; the
                        // command returns right after, so the user has to run it again once the
                        // download is done.
                        _containerProvider.Resolve<DownData>().DownLoadData(true, true, false, false, false);
                    }

                    return;
                }
                var navigationParameters = new NavigationParameters();
                navigationParameters.Add("IsWeightGoods", false);
                // The callback is stored in Action and also passed to the view as the "Action"
                // parameter; OnCallback then puts the entered values into the cart.
                Action = OnCallback;
                navigationParameters.Add("Action", Action);
                _navManager.RequestNavigate<TemporaryGoodsView>("MaskHost", navigationParameters);
            });
           
        }

        /// <summary>
        /// Handles both temporary-goods views. Any result other than OK is ignored. A true "result"
        /// parameter means an amount-only item; false means the "Price" and "Weight" strings are
        /// used.
        /// </summary>
        private void OnCallback(IDialogResult result)
        {
            if (result.Result != ButtonResult.OK) {
                return;
            }
            if (result.Parameters.GetValue<bool>("result"))
            {
                string amount = result.Parameters.GetValue<string>("Amount");
                AddNoBarCodeProduct(amount);
            }
            else
            {
                string price = result.Parameters.GetValue<string>("Price");
                string weight = result.Parameters.GetValue<string>("Weight");
                AddNoBarCodeProduct(price, weight);
            }
        }
        public DelegateCommand AddTempWeightGoodsCmd => new DelegateCommand(AddTempWeightGoodsMethod);
        /// <summary>
        /// Weighed version of the temporary item. It uses placeholder barcode "999998" and passes
        /// that product to TempWeightGoodView as "ProductWeight", together with the same
        /// OnCallback.
        /// </summary>
        private void AddTempWeightGoodsMethod() {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.TemporaryGoodsView, true))
            {
                return;
            }
            InvocationHelper.DispatchInUiThreadAsync(async () =>
            {
                await _operationCheck.ActivetionCheck(0);
                await UpdateItemCheck();
                var barCodes = new List<string> { "999998" };
                List<PosProductModelDto> products = _productService.GetTemporaryProduct(barCodes, true);
                if (!products.Any(t => t.barCode.Equals("999998")))
                {
                    if (!GlobalData.Instance.IsOnline)
                    {
                        throw new ValidationException("暂无无码商品,请前往商户后台添加");
                    }
                    if (CyMessageBox.Show(Strings.OKCancelDialog17, Strings.OKCancelDialog18, CyMessageBoxButton.OKCancel, Strings.Common_Confirm, Strings.Common_Cancel))
                    {
                        _containerProvider.Resolve<DownData>().DownLoadData(true, true, false, false, false);
                    }
                    return;
                }
                var navigationParameters = new NavigationParameters();
                navigationParameters.Add("ProductWeight", products.FirstOrDefault(t => t.barCode.Equals("999998")));
                navigationParameters.Add("IsWeightGoods", true);
                Action = OnCallback;
                navigationParameters.Add("Action", Action);
                _navManager.RequestNavigate<TempWeightGoodView>("MaskHost", navigationParameters);
            });

        }

        public DelegateCommand RefundGoodsCmd => new DelegateCommand(RefundGoodsCmdMethod);

        /// <summary>
        /// Opening refunds needs the orderReturns permission, and CheckProductInput must return
        /// true before OrderRefundView is shown in MainSecondRegion.
        /// </summary>
        private void RefundGoodsCmdMethod() {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.orderReturns, true)) {
                return;
            }
            InvocationHelper.DispatchInUiThreadAsync(async () =>
            {
                await _operationCheck.ActivetionCheck(0);
                if (!await CheckProductInput())
                {
                    return;
                }
                _regionManager.RequestNavigate("MainSecondRegion", "OrderRefundView");
            });
         
        }

        public DelegateCommand QuickPayCmd => quickPayCmd ?? (quickPayCmd = new DelegateCommand(PerformQuickPayCmd));

        /// <summary>
        /// Quick collection runs the same permission, activation and product-input checks as
        /// refunds before opening QuickMainView in MaskHost.
        /// </summary>
        private void PerformQuickPayCmd() {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.QuickCollectionView, true)) {
                return;
            }

            InvocationHelper.DispatchInUiThreadAsync(async () =>
            {
                await _operationCheck.ActivetionCheck(0);
                if (!await CheckProductInput())
                {
                    return;
                }
                // In the SuperMarket business version, all views in the goods-selection region are
                // removed before the quick-pay overlay opens.
                if (GlobalObject.SaleConfig.BusinessVersion == Cashier.Infrastructure.Model.BusinessVersion.SuperMarket)
                {
                    _navManager.IRegionManager.Regions["SuperMarket_SelectGoods"].RemoveAll();
                }
                _navManager.RequestNavigate<QuickMainView>("MaskHost");
            });
        }

        public DelegateCommand ErrorOrderCmd => errorOrderCmd ?? (errorOrderCmd = new DelegateCommand(PerformErrorOrderCmd));

        /// <summary>
        /// Each call resolves a new ErrorOrderView from the container and shows it as a topmost
        /// masked dialog once the activation check has passed.
        /// </summary>
        private void PerformErrorOrderCmd() {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.Abnormal, true)) {
                return;
            }

            InvocationHelper.DispatchInUiThreadAsync(async () =>
            {
                await _operationCheck.ActivetionCheck(0);
                Toast.ShowDialogTopmostMask(_containerProvider.Resolve<ErrorOrderView>());
            });
        }

        public DelegateCommand OperationSortCmd => operationSortCmd ?? (operationSortCmd = new DelegateCommand(PerformOperationSortCmd));

        /// <summary>
        /// No permission or activation check is made before the operations area opens.
        /// </summary>
        private void PerformOperationSortCmd() {
            _navManager.RequestNavigate<OperationAreaMainView>("MaskHost");
        }

        private void OnHotKeyUnLoad() {
            UnRegisterHotHey();
        }

        /// <summary>
        /// Unregistering first stops a reload from leaving two KeyBindings on the same key
        /// combination; the common-use hotkey display is refreshed after the new bindings are in
        /// place.
        /// </summary>
        private void OnHotKeyLoad() {
            UnRegisterHotHey();
            RegisterHotHey();
            ShowCommUseHotKey();
        }

        /// <summary>
        /// Works out each hotkey type this view may have bound: the fixed cart and member types,
        /// plus any type that _hotKeyMapping maps to a current operation button. It looks up the
        /// stored key and modifiers for each type and removes the matching main-window binding.
        /// </summary>
        public void UnRegisterHotHey()
        {
            var hotkeyList = _hotkeyDAL.GetAll();

            var operationButtonHotTypes = new List<MivedorHotKeyType> { MivedorHotKeyType.M_ProdSub,
            MivedorHotKeyType.M_ProdAdd, MivedorHotKeyType.M_GoodsPrice,MivedorHotKeyType.M_GoodsDelete,MivedorHotKeyType.M_GoodsClear,MivedorHotKeyType.M_MemberRegister,MivedorHotKeyType.M_MemberLogin};

            foreach (var operationBtn in OperationButtons)
            {
                if (_hotKeyMapping.TryGetValue(operationBtn.OperationType, out var hotKeyType))
                {
                    operationButtonHotTypes.Add(hotKeyType);
                }
            }

            foreach (var hotKeyType in operationButtonHotTypes) {
                var result = HotKeyManager.GetKey(hotkeyList, hotKeyType);
                // The binding is matched by key and modifiers only, not by command, and only the
                // first match is removed for each type.
                var found = Application.Current.MainWindow.InputBindings.OfType<KeyBinding>().FirstOrDefault(kb => kb.Key == result.Item1 && kb.Modifiers == result.Item2);
                if (found != null)
                {
                    // Member register and login keys are removed only in the AgeProduct version,
                    // the only version in which RegisterHotHey binds them.
                    if (hotKeyType == MivedorHotKeyType.M_MemberRegister || hotKeyType == MivedorHotKeyType.M_MemberLogin)
                    {
                        if (GlobalObject.SaleConfig.BusinessVersion == Cashier.Infrastructure.Model.BusinessVersion.AgeProduct)
                        {
                            Application.Current.MainWindow.InputBindings.Remove(found);

                        }
                        else
                        {
                            continue;
                        }
                    }else
                        Application.Current.MainWindow.InputBindings.Remove(found);
                }
                
            }

        }
        /// <summary>
        /// Deletes the selected cart line through DeleteOne; the second argument labels the hotkey
        /// as the source of the delete.
        /// </summary>
        public void Delete()
        {
            DeleteOne(SelectedOrderItem, "delete快捷键");
        }
       

        /// <summary>
        /// Removes one discount entry: the coupon leaves the preferential view model, its cart
        /// activity is cancelled, and the discount popup closes once no entries remain. A null item
        /// is ignored.
        /// </summary>
        private void DeleteDisItemMethod(PreferentialItem couponSingleItem)
        {
            if (couponSingleItem == null)
            {
                return;
            }
            OrderPreferentialVM.DeleteCoupon(couponSingleItem);
            _shoppingCartService.CancelCartActive(couponSingleItem);
            if (OrderPreferentialVM.PreferentialItems.IsNullOrEmpty())
            {
                DiscountPopIsOpen = false;
            }
        }

        /// <summary>
        /// Does nothing when hotkeys are turned off. Otherwise it reads the stored hotkey table and
        /// binds, in order: the operation button commands, the four cart-line actions, whole-order
        /// cancel, and member register and login in the AgeProduct version only.
        /// </summary>
        public void RegisterHotHey() {
            if (!HotKeyManager.IsEnableHotKey()) {
                return;
            }

            EntityBaseDAL<pos_hotkey_new> hotkeyDAL = new EntityBaseDAL<pos_hotkey_new>();
            var hotkeyList = hotkeyDAL.GetAll();

           
            #region 快捷键绑定

            // The string passed to ModifyGoodsCommandMethod picks the edit: "0" for decrease, "1"
            // for increase and "3" for price.
            Dictionary<MivedorHotKeyType, Action> hotKeyActions = new Dictionary<MivedorHotKeyType, Action>
            {
                { MivedorHotKeyType.M_ProdSub, () => { ModifyGoodsCommandMethod("0"); } },
                { MivedorHotKeyType.M_ProdAdd, () => { ModifyGoodsCommandMethod("1"); } },
                { MivedorHotKeyType.M_GoodsPrice, () => { ModifyGoodsCommandMethod("3"); } },
                { MivedorHotKeyType.M_GoodsDelete, () => { DeleCurrOrderItem(SelectedOrderItem); } }
            };

            #region 绑定菜单操作快捷键 



            // Buttons whose OperationType has no entry in _hotKeyMapping get no hotkey.
            foreach (var operationBtn in OperationButtons)
            {
                if (!_hotKeyMapping.TryGetValue(operationBtn.OperationType, out var hotKeyType))
                    continue;
                HotKeyManager.BindMainHotKey(hotkeyList, hotKeyType, operationBtn.Command);

            }



            #endregion
            foreach (var hotKeyType in hotKeyActions.Keys)
            {
                // Each foreach iteration has its own hotKeyType variable, so each wrapped command
                // calls its own action from the dictionary.
                HotKeyManager.BindMainHotKey(hotkeyList, hotKeyType,  new DelegateCommand(() =>
                {
                    // The cart-line hotkeys do nothing while the cart is empty, so they never act
                    // on a missing selection.
                    if (ShoppingCartItems.IsNullOrEmpty())
                    {
                        return;
                    }
                    hotKeyActions[hotKeyType]();
                }));
            }
            #region 购物车 删除整单
            HotKeyManager.BindMainHotKey(hotkeyList, MivedorHotKeyType.M_GoodsClear, WholeOrderCancleCommand);
            #endregion
            #region 会员注册，会员登录
            if (GlobalObject.SaleConfig.BusinessVersion == Cashier.Infrastructure.Model.BusinessVersion.AgeProduct)
            {
                HotKeyManager.BindMainHotKey(hotkeyList, MivedorHotKeyType.M_MemberRegister, MemberContext.MemberRegisterCmd);
                HotKeyManager.BindMainHotKey(hotkeyList, MivedorHotKeyType.M_MemberLogin, MemberContext.MemberLoginCmd);
            }
            #endregion
            #endregion
        }

        
        /// <summary>
        /// Both hotkey methods walk this collection, so it must be set before OnHotKeyLoad runs.
        /// Removal only covers the buttons it holds at that time.
        /// </summary>
        public ObservableCollection<ButtonBindingInfo> OperationButtons
        {
            get => gzb;
            set
            {
                if (Equals(gzb, value)) return;
                gzb = value;
                base.OnPropertyChanged(new PropertyChangedEventArgs(nameof(OperationButtons)));
            }
        }

        #region 订单支付
        public ICommand ScanCmd => scanCmd ?? (scanCmd = new DelegateCommand(PerformScanCmd));
        public ICommand CashCmd => cashCmd ?? (cashCmd = new DelegateCommand(PerformCashCmd));

        /// <summary>
        /// Checks run in a fixed order. School pay is taken first, even when offline. Otherwise,
        /// offline blocks scan payment with a warning. When online, N7 is used if IsShowN7 is set,
        /// and plain scan payment if not.
        /// </summary>
        private void PerformScanCmd() {
            if (_isSchoolPay)
            {
                _payCommandManager.SchoolCmd.Execute(null);
                return;
            }

            if (!GlobalData.Instance.IsOnline) {
                // Puts the localized name of the scan payment method into the offline-ban message.
                Toast.Show(string.Format(Cashier.Common.Share.Consts.OfflineBanPayType, LocalizationHelper.GetStringByValue("扫码支付", "zh-CN")), IconTypeEnum.Warning);
                return;
            }
            if (IsShowN7)
            {
                _payCommandManager.N7Cmd.Execute(null);
                return;
            }
            _payCommandManager.ScanCmd.Execute(null);
        }

        private void PerformCashCmd() {
            _payCommandManager.CashCmd.Execute(null);
        }

        /// <summary>
        /// With no arguments this defaults to cash. symeDorPayMode is used only by the 其它 branch.
        /// </summary>
        private void PerformDefaultPayCmd(PmSignType pmSignType = PmSignType.Cash,SymeDorPayMode symeDorPayMode = null) {
            // Maps each pay type to its command; only Other receives the symeDorPayMode argument.
            // Unlisted types use _defaultPayMode from RefreshDefaultPayButton when it has been
            // found, and cash when it has not.
            switch (pmSignType)
            {
                case PmSignType.Scan:
                    _payCommandManager.ScanCmd.Execute(null);
                    break;
                case PmSignType.Cash:
                    _payCommandManager.CashCmd.Execute(null);
                    break;
                case PmSignType.Member:
                    _payCommandManager.MemberCmd.Execute(null);
                    break;
                case PmSignType.QrCode:
                    _payCommandManager.QRCodeCmd.Execute(null);
                    break;
                case PmSignType.N7:
                    _payCommandManager.N7Cmd.Execute(null);
                    break;
                case PmSignType.Merge:
                    _payCommandManager.CombinationCmd.Execute(null);
                    break;
                case PmSignType.Other:
                    _payCommandManager.OtherCmd.Execute(symeDorPayMode);
                    break;
                case PmSignType.SharePay:
                    _payCommandManager.SharePayCmd.Execute(null);
                    break;
                case PmSignType.SchoolPay:
                    _payCommandManager.SchoolCmd.Execute(null);
                    break;
                default:
                    if (_defaultPayMode != null)
                    {
                        _payCommandManager.OtherCmd.Execute(_defaultPayMode);
                    }
                    else
                    {
                        _payCommandManager.CashCmd.Execute(null);
                    }
                    break;
            }
        }

        #endregion

        #region 首页默认支付方式

        /// <summary>
        /// Resets the default to cash, then reads DefaultPayTypeId from the sale config. A blank id
        /// becomes the cash enum value padded to two digits; a value of 5, for example, would give
        /// "05". The pay mode and pay type are then resolved from that id.
        /// </summary>
        private void RefreshDefaultPayButton() {
            //初始化支付方式
            _defaultPayType = PmSignType.Cash;
            _defaultPayMode = null;
            _defaultPayTypeId = GlobalObject.SaleConfig?.DefaultPayTypeId;
            if (string.IsNullOrWhiteSpace(_defaultPayTypeId))
            {
                _defaultPayTypeId = ((int)PmSignType.Cash).ToString().PadLeft(2, '0');
            }
            var allPayModes = GlobalData.Instance.AllPayMasterList;
            if (allPayModes != null)
            {
                // _defaultPayMode stays null when the pay master list is not loaded or has no
                // entry with this PmSign.
                _defaultPayMode = allPayModes.FirstOrDefault(x => x.PmSign == _defaultPayTypeId);
            }
            if (!string.IsNullOrWhiteSpace(_defaultPayTypeId))
            {
                // An id that PmsignToPaymentType cannot convert is treated as Other rather than
                // failing the refresh.
                try
                {
                    _defaultPayType = _defaultPayTypeId.PmsignToPaymentType();
                }
                catch
                {
                    _defaultPayType = PmSignType.Other;
                }
            }
            // The same text goes to DefaultPayButtonText and CashPayText, so the cash button shows
            // the configured default method.
            DefaultPayButtonText = GetDefaultPayButtonText(_defaultPayType, _defaultPayMode);
            //更新默认按钮文本
            CashPayText = DefaultPayButtonText;
        }

        /// <summary>
        /// A pay mode with a non-blank name always supplies the label; the fixed labels below apply
        /// only when there is no such name.
        /// </summary>
        private string GetDefaultPayButtonText(PmSignType payType, SymeDorPayMode payMode) {
            //初始化名称
            if (!string.IsNullOrWhiteSpace(payMode?.PmName))
            {
                return payMode.PmName;
            }
            switch (payType)
            {
                case PmSignType.N7:
                    return PayConsts.N7Payment;
                case PmSignType.Scan:
                    return PayConsts.ScanPayment;
                case PmSignType.Cash:
                    return PayConsts.CashPayment;
                case PmSignType.Member:
                    return "会员余额支付";
                case PmSignType.QrCode:
                    return "离线码支付";
                case PmSignType.Merge:
                    return "组合支付";
                case PmSignType.SchoolPay:
                    return PayConsts.SchoolPayment;
                case PmSignType.Other:
                    return "支付方式";
                // Types not listed here, such as SharePay, show the cash label even though
                // PerformDefaultPayCmd runs a different command for them.
                default:
                    return PayConsts.CashPayment;
            }
        }
        #endregion
        #region 预制菜首页支付
        /// <summary>
        /// The tapped PaySettingItem is passed as the command parameter to OnHomePay.
        /// </summary>
        public ICommand HomePayCmd => homePayCmd ?? (homePayCmd = new DelegateCommand<PaySettingItem>(OnHomePay));
        public ObservableCollection<PaySettingItem> ShowPayItems
        {
            get => gzc;
            set
            {
                if (Equals(gzc, value)) return;
                gzc = value;
                base.OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowPayItems)));
            }
        }

        public DelegateCommand MorePayCmd => morePayCmd ?? (morePayCmd = new DelegateCommand(PerformMorePayCmd));
        //消息事件
        public DelegateCommand ReturnFWHomeCmd => returnFWHomeCmd ?? (returnFWHomeCmd = new DelegateCommand(PerformReturnFWHomeCmd));
        /// <summary>
        /// Closes the fresh-weight payment view first, then publishes a SyncOnceOrder message on
        /// the event aggregator.
        /// </summary>
        private void PerformReturnFWHomeCmd()
        {
            OnFreshWeightPayClose();
            _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.SyncOnceOrder));
        }
        //加载支付方式
        public void LoadCartPayMethod() {
            // Runs synchronously on the UI dispatcher. It resolves PayInitManager for the list and
            // replaces the contents of ShowPayItems in place, so the existing collection must
            // already be assigned.
            Application.Current.Dispatcher.Invoke(() => {
                List<Cashier.Common.Model.PaySettingItem> shPayList = _containerProvider.Resolve<Cashier.Catering.Business.PayInitManager>().LoadCartPayMethod(false);
                ShowPayItems.Clear();
                ShowPayItems.AddRange(shPayList);
            });
        }
        /// <summary>
        /// An empty cart stops with an error toast. Otherwise the cart becomes a pending order. The
        /// cart lines are serialized to JSON and passed to the order service with the order
        /// quantity, remark and PayConfig.Instance.IsPay before the more-pay view opens.
        /// </summary>
        private void PerformMorePayCmd()
        {
            if (!ShoppingCartItems.Any())
            {
                Toast.Show("请选购商品", IconTypeEnum.Error);
                return;
            }

            _logger.Info("执行更多支付命令");
            _shoppingCartService.CreatOnceOrder();//转移购物车商品到订单
            IsMore = true;
            string productModelsCollection = JsonConvert.SerializeObject(ShoppingCartItems);
            var _appOrderService = _containerProvider.Resolve<global::Order.Core.Interfaces.IAppOrderService>();
            _logger.Info("更多支付-调用购物车商品转订单");
            _appOrderService.AddOrUpdateProductToOrder(productModelsCollection, ShopCartOrder.CurOrderQuatity, ShopCartOrder.Remark, PayConfig.Instance.IsPay);
            // When the cart order carries coupons, the more-pay view gets the group-buy navigation
            // parameters; without them it opens with none.
            if (ShopCartOrder?.Coupons?.Any() == true) {
                NavigationParameters parameters = GetGroupBuyParamter();
                _navManager.RequestNavigate<FW_MorePayView>("FreshWeight_MorePay", parameters);
                return;
            }
            _navManager.RequestNavigate<FW_MorePayView>("FreshWeight_MorePay");
        }
        #endregion
    }
}
