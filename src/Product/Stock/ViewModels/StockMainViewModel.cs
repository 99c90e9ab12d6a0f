/*
 * Builds and drives the left-hand menu of the stock module and switches the "Stock" region between
 * its sub-views. A menu click goes through ChangeViewMethod, which checks permission and then
 * CheckHangOrder. If the page being left can hold an unfinished order, CheckHangOrder may ask
 * through a dialog whether to keep it before ChangeSelected navigates. PreStockTitle records the
 * last page actually shown, and CurStockTitle the one requested; both the rollback and the
 * dialog-cancel paths compare against PreStockTitle. Navigation hooks rebuild the menu on first
 * entry or after logout, re-subscribe the warning refresh, and on leaving run the same
 * unfinished-order check without switching pages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Infrastructure;
using Product.Infrastructure.Enums;
using Product.Main.Behavior;
using Product.Model;
using Product.Model.Response;
using Product.Stock.Business;
using Newtonsoft.Json;

namespace Product.Stock.ViewModels
{
    /// <summary>
    /// Prism navigation-aware view model; IsNavigationTarget returning true means the same instance
    /// is reused on every visit, so its fields persist between visits.
    /// </summary>
    public class StockMainViewModel : ProductBaseViewModel, INavigationAware
    {
        /// <summary>
        /// Wrapper used to navigate named views into the "Stock" region; it is also handed to
        /// NumberKeyBoardBehavior in the constructor.
        /// </summary>
        private readonly INavRegionManager _navRegionManager;
        /// <summary>
        /// Menu items bound to the view; each item's Check flag marks the highlighted entry and
        /// WarningCount marks a warning badge.
        /// </summary>
        private ObservableCollection<StockTitleModel> stockList;
        /// <summary>
        /// Page that was last navigated to successfully; only ChangeSelected and InitStockList
        /// assign it, so it lags CurStockTitle until navigation succeeds.
        /// </summary>
        private StockTitleEmun preStockTitle;
        /// <summary>
        /// Page the user asked for; ChangeSelected navigates to it.
        /// </summary>
        private StockTitleModel curStockTitle;
        /// <summary>
        /// Data context of the outgoing bulk page, kept so the dialog callback can call HangOrder
        /// on it after the user confirms.
        /// </summary>
        private IHangOrder _hangOrder;
        private DelegateCommand<object> _ChangeViewCommand;
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;
        private readonly IDialogService _dialogService;
        private readonly IProductStockService _productStockService;

        #region 初始化数据
        /// <summary>
        /// Setters below skip the change notification when the value is unchanged, so rebinding the
        /// same object raises no PropertyChanged.
        /// </summary>
        public ObservableCollection<StockTitleModel> StockList
        {
            get { return stockList; }
            set
            {
                if (Equals(stockList, value)) return;
                stockList = value;
                OnPropertyChanged(nameof(StockList));
            }
        }

        private StockTitleEmun PreStockTitle
        {
            get { return preStockTitle; }
            set
            {
                if (preStockTitle == value) return;
                preStockTitle = value;
                OnPropertyChanged(nameof(PreStockTitle));
            }
        }

        private StockTitleModel CurStockTitle
        {
            get { return curStockTitle; }
            set
            {
                if (Equals(curStockTitle, value))
                    return;
                curStockTitle = value;
                OnPropertyChanged(nameof(CurStockTitle));
            }
        }

        private IHangOrder hangOrder
        {
            get { return _hangOrder; }
            set
            {
                if (Equals(_hangOrder, value))
                    return;
                _hangOrder = value;
                OnPropertyChanged(nameof(hangOrder));
            }
        }

        public DelegateCommand<object> ChangeViewCommand
        {
            get
            {
                return _ChangeViewCommand;
            }

            set
            {
                if (Equals(_ChangeViewCommand, value))
                {
                    return;
                }

                _ChangeViewCommand = value;
                OnPropertyChanged(nameof(ChangeViewCommand));
            }
        }

        /// <summary>
        /// 数据是否已初始化
        /// </summary>
        private bool _isFirst = true;

        /// <summary>
        /// 菜单权限
        /// </summary>
        private Dictionary<StockTitleEmun, MenuAuthKey> menuDic = new Dictionary<StockTitleEmun, MenuAuthKey>();
        #endregion 初始化数据


        /// <summary>
        /// 库存管理MainViewModel
        /// </summary>
        /// <param name="regionManager"></param>
        public StockMainViewModel(INavRegionManager navRegionManager, IEventAggregator eventAggregator, IRegionManager regionManager, IDialogService dialogService,IProductStockService productStockService)
        {
            // Store services before subscribing or building commands, because the handlers and
            // InitCommand rely on them.
            _navRegionManager = navRegionManager;
            _eventAggregator = eventAggregator;
            _regionManager = regionManager;
            _dialogService = dialogService;
            _productStockService = productStockService;

            // Logout only resets _isFirst, so the menu is rebuilt with the next user's permissions
            // on the next visit.
            _eventAggregator.GetEvent<LoginOutEvent>().Subscribe(OnLoginOut);
            NumberKeyBoardBehavior.Init(_navRegionManager);
            // The command must exist before the view binds, hence it is created in the
            // constructor.
            InitCommand();
        }

        /// <summary>
        /// 菜单权限的判断
        /// </summary>
        /// <param name="stockTitle"></param>
        /// <returns></returns>
        private bool HasPermission(StockTitleEmun stockTitle)
        {
            // Maps each menu entry to its menu permission key; the same pairs are repeated in
            // InitMenuDic and ChangeSelected, so a new entry needs all three updated.
            switch (stockTitle)
            {
                case StockTitleEmun.StockProduct:
                    return PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_list);
                case StockTitleEmun.Replenish:
                    return PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_replenish);
                case StockTitleEmun.ExpireProduct:
                    return PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_expire);
                case StockTitleEmun.BulkStorage:
                    return PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_inbound);
                case StockTitleEmun.BulkOutbound:
                    return PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_outbound);
                case StockTitleEmun.InventoryCheck:
                    return PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_check);
                case StockTitleEmun.BatchDiscarding:
                    return PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_waste);
                case StockTitleEmun.InventorySetting:
                    return PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_authority);
                // An entry with no mapping is treated as not permitted.
                default:
                    return false;
            }
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            ChangeViewCommand = new DelegateCommand<object>(ChangeViewMethod);
        }

        /// <summary>
        /// 变更视图命令的方法
        /// </summary>
        /// <param name="parameter"></param>
        private void ChangeViewMethod(object parameter)
        {
            // Any parameter that is not a StockTitleModel, including null, is ignored.
            var model = parameter as StockTitleModel;
            if (model == null) return;
            // Clicking the page already shown does nothing, which also avoids a second
            // unfinished-order prompt.
            if (model.StockTitle == PreStockTitle) return;
            // Without permission, the highlight is put back on the previous page and CurStockTitle
            // keeps its old value.
            if (!HasPermission(model.StockTitle))
            {
                RollbackSelection();
                return;
            }
            CurStockTitle = model;
            // false means an in-module switch, so ChangeSelected runs unless the dialog defers it
            // to its callback.
            CheckHangOrder(false);
        }

        /// <summary>
        /// 回滚选择
        /// </summary>
        private void RollbackSelection()
        {
            // Re-checks only the item whose StockTitle equals PreStockTitle and unchecks the rest,
            // undoing the view's tentative selection.
            if (StockList == null || !StockList.Any())
                return;
            foreach (var item in StockList)
            {
                item.Check = item.StockTitle == PreStockTitle;
            }
        }

        /// <summary>
        /// 切换到选中菜单的视图
        /// </summary>
        private void ChangeSelected()
        {
            // Each branch re-checks the permission; on failure it returns before PreStockTitle is
            // updated, so the old page stays the reference point.
            if (CurStockTitle == null)
                return;
            switch (CurStockTitle.StockTitle)
            {
                case StockTitleEmun.StockProduct:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_list))
                    {
                        return;
                    }
                    _navRegionManager.NavProductRegion("Stock", "商品库存", "StockListView");
                    break;

                case StockTitleEmun.Replenish:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_replenish))
                    {
                        return;
                    }
                    _navRegionManager.NavProductRegion("Stock", "待补货", "ReplenishManagementView");
                    // The replenish and expiry pages also refresh the badge counts, since those
                    // pages act on the warnings.
                    GetWarning();
                    break;

                case StockTitleEmun.ExpireProduct:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_expire))
                    {
                        return;
                    }
                    _navRegionManager.NavProductRegion("Stock", "保质期管理", "ExpireManagementView");
                    GetWarning();
                    break;

                case StockTitleEmun.BulkStorage:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_inbound))
                    {
                        return;
                    }
                    _navRegionManager.NavProductRegion("Stock", "批量入库", "BetchInStockView");
                    break;

                case StockTitleEmun.BulkOutbound:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_outbound))
                    {
                        return;
                    }
                    _navRegionManager.NavProductRegion("Stock", "批量出库", "BetchOutStockView");
                    break;

                case StockTitleEmun.InventoryCheck:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_check))
                    {
                        return;
                    }
                    // This title comes from the enum description, while the other branches pass
                    // literal titles.
                    _navRegionManager.NavProductRegion("Stock", StockTitleEmun.InventoryCheck.GetDescription(), "StockCheckView");
                    break;

                case StockTitleEmun.BatchDiscarding:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_waste))
                    {
                        return;
                    }
                    _navRegionManager.NavProductRegion("Stock", "批量废弃", "BatchCancelStockView");
                    break;

                case StockTitleEmun.InventorySetting:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.inventory_authority))
                    {
                        return;
                    }
                    _navRegionManager.NavProductRegion("Stock", "库存设置", "InventorySettingView");
                    break;
            }
            // Runs only when no permission check returned early; an enum value matching no case
            // still updates PreStockTitle without navigating.
            PreStockTitle = CurStockTitle.StockTitle;
        }

        /// <summary>
        /// 挂单控制
        /// </summary>
        /// <param name="isExternal"></param>
        private void CheckHangOrder(bool isExternal)
        {
            // Only the three bulk pages are checked for an unfinished order; leaving any other
            // page goes straight to ChangeSelected, or does nothing when isExternal is true.
            if (PreStockTitle == StockTitleEmun.BulkStorage || PreStockTitle == StockTitleEmun.BulkOutbound || PreStockTitle == StockTitleEmun.BatchDiscarding)
            {
                string viewName = "";
                switch (PreStockTitle)
                {
                    case StockTitleEmun.BulkStorage:
                        viewName = "BetchInStockView";
                        break;

                    case StockTitleEmun.BulkOutbound:
                        viewName = "BetchOutStockView";
                        break;

                    case StockTitleEmun.BatchDiscarding:
                        viewName = "BatchCancelStockView";
                        break;
                }
                // The active view is located by matching its ToString against the view name. If
                // none matches, there is nothing to keep and the switch proceeds.
                if (_regionManager.Regions["Stock"].ActiveViews.FirstOrDefault(t => t.ToString().Contains(viewName)) is not UserControl userControl)
                {
                    ChangeSelected();
                    return;
                }
                // The page's DataContext must implement IHangOrder; otherwise the switch proceeds
                // without a prompt.
                hangOrder = userControl.DataContext as IHangOrder;
                if (hangOrder == null)
                {
                    ChangeSelected();
                    return;
                }
                // When an order is pending, the dialog result decides in OnRegistrationCallback;
                // returning here leaves navigation to that callback.
                if (hangOrder.NeedHangOrder())
                {
                    _dialogService.ShowDialog("RegistrationView", null, rtn =>
                    {
                        OnRegistrationCallback(rtn);
                    });
                    return;
                }
                // When leaving the whole stock module with nothing pending, no in-module
                // navigation is done.
                if (isExternal)
                {
                    return;
                }
                ChangeSelected();
            }
            else
            {
                if (isExternal)
                {
                    return;
                }
                ChangeSelected();
            }
        }

        /// <summary>
        /// 退出操作,弹窗
        /// </summary>
        /// <param name="result"></param>
        private void OnRegistrationCallback(IDialogResult result)
        {

            // None, for example a closed dialog, keeps the current page. OK keeps the order and
            // then switches. Cancel switches without keeping it.
            switch (result.Result)
            {
                case ButtonResult.None:
                    // Restores CurStockTitle to the page still shown, so the next click compares
                    // against consistent state.
                    StockTitleModel selectModel = StockList.Where(x => x.StockTitle == PreStockTitle).FirstOrDefault();
                    RollbackSelection();
                    if (selectModel != null)
                        CurStockTitle = selectModel;
                    break;

                //保留
                case ButtonResult.OK:
                    // The null-conditional guards against hangOrder having been cleared before the
                    // callback runs.
                    hangOrder?.HangOrder();
                    ChangeSelected();
                    break;

                //不保留
                case ButtonResult.Cancel:
                    ChangeSelected();
                    break;
            }
        }

        /// <summary>
        /// 初始化库存左侧菜单
        /// </summary>
        private void InitStockList()
        {
            // Entries are listed in display order; only the first has IsRaduis set.
            var list = new List<StockTitleModel>
            {
                new ()
                {
                    Check = false,
                    Name = StockTitleEmun.StockProduct.GetDescription(),
                    StockTitle = StockTitleEmun.StockProduct,
                    IsRaduis = true
                },
                new()
                {
                    Check = false,
                    Name = StockTitleEmun.Replenish.GetDescription(),
                    StockTitle = StockTitleEmun.Replenish
                },
                new ()
                {
                    Check = false,
                    Name = StockTitleEmun.ExpireProduct.GetDescription(),
                    StockTitle = StockTitleEmun.ExpireProduct
                },
                new ()
                {
                    Check = false,
                    Name = StockTitleEmun.BulkStorage.GetDescription(),
                    StockTitle = StockTitleEmun.BulkStorage
                },
                new ()
                {
                    Check = false,
                    Name = StockTitleEmun.BulkOutbound.GetDescription(),
                    StockTitle = StockTitleEmun.BulkOutbound
                },
                new ()
                {
                    Check = false,
                    Name = StockTitleEmun.InventoryCheck.GetDescription(),
                    StockTitle = StockTitleEmun.InventoryCheck
                },
                new ()
                {
                    Check = false,
                    Name = StockTitleEmun.BatchDiscarding.GetDescription(),
                    StockTitle = StockTitleEmun.BatchDiscarding
                },
                new ()
                {
                    Check = false,
                    Name = StockTitleEmun.InventorySetting.GetDescription(),
                    StockTitle = StockTitleEmun.InventorySetting
                }

            };


            // Assigning StockList raises PropertyChanged so the menu binds to the new collection.
            StockList = new HandyControl.Collections.ManualObservableCollection<StockTitleModel>(list);
            // GetWarning is async void and not awaited; badges fill in when the service replies.
            GetWarning();
            // The dictionary is filled only once per instance, so later rebuilds reuse it.
            InitMenuDic();

            // Pre-checks the first entry, in dictionary enumeration order, that the user holds
            // permission for.
            foreach (var item in menuDic)
            {
                //是否有该菜单的权限
                if (PermissionsManager.Instance.IsCurrentUserHasMenu(item.Value, false))
                {
                    // Count > 0 guards First from throwing if a dictionary key had no menu entry.
                    var modelNum = list.Count(a => a.StockTitle == item.Key);
                    if (modelNum > 0)
                    {
                        list.First(a => a.StockTitle == item.Key).Check = true;
                        break;
                    }
                }
            }

            // Selects and opens the first permitted page. With StockProduct and Replenish denied
            // but ExpireProduct allowed, ExpireProduct is checked, both titles are set to it, and
            // ChangeSelected opens ExpireManagementView.
            foreach (var item in menuDic)
            {
                if (PermissionsManager.Instance.IsCurrentUserHasMenu(item.Value, false))
                {
                    var model = StockList.FirstOrDefault(x => x.StockTitle == item.Key);
                    if (model == null)
                        break;
                    foreach (var info in StockList)
                    {
                        // Reference comparison leaves exactly one item checked.
                        info.Check = info == model;
                    }
                    CurStockTitle = model;
                    // PreStockTitle is set before navigation, so CheckHangOrder is bypassed on
                    // this first load.
                    PreStockTitle = model.StockTitle;
                    ChangeSelected();
                    break;
                }
            }
        }

        //菜单与操作对应
        private void InitMenuDic()
        {
            // Prevents duplicate-key exceptions from Add when the menu is rebuilt after logout.
            if (menuDic.Count > 0)
                return;
            menuDic.Add(StockTitleEmun.StockProduct, MenuAuthKey.inventory_list);
            menuDic.Add(StockTitleEmun.Replenish, MenuAuthKey.inventory_replenish);
            menuDic.Add(StockTitleEmun.ExpireProduct, MenuAuthKey.inventory_expire);
            menuDic.Add(StockTitleEmun.BulkStorage, MenuAuthKey.inventory_inbound);
            menuDic.Add(StockTitleEmun.BulkOutbound, MenuAuthKey.inventory_outbound);
            menuDic.Add(StockTitleEmun.InventoryCheck, MenuAuthKey.inventory_check);
            menuDic.Add(StockTitleEmun.BatchDiscarding, MenuAuthKey.inventory_waste);
            menuDic.Add(StockTitleEmun.InventorySetting, MenuAuthKey.inventory_authority);
        }

        /// <summary>
        /// 获取预警
        /// </summary>
        private async void GetWarning()
        {
            // The service result carries JSON text in Data that is parsed here. For example,
            // inventoryWarningCount 3 and shelfLifeWarningCount 0 set the Replenish badge on and
            // the ExpireProduct badge off.
            var result = await _productStockService.GetWarning();
            if (result != null && result.Success)
            {
                // An empty payload changes no badge, and neither does a null parse or a missing
                // menu.
                if (!string.IsNullOrEmpty(result.Data))
                {
                    var res = JsonConvert.DeserializeObject<InvAlarmWarningVoResultModel>(result.Data);
                    if (res != null && StockList != null && StockList.Any())
                    {
                        var replenish = StockList.FirstOrDefault(f => f.StockTitle == StockTitleEmun.Replenish);
                        if (replenish != null)
                            replenish.WarningCount = res.inventoryWarningCount > 0;
                        var expire = StockList.FirstOrDefault(f => f.StockTitle == StockTitleEmun.ExpireProduct);
                        if (expire != null)
                            expire.WarningCount = res.shelfLifeWarningCount > 0;
                    }
                }
            }
            else
            {
                // A null result or a failure only writes the message to the console; the badges
                // keep their previous state.
                Console.WriteLine(result?.Message);
            }
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        private void OnLoginOut()
        {
            // The next OnNavigatedTo will call InitStockList again.
            _isFirst = true;
        }

        /// <summary>
        /// 不需要重复加载对象
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true reuses this instance, which is what lets _isFirst and PreStockTitle
            // survive between visits.
            return true;
        }

        /// <summary>
        /// 页面离开视图前加载
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Tells other modules to reload products when stock changed during this visit;
            // OnNavigatedTo clears the flag on the next entry.
            if (InventorySingleton.Instance.IsChangeInventory)
            {
                _eventAggregator.GetEvent<RefreshProductEvent>().Publish("库存变动");
            }
            // true means leaving the module, so a pending order may still be prompted for, but no
            // in-module page switch is done when nothing is pending.
            CheckHangOrder(true);
            // Paired with the Subscribe in OnNavigatedTo, so warning refresh events are handled
            // only while this module is shown.
            _eventAggregator.GetEvent<UpdateWarnCountEvent>().Unsubscribe(GetWarning);
            // Passes the navigated-from notification on to the child page in the "Stock" region.
            _regionManager.Regions["Stock"].OnChildNavigatedFrom();
        }

        /// <summary>
        /// 页面加载时触发
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            //数据初始化
            if (_isFirst)
            {
                // First visit or after logout: the menu is built and the first permitted page is
                // opened.
                InitStockList();
            }
            //画面展示
            else
            {
                // Later visits keep the existing menu and re-notify the currently shown child
                // page.
                _regionManager.Regions["Stock"].OnChildNavigatedTo("Stock");
            }
            // Cleared after both branches, so only the next logout sets it again.
            _isFirst = false;
            // Subscribing on each entry is balanced by the unsubscribe on leaving.
            _eventAggregator.GetEvent<UpdateWarnCountEvent>().Subscribe(GetWarning);
            InventorySingleton.Instance.IsChangeInventory = false;
        }
    }
}
