/*
 * Builds the left-bar category menu for the cashier screen and routes clicks on it to navigation.
 * The constructor creates one command per menu type. It then copies the left bar view model's menu
 * list and gives each entry an image and a command by its type. It also flags TakingOrder and
 * Member entries whose function code has expired or is about to. On the PosPro channel an extra
 * DraveRio entry is appended, and the finished list is exposed both as Menus and as a view grouped
 * by GroupName.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Interface;
using Cashier.Common.Model;
using Cashier.Core.Event;
using Cashier.Infrastructure.Model;
using Cashier.Main.Business.Model;
using Cashier.Main.Business.DraveRio;
using Infrastructure.Enums;
using Prism.Commands;
using Prism.Events;
using Shared.Language.Strings;

namespace Cashier.Main.ViewModels.NavigationBar;

/// <summary>
/// Menu items are built only once, from the constructor, so later changes to GlobalData or to the
/// source menus are not reflected here.
/// </summary>
public class CategoryMenuViewModel : MiveDorViewModelBase
{
    #region data

    /// <summary>
    /// Default collection view over Menus, carrying the single GroupName grouping set in LoadEvent.
    /// </summary>
    private ICollectionView _menuView;
    private ObservableCollection<MenuModel> _menus;
    private ICommand _changeMenuCommand;
    private readonly IEventAggregator _eventAggregator;
    private readonly MainLeftBarViewModel _mainLeftBarViewModel;
    private readonly ILeftNavigation _leftNavigation;

    #endregion

    /// <summary>
    /// Every MenuModel command below ignores its argument; each handler picks its destination by a
    /// fixed menu type.
    /// </summary>
    public DelegateCommand<MenuModel> CashierCmd { get; }

    public DelegateCommand<MenuModel> TakingOrderCmd { get; }
    
    public DelegateCommand<MenuModel> OrderCmd { get; }

    public DelegateCommand<MenuModel> StatisticsCmd { get; }
    
    public DelegateCommand<MenuModel> MemberCmd { get; }
    
    public DelegateCommand<MenuModel> ChangeShiftCmd { get; }
    
    public DelegateCommand<MenuModel> SettingCmd { get; }
    
    public DelegateCommand<MenuModel> GoodsCmd { get; }
    
    public DelegateCommand<MenuModel> InventoryCmd { get; }
    
    public DelegateCommand<MenuModel> DraveRioCmd { get; }

    public ICollectionView MenuView
    {
        get => _menuView;
        set
        {
            // Comparing with Equals skips the notification when the same instance is assigned
            // again, so no PropertyChanged is raised for it.
            if (Equals(_menuView, value))
            {
                return;
            }

            _menuView = value;
            OnPropertyChanged(() => MenuView);
        }
    }

    public ObservableCollection<MenuModel> Menus
    {
        get => _menus;
        set
        {
            if (Equals(_menus, value))
            {
                return;
            }

            _menus = value;
            OnPropertyChanged(() => Menus);
        }
    }

    public ICommand ChangeMenuCommand
    {
        get => _changeMenuCommand;
        private set
        {
            if (Equals(_changeMenuCommand, value))
            {
                return;
            }

            _changeMenuCommand = value;
            OnPropertyChanged(() => ChangeMenuCommand);
        }
    }


    #region init data

    public CategoryMenuViewModel(ILeftNavigation leftNavigation, MainLeftBarViewModel mainLeftBarViewModel, IEventAggregator eaAggregator) : base(
        null)
    {
        _leftNavigation = leftNavigation;
        _eventAggregator = eaAggregator;
        _mainLeftBarViewModel = mainLeftBarViewModel;
        CashierCmd = new DelegateCommand<MenuModel>(Cashier);
        TakingOrderCmd = new DelegateCommand<MenuModel>(TakingOrder);
        OrderCmd = new DelegateCommand<MenuModel>(Order);
        StatisticsCmd = new DelegateCommand<MenuModel>(Statistics);
        MemberCmd = new DelegateCommand<MenuModel>(Member);
        ChangeShiftCmd = new DelegateCommand<MenuModel>(ChangeShift);
        SettingCmd = new DelegateCommand<MenuModel>(Setting);
        GoodsCmd = new DelegateCommand<MenuModel>(Goods);
        InventoryCmd = new DelegateCommand<MenuModel>(Inventory);
        DraveRioCmd = new DelegateCommand<MenuModel>(DraveRio);
        // Unlike the per-menu commands, this one takes no parameter.
        ChangeMenuCommand = new DelegateCommand(ChangeMenuCommandMethod);
        // Must run after the commands above are created, because LoadEvent copies their references
        // onto each menu; called earlier, every entry would receive a null Command.
        LoadEvent();
    }
    
    #endregion

    #region event

    private void LoadEvent()
    {
        // The entries edited below belong to the list returned by DeepClone, not to
        // _mainLeftBarViewModel.Menus itself, and that list becomes this view model's Menus.
        var menus = _mainLeftBarViewModel.Menus.DeepClone();

        foreach (var menu in menus)
        {
            switch (menu.Type)
            {
                case MenuType.Cashier:
                        menu.NomalImageSource = $"pack://application:,,,/Cashier;component/Images/Menu/MenuCashier.png";
                        menu.Command = CashierCmd;
                        break;
                case MenuType.TakingOrder:
                        menu.NomalImageSource = $"pack://application:,,,/Cashier;component/images/接单@2x.png";
                        menu.Command = TakingOrderCmd;
                        break;
                case MenuType.Order:
                        menu.NomalImageSource = $"pack://application:,,,/Cashier;component/Images/Menu/MenuOrder.png";
                        menu.Command = OrderCmd;
                        break;
                case MenuType.Goods:
                        menu.NomalImageSource = $"pack://application:,,,/Cashier;component/Images/Menu/MenuGoods.png";
                        menu.Command = GoodsCmd;
                        break;
                case MenuType.Member:
                        menu.NomalImageSource = $"pack://application:,,,/Cashier;component/Images/Menu/MenuMember.png";
                        menu.Command = MemberCmd;
                        break;
                case MenuType.ChangeShift:
                        menu.NomalImageSource = $"pack://application:,,,/Cashier;component/Images/Menu/MenuChangeShift.png";
                        menu.Command = ChangeShiftCmd;
                        break;
                case MenuType.Setting:
                        menu.NomalImageSource = $"pack://application:,,,/Cashier;component/Images/Menu/MenuSetting.png";
                        menu.Command = SettingCmd;
                        break;
                case MenuType.Statistics:
                        menu.NomalImageSource = $"pack://application:,,,/Cashier;component/Images/Menu/MenuReport.png";
                        menu.Command = StatisticsCmd;
                        break;
                case MenuType.Inventory:
                        menu.NomalImageSource = $"pack://application:,,,/Cashier;component/Images/Menu/MenuInventory.png";
                        menu.Command = InventoryCmd;
                        break;
                // Types without a case here get no command and keep whatever image source they
                // already had.
                default:
                        menu.Command = null;
                        break;
            }
            // Runs for every entry, but only TakingOrder and Member entries can be changed by it.
            CheckSmCodeExpireDate(menu);
        }

        #region  菜单扩展
        
        // Only the PosPro channel gets the extra entry; on other channels Menus holds no DraveRio
        // item, and the DraveRio handler finds nothing to mark checked.
        if(GlobalData.Instance.CurAppType == AppChannelType.PosPro)
        {
            var draveRioMenu = new MenuModel();
            var level = DraveRioManager.Instance.Level; //小蓝等级
            draveRioMenu.TitleName = MenuType.DraveRio.GetDescription();
            draveRioMenu.Type = MenuType.DraveRio;
            // Takes its group from the first entry so it is shown in that group; this needs menus
            // to hold at least one item, since indexing an empty list throws.
            draveRioMenu.GroupName = menus[0].GroupName;
            // The current level is inserted into the file name, so each possible level value needs
            // its own image resource in that folder.
            draveRioMenu.NomalImageSource = $"pack://application:,,,/Cashier;component/Images/DraveRio/Menu/小蓝L{level}-零售-HI气泡.png";
            draveRioMenu.Command = DraveRioCmd;
            menus.Add(draveRioMenu);
        }
        #endregion

        
        // Menus must be set before the view is made, because the view is taken from the Menus
        // property.
        Menus = menus;
        MenuView = CollectionViewSource.GetDefaultView(Menus);
        // Clearing before adding leaves exactly one grouping level even if the view already held
        // group descriptions.
        MenuView.GroupDescriptions.Clear();
        MenuView.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
    }

    /// <summary>
    /// 小蓝
    /// </summary>
    /// <param name="model"></param>
    private void DraveRio(MenuModel model)
    {
        // Opens through the left bar view model with argument 0 rather than through
        // _leftNavigation, then marks the DraveRio entry checked. When the entry was never added,
        // FirstOrDefault returns null and only the open call has an effect.
        _mainLeftBarViewModel.OpenDraveRio(0);
        var draveRioMenu = Menus.FirstOrDefault(m => m.Type ==  MenuType.DraveRio);
        if (draveRioMenu != null)
        {
            draveRioMenu.IsChecked = true;
        }
    }

    /// <summary>
    /// 收银菜单
    /// </summary>
    /// <param name="menu"></param>
    private void Cashier(MenuModel menu)
    {
        // The target is fixed for this handler, whatever menu is passed in.
        _leftNavigation.NavatagionTo(MenuType.Cashier);
    }

    private void TakingOrder(MenuModel menu)
    {
        _leftNavigation.NavatagionTo(MenuType.TakingOrder);
    }

    /// <summary>
    /// 订单菜单
    /// </summary>
    /// <param name="menu"></param>
    private void Order(MenuModel menu)
    {
        _leftNavigation.NavatagionTo(MenuType.Order);
    }

    /// <summary>
    /// 统计菜单
    /// </summary>
    /// <param name="menu"></param>
    private void Statistics(MenuModel menu)
    {
        _leftNavigation.NavatagionTo(MenuType.Statistics);
    }

    /// <summary>
    /// 会员
    /// </summary>
    /// <param name="menu"></param>
    private void Member(MenuModel menu)
    {
        _leftNavigation.NavatagionTo(MenuType.Member);
    }

    private void ChangeShift(MenuModel menu)
    {
        _leftNavigation.NavatagionTo(MenuType.ChangeShift);
    }

    /// <summary>
    /// 商品菜单
    /// </summary>
    /// <param name="menu"></param>
    private void Goods(MenuModel menu)
    {
        _leftNavigation.NavatagionTo(MenuType.Goods);
    }
    
    /// <summary>
    /// 盘点
    /// </summary>
    /// <param name="menu"></param>
    private void Inventory(MenuModel menu)
    {
        _leftNavigation.NavatagionTo(MenuType.Inventory);
    }

    /// <summary>
    /// 设置菜单
    /// </summary>
    /// <param name="menu"></param>
    private void Setting(MenuModel menu)
    {
        _leftNavigation.NavatagionTo(MenuType.Setting);
    }

    /// <summary>
    /// 切换菜单
    /// </summary>
    private void ChangeMenuCommandMethod()
    {
        // The HideLeftNav message with false is published synchronously, before the queued work
        // below.
        _eventAggregator.GetEvent<HideLeftNavMessageEvent>().Publish(new MessageBase(MessageOpType.HideLeftNav, false));
        // BeginInvoke returns at once. At SystemIdle priority the queued publish runs only after
        // the dispatcher has processed its higher-priority pending work.
        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            // Sends Pos.Instance.Data.ProductShowInfo as it is when the queued action runs, not as
            // it was when the command fired.
            _eventAggregator.GetEvent<ProductShowConfigChangedEvent>().Publish(Pos.Instance.Data.ProductShowInfo);
        }), DispatcherPriority.SystemIdle);
    }

    #endregion

    /// <summary>
    /// Sets expiry flags on one menu entry from the function code list held in GlobalData.
    /// </summary>
    private void CheckSmCodeExpireDate(MenuModel menu)
    {
        // With a null or empty list nothing is checked, and the entry's flags stay as they came.
        if(GlobalData.FunctionCodeInfoList != null && GlobalData.FunctionCodeInfoList.Any())
        {
            FunctionCodeInfo codeInfo = null;
            // Only two types map to function codes: TakingOrder to ProductService and Member to
            // ShopMember. Any other type leaves codeInfo null. Codes are matched by the enum name
            // as a string, and the first match wins.
            switch (menu.Type)
            {
                case MenuType.TakingOrder:
                    codeInfo = GlobalData.FunctionCodeInfoList.FirstOrDefault(f => f.functionCode == FunctionCodeType.ProductService.ToString());
                    break;
                case MenuType.Member:
                    codeInfo = GlobalData.FunctionCodeInfoList.FirstOrDefault(f => f.functionCode == FunctionCodeType.ShopMember.ToString());
                    break;
            }

            if (codeInfo != null)
            {
                ActivationStatus activationStatus = DateTimeUtilsHelper.GetActivationStatus(codeInfo.expirationTime);

                // Expired shows the tip and sets IsExpire. ExpiringSoon7Day shows the tip but
                // clears IsExpire. Any other status leaves all three fields untouched, so flags
                // the entry already carried remain.
                if (activationStatus == ActivationStatus.Expired)
                {
                    menu.IsShowExpireTip = true;
                    menu.IsExpire = true;
                    menu.ExpireTipText = Strings.已过期;
                }
                else if (activationStatus == ActivationStatus.ExpiringSoon7Day)
                {
                    menu.IsShowExpireTip = true;
                    menu.IsExpire = false;
                    menu.ExpireTipText = Strings.即将过期;
                }
            }
        }
    }
}
