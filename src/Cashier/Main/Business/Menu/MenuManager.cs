/*
 * Builds the cashier's left-side navigation menu, filters it by UI language, function-code expiry
 * and user permissions, and switches the "MainWorkRegion" region when a menu item's command runs.
 * The constructor creates the commands first, and Init then builds the full menu list, copying
 * those commands into each MenuModel. GetDefaultMenus must run next, because it builds _leftMenus
 * and sets the starting menu that the commands compare against. Most commands take the same path.
 * RestoreOrSetMenu first keeps the old item highlighted, and CheckMenuPermissions gates access.
 * CheckProduct may then block leaving the cashier screen, and navigation is queued on the
 * dispatcher. Last, the choice is committed to _currentMenu and announced through LeftMenuEvent.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Core.Event;
using Cashier.Core.Model;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Global;
using Cashier.Interfaces;
using Cashier.Main.Business.Model;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.Views;
using Cashier.Model;
using Cashier.Service.Sys;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using ServiceMark.Share.Interfaces;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Language = Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using MemberDataView = Member.Main.Views.MemberReport.MemberDataView;
using OrderMainView = Order.Main.Views.OrderMainView;
using ProductListView = Product.Main.Views.ProductListView;
using StockMainView = Product.Stock.Views.StockMainView;
using TakingOrderMainView = Order.Main.Views.TakeOrder.TakingOrderMainView;
using WarehouseInView = Product.Stock.Views.Single.WarehouseInView;
using WarehouseOutView = Product.Stock.Views.Single.WarehouseOutView;

namespace Cashier.Main.Business.Menu
{
    /// <summary>
    /// 左侧菜单管理器
    /// </summary>
    public class MenuManager
    {
        /// <summary>
        /// Navigation helper. Commands use both its generic RequestNavigate and its IRegionManager
        /// to reach "MainWorkRegion".
        /// </summary>
        private readonly NavManager _navManager;
        /// <summary>
        /// Full menu catalogue, built once by Init. GetDefaultMenus picks from it by Type name, and
        /// GetAll hands out this same list instance.
        /// </summary>
        private List<MenuModel> _allMenu; // 菜单模块的全部
        /// <summary>
        /// Maps a MenuType name to the permission key tested when choosing the starting menu. It is
        /// filled by InitMenuDic, which skips keys already present so that repeated calls do not
        /// throw on Add.
        /// </summary>
        private readonly Dictionary<string, MenuAuthKey> menuDic = new Dictionary<string, MenuAuthKey>();//左侧菜单权限对应字典
        /// <summary>
        /// Persists the user's chosen left-menu keys through SaveCommonMenus.
        /// </summary>
        private readonly DictionaryService _dictionaryService = new DictionaryService();
        /// <summary>
        /// Shopping cart whose CheckProductInput decides, inside CheckProduct, whether the user may
        /// leave the cashier screen.
        /// </summary>
        private readonly ShoppingCartViewModel _shoppcart;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Menu whose view is shown. It is null until GetDefaultMenus sets it. RestoreOrSetMenu
        /// treats null as nothing to compare, but CheckProduct and ExecuteCashierCmd read its Type
        /// directly, so those paths depend on GetDefaultMenus having run.
        /// </summary>
        private MenuModel _currentMenu; // 当前菜单
        public MenuModel CurrentMenu { get => _currentMenu; }
        private readonly IModuleManager _moduleManager;
        private readonly IRegionManager _regionManager;
        private readonly IOperationCheck _operationCheck;
        private readonly IContainerProvider _containerProvider;
        /// <summary>
        /// Menus shown on the left, in GetCommonMenus order, rebuilt on each GetDefaultMenus call.
        /// CheckProduct falls back to its first entry, so it must exist before any command reaches
        /// that fallback.
        /// </summary>
        private ObservableCollection<MenuModel> _leftMenus;
        public MenuManager(NavManager navManager,
            ShoppingCartViewModel shoppcart,
            IEventAggregator eventAggregator,
            IModuleManager moduleManager,
            IRegionManager regionManager,
            IOperationCheck operationCheck,
            IContainerProvider container)
        {
            _navManager = navManager;

            _containerProvider = container;
            // Commands are created before Init because Init copies each command reference into its
            // MenuModel. Creating them afterwards would leave those Command properties null.
            CashierCmd = new DelegateCommand<MenuModel>(ExecuteCashierCmd);
            TakingOrderCmd = new DelegateCommand<MenuModel>(ExecuteTakingOrderCmd);
            OrderCmd = new DelegateCommand<MenuModel>(ExecuteOrderCmd);
            StatisticsCmd = new DelegateCommand<MenuModel>(ExecuteStatisticsCmd);
            MemberCmd = new DelegateCommand<MenuModel>(ExecuteMemberCmd);
            ChangeShiftCmd = new DelegateCommand<MenuModel>(ExecuteChangeShiftCmd);
            SettingCmd = new DelegateCommand<MenuModel>(ExecuteSettingCmd);
            GoodsCmd = new DelegateCommand<MenuModel>(ExecuteGoodsCmd);
            MeanCmd = new DelegateCommand<MenuModel>(ExecuteMeanCmd);
            // Init only builds the menu list and does not touch the services assigned below. The
            // commands it captures run only after construction, when those fields are set.
            Init();
            _shoppcart = shoppcart;
            _eventAggregator = eventAggregator;
            _moduleManager = moduleManager;
            _regionManager = regionManager;
            _operationCheck = operationCheck;
        }
        /// <summary>
        /// 收银命令
        /// </summary>
        public DelegateCommand<MenuModel> CashierCmd { get; }
        /// <summary>
        /// 接单命令
        /// </summary>
        public DelegateCommand<MenuModel> TakingOrderCmd { get; set; }
        /// <summary>
        /// 订单命令
        /// </summary>
        public DelegateCommand<MenuModel> OrderCmd { get; }
        /// <summary>
        /// 统计命令
        /// </summary>
        public DelegateCommand<MenuModel> StatisticsCmd { get; }
        /// <summary>
        /// 会员命令
        /// </summary>
        public DelegateCommand<MenuModel> MemberCmd { get; }
        /// <summary>
        /// 交班命令
        /// </summary>
        public DelegateCommand<MenuModel> ChangeShiftCmd { get; }
        /// <summary>
        /// 设置命令
        /// </summary>
        public DelegateCommand<MenuModel> SettingCmd { get; }
        /// <summary>
        ///商品命令
        /// </summary>
        public DelegateCommand<MenuModel> GoodsCmd { get; }
        /// <summary>
        /// 方式命令
        /// </summary>
        public DelegateCommand<MenuModel> MeanCmd { get; }
        /// <summary>
        /// Builds the complete menu catalogue. Each entry carries a group heading, a title, a
        /// MenuType, a target view name and three image variants as WPF pack URIs. Entries that
        /// navigate also carry a Command and the MenuAuthKey tested by CheckMenuPermissions. The
        /// order here does not set the left-menu order; GetDefaultMenus reorders by GetCommonMenus.
        /// </summary>
        void Init()
        {
            _allMenu = new List<MenuModel>()
            {
                //收银
                new MenuModel()
                {
                    // Cashier and order-taking are flagged AllwaysExist. Goods and Inventory both
                    // use MeanCmd, which navigates to whatever ViewName the entry holds.
                    // Background has no Command and is CanNotSelected. Label, the warehouse
                    // entries, goods receiving and goods requisition carry neither Command nor
                    // key, and none of these are in the GetCommonMenus defaults.
                    GroupName=Language.Strings.CateMenu1,
                    TitleName=Language.Strings.收银,
                    Type=MenuType.Cashier,
                    ViewName="PayMentView",
                    Source_W= "pack://application:,,,/Cashier;component/Images/Menu/Cashier.png",
                    Source_B= "pack://application:,,,/Cashier;component/Images/Menu/Cashier_b.png",
                    Source_S= "pack://application:,,,/Cashier;component/Images/Menu/Cashier_s.png",
                    AllwaysExist=true,
                    Command=CashierCmd,
                    key= MenuAuthKey.cashier
                },
                new MenuModel()
                {
                    GroupName=Language.Strings.CateMenu1,
                    TitleName="接单",
                    Type=MenuType.TakingOrder,
                    ViewName=nameof(TakingOrderMainView),
                    Source_W= "pack://application:,,,/Cashier;component/Images/Menu/Cashier.png",
                    Source_B= "pack://application:,,,/Cashier;component/Images/Menu/Cashier_b.png",
                    Source_S= "pack://application:,,,/Cashier;component/Images/Menu/Cashier_s.png",
                    AllwaysExist=true,
                    Command=TakingOrderCmd,
                    key= MenuAuthKey.takeWay
                },
                //订单
                new MenuModel()
                {
                    GroupName=Language.Strings.CateMenu1,
                    TitleName=Language.Strings.订单,
                    Type=MenuType.Order,
                    ViewName=nameof(OrderMainView),
                    Source_W = "pack://application:,,,/Cashier;component/Images/Menu/Order.png",
                    Source_B = "pack://application:,,,/Cashier;component/Images/Menu/Order_b.png",
                    Source_S = "pack://application:,,,/Cashier;component/Images/Menu/Order_s.png",
                    Command=OrderCmd,
                    key= MenuAuthKey.order
                },
                //商品
                new MenuModel()
                {
                    GroupName=Language.Strings.CateMenu1,
                    TitleName=Language.Strings.商品,
                    Type=MenuType.Goods,
                    ViewName=nameof(ProductListView),
                    Source_W="pack://application:,,,/Cashier;component/Images/Menu/Goods.png",
                    Source_B="pack://application:,,,/Cashier;component/Images/Menu/Goods_b.png",
                    Source_S="pack://application:,,,/Cashier;component/Images/Menu/Goods_s.png",
                    Command=MeanCmd,
                    key= MenuAuthKey.product
                },

                new MenuModel()
                {
                    GroupName=Language.Strings.CateMenu1,
                    TitleName=Language.Strings.库存,
                    Type=MenuType.Inventory,
                    ViewName=nameof(StockMainView),
                    Source_W="pack://application:,,,/Cashier;component/Images/Menu/Inventory.png",
                    Source_B="pack://application:,,,/Cashier;component/Images/Menu/Inventory_b.png",
                    Source_S="pack://application:,,,/Cashier;component/Images/Menu/Inventory_b.png",
                    Command=MeanCmd,
                    key= MenuAuthKey.inventory
                },
                //会员
                new MenuModel()
                {
                    GroupName=Language.Strings.CateMenu1,
                    TitleName=Language.Strings.会员,
                    Type=MenuType.Member,
                    ViewName="MiveDorMemberView",
                    Source_W = "pack://application:,,,/Cashier;component/Images/Menu/Member.png",
                    Source_B = "pack://application:,,,/Cashier;component/Images/Menu/Member_b.png",
                    Source_S = "pack://application:,,,/Cashier;component/Images/Menu/Member_s.png",
                    Command=MemberCmd,
                    key= MenuAuthKey.member
                },
                //统计
                new MenuModel()
                {
                    GroupName=Language.Strings.CateMenu1,
                    TitleName=Language.Strings.统计,
                    Type=MenuType.Statistics,
                    ViewName=nameof(StatisticalDataView),
                    Source_W="pack://application:,,,/Cashier;component/Images/Menu/Statistics.png",
                    Source_B="pack://application:,,,/Cashier;component/Images/Menu/Statistics_b.png",
                    Source_S="pack://application:,,,/Cashier;component/Images/Menu/Statistics_s.png" ,
                    Command=StatisticsCmd,
                    key= MenuAuthKey.statistics
                },
                //交班
                new MenuModel()
                {
                    GroupName=Language.Strings.CateMenu1,
                    TitleName=Language.Strings.交班,
                    Type=MenuType.ChangeShift,
                    ViewName="ShiftView",
                    Source_W="pack://application:,,,/Cashier;component/Images/Menu/ChangeShift.png",
                    Source_B="pack://application:,,,/Cashier;component/Images/Menu/ChangeShift_b.png",
                    Source_S="pack://application:,,,/Cashier;component/Images/Menu/ChangeShift_s.png",
                    Command=ChangeShiftCmd,
                    key= MenuAuthKey.shiftTicket
                },
                //后台 
                new MenuModel()
                {
                    GroupName=Language.Strings.CateMenu1,
                    TitleName="后台",
                    Type=MenuType.Background,
                    ViewName="IntoBackgroundView",
                    Source_W="pack://application:,,,/Cashier;component/Images/Menu/BackURL.png",
                    Source_B="pack://application:,,,/Cashier;component/Images/Menu/Background_b.png",
                    Source_S="pack://application:,,,/Cashier;component/Images/Menu/Background_s.png",
                    CanNotSelected=true
                },
                //标签
                new MenuModel()
                {
                     GroupName=Language.Strings.CateMenu1,
                    TitleName="标签",
                    Type=MenuType.Label,
                    ViewName="SelectLabelPrintView",
                    Source_W="pack://application:,,,/Cashier;component/Images/Menu/Label.png",
                    Source_B="pack://application:,,,/Cashier;component/Images/Menu/Label_b.png",
                    Source_S="pack://application:,,,/Cashier;component/Images/Menu/Label_s.png",
                },
                //入库
                new MenuModel()
                {
                    GroupName=Language.Strings.CateMenu1,
                    TitleName="入库",
                    Type=MenuType.WarehouseIn,
                    ViewName=nameof(WarehouseInView),
                    Source_W="pack://application:,,,/Cashier;component/Images/Menu/WarehouseIn.png",
                    Source_B="pack://application:,,,/Cashier;component/Images/Menu/WarehouseIn_b.png",
                    Source_S="pack://application:,,,/Cashier;component/Images/Menu/WarehouseIn_s.png",
                },
                //出库
                new MenuModel()
                {
                   GroupName=Language.Strings.CateMenu1,
                    TitleName="出库",
                    Type=MenuType.WarehouseOut,
                    ViewName=nameof(WarehouseOutView),
                    Source_W="pack://application:,,,/Cashier;component/Images/Menu/WarehouseOut.png",
                    Source_B="pack://application:,,,/Cashier;component/Images/Menu/WarehouseOut_b.png",
                    Source_S="pack://application:,,,/Cashier;component/Images/Menu/WarehouseOut_s.png",
                },
                //收货
                new MenuModel()
                {
                  GroupName=Language.Strings.CateMenu1,
                    TitleName="收货",
                    Type=MenuType.ReciveGoods,
                    ViewName="ReciveGoodsView",
                    Source_W="pack://application:,,,/Cashier;component/Images/Menu/ReciveGoods.png",
                    Source_B="pack://application:,,,/Cashier;component/Images/Menu/ReciveGoods_b.png",
                    Source_S="pack://application:,,,/Cashier;component/Images/Menu/WarehouseOut_s.png",
                },
                //要货
                new MenuModel()
                {
                    GroupName=Language.Strings.CateMenu1,
                    TitleName="要货",
                    Type=MenuType.RequireGoods,
                    ViewName="RequireGoodsView",
                    Source_W="pack://application:,,,/Cashier;component/Images/Menu/RequireGoods.png",
                    Source_B="pack://application:,,,/Cashier;component/Images/Menu/RequireGoods_b.png",
                    Source_S="pack://application:,,,/Cashier;component/Images/Menu/WarehouseOut_s.png",

                },
                //设置
                new MenuModel()
                {
                    GroupName=Language.Strings.CateMenu2,
                    TitleName=Language.Strings.设置,
                    Type=MenuType.Setting,
                    ViewName=nameof(SettingView),
                    Source_W="pack://application:,,,/Cashier;component/Images/Menu/Setting.png",
                    Source_B="pack://application:,,,/Cashier;component/Images/Menu/Setting_b.png",
                    Source_S="pack://application:,,,/Cashier;component/Images/Menu/Setting_s.png",

                     Command=SettingCmd ,
                    key= MenuAuthKey.settings
                },
            };
        }




        /// <summary>
        /// 当前菜单变化
        /// </summary>
        private void CurentMenuChange()
        {
            // Tells LeftMenuEvent subscribers which menu is now current, with op type
            // CloseBackgroundOnly. It reads _currentMenu, so every caller assigns that field
            // first.
            _eventAggregator.GetEvent<LeftMenuEvent>().Publish
              (
                  new MessageBase(MessageOpType.CloseBackgroundOnly, _currentMenu.Type)
              );
        }
        /// <summary>
        /// 执行收银
        /// </summary>
        private void ExecuteCashierCmd(MenuModel menuModel)
        {
            // With the default isRestore=true, this keeps the current item checked and the clicked
            // one unchecked until the switch is committed below. Clicking the item that is already
            // current returns false and stops here.
            if (RestoreOrSetMenu(menuModel) == false) return;
            ///检查权限，无效退出
            if (CheckMenuPermissions(menuModel) == false) return;
            //菜单未发生切换，无效退出

            if (_currentMenu.Type == menuModel.Type) return;
            // Navigation is queued at ContextIdle, so it runs after pending input and rendering
            // work. Unlike the other commands, the selection below is committed at once, before
            // the view actually changes. There is no CheckProduct call, since the cashier screen
            // is the destination.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                // The supermarket business version opens SupermarketView; any other version opens
                // FreshWeightView.
                if (GlobalObject.SaleConfig.BusinessVersion == Infrastructure.Model.BusinessVersion.SuperMarket)
                {
                    _navManager.RequestNavigate<SupermarketView>("MainWorkRegion", null, false);
                }
                else
                {
                    _navManager.RequestNavigate<FreshWeightView>("MainWorkRegion", null, false);
                }
            }));
            // With isRestore=false this checks the new item and unchecks the old CurrentMenu. It
            // must run before _currentMenu is replaced, or it would compare the menu with itself
            // and return false without changing anything.
            RestoreOrSetMenu(menuModel, false);
            _currentMenu = menuModel;
            CurentMenuChange();
            return;
        }

        /// <summary>
        /// Same flow as the other region commands: it navigates to the entry's own ViewName, which
        /// for the order-taking entry is TakingOrderMainView.
        /// </summary>
        private void ExecuteTakingOrderCmd(MenuModel menuModel)
        {
            if (RestoreOrSetMenu(menuModel) == false) return;
            ///检查权限，无效退出
            if (CheckMenuPermissions(menuModel) == false) return;
            // The check-and-navigate step runs as an async lambda on the dispatcher. The command
            // method returns before CheckProduct completes, so the caller cannot tell whether the
            // switch happened.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
            {
                // Leaving the cashier screen with unfinished product input aborts here.
                // CheckProduct has already reset the check marks, so nothing is committed.
                if (!await CheckProduct(menuModel)) return;
                _navManager.IRegionManager.Regions["MainWorkRegion"].RequestNavigate(menuModel.ViewName);
                RestoreOrSetMenu(menuModel, false);
                _currentMenu = menuModel;
                CurentMenuChange();
                return;
            }));
        }

        /// <summary>
        /// 执行订单
        /// </summary>
        private void ExecuteOrderCmd(MenuModel menuModel)
        {
            if (RestoreOrSetMenu(menuModel) == false) return;
            ///检查权限，无效退出
            if (CheckMenuPermissions(menuModel) == false) return;

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
            {
                ///检查商品录入
                if (!await CheckProduct(menuModel)) return;
                // Whatever OrderNo, OrderSource and ReportSourceQueryModel the menu model holds
                // are passed to OrderMainView under these three parameter keys.
                NavigationParameters param = new NavigationParameters();
                param.Add("OrderNo", menuModel.OrderNo);
                param.Add("OrderSource", menuModel.OrderSource);
                param.Add("toOfflineOrderStr", menuModel.ReportSourceQueryModel);
                _navManager.IRegionManager.Regions["MainWorkRegion"].RequestNavigate(nameof(OrderMainView), param);
                // Clearing them after navigation means the next plain click opens the order view
                // without the earlier values. For example, an OrderNo set once is sent once and
                // then reset to empty, and OrderSource goes back to 0.
                menuModel.OrderSource = 0;
                menuModel.ReportSourceQueryModel = string.Empty;
                menuModel.OrderNo = string.Empty;
                RestoreOrSetMenu(menuModel, false);
                _currentMenu = menuModel;
                CurentMenuChange();
                return;
            }));
        }
        /// <summary>
        /// 执行统计
        /// </summary>
        private void ExecuteStatisticsCmd(MenuModel menuModel)
        {
            if (RestoreOrSetMenu(menuModel) == false) return;
            ///检查权限，无效退出
            if (CheckMenuPermissions(menuModel) == false) return;

            // Same flow as the other region commands, but it navigates by view type through
            // NavManager rather than by name.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
            {
                ///检查商品录入
                if (!await CheckProduct(menuModel)) return;
                _navManager.RequestNavigate<StatisticalDataView>("MainWorkRegion", null, false);
                RestoreOrSetMenu(menuModel, false);
                _currentMenu = menuModel;
                CurentMenuChange();
                return;
            }));
        }
        /// <summary>
        /// Callback handed to AccessCheck in ExecuteMemberCmd. It unchecks the requested menu,
        /// re-checks the current one and runs the current menu's command again. That command gets
        /// the current menu as its own argument, so it stops at its first RestoreOrSetMenu check,
        /// and only the check marks change. Arguments that are not a MenuModel are ignored.
        /// </summary>
        private void CanNotPay(object obj)
        {
            if (obj is MenuModel menu)
            {
                menu.IsChecked = false;
                CurrentMenu.IsChecked = true;
                CurrentMenu.Command?.Execute(CurrentMenu);
            }
        }
        /// <summary>
        /// 执行会员
        /// </summary>
        private async void ExecuteMemberCmd(MenuModel menuModel)
        {
            if (RestoreOrSetMenu(menuModel) == false) return;
            ///检查权限，无效退出
            if (CheckMenuPermissions(menuModel) == false) return;

            // When access status is not yet authorised, AccessCheck is awaited with CanNotPay as
            // the callback and the menu as its argument. After the await the method goes on to the
            // checks below.
            if (ShareData.AccessStatus != AccessStatus.授权通过)
                await _operationCheck.AccessCheck(ObjectBusinessId.备案, CanNotPay, menuModel);

            // With the member switch off, the user is sent to the service-market member purchase
            // view instead. The selection is never committed, so the previous menu stays current
            // and checked.
            if (!Global.MemberOpenSwitch)
            {
                _containerProvider.Resolve<ISmNavRegionManager>().NavToServiceMarkMemberBuyView();
                return;
            }
            _operationCheck.OfflineFuncCheck();
            // Unlike the other commands, this dispatcher operation is awaited, since the method is
            // already async.
            await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
            {
                ///检查商品录入
                if (!await CheckProduct(menuModel)) return;

                // Navigates to MemberDataView by name, not to the entry's ViewName
                // ("MiveDorMemberView").
                _navManager.IRegionManager.Regions["MainWorkRegion"].RequestNavigate((nameof(MemberDataView)));
                RestoreOrSetMenu(menuModel, false);
                _currentMenu = menuModel;
                CurentMenuChange();
                return;
            }));

        }
        /// <summary>
        /// 执行交班命令
        /// </summary>
        private void ExecuteChangeShiftCmd(MenuModel menuModel)
        {
            if (RestoreOrSetMenu(menuModel) == false) return;
            ///检查权限，无效退出
            if (CheckMenuPermissions(menuModel) == false) return;

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
            {
                ///检查商品录入
                if (!await CheckProduct(menuModel)) return;
                // Same flow as the other region commands, navigating by type to ChangeShiftView.
                _navManager.RequestNavigate<ChangeShiftView>("MainWorkRegion", null, false);
                RestoreOrSetMenu(menuModel, false);
                _currentMenu = menuModel;
                CurentMenuChange();
                return;
            }));
        }
        private void ExecuteSettingCmd(MenuModel menuModel)
        {
            if (RestoreOrSetMenu(menuModel) == false) return;
            ///检查权限，无效退出
            if (CheckMenuPermissions(menuModel) == false) return;

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
            {
                ///检查商品录入
                if (!await CheckProduct(menuModel)) return;

                // Same flow as the other region commands, navigating by type to SettingView.
                _navManager.RequestNavigate<SettingView>("MainWorkRegion", null, false);
                RestoreOrSetMenu(menuModel, false);
                _currentMenu = menuModel;
                CurentMenuChange();
                return;
            }));
        }

        /// <summary>
        /// Navigates to ProductListView by name. The Goods entry in Init is wired to MeanCmd, which
        /// reaches the same view through its ViewName.
        /// </summary>
        private void ExecuteGoodsCmd(MenuModel menuModel)
        {
            if (RestoreOrSetMenu(menuModel) == false) return;
            ///检查权限，无效退出
            if (CheckMenuPermissions(menuModel) == false) return;

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
            {
                ///检查商品录入
                if (!await CheckProduct(menuModel)) return;
                _navManager.IRegionManager.Regions["MainWorkRegion"].RequestNavigate(nameof(ProductListView));
                RestoreOrSetMenu(menuModel, false);
                _currentMenu = menuModel;
                CurentMenuChange();
                return;
            }));
        }

        /// <summary>
        /// Generic navigation command: it opens whatever view name the clicked entry holds. One
        /// command therefore serves both the Goods entry (ProductListView) and the Inventory entry
        /// (StockMainView).
        /// </summary>
        private void ExecuteMeanCmd(MenuModel menuModel)
        {
            if (RestoreOrSetMenu(menuModel) == false) return;
            ///检查权限，无效退出
            if (CheckMenuPermissions(menuModel) == false) return;

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(async () =>
            {
                ///检查商品录入
                if (!await CheckProduct(menuModel)) return;
                _navManager.IRegionManager.Regions["MainWorkRegion"].RequestNavigate(menuModel.ViewName);
                RestoreOrSetMenu(menuModel, false);
                _currentMenu = menuModel;
                CurentMenuChange();
                return;
            }));
        }
        /// <summary>
        /// 执行菜单命令中，记录或者恢复菜单
        /// </summary>
        /// <param name="menuModel"></param>
        /// <param name="isRestore">是否为恢复，true则参数menu恢复选中状态，false则执行菜单命令后当前菜单恢复选中状态</param>
        /// <returns></returns>
        private bool RestoreOrSetMenu(MenuModel menuModel, bool isRestore = true)
        {
            // A null menu or no current menu yet means there is nothing to compare, so the caller
            // proceeds and no check marks are touched.
            if (menuModel == null || CurrentMenu == null)
                return true;
            // Items are compared by key, not by reference. Trace: current is Cashier and the user
            // clicks Order. With isRestore=true, Order.IsChecked becomes false, Cashier.IsChecked
            // stays true, and the call returns true. After navigation, isRestore=false makes Order
            // true and Cashier false.
            if (menuModel.key != CurrentMenu.key)
            {
                menuModel.IsChecked = !isRestore;
                CurrentMenu.IsChecked = isRestore;
                return true;
            }
            // A matching key means the click targets the current menu, so every caller stops
            // without navigating.
            return false;
        }
        /// <summary>
        /// 检查当前界面是否是开单界面，是开单界面则检查商品录入并且退出
        /// </summary>
        private async Task<bool> CheckProduct(MenuModel menuModel)
        {
            // Only a move away from the cashier screen is guarded. Staying on or returning to
            // Cashier passes straight through, and so does leaving any other screen.
            if (_currentMenu.Type != MenuType.Cashier || menuModel.Type == MenuType.Cashier)
            {
                return true;
            }
            // The cart decides whether pending product input allows leaving the cashier screen.
            bool canLeaveCashier = await _shoppcart.CheckProductInput();
            if (!canLeaveCashier)
            {
                // On refusal the target is unchecked, and the first left menu is re-checked and
                // its command run. That first menu is Cashier, first in GetCommonMenus order.
                // Cashier is still current, so its command stops at RestoreOrSetMenu and the
                // cashier view stays as it was.
                menuModel.IsChecked = false;
                _leftMenus[0].IsChecked = true;
                _leftMenus[0].Command?.Execute(_leftMenus[0]);
            }
            return canLeaveCashier;
        }


        /// <summary>
        /// 获取全部菜单
        /// </summary>
        public List<MenuModel> GetAll()
        {
            // Returns the live list, so changes made by a caller change this manager's catalogue
            // too.
            return _allMenu;
        }
        /// <summary>
        /// 保存左侧默认显示菜单
        /// </summary>
        public void SaveCommonMenus(List<string> keys)
        {
            // Stores the keys as JSON under the config name "CommonMenus".
            _dictionaryService.SaveConfig("CommonMenus", keys.ToJson());
        }
        /// <summary>
        /// 获取左侧默认显示菜单
        /// </summary>
        public List<string> GetCommonMenus()
        {
            // Returns a fixed order of MenuType names and does not read the saved "CommonMenus"
            // value. This order sets the left-menu order with Cashier first, which CheckProduct
            // and GetDefaultMenus rely on through _leftMenus[0].
            return new List<string>() { MenuType.Cashier.ToString(), MenuType.TakingOrder.ToString(), MenuType.Order.ToString(), MenuType.Goods.ToString(), MenuType.Inventory.ToString(), MenuType.Member.ToString(), MenuType.Statistics.ToString(), MenuType.ChangeShift.ToString(), MenuType.Setting.ToString() };
        }


        /// <summary>
        /// Keys are MenuType names, matched against Type.ToString() in GetDefaultMenus. TakingOrder
        /// has no entry, so it is never picked as the starting menu by the permission search.
        /// </summary>
        public void InitMenuDic()
        {
            if (!menuDic.ContainsKey("Cashier"))
                this.menuDic.Add("Cashier", MenuAuthKey.cashier);
            if (!menuDic.ContainsKey("Order"))
                this.menuDic.Add("Order", MenuAuthKey.order);
            if (!menuDic.ContainsKey("Goods"))
                this.menuDic.Add("Goods", MenuAuthKey.product);
            if (!menuDic.ContainsKey("Inventory"))
                this.menuDic.Add("Inventory", MenuAuthKey.inventory);
            if (!menuDic.ContainsKey("Member"))
                this.menuDic.Add("Member", MenuAuthKey.member);
            if (!menuDic.ContainsKey("Statistics"))
                this.menuDic.Add("Statistics", MenuAuthKey.statistics);
            if (!menuDic.ContainsKey("ChangeShift"))
                this.menuDic.Add("ChangeShift", MenuAuthKey.shiftTicket);
            if (!menuDic.ContainsKey("Setting"))
                this.menuDic.Add("Setting", MenuAuthKey.settings);
        }
        /// <summary>
        /// 菜单排序
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<MenuModel> GetDefaultMenus()
        {
            // Builds the left menu from the default key order, then chooses the starting item.
            var menuKeyStr = GetCommonMenus();
            _leftMenus = new ObservableCollection<MenuModel>();
            if (_allMenu != null && menuKeyStr != null)
            {
                foreach (var menuKey in menuKeyStr)
                {
                    // Entries are matched by enum name, so a key with no matching Type is skipped
                    // without error.
                    var m1 = _allMenu.FirstOrDefault(o => o.Type.ToString() == menuKey);
                    if (m1 != null)
                    {
                        //判断功能码是否过期
                        CheckSmCodeExpireDate(m1);
                        // The expiry flags were set on the MenuModel shared with _allMenu, so they
                        // also show through GetAll.
                        _leftMenus.Add(m1);
                    }
                }
            }
            //如果不是中文语言则不要显示接单菜单
            if (LocalizationHelper.ReturnFormat() != "zh-CN")
            {
                // Outside the zh-CN format the order-taking item is removed. The list always holds
                // it at this point, because TakingOrder is both in GetCommonMenus and in Init.
                var menuList = _leftMenus.Where(menu => menu.Type == MenuType.TakingOrder).ToList();
                _leftMenus.Remove(menuList[0]);
            }
            //遍历菜单权限字典
            InitMenuDic();
            // The first item, Cashier, becomes current and checked. Running its command with
            // itself as argument stops at RestoreOrSetMenu because the keys match, so this call
            // does not navigate.
            _currentMenu = _leftMenus[0];
            _leftMenus[0].IsChecked = true;
            _leftMenus[0].Command?.Execute(_leftMenus[0]);
            // Only an empty permission list returns early here; null?.Count gives null, which is
            // not 0, so a null list goes on to the search below.
            if (Global.CurMenuAuths?.Count == 0)
            {
                _leftMenus[0].Command?.Execute(_leftMenus[0]);
                return _leftMenus;
            }
            // Otherwise the first entry met while enumerating menuDic, if the user may open it and
            // it is on the left menu, has its command run. The loop stops after that one. That
            // command goes through the usual checks, including CheckProduct when it leaves
            // Cashier. If no entry qualifies, Cashier stays current.
            foreach (var item in menuDic)
            {
                if (PermissionsManager.Instance.IsCurrentUserHasMenu(item.Value, false) && _leftMenus.Count(a => a.Type.ToString() == item.Key) > 0)
                {
                    var model = _leftMenus.First(a => a.Type.ToString() == item.Key);//type和view名字设置的一样
                    if (model != null && model.Type == MenuType.TakingOrder)//判断是不是接单菜单，因为接单菜单不是在list里
                        model = _leftMenus.First(a => a.Type.ToString() == item.Key);//type和view名字设置的一样
                    if (model == null)
                        continue;
                    // If the chosen entry is Cashier itself, its command stops at RestoreOrSetMenu
                    // as above and Cashier remains current.
                    model.Command?.Execute(model);
                    break;
                }
            }

            return _leftMenus;
        }
        /// <summary>
        /// 检查当前登录账号在菜单是否有相关的权限
        /// </summary>
        /// <returns></returns>
        public bool CheckMenuPermissions(MenuModel menuModel)
        {
            //无权限则返回
            if (!PermissionsManager.Instance.IsCurrentUserHasMenu(menuModel.key, true))
            {
                // A menu without permission stops the calling command here. Because
                // RestoreOrSetMenu already ran with isRestore=true, the old item stays
                // highlighted. This check passes true as the second argument, while
                // GetDefaultMenus passes false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断接单模块或者会员模块是否过期
        /// </summary>
        /// <param name="menu"></param>
        private void CheckSmCodeExpireDate(MenuModel menu)
        {
            // A missing or empty function-code list leaves the menu's expiry flags unchanged.
            if (GlobalData.FunctionCodeInfoList != null && GlobalData.FunctionCodeInfoList.Any())
            {
                switch (menu.Type)
                {
                    // Only the order-taking entry (checked against the RestaurantBill code) and
                    // the member entry are checked; other types fall through untouched. A missing
                    // code record also leaves the flags as they are.
                    case MenuType.TakingOrder:
                        var codeInfoR = GlobalData.FunctionCodeInfoList.FirstOrDefault(f => f.functionCode == FunctionCodeType.RestaurantBill.ToString());
                        if (codeInfoR != null)
                        {
                            // Expired shows the tip and marks the item expired. ExpiringSoon7Day
                            // shows the tip but keeps IsExpire false. Any other status changes
                            // nothing, so flags set by an earlier GetDefaultMenus call stay as
                            // they were.
                            var activationStatus = DateTimeUtilsHelper.GetActivationStatus(codeInfoR.expirationTime);
                            if (activationStatus == Common.Enums.ActivationStatus.Expired)
                            {
                                menu.IsShowExpireTip = true;
                                menu.IsExpire = true;
                                menu.ExpireTipText = Strings.已过期;
                            }
                            else if (activationStatus == Common.Enums.ActivationStatus.ExpiringSoon7Day)
                            {
                                menu.IsShowExpireTip = true;
                                menu.IsExpire = false;
                                menu.ExpireTipText = Strings.即将过期;
                            }
                        }
                        break;
                    case MenuType.Member:
                        // Same rules as for order-taking, but looked up by the Member function
                        // code.
                        var codeInfoM = GlobalData.FunctionCodeInfoList.FirstOrDefault(f => f.functionCode == FunctionCodeType.Member.ToString());
                        if (codeInfoM != null)
                        {
                            var activationStatus = DateTimeUtilsHelper.GetActivationStatus(codeInfoM.expirationTime);
                            if (activationStatus == Common.Enums.ActivationStatus.Expired)
                            {
                                menu.IsShowExpireTip = true;
                                menu.IsExpire = true;
                                menu.ExpireTipText = Strings.已过期;
                            }
                            else if (activationStatus == Common.Enums.ActivationStatus.ExpiringSoon7Day)
                            {
                                menu.IsShowExpireTip = true;
                                menu.IsExpire = false;
                                menu.ExpireTipText = Strings.即将过期;
                            }
                        }
                        break;
                }
            }
        }
    }
}
