/*
 * Sets up the shopping cart view model and the work that runs each time the cashier home page is
 * shown. The constructor stores the injected services, creates the cart order and its item
 * collection, subscribes to many aggregator events and builds the operation buttons. It then calls
 * InitDataView, which groups the cart view and keeps per-group totals. OnNavigatedTo re-reads the
 * sale configuration, rebuilds the buttons, relabels the bottom pay buttons, rebinds the payment
 * hotkeys and starts background token refreshes. IsShowN7 is set first on navigation because
 * InitBottomButton, RegisterHomePay and UnRegisterHomePay all branch on it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Cashier.Business.Product;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Core.Event;
using Cashier.Data.DAL;
using Cashier.Device;
using Cashier.Dtos.Order;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Interfaces.HotKey;
using Cashier.Main.Business;
using Cashier.Main.Business.HotKey;
using Cashier.Main.Business.Pay;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.ViewModels.Share;
using Cashier.Main.Views;
using Cashier.Main.Views.Goods;
using Cashier.Main.Views.Pay;
using Cashier.Model;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;
using Cashier.Model.ViewBindable;
using Cashier.Service.GroupBuy;
using Cashier.Service.HttpRequest;
using Cashier.Service.Product;
using Cashier.Service.Sys;
using Cashier.Service.Sys.Setting;
using Cashier.UI;
using HandyControl.Controls;
using Infrastructure.DTO.Product;
using Member.Share;
using Member.Share.Event;
using Member.Share.Servers;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Product.Core.Interfaces;
using Scales.Share;
using Scales.Share.Interface;
using Shared.Model;
using Shared.Util;
using Printer.Core.Interface;

namespace Cashier.Main.ViewModels.Goods
{
    public partial class ShoppingCartViewModel : BindableBase, INavigationAware, IHotKey
    {
        private ShoppingCartItem gxw;

        /// <summary>
        /// All services are stored before any event subscription or button building, because the
        /// handlers and IniButtons read these fields. OrderPreferentialVM is resolved before
        /// AutoMaLing, which writes to it. ShoppingCartItems is created and attached to
        /// ShopCartOrder before InitDataView, the last call, builds the grouped view over it.
        /// </summary>
        public ShoppingCartViewModel(IContainerProvider containerProvider,
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            IOperationCheck operationCheck,
            IScaleConfigService scaleConfigService,
            NavManager navManager,
            PayCommandManager payCommandManager,
            ShoppingCartService shoppingCartService,
            global::Infrastructure.Product.IProductService productService,
            IHangOrderServer hangOrderServer,
            IMemberService memberService,
            IPrinterModulsService printerModulsService,
            IProductDetailInfoService productDetailInfoService,
            MemberViewModel memberViewModel,
            GroupBuyService groupBuyService)
        {
            _printerModulsService = printerModulsService;
            _posSettingService = new PosSettingService();
            _productContactService = new ProductContactService();
            _productSettingService = new ProductSettingService();
            _hotkeyDAL = new EntityBaseDAL<pos_hotkey_new>();
            _userService = new UserService();
            // Queue of cart items that several threads can enqueue to and dequeue from without
            // extra locking.
            ShoppingCartItemCache = new ConcurrentQueue<ShoppingCartItem>();
            gxw = new ShoppingCartItem();
            // Links each operation menu to its hotkey type. TempWeightGoods has a command in
            // CreateCmd but no entry here.
            _hotKeyMapping = new Dictionary<OperationMenus, MivedorHotKeyType>()
            {
                {OperationMenus.HangOrder, MivedorHotKeyType.M_HangOrder},
                {OperationMenus.QuickPay, MivedorHotKeyType.M_QuickPay},
                {OperationMenus.SelectGoods, MivedorHotKeyType.M_SelectGoods},
                {OperationMenus.TempGoods, MivedorHotKeyType.M_TempGoods},
                {OperationMenus.ArgueOrder, MivedorHotKeyType.ErrorOrder},
                {OperationMenus.ReturnGoods, MivedorHotKeyType.ReturnByOrder},
                {OperationMenus.RefundGoods, MivedorHotKeyType.M_ReturnGoods},
                {OperationMenus.OpenCash, MivedorHotKeyType.M_OpenCash},
                {OperationMenus.OrderRemark, MivedorHotKeyType.P_OrderRemark},
                {OperationMenus.Combine, MivedorHotKeyType.OperationCombine},
                {OperationMenus.TuanGou, MivedorHotKeyType.GroupBuy},
            };

            _shoppingCartService = shoppingCartService;
            _navManager = navManager;
            _regionManager = regionManager;
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _scaleConfigService = scaleConfigService;
            _payCommandManager = payCommandManager;
            _productSettingService = new ProductSettingService();
            _operationCheck = operationCheck;
            _productService = productService;
            _hangOrderServer = hangOrderServer;
            _memberService = memberService;
            _groupBuyService = groupBuyService;
            _productDetailInfoService = productDetailInfoService;
            OrderPreferentialVM = _containerProvider.Resolve<OrderPreferentialViewModel>();
            _memberViewModel = memberViewModel;
            AutoMaLing();

            // The handlers below run on the thread that publishes each event, unless a
            // subscription asks for another thread, so handlers that touch bound properties depend
            // on where the publisher runs.
            _eventAggregator.GetEvent<HomeHotHeyLoadEvent>().Subscribe(OnHotKeyLoad);
            _eventAggregator.GetEvent<HomeHotHeyUnLoadEvent>().Subscribe(OnHotKeyUnLoad);
            _eventAggregator.GetEvent<FreshWeightPayCloseEvent>().Subscribe(OnFreshWeightPayClose);
            _eventAggregator.GetEvent<ClearPlatEvent>().Subscribe(ClearPlat);
            _eventAggregator.GetEvent<OrderSaveSucessEvent>().Subscribe(UpdateStatisticsInfo);
            _eventAggregator.GetEvent<OrderFinishEvent>().Subscribe(OnTriggerAI);
            _eventAggregator.GetEvent<ScaleUnitEvent>().Subscribe(OnScaleUnit);
            //监听电子秤物品称量事件
            _eventAggregator.GetEvent<StartScaleEvent>().Subscribe(StartScale);
            _eventAggregator.GetEvent<StopScaleEvent>().Subscribe(StopScale);
            _eventAggregator.GetEvent<SaveIsSMSAlertEvent>().Subscribe(SaveIsSendSmsMember);
            _eventAggregator.GetEvent<SaveIsOpenVipLoginAndPayEvent>().Subscribe(SaveIsOpenVipLoginAndPay);
            _eventAggregator.GetEvent<RefreshFcTokenEvent>().Subscribe(RefreshFcToken);
            //校园通参数变更更新UI
            _eventAggregator.GetEvent<SchoolPayParaChangeEvent>().Subscribe(() =>
            {
                OnSchoolPayPareChangeed();
                LoadCartPayMethod();
            });
            _eventAggregator.GetEvent<ShowMemberTiptextEvent>().Subscribe(OnShowMemberTips);
            _eventAggregator.GetEvent<PayCodeEvent>().Subscribe(OnShowPaymentQRCode);
            _eventAggregator.GetEvent<RefreshVocherPayBtnStatus>().Subscribe(OnVocherPayBtnStatus);
            SaleConfigHelper.SubscribeRefreshData(_eventAggregator, RefreshSaleConfig);
            RegisterMessenger();

            // Read once at construction and stored in a process-wide global, not per navigation.
            Cashier.Common.Global.Global.LoginShowMemberRight = _userService.GetMemberRightShowSwitch();

            // Product search is only wired when the container resolves a SelectGoodsViewModel.
            // Otherwise ProductSearchingProcess keeps its previous value.
            var selectGoods = _containerProvider.Resolve<SelectGoodsViewModel>();
            if (selectGoods != null)
            {
                var searchDataService = new SelectedGoodsSearcher(_eventAggregator, selectGoods);
                ProductSearchingProcess = new ProductSearchManager(searchDataService, OnProductSearched);
            }

            ShopCartOrder = new ShoppingCartOrder();
            ShoppingCartItems = new ObservableCollection<ShoppingCartItem>();
            ShopCartOrder.ShoppingCartItems = ShoppingCartItems;
            // Applies the current display style once here. Later changes arrive through
            // ProductShowConfigChangedEvent.
            ConfigProductShowInfo(Pos.Instance.Data.ProductShowInfo);
            _eventAggregator.GetEvent<ProductShowConfigChangedEvent>().Subscribe(ConfigProductShowInfo); //监听商品展示样式改变

            _eventAggregator.GetEvent<ShowCommUseHotKeyEvent>().Subscribe(() => ShowCommUseHotKey());
            _eventAggregator.GetEvent<RefreshOperationMenusEvent>().Subscribe(OnRefreshOperation);
            _eventAggregator.GetEvent<PayTypeReloadEvent>().Subscribe(OnRefresh);
            // 监听购物车超标事件
            _eventAggregator.GetEvent<CartOverBorderEvent>().Subscribe(OnCartOverBorder);
            //监听加载商品信息
            _eventAggregator.GetEvent<FastAddProductEvent>().Subscribe(DoEnter);
            _eventAggregator.GetEvent<OpenCashBoxEvent>().Subscribe(OpenBox);
            _eventAggregator.GetEvent<CloseMaskEvent>().Subscribe(CloseMask);
            _eventAggregator.GetEvent<ReloadPaymentEvent>().Subscribe(LoadCartPayMethod);
            _eventAggregator.GetEvent<PayTypeN7ReloadEvent>().Subscribe(LoadCartPayMethod);
            LstHistory = _productSettingService.GetGoodsSearchHistory();

            // MemberManager gets the member service before InitFucRegion runs, because the buttons
            // and hotkeys set up there can reach member features.
            MemberManager.Initialize(_memberService);
            InitFucRegion();
            _eventAggregator.GetEvent<BtnSortReloadEvent>().Subscribe(IniButtons);
            InitDataView();
        }

        /// <summary>
        /// Safe to call more than once. The cached handler lets the old collection be unsubscribed
        /// by reference when ShoppingCartItems has been replaced, so a replaced list never keeps
        /// updating totals. The grouping and sort descriptions are cleared before being added
        /// again, so repeated calls don't stack them.
        /// </summary>
        public void InitDataView()
        {
            ShoppingCartDataView = CollectionViewSource.GetDefaultView(ShoppingCartItems);

            if (_cartItemsChangedHandler == null)
            {
                // Created only once so the same delegate instance can later be removed with -=. A
                // new lambda would not match the one already subscribed.
                _cartItemsChangedHandler = (s, e) => UpdateGroupTotals();
            }

            if (!ReferenceEquals(_subscribedCartItems, ShoppingCartItems))
            {
                if (_subscribedCartItems != null)
                {
                    _subscribedCartItems.CollectionChanged -= _cartItemsChangedHandler;
                }

                ShoppingCartItems.CollectionChanged += _cartItemsChangedHandler;
                _subscribedCartItems = ShoppingCartItems;
            }

            ShoppingCartDataView.GroupDescriptions.Clear();
            ShoppingCartDataView.SortDescriptions.Clear();
            // Groups rows by VerifyNo and sorts groups descending. Items with an empty VerifyNo
            // share one group.
            ShoppingCartDataView.GroupDescriptions.Add(new PropertyGroupDescription("VerifyNo"));
            ShoppingCartDataView.SortDescriptions.Add(new SortDescription("VerifyNo",ListSortDirection.Descending));
        
            // Totals are computed at once because no CollectionChanged event fires for items
            // already in the list.
            UpdateGroupTotals();
        }

        /// <summary>
        /// Two passes: the first sums ProdSalesAmt per non-empty VerifyNo, the second writes each
        /// sum back to every item in that group. Example: A("V1", 10), B("V1", 5.5), C("", 3) gives
        /// A and B a VerifyTotalMoney of 15.5, and C is left untouched. Recalculation is driven by
        /// CollectionChanged, which fires on add, remove, replace, move and reset, not on an item's
        /// own property changes.
        /// </summary>
        private void UpdateGroupTotals()
        {
            var groupTotals = new Dictionary<string, decimal>();
            foreach (var item in ShoppingCartItems)
            {
                if (!string.IsNullOrEmpty(item.VerifyNo))
                {
                    if (!groupTotals.TryGetValue(item.VerifyNo, out var total))
                    {
                        total = 0m;
                    }
                    groupTotals[item.VerifyNo] = total + item.ProdSalesAmt;
                }
            }
            foreach (var item in ShoppingCartItems)
            {
                if (!string.IsNullOrEmpty(item.VerifyNo))
                {
                    // The key always exists here, because the first pass added every non-empty
                    // VerifyNo.
                    item.VerifyTotalMoney = groupTotals[item.VerifyNo];
                }
            }
        }

        /// <summary>
        /// Only the fresh-product business version shows the full voucher pay button. Other
        /// versions ignore the status.
        /// </summary>
        private void OnVocherPayBtnStatus(bool status)
        {
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.FreshProduct)
            {
                this.IsShowVoucherFullPayBtn = status;
            }
        }
        
        /// <summary>
        /// Opens the payment QR message view in MessageRegion with the order number, paid amount
        /// and total quantity. A product summary is added only when hasDefaultProd is false and the
        /// product list has entries. Example: ("Apple", 2) and ("Pear", 1.5) give "Apple X 2、Pear X
        /// 1.5". The "0.##" format drops trailing zeros and rounds to two decimals.
        /// </summary>
        void OnShowPaymentQRCode(MessagePayCodeData messageData)
        {
            NavigationParameters param = new NavigationParameters();
            param.Add("orderNo", messageData.orderNo);
            param.Add("proPaidAmount", messageData.proPaidAmount);
            param.Add("productTotalQuantity", messageData.productTotalQuantity);
            if(messageData.hasDefaultProd==false)
            {
                string commandInfo=string.Empty;
                if (messageData.productInfoList != null && messageData.productInfoList.Any())
                {
                    foreach (var item in messageData.productInfoList)
                    {
                        commandInfo = commandInfo + item.productName + " X " + item.quantity.ToString("0.##") + "、";
                    }
                    // Removes the separator left after the last product.
                    param.Add("productList", commandInfo.TrimEnd('、'));
                }
            }
            _navManager.RequestNavigate<Views.Pay.PaymentQRMessageView>("MessageRegion", param, true);
        }
        void OnShowMemberTips()
        {
            IsShowMemberTips = true;
        }
        /// <summary>
        /// 更新本地配置文件中校园通相关配置
        /// </summary>
        void OnSchoolPayPareChangeed()
        {
            _logger.Info("收到校园通信息变更，准备更新底部支付方式");
            // InitBottomButton sets bound properties, so it is marshalled through the dispatcher
            // service. Passing true skips the background terminal query.
            _containerProvider.Resolve<IDispatcherService>()
              .BeginInvoke(() =>
              {
                  InitBottomButton(true);
              });
        }
        void OnRefresh()
        {
        }
        void CloseMask(string regionName = "MaskHost")
        {
            _navManager.CloseMask(regionName);
        }

        /// <summary>
        /// Chooses which rounding option OrderPreferentialVM starts with, based on the configured
        /// MaLingType. A type not listed here leaves both flags unchanged.
        /// </summary>
        void AutoMaLing()
        {
            //控制数据
            if (GlobalObject.SaleConfig.MaLingType == RoundType.RoundFen)
            {
                this.OrderPreferentialVM.UseRoundJiao = true;
            }
            if (GlobalObject.SaleConfig.MaLingType == RoundType.RoundJiao)
            {
                this.OrderPreferentialVM.UseRoundFen = true;
            }
            if (GlobalObject.SaleConfig.MaLingType == RoundType.None)
            {
                this.OrderPreferentialVM.UseRoundJiao = true;
            }
        }

        /// <summary>
        /// 订单备注处理
        /// </summary>
        /// <param name="obj"></param>
        void UpdateOrderRemark(string obj)
        {
            // Other business versions ignore the remark and publish nothing.
            if (GlobalObject.SaleConfig.BusinessVersion != BusinessVersion.FreshProduct)
            {
                return;
            }

            this.ShopCartOrder.Remark = obj;
            //更新画面
            this._eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.UpdateOrderRemark));
            return;
        }

        /// <summary>
        /// Runs from the constructor and again on every navigation, so buttons, common hotkeys and
        /// the hang-order list are rebuilt each time.
        /// </summary>
        void InitFucRegion()
        {
            // IniButtons replaces this collection straight away, so a subscriber holding the
            // earlier instance sees an empty collection.
            OperationButtons = new ObservableCollection<ButtonBindingInfo>();
            IniButtons();


            ShowCommUseHotKey();
            //刷新挂单
            RefreshHangOrder();
        }

        /// <summary>
        /// 刷新FCJwtToken
        /// </summary>
        void RefreshFcToken()
        {
            // Fire-and-forget. The caller returns at once and the result is only logged. A token
            // is saved only when Code is exactly "200". A null result is logged as a failure with
            // an empty reason, and exceptions are caught and logged so nothing escapes the
            // background task.
            LoginService _loginService = _containerProvider.Resolve<LoginService>();
            Task.Run(async () =>
            {
                try
                {
                    var header = new Dictionary<string, string>()
                    {
                        {
                            "Authorization", Cashier.Common.Global.Global.UserInfo.fcToken
                        }
                    };
                    SaasResponseBase<string> result = await _loginService.RefreshFcJwt(header);
                    if ("200".Equals(result?.Code))
                    {
                        _logger.Info("购物车-刷新FcJWT成功，存储fcToken");
                        _userService.SaveFcToken(result.Data);
                    }
                    else
                    {
                        _logger.Info("购物车-刷新FcJWT失败，失败原因：" + result?.ReturnMsg);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Info("FcJWT刷新失败，失败原因：" + ex.Message);
                }
            });
        }
        /// <summary>
        /// 刷新BusinToken
        /// </summary>
        void RefreshToken()
        {
            // Fire-and-forget, like RefreshFcToken. The business token is saved only when Success
            // is true. A null result throws inside the try and ends up in the error log.
            LoginService _loginService = _containerProvider.Resolve<LoginService>();
            Task.Run(async () =>
            {
                try
                {
                    var header = new Dictionary<string, string>()
                    {
                        {
                            "Authorization", Cashier.Common.Global.Global.UserInfo.loginToken
                        }
                    };
                    var result = await _loginService.LoginRefreshJwt(header);
                    _logger.Info("购物车-刷新Token");
                    if (result.Success)
                    {
                        _userService.SaveBussToken(result.Data);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("购物车-刷新Token失败", ex);
                }
            });
        }

        /// <summary>
        /// Builds the buttons in the order returned by GetOperationMenus. Sort is the menu's index
        /// plus one, so skipped menus leave gaps: with OrderRemark third and skipped, the next
        /// button gets Sort 4, not 3. Menus with no case in CreateCmd get a null Command.
        /// </summary>
        void IniButtons()
        {
            OperationButtons = new ObservableCollection<ButtonBindingInfo>();
            var sortMenus = _dictionaryService.GetOperationMenus();
            for (int i = 0; i < sortMenus.Count; i++)
            {
                //不支持订单备注
                if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.FreshProduct &&
                    sortMenus[i] == OperationMenus.OrderRemark)
                {
                    continue;
                }

                //特殊
                if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.FreshFoodDistribute &&
                    sortMenus[i] == OperationMenus.OrderRemark)
                {
                    continue;
                }

                var operationModel = new ButtonBindingInfo
                {
                    Content = sortMenus[i].GetDescription(),
                    Command = CreateCmd(sortMenus[i]),
                    Sort = i + 1,
                    OperationType = sortMenus[i]
                };
                if (sortMenus[i] == OperationMenus.TuanGou)
                {
                    // TuanGou is the only button with coupon platform icons. The value is null
                    // when no authorization platform is known.
                    operationModel.CouponIconSources = GetCouponIconSourcesAsync();
                }
                OperationButtons.Add(operationModel);
            }
        }

        /// <summary>
        /// 获取券平台网站ICON列表
        /// </summary>
        /// <returns></returns>
        ObservableCollection<ImageSource> GetCouponIconSourcesAsync()
        {
            if (LocalCouponInfo.AuthorizationPlatform == null || !LocalCouponInfo.AuthorizationPlatform.Any())
            {
                return null;
            }

            var CouponIconSources = new ObservableCollection<ImageSource>();
            LocalCouponInfo.CouponCompanyInfos.OrderBy(q => q.DisplayOrder).ToList().ForEach(q =>
            {
                CouponIconSources.Add(q.Logo);
            });
            return CouponIconSources;
        }

        /// <summary>
        /// Returns a shared command instance, so buttons built on different IniButtons calls run
        /// the same command. Menus with no case return null.
        /// </summary>
        DelegateCommand CreateCmd(OperationMenus operationMenus)
        {
            switch (operationMenus)
            {
                case OperationMenus.HangOrder:
                    return HangOrderCommand;
                case OperationMenus.QuickPay:
                    return QuickPayCmd;
                case OperationMenus.SelectGoods:
                    return ShowGoodsCmd;
                case OperationMenus.TempGoods:
                    return AddTempGoodsCmd;
                case OperationMenus.TempWeightGoods:
                    return AddTempWeightGoodsCmd;
                case OperationMenus.ArgueOrder:
                    return ErrorOrderCmd;
                case OperationMenus.ReturnGoods:
                    return RefundGoodsCmd;
                case OperationMenus.OpenCash:
                    return OpenBoxCmd;
                case OperationMenus.OrderRemark:
                    return OrderRemarkCmd;
                case OperationMenus.Combine:
                    return CombineCmd;
                case OperationMenus.TuanGou:
                    return TuanGouCmd;
            }

            return null;
        }

        /// <summary>
        /// 操作面板刷新
        /// </summary>
        /// <param name="list"></param>
        void OnRefreshOperation(List<OperationMenus> list)
        {
            var existingBtns = OperationButtons.ToDictionary(b => b.OperationType);

            for (int i = 0; i < list.Count; i++)
            {
                var operationType = list[i];
                if (existingBtns.TryGetValue(operationType, out ButtonBindingInfo? btn))
                {
                    btn.Sort = i + 1;
                }
            }

            // Builds a new collection instead of moving items, so the view picks up the new order
            // through the OperationButtons property change.
            OperationButtons = new ObservableCollection<ButtonBindingInfo>(OperationButtons.OrderBy(o => o.Sort));
        }

        /// <summary>
        /// 更新今日统计信息
        /// </summary>
        public void UpdateStatisticsInfo()
        {
            //更新今日统计
            TodayStatisticsInfoDto todayStatistics = _containerProvider.Resolve<IAppOrderService>().QueryTodayStatistics();
            // Example: a TotalMoney of 1234.5 is shown as "1234.50". Also runs after each saved
            // order through OrderSaveSucessEvent.
            this.TodayCount = todayStatistics.TotalCount;
            this.TodayMoney = todayStatistics.TotalMoney.ToString("0.00");
        }

        /// <summary>
        /// async void, as Prism's navigation callback requires, so exceptions after the first await
        /// don't return to the navigation caller. N7 is shown only when it is enabled, has a code,
        /// and the logged-in user is the configured N7 user. This must be set before
        /// InitBottomButton and RegisterHomePay, which read IsShowN7.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (GlobalObject.SaleConfig.IsOpenN7DH && !string.IsNullOrEmpty(GlobalObject.SaleConfig.N7DHCode) && Cashier.Common.Global.Global.UserInfo.userId.Equals(GlobalObject.SaleConfig.N7UserId))
            {
                this.IsShowN7 = true;
            }
            else
            {
                this.IsShowN7 = false;
            }
            _shoppingCartService.Init();

            TransDataVisibility = GlobalObject.SaleConfig.IsHomePageShowTransData
                ? Visibility.Visible
                : Visibility.Collapsed;
            //是否打印默认拆单的小票
            IsPrintTicket = Cashier.Common.Global.Global.IsDefaultPrintReceipt;
            GlobalData.IsSendSmsMember = _userService.IsSendSmsMember();
            GlobalData.IsOpenVipLoginAndPay = _userService.GetIsOpenVipLoginAndPay();

            //刷新FC功能按钮
            InitFucRegion();
            // Hotkeys are loaded from the settings view model only while isLoadHotKey is false.
            if (!isLoadHotKey)
            {
                var vm = _containerProvider.Resolve<MiveDorSetHotKeyViewModel>();
                vm.LoadHotkey();
            }

            IsMore = false;
            // When the cashier doesn't require a second confirmation for cash, exact change is
            // assumed.
            IsCashExactChange = !GlobalObject.SaleConfig.CashSecondConfirm;
            InitBottomButton();
            //支付快捷键初始化
            RegisterHomePay();
            //Check键盘模式开启
            IsKeyboardEnabled = GlobalObject.SaleConfig.KeyboardMode == "1";
            UpdateStatisticsInfo();
            //刷新TOKEN
            RefreshToken();
            RefreshFcToken();
            // The carousel finishes loading before the promotion cache is preloaded. The token
            // refreshes above run alongside these in the background.
            await InitShowCarouselPageAsync();
            await PreloadPromotionCache();
        }

        /// <summary>
        /// Sets the scan and cash button labels from the school pay state and IsShowN7. Without
        /// school pay, the cash label is always "现金" and the scan label becomes the N7 text when N7
        /// is shown. With school pay, the scan label depends on CurEduPayType. reFreash true skips
        /// the terminal query, as the dispatcher call from OnSchoolPayPareChangeed does.
        /// </summary>
        void InitBottomButton(bool reFreash = false)
        {
            _isSchoolPay = _userService.SchoolPayCanUse();
            ScanPayText = PayConsts.ScanPayment;
            CashPayText = "现金";
            if (_isSchoolPay)
            {
                // 校园通显示适配为食堂
                ScanPayText = GlobalData.Instance.CurEduPayType == EduPayType.SchoolPay
                    ? PayConsts.SchoolPayment
                    : PayConsts.GroupMealPayment;

                //海马校园通
                IsObtarexNotConnect = ObtarexPayManger.Instance.IsNotConnect();
                //更新一波，防止UI未更新
                if (!reFreash)
                {
                    // Not awaited. The labels and IsObtarexNotConnect are set again from a
                    // thread-pool thread once the terminal query returns, overwriting the values
                    // just set.
                    System.Threading.Tasks.Task.Run(async () =>
                    {
                        //获取校园通扫码内容
                        await ObtarexPayManger.Instance.GetTerminalParaOnce(2000);
                        ScanPayText =
                            GlobalData.Instance.CurEduPayType == EduPayType.SchoolPay
                                ? PayConsts.SchoolPayment
                                : PayConsts.GroupMealPayment;

                        CashPayText = IsShowN7 ? PayConsts.N7Payment : PayConsts.CashPayment;

                        //海马校园通
                        IsObtarexNotConnect = ObtarexPayManger.Instance.IsNotConnect();
                    });
                }
            }
            else
            {
                IsObtarexNotConnect = false;
                if (IsShowN7)
                {
                    ScanPayText = PayConsts.N7Payment;
                }
            }
        }

        /// <summary>
        /// Unregisters first, so navigating repeatedly doesn't bind the same keys twice. When N7 is
        /// shown, the N_7 hotkey runs the N7 command in place of the scan-pay hotkey. Cash pay is
        /// always bound. Bindings come from the stored pos_hotkey_new rows.
        /// </summary>
        public void RegisterHomePay()
        {
            UnRegisterHomePay();
            var hotKeyMapping = _hotkeyDAL.GetAll();

            if (IsShowN7)
            {
                HotKeyManager.BindMainHotKey(hotKeyMapping, MivedorHotKeyType.N_7, _payCommandManager.N7Cmd);
            }else{
                HotKeyManager.BindMainHotKey(hotKeyMapping, MivedorHotKeyType.P_ScanPay, _payCommandManager.ScanCmd);
            }

            HotKeyManager.BindMainHotKey(hotKeyMapping, MivedorHotKeyType.P_CashPay, _payCommandManager.CashCmd);
        }

        private void UnRegisterHomePay()
        {
            // N_7 is included only when IsShowN7 is true at the time of this call.
            var types = new List<MivedorHotKeyType> {MivedorHotKeyType.P_CashPay, MivedorHotKeyType.P_ScanPay};
            if (IsShowN7) types.Add(MivedorHotKeyType.N_7);
            HotKeyManager.UnRegisterMainHotHey(types);
        }
        /// <summary>
        /// Always true, so Prism reuses this instance instead of creating a new view model on each
        /// navigation. This is why OnNavigatedTo re-initialises state.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// Publishes the close event only when PayResultRegion has an active view. Closing is left
        /// to the event's subscribers.
        /// </summary>
        public void ClosePayResultView()
        {
            var payResultView = _regionManager.Regions["PayResultRegion"].ActiveViews.FirstOrDefault();
            if (payResultView != null)
            {
                //支付结果界面关闭
                _eventAggregator.GetEvent<ClosePayResultEvent>().Publish();
            }
        }



    }
}
