/*
 * Backs the settings screen: a left menu whose checked entry picks, after a per-user menu
 * permission check, which view is loaded into the right-hand region, plus the bound state and
 * commands of several settings sub-pages (product display, secondary screen, payment parameters,
 * password change, cash box, card reader, customer display and category visibility). Menu state
 * lives in SettingsList, _lastChecked and _lastValidSelectedIndex, which ChangeViewMethod,
 * NavigateToAppropriateView, TryNavigateToView and OnNavigatedTo read and update together. Most
 * settings are kept as JSON in key/value rows of dictionary_table or go through setting services,
 * and a save shows a toast and may publish events or push values into a runtime singleton.
 * LoadProductShow, LoadViceScreenSettingInfo, QueryCashBoxConfig, InitCard, BindCardReader,
 * SetCustomerShowInfo and LoadCategory are not called by the constructor, so the properties they
 * fill stay empty until something calls them.
 */
using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Cashier.Core.Event;
using Cashier.Device.CardReader;
using Cashier.Device.CustomerShow;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model;
using Cashier.Infrastructure.Security;
using Cashier.Interfaces;
using Cashier.Main.Business.DownData;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.NFC;
using Cashier.Main.Views;
using Cashier.Model;
using Cashier.Model.CategoryModel;
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;
using Cashier.Model.RequestParam.Login;
using Cashier.Service;
using Cashier.Service.Interface;
using Cashier.Service.Peripheral.Scale;
using Cashier.Service.Sys;
using Cashier.Service.Sys.Setting;
using Cashier.UI.Controls;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using HandyControl.Controls;
using Infrastructure.DTO.Category;
using Infrastructure.Product;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Scales.Share.Interface;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using Point = System.Windows.Point;
using LabelTemplateView = Printer.Main.Views.Template.LabelTemplateView;
using TemplateView = Printer.Main.Views.Template.TemplateView;
using Toast = Cashier.UIPro.Prompt.Toast;

namespace Cashier.Main.ViewModels
{ 
    /// <summary>
    /// View model for the settings page. It works as a Prism navigation target (INavigationAware)
    /// and can veto leaving the page (IPreValidateExit). The constructor builds the menu and the
    /// cash box and payment state. Further state is loaded on demand by the public Load, Query,
    /// Set, Bind and Init methods.
    /// </summary>
    public class SettingViewModel : MiveDorViewModelBase, INavigationAware, IPreValidateExit
    {
        #region 私有字段
        private readonly IEventAggregator _eventAggregator;

        private readonly IContainerProvider _containerProvider;

        /// <summary>
        /// Menu entry last confirmed by SetChecked. RollbackChecked restores the check marks to
        /// this entry after a denied selection. It stays null until the first successful selection,
        /// and while it is null a rollback does nothing.
        /// </summary>
        private QueryReportModel _lastChecked;

        /// <summary>
        /// Printer module service used to list the printers that can open a cash box, read and
        /// update the selected one, and send the open-cash command.
        /// </summary>
        private readonly global::Printer.Core.Interface.IPrinterModulsService _printerModulsService;

        /// <summary>
        /// Source of the sorted top-level product categories that LoadCategory turns into check
        /// boxes.
        /// </summary>
        private readonly global::Infrastructure.Product.IProductCategoryService _productCategoryService;
        #endregion
        #region 初始化
        /// <summary>
        /// Built once and cached in _subTitleBarCloseCommand. The event aggregator is resolved from
        /// the container each time the command runs, and the command publishes
        /// UnLoadSubContentEvent to close the sub content.
        /// </summary>
        public DelegateCommand SubTitleBarCloseCommand => _subTitleBarCloseCommand ?? (_subTitleBarCloseCommand = new DelegateCommand(() => { _containerProvider.Resolve<IEventAggregator>().GetEvent<UnLoadSubContentEvent>().Publish(); }));
        /// <summary>
        /// Unlike SubTitleBarCloseCommand, this getter builds a new DelegateCommand on every read.
        /// HideSecondView and SaveClientShowInfo execute it to close the current sub content.
        /// </summary>
        public DelegateCommand ReturnCommand => new DelegateCommand(() => { _containerProvider.Resolve<IEventAggregator>().GetEvent<UnLoadSubContentEvent>().Publish(); });
        public DelegateCommand ChangeViewCommand => _changeViewCommand ?? (_changeViewCommand = new DelegateCommand(ChangeViewMethod));
        public ObservableCollection<QueryReportModel> SettingsList
        {
            get { return _settingsList; }
            set
            {
                if (Equals(_settingsList, value))
                {
                    return;
                }

                _settingsList = value;
                // Raising ChangeViewCommand as well makes bindings that use this command read the
                // property again after the list instance is replaced.
                RaisePropertyChanged(nameof(ChangeViewCommand));
                RaisePropertyChanged(nameof(SettingsList));
            }
        }
        public bool IsCashierSetting
        {
            get { return _isCashierSetting; }
            set
            {
                if (_isCashierSetting == value)
                {
                    return;
                }

                SetProperty(ref _isCashierSetting, value);
            }
        }
        /// <summary>
        /// These services are created with new rather than resolved from the container, so each
        /// view model gets its own instances.
        /// </summary>
        private readonly ProductSettingService _productSettingService = new ProductSettingService();
        private readonly PosSettingService _posSettingService = new PosSettingService();
        private readonly ScaleService _scaleService = new ScaleService();


        // 存储菜单项与按钮key的键值对
        private Dictionary<string, MenuAuthKey> menuDic = new Dictionary<string, MenuAuthKey>();

        /// <summary>
        /// Order matters here: the payment config and cash box options are loaded before the menu
        /// list, and the menu list is built before the permission map. The ToNavigateUnit
        /// subscription is added last, so a published event can only reach this instance once
        /// SettingsList exists.
        /// </summary>
        public SettingViewModel(IContainerProvider containerProvider, IEventAggregator eventAggregator, IRegionManager regionManager, NavManager navManager,
            global::Printer.Core.Interface.IPrinterModulsService printerModulsService, global::Infrastructure.Product.IProductCategoryService productCategoryService) : base(regionManager)
        {
            _printerModulsService = printerModulsService;
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _regionManager = regionManager;
            _navManager = navManager;
            _productCategoryService = productCategoryService;

            InitCommand();

            InitPayParam();
            InitCashBoxConfigInfo();
            IsShowSecondCategory = _productSettingService.IsSecondCategoryHide();
            // CardReadBrand holds the enum member names as strings. The saved card reader brand is
            // therefore a name, and BindCardReader defaults to the first name.
            CardReadBrand = Enum.GetNames(typeof(CardReadBrandEnum));
            IsHideReadCard = Visibility.Collapsed;
            InitSettingsList();
            InitMenuDic();

            // 监听菜单导航事件
            _eventAggregator.GetEvent<ToNavigateUnit>().Subscribe(OnToNavigateUnit);

        }

        /// <summary>
        /// Handler for ToNavigateUnit. It selects the cashier settings entry, navigates there,
        /// scrolls the cashier settings view down and shows its unit tip. It is async void, so the
        /// caller does not wait for the tip to close, and exceptions are not returned to the
        /// publisher.
        /// </summary>
        private async void OnToNavigateUnit()
        {
            if (SettingsList == null) return;

            // Position 0 always holds the Index 0 entry, because InitSettingsList only ever
            // removes position 1. Checking it and calling ChangeViewMethod goes through the same
            // permission check as a click.
            SettingsList[0].Check = true;
            ChangeViewMethod();

            // The view is looked up by region name after navigation. If no CashierSettingView is
            // in that region, for example when permission was denied, the method stops here.
            CashierSettingView view = (this.GetView<CashierSettingView>("CashierSettingsRight"));
            if (view == null) return;
            view.SettingScroll.ScrollToTop();
            // Scrolling to the top first and then to a fixed vertical offset of 400 places the
            // area next to the unit tip in sight.
            view.SettingScroll.ScrollToVerticalOffset(400);
            var vm = view.DataContext as CashierSettingViewModel;
            vm.UnitTipIsOpen = true;
            // The tip stays open for 5000 ms (five seconds) and is then closed on the same view
            // model instance.
            await Task.Delay(5000);
            vm.UnitTipIsOpen = false;
        }

        /// <summary>
        /// 初始化设置列表
        /// </summary>
        private void InitSettingsList()
        {
            // Index is the view id that ChangeViewMethod and TryNavigateToView switch on; it is
            // not the list position. The display order is Index 0, 4, 1, 2, 3, so the business
            // settings entry (Index 4) sits at position 1.
            SettingsList = new ObservableCollection<QueryReportModel>
            {
                new QueryReportModel {Index = 0, Name = "收银设置", Check = false},
                new QueryReportModel {Index = 4, Name = "经营设置", Check = false},
                new QueryReportModel {Index = 1, Name = "票据模版", Check = false},
                new QueryReportModel {Index = 2, Name = "设备管理", Check = false},
                new QueryReportModel {Index = 3, Name = "其他应用", Check = false},
            };

            if (LocalizationHelper.ReturnFormat() != "zh-CN")
            {
                // RemoveAt(1) drops the entry at position 1, which is the Index 4 entry. This
                // leaves positions 0 to 3 holding Index 0, 1, 2, 3 for any culture other than
                // zh-CN.
                SettingsList.RemoveAt(1); //移出经营
            }
        }

        /// <summary>
        /// 设置选中状态
        /// </summary>
        private void SetChecked(QueryReportModel target)
        {
            // Leaves exactly one entry checked when the target is in the list. If target is not in
            // the list, every entry is unchecked but _lastChecked still takes the target.
            foreach (var item in SettingsList)
            {
                item.Check = (item == target); // 只有目标项为true，其他都为false
            }
            _lastChecked = target;
        }

        /// <summary>
        /// 回退到上一个选中状态
        /// </summary>
        private void RollbackChecked()
        {
            // Runs after a denied selection so that the clicked entry loses its check mark before
            // NavigateToAppropriateView picks a view. With no earlier selection the clicked entry
            // stays checked.
            if (_lastChecked == null) return;

            foreach (var item in SettingsList)
            {
                // 恢复之前已选中的项
                item.Check = (item == _lastChecked);
            }
        }
        // 存储上一个有效的选中索引
        private int? _lastValidSelectedIndex;
        /// <summary>
        /// 初始化菜单权限映射
        /// </summary>
        private void InitMenuDic()
        {
            // Dictionary.Add throws on a duplicate key, so this must run only once; the
            // constructor is its only caller here. OnNavigatedTo walks these pairs and compares
            // each key with the Name of a SettingsList entry, so a key only takes effect when it
            // equals an entry's Name exactly.
            menuDic.Add("收银设置", MenuAuthKey.settings_cashier);
            if (LocalizationHelper.ReturnFormat() != "zh-CN")
            {
                menuDic.Add("经营设置", MenuAuthKey.settings_business);
            }

            menuDic.Add("票据打印", MenuAuthKey.settings_receipt);
            menuDic.Add("硬件设置", MenuAuthKey.settings_printer);
            menuDic.Add("其他应用", MenuAuthKey.settings_other);
        }

        public void ChangeViewMethod()
        {
            // Reset before the switch so that only a successful Index 0 selection sets it to true
            // again. A denied or unmatched selection leaves it false unless the fallback
            // navigation lands on Index 0.
            IsCashierSetting = false;

            // Uses the first checked entry. SetChecked keeps at most one entry checked, but a
            // click from the view can check another entry before this method runs.
            var selectedMenu = SettingsList.FirstOrDefault(p => p.Check);

            if (selectedMenu == null) return;
            // The switch is on Index, not position. Example: the user clicks the entry at position
            // 2 (Index 1, the ticket template entry) and holds settings_receipt.
            // TicketPrintSettingView is loaded into SettingsRight, that entry becomes the only
            // checked one, and _lastValidSelectedIndex becomes 1.
            switch (selectedMenu.Index)
            {
                case 0:
                    // On denial the check marks go back to the last confirmed entry, and
                    // NavigateToAppropriateView then loads a view the user is allowed to see. The
                    // return skips SetChecked and the index update for the denied entry.
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.settings_cashier))
                    {
                        RollbackChecked();
                        NavigateToAppropriateView(); return;
                    }

                    IsCashierSetting = true;
                    // Only the cashier settings view uses the CashierSettingsRight region; every
                    // other entry uses SettingsRight. IsCashierSetting is set to true just for
                    // this case.
                    _navManager.RequestNavigate<CashierSettingView>("CashierSettingsRight");
                    SetChecked(selectedMenu);
                    // Recorded so that NavigateToAppropriateView can return to this entry after a
                    // later denied selection.
                    _lastValidSelectedIndex = selectedMenu.Index;
                    break;
                case 1:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.settings_receipt))
                    {
                        RollbackChecked();
                        NavigateToAppropriateView(); return;
                    }

                    // 票据打印
                    _navManager.RequestNavigate<TicketPrintSettingView>("SettingsRight");
                    SetChecked(selectedMenu);
                    _lastValidSelectedIndex = selectedMenu.Index;
                    break;
                case 2:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.settings_printer))
                    {
                        RollbackChecked();
                        NavigateToAppropriateView(); return;
                    }
                    _navManager.RequestNavigate<HardwareSettingView>("SettingsRight");
                    SetChecked(selectedMenu);
                    _lastValidSelectedIndex = selectedMenu.Index;
                    break;
                case 3:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.settings_other))
                    {
                        RollbackChecked();
                        NavigateToAppropriateView(); return;
                    }
                    _navManager.RequestNavigate<OtherSettingView>("SettingsRight");
                    SetChecked(selectedMenu);
                    _lastValidSelectedIndex = selectedMenu.Index;
                    break; 
                case 4:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.settings_business))
                    {
                        RollbackChecked();
                        NavigateToAppropriateView(); return;
                    }
                    _navManager.RequestNavigate<OperationSettingView>("SettingsRight");
                    SetChecked(selectedMenu);
                    _lastValidSelectedIndex = selectedMenu.Index;
                    break;
            }
        }

        /// <summary>
        /// First tries the entry recorded in _lastValidSelectedIndex. If that entry is gone or no
        /// longer permitted, it walks SettingsList in ascending Index order. TryNavigateToView both
        /// checks permission and navigates, and FirstOrDefault stops at the first success, so only
        /// one navigation happens. Example: Index 0 denied and Index 1 allowed gives
        /// TicketPrintSettingView. If nothing is permitted, no navigation happens and the check
        /// marks stay as RollbackChecked left them.
        /// </summary>
        private void NavigateToAppropriateView()
        {
            // 优先尝试返回到上一次选中的索引对应的视图
            if (_lastValidSelectedIndex.HasValue)
            {
                // Looks the entry up by Index rather than position, because after the non zh-CN
                // removal positions and Index values differ.
                var previousMenu = SettingsList.FirstOrDefault(m => m.Index == _lastValidSelectedIndex.Value);
                if (previousMenu != null && TryNavigateToView(previousMenu))
                {
                    SetChecked(previousMenu);
                    return;
                }
            }

            // 如果上一次索引视图不可用，或者没有有效的上一次索引，则尝试查找下一个可用视图
            var fallbackMenu = SettingsList.OrderBy(m => m.Index).FirstOrDefault(menu => TryNavigateToView(menu));
            if (fallbackMenu != null)
            {
                SetChecked(fallbackMenu);
                _lastValidSelectedIndex = fallbackMenu.Index; // 更新上一次有效的索引
            }
        }

        /// <summary>
        /// Same mapping from Index to permission key, view and region as ChangeViewMethod, but
        /// without touching the check marks. It returns true only when the user holds the
        /// permission and navigation was requested. A null entry or an Index outside 0 to 4 returns
        /// false.
        /// </summary>
        private bool TryNavigateToView(QueryReportModel menuItem)
        {
            if (menuItem == null) return false;

            bool navigated = false;
            switch (menuItem.Index)
            {
                case 0:
                    navigated = PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.settings_cashier);
                    if (navigated)
                    {
                        // Mirrors ChangeViewMethod so that a fallback onto the cashier entry also
                        // marks IsCashierSetting true.
                        IsCashierSetting = true;
                        _navManager.RequestNavigate<CashierSettingView>("CashierSettingsRight");
                    }
                    break;
                case 1:
                    navigated = PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.settings_receipt);
                    if (navigated)
                    {
                        _navManager.RequestNavigate<TicketPrintSettingView>("SettingsRight");
                    }
                    break;
                case 2:
                    navigated = PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.settings_printer);
                    if (navigated)
                    {
                        _navManager.RequestNavigate<HardwareSettingView>("SettingsRight");
                    }
                    break;
                case 3:
                    navigated = PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.settings_other);
                    if (navigated)
                    {
                        _navManager.RequestNavigate<OtherSettingView>("SettingsRight");
                    }
                    break;
                case 4:
                    navigated = PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.settings_business);
                    if (navigated)
                    {
                        _navManager.RequestNavigate<OperationSettingView>("SettingsRight");
                    }
                    break;
            }
            return navigated;
        }
        #endregion

        #region 商品显示设置
        /// <summary>
        /// These expression-bodied commands create a new DelegateCommand each time they are read.
        /// Raising PropertyChanged for them, as the productShowInfo setter does, makes bound
        /// controls fetch a fresh instance.
        /// </summary>
        public DelegateCommand RowCountPlusCommand => new DelegateCommand(RowCountPlus);

        public DelegateCommand RowCountReduceCommand => new DelegateCommand(RowCountReduce);

        public DelegateCommand SaveProductShowInfoCommand => new DelegateCommand(SaveProductShowInfo);

        public DelegateCommand SaveProductShowInfoInDeviceClientCommand => new DelegateCommand(SaveProductShowInfoInDeviceClient);

        public DelegateCommand ShowJinPriceCheckedCommand => new DelegateCommand(ShowJinPriceChecked);
        public DelegateCommand WeighSecondDescCmd => new DelegateCommand(WeighSecondDescCmdMethod);

        private ProductShowInfo _productShowInfo;
        public DelegateCommand ToggleNFCCommand => new DelegateCommand(OnToggleNFC);

        /// <summary>
        /// Replacing the settings object raises change notices for the dependent commands and for
        /// this property. Edits to fields inside the object, such as lineCount, do not pass through
        /// this setter.
        /// </summary>
        public ProductShowInfo productShowInfo
        {
            get => _productShowInfo;
            set
            {
                if (Equals(_productShowInfo, value))
                {
                    return;
                }
                _productShowInfo = value;
                RaisePropertyChanged(nameof(RowCountPlusCommand));
                RaisePropertyChanged(nameof(RowCountReduceCommand));
                RaisePropertyChanged(nameof(SaveProductShowInfoCommand));
                RaisePropertyChanged(nameof(SaveProductShowInfoInDeviceClientCommand));
                RaisePropertyChanged(nameof(ShowJinPriceCheckedCommand));
                RaisePropertyChanged(nameof(productShowInfo));
            }
        }

        /// <summary>
        /// Public check box field that ShowJinPriceChecked reads. It must refer to a check box
        /// before that command runs with IsCheckShowWeightUnit set.
        /// </summary>
        public System.Windows.Controls.CheckBox QuantityToJin;

        /// <summary>
        /// 字体大小列表
        /// </summary>
        private List<FontWeightModel> _fontSizeList;
        public List<FontWeightModel> FontSizeList
        {
            get => _fontSizeList;
            set
            {
                if (Equals(_fontSizeList, value))
                {
                    return;
                }
                _fontSizeList = value;
                RaisePropertyChanged(nameof(FontSizeList));
            }
        }

        private FontWeightModel _selectedFontWeight;
        public FontWeightModel SelectedFontWeight
        {
            get => _selectedFontWeight;
            set
            {
                if (Equals(_selectedFontWeight, value))
                {
                    return;
                }
                _selectedFontWeight = value;
                RaisePropertyChanged(nameof(SaveProductShowInfoCommand));
                RaisePropertyChanged(nameof(SaveProductShowInfoInDeviceClientCommand));
                RaisePropertyChanged(nameof(SelectedFontWeight));
            }
        }

        /// <summary>
        /// 单位列表
        /// </summary>
        private List<WeightUnitModel> _weightUnits;

        /// <summary>
        /// 支付页面称重商品单位
        /// </summary>
        private List<WeightUnitModel> _payWeightUnits;
        public List<WeightUnitModel> WeightUnits
        {
            get => _weightUnits;
            set
            {
                if (Equals(_weightUnits, value))
                {
                    return;
                }
                _weightUnits = value;
                RaisePropertyChanged(nameof(WeightUnits));
            }
        }
        public List<WeightUnitModel> PayWeightUnits
        {
            get => _payWeightUnits;
            set
            {
                if (Equals(_payWeightUnits, value))
                {
                    return;
                }

                _payWeightUnits = value;
                RaisePropertyChanged(nameof(PayWeightUnits));
            }
        }
        private WeightUnitModel _selectedWeightUnit;
        private WeightUnitModel _selectedShowWeightUnit;
        public WeightUnitModel SelectedWeightUnit
        {
            get => _selectedWeightUnit;
            set
            {
                if (Equals(_selectedWeightUnit, value))
                {
                    return;
                }
                _selectedWeightUnit = value;
                RaisePropertyChanged(nameof(SaveProductShowInfoCommand));
                RaisePropertyChanged(nameof(SaveProductShowInfoInDeviceClientCommand));
                RaisePropertyChanged(nameof(SelectedWeightUnit));
            }
        }

        public WeightUnitModel SelectedShowWeightUnit
        {
            get => _selectedShowWeightUnit;
            set
            {
                if (Equals(_selectedShowWeightUnit, value))
                {
                    return;
                }
                _selectedShowWeightUnit = value;
                RaisePropertyChanged(nameof(SaveProductShowInfoCommand));
                RaisePropertyChanged(nameof(SaveProductShowInfoInDeviceClientCommand));
                RaisePropertyChanged(nameof(SelectedShowWeightUnit));
            }
        }


        /// <summary>
        /// Saves the product display settings, closes the sub content and notifies listeners. A
        /// line count below 2 is rejected with a toast, and nothing is saved in that case.
        /// </summary>
        private void SaveProductShowInfo()
        {
            if (productShowInfo.lineCount < 2)
            {
                ShowToast("每行最少显示两个商品");
                return;
            }
            // The three selections are copied into the settings object just before saving, so
            // changes in the combo boxes only take effect on save.
            productShowInfo.fontWeightMode = SelectedFontWeight;
            productShowInfo.weightUnit = SelectedWeightUnit;
            productShowInfo.showWeightUnit = SelectedShowWeightUnit;

            // The service writes the settings, then HideSecondView runs ReturnCommand to unload
            // the sub content. The events are published after both steps.
            _productSettingService.SaveProductShowInfo(productShowInfo);
            ShowToast("设置成功");
            HideSecondView();

            // ProductShowConfigChangedEvent carries the saved object, and RefreshProductEvent asks
            // product listeners to reload.
            _eventAggregator.GetEvent<ProductShowConfigChangedEvent>().Publish(productShowInfo);
            _eventAggregator.GetEvent<RefreshProductEvent>().Publish("设置变更");
        }

        /// <summary>
        /// Same validation and save as SaveProductShowInfo, but it neither closes the sub content
        /// nor publishes RefreshProductEvent.
        /// </summary>
        public void SaveProductShowInfoInDeviceClient()
        {
            if (productShowInfo.lineCount < 2)
            {
                ShowToast("每行最少显示两个商品");
                return;
            }
            productShowInfo.fontWeightMode = SelectedFontWeight;
            productShowInfo.weightUnit = SelectedWeightUnit;
            productShowInfo.showWeightUnit = SelectedShowWeightUnit;

            _productSettingService.SaveProductShowInfo(productShowInfo);
            ShowToast("设置成功");

            _eventAggregator.GetEvent<ProductShowConfigChangedEvent>().Publish(productShowInfo);
        }
        private void WeighSecondDescCmdMethod()
        {
            // Resolves a new WeighSecondDescView from the container and shows it as a topmost
            // dialog with a mask.
            Toast.ShowDialogTopmostMask(_containerProvider.Resolve<WeighSecondDescView>());
        }

        /// <summary>
        /// 开启/关闭NFC
        /// </summary>
        private void OnToggleNFC()
        {
            // Acts only when IsNFC is already true, which is the state after the user switches it
            // on. If LoadNFC reports failure, the flag is set back to false. Switching it off does
            // nothing here.
            if (PayParameter.IsNFC)
            {
                bool isNfcLoaded = _containerProvider.Resolve<NFCHandle>().LoadNFC();

                if (!isNfcLoaded)
                {
                    PayParameter.IsNFC = false;
                }
            }
        }
        /// <summary>
        /// 使用公斤显示价格
        /// </summary>
        private void ShowJinPriceChecked()
        {
            // Runs only when the show-weight-unit flag has just been switched on. If the
            // quantity-to-jin check box is also checked, an Ok message is shown, and a true result
            // switches the flag back off and ends the method. Otherwise a confirmation decides the
            // flag: Ok keeps it on, and Cancel or any other result turns it off.
            if (productShowInfo.IsCheckShowWeightUnit == true)
            {
                if (QuantityToJin.IsChecked == true)
                {
                    var conflictTipResult =
                        CyMessageBox.Show(
                            Strings.Common_OperateTip, "不能与称重商品数量单位公斤转市斤同时选择，请确认!",
                       CyMessageBoxButton.Ok);
                    if (conflictTipResult == true)
                    {
                        productShowInfo.IsCheckShowWeightUnit = false;
                        return;
                    }
                }
                var tipResult =
                        CyMessageBox.Show(
                            Strings.Common_OperateTip, "1、商品档案中称重商品价格必须为公斤价\r\n2、称重商品重量同时自动转为市斤重量，请确认是否继续勾选？",
                       CyMessageBoxButton.OkCancel);
                if (tipResult == true)
                {
                    productShowInfo.IsCheckShowWeightUnit = true;
                }
                else
                {
                    productShowInfo.IsCheckShowWeightUnit = false;
                }
            }
        }

        /// <summary>
        /// 加载商品显示
        /// </summary>
        public void LoadProductShow()
        {
            // Reloads the saved settings object, then builds the option lists. It picks the
            // selected items by matching FontSize and UniName values. If a saved value has no
            // match, the selection becomes null, and a later save writes that null back into the
            // settings.
            productShowInfo = _productSettingService.GetProductShowInfo();
            FontSizeList = new List<FontWeightModel>()
            {
                new FontWeightModel{ FontSize="Nomal" ,ShowName = "正常" },
                new FontWeightModel{ FontSize="Bold" ,ShowName = "加粗" },
            };
            // Matching uses the FontSize strings exactly as written, "Nomal" and "Bold".
            SelectedFontWeight = FontSizeList.FirstOrDefault(o => o.FontSize == productShowInfo.fontWeightMode.FontSize);
            //称重商品默认1斤
            PayWeightUnits = new List<WeightUnitModel>
            {
                new WeightUnitModel { UniName = "" },
                new WeightUnitModel { UniName = "斤" },
                new WeightUnitModel { UniName = "市斤" },
                new WeightUnitModel { UniName = "500g" },
            };
            //数量展示
            WeightUnits = new List<WeightUnitModel>
            {
                new WeightUnitModel { UniName = "" },
                new WeightUnitModel { UniName = "斤" },
                new WeightUnitModel { UniName = "市斤" },
                new WeightUnitModel { UniName = "500g" },
                new WeightUnitModel { UniName = "50g" },
            };
            // The quantity list has five units and the pay-page list four; only the quantity list
            // contains "50g". The empty UniName is the first option in both lists.
            SelectedWeightUnit = WeightUnits.FirstOrDefault(o => o.UniName == productShowInfo.weightUnit.UniName);
            // A saved "50g" in showWeightUnit has no match in PayWeightUnits, so
            // SelectedShowWeightUnit becomes null in that case.
            SelectedShowWeightUnit = PayWeightUnits.FirstOrDefault(o => o.UniName == productShowInfo.showWeightUnit.UniName);
        }

        /// <summary>
        /// 显示行数递减
        /// </summary>
        private void RowCountReduce()
        {
            // Keeps lineCount at 2 or more. From 2 a press does nothing, and from 5 it goes to 4.
            if (productShowInfo.lineCount > 2)
            {
                productShowInfo.lineCount--;
            }
        }

        /// <summary>
        /// 显示行数递增
        /// </summary>
        private void RowCountPlus()
        {
            // Keeps lineCount at 10 or less. From 9 a press goes to 10, and from 10 it stays at
            // 10.
            if (productShowInfo.lineCount < 10)
            {
                productShowInfo.lineCount++;
            }
        }

        #endregion
 
        #region 副屏设置

        /// <summary>
        /// 是否启用副屏
        /// </summary>
        private bool _isEnableSecondView;
        public bool IsEnableSecondView
        {
            get => _isEnableSecondView;
            set
            {
                if (_isEnableSecondView == value)
                {
                    return;
                }
                _isEnableSecondView = value;
                RaisePropertyChanged(nameof(SaveViceScreenSetCommand));
                RaisePropertyChanged(nameof(IsEnableSecondView));

                // When a scale is in use, the weight display follows this switch: enabling the
                // secondary screen also enables weight display. Without a scale, IsShowWeight is
                // left as it is.
                if (_scaleService.GetUsingScale() != null)
                {
                    IsShowWeight = value;
                }
               
            }
        }

        /// <summary>
        /// 轮播时间
        /// </summary>
        private string _shufflingTime;
        /// <summary>
        /// The rotation interval is kept as a string because it is bound to ShufflingTimes and
        /// stored as text in the secondary screen settings.
        /// </summary>
        public string ShufflingTime
        {
            get => _shufflingTime;
            set
            {
                if (string.Equals(_shufflingTime, value))
                {
                    return;
                }
                _shufflingTime = value;
                RaisePropertyChanged(nameof(SaveViceScreenSetCommand));
                RaisePropertyChanged(nameof(ShufflingTime));
            }
        }

        private bool _isShowWeight;
        public bool IsShowWeight
        {
            get => _isShowWeight;
            set
            {
                if (_isShowWeight == value)
                {
                    return;
                }

                _isShowWeight = value;
                RaisePropertyChanged(nameof(SaveViceScreenSetCommand));
                RaisePropertyChanged(nameof(IsShowWeight));

            }
        }

        private ObservableCollection<string> _shufflingTimes;
        public ObservableCollection<string> ShufflingTimes
        {
            get => _shufflingTimes;
            set
            {
                if (Equals(_shufflingTimes, value))
                {
                    return;
                }
                _shufflingTimes = value;
                RaisePropertyChanged(nameof(ShufflingTimes));
            }
        }

        /// <summary>
        /// 保存副屏设置
        /// </summary>
        public DelegateCommand SaveViceScreenSetCommand => new DelegateCommand(() =>
        {
            // The settings object built here is serialized to JSON into the viceScreen row and
            // also copied field by field into the running secondary screen manager.
            var viceScreenSet = new ViceScreenSetting
            {
                IsEnableSencondView = IsEnableSecondView,
                ShufflingTime = ShufflingTime,
                IsShowWeight = IsShowWeight
            };

            // The row is read first only to reuse its id. UpdateById then overwrites the Value of
            // that existing row.
            var sql = "select * from  dictionary_table where key='viceScreen'";
            var dal = new Data.DAL.EntityBaseDAL<dictionary_table>();
            var entity = dal.GetBySql(sql);

            var model = new dictionary_table
            {
                Key = "viceScreen",
                Value = Newtonsoft.Json.JsonConvert.SerializeObject(viceScreenSet),
                id = entity.id
            };

            // After the row is written, a toast is shown and the sub content is closed before the
            // runtime settings change.
            dal.UpdateById(model);
            ShowToast("设置成功");
            HideSecondView();

            // 实时启动：
            SecondaryScreenManager.Instance.viceScreenSetting.IsEnableSencondView = IsEnableSecondView;
            // The in-memory settings of SecondaryScreenManager are updated before StartViceScreen,
            // so the restart uses the new values without reloading from storage.
            SecondaryScreenManager.Instance.viceScreenSetting.IsShowWeight = IsShowWeight;
            SecondaryScreenManager.Instance.viceScreenSetting.ShufflingTime = ShufflingTime;
            SecondaryScreenManager.Instance.StartViceScreen();
        });

        /// <summary>
        /// 加载副屏设置
        /// </summary>
        public void LoadViceScreenSettingInfo()
        {
            // Offers the whole numbers 3 to 8 as strings, six options, because the loop stops
            // before 9.
            ShufflingTimes = new ObservableCollection<string>();
            for (int i = 3; i < 9; i++)
            {
                ShufflingTimes.Add($"{i}");
            }

            // The manager reloads its stored settings before they are copied into the bound
            // properties.
            SecondaryScreenManager.Instance.LoadViceScreenSet();

            // IsEnableSecondView is assigned before IsShowWeight. Its setter may set IsShowWeight
            // when a scale is in use, and the next assignment then replaces that with the saved
            // value.
            IsEnableSecondView = SecondaryScreenManager.Instance.viceScreenSetting.IsEnableSencondView;
            ShufflingTime = SecondaryScreenManager.Instance.viceScreenSetting.ShufflingTime;
            IsShowWeight = SecondaryScreenManager.Instance.viceScreenSetting.IsShowWeight;
        }
        #endregion

        #region 支付参数设置
        private DelegateCommand _electronicBalanceCommand;
        public DelegateCommand ElectronicBalanceCommand
        {
            get
            {
                return _electronicBalanceCommand;
            }
            set
            {
                if (Equals(_electronicBalanceCommand, value))
                {
                    return;
                }

                _electronicBalanceCommand = value;
                RaisePropertyChanged(nameof(ElectronicBalanceCommand));
            }
        }

        public DelegateCommand<string> HotKeyCommand => new DelegateCommand<string>(ShowHotKeySettingView);

        private static void ShowHotKeySettingView(string s)
        {
            // Loads the hot key settings view into OverlayRegion through the shell view model. The
            // string parameter of the command is not used.
            Pos.Instance.ShellViewModel.LoadSubContent(new MiveDorSetHotKeyView(), "OverlayRegion");
        }

        public DelegateCommand DownLoadDataCommand => new DelegateCommand(() =>
        {
            DownLoadData();
        });

        private void DownLoadData()
        {
            // The offline check runs first, then the data download starts with the two flags true
            // and false.
            _containerProvider.Resolve<IOperationCheck>().OfflineFuncCheck();
            _containerProvider.Resolve<DownData>().DownLoadData(true, false);
        }

        #region 演示模式
        /// <summary>
        /// These two flags are only held and announced here. IsPracticeModeAndCardEmpty starts as
        /// true and IsPracticeModeAndCardAny as false.
        /// </summary>
        private bool _isPracticeModeAndCardAny;

        public bool IsPracticeModeAndCardAny
        {
            get => _isPracticeModeAndCardAny;
            set
            {
                if (_isPracticeModeAndCardAny == value)
                {
                    return;
                }

                _isPracticeModeAndCardAny = value;

                RaisePropertyChanged(nameof(IsPracticeModeAndCardAny));
            }
        }

        private bool _isPracticeModeAndCardEmpty = true;

        public bool IsPracticeModeAndCardEmpty
        {
            get => _isPracticeModeAndCardEmpty;
            set
            {
                if (_isPracticeModeAndCardEmpty == value)
                {
                    return;
                }

                _isPracticeModeAndCardEmpty = value;

                RaisePropertyChanged(nameof(IsPracticeModeAndCardEmpty));
            }
        }

        #endregion

        private SaleConfig _payParameter;
        /// <summary>
        /// Payment parameters loaded from the sale config service. Replacing the object
        /// re-announces the NFC and zero-setting commands so bindings fetch them again.
        /// </summary>
        public SaleConfig PayParameter
        {
            get => _payParameter;
            set
            {
                if (Equals(_payParameter, value))
                {
                    return;
                }
                _payParameter = value;
                RaisePropertyChanged(nameof(ToggleNFCCommand));
                RaisePropertyChanged(nameof(ZeroSettingCommand));
                RaisePropertyChanged(nameof(PayParameter));
            }
        }

        private decimal _maxPrice;

        /// <summary>
        /// Copied from PayParameter.MaxPrice when payment parameters are initialised.
        /// </summary>
        public decimal MaxPrice
        {
            get => _maxPrice;
            set
            {
                if (Equals(_maxPrice, value))
                {
                    return;
                }
                _maxPrice = value;
                RaisePropertyChanged(nameof(MaxPrice));
            }
        }

        public DelegateCommand ZeroSettingCommand => new DelegateCommand(ZeroSetting);

        /// <summary>
        /// 抹零设置
        /// </summary>
        private bool zeroOpen;
        /// <summary>
        /// Net effect: IsAutoMaLing ends as the negation of zeroOpen, and zeroOpen then flips to
        /// match. Example: with zeroOpen false, IsAutoMaLing becomes true and zeroOpen becomes
        /// true. SetBoolValue syncs zeroOpen with the stored value so that the first press flips
        /// the real state.
        /// </summary>
        private void ZeroSetting()
        {
            PayParameter.IsAutoMaLing = zeroOpen;
            PayParameter.IsAutoMaLing = !zeroOpen;
            zeroOpen = !zeroOpen;
        }

        private void InitPayParam()
        {
            // The scale config service is resolved from the container and passed to GetSaleConfig
            // each time the config is loaded.
            PayParameter = _posSettingService.GetSaleConfig(_containerProvider.Resolve<IScaleConfigService>());
            MaxPrice = PayParameter.MaxPrice;
        }
        #endregion
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="pwds">
        /// 旧密码Item1
        /// 新密码Item2
        /// 确认密码Item3
        /// </param>
        public void SubmitNewPwd(Tuple<string, string, string> pwds)
        {
            // The checks run in order: old password, new password, repeated password, then
            // equality of the two new entries. The first failure shows a toast and stops, so
            // nothing is sent to the server.
            if (string.IsNullOrEmpty(pwds.Item1))
            {
                ShowToast("旧密码不能为空！");
                return;
            }

            if (pwds.Item2.IsNullOrEmpty())
            {
                ShowToast("新密码不能为空！");
                return;
            }

            if (pwds.Item3.IsNullOrEmpty())
            {
                ShowToast("请再次输入密码！");
                return;
            }

            // Compared with ordinal string equality, so case and whitespace differences count as a
            // mismatch.
            if (pwds.Item2 != pwds.Item3)
            {
                ShowToast("两次密码输入不一致！");
                return;
            }

            var _loginService = _containerProvider.Resolve<ILoginService>();
            // The request runs on a thread pool thread, so this method returns before the server
            // answers and the caller gets no result.
            Task.Run(async () =>
            {
                var request = new LoginUpdatepwdRequest();
                // Each password is hashed with Md5Util.Md5 and then RSA-encrypted with the login
                // public key as Base64. The plain text is never put in the request.
                request.oldPassword = RsaUtil.EncryptBase64(Md5Util.Md5(pwds.Item1, false), OemParameters.LOGIN_RSA_KEY);
                request.newPassword = RsaUtil.EncryptBase64(Md5Util.Md5(pwds.Item2, false), OemParameters.LOGIN_RSA_KEY);
                // The current login token is sent as the Authorization header.
                var headers = new Dictionary<string, string>
                {
                    { "Authorization", Global.UserInfo.loginToken}
                };

                var response = await _loginService.LoginUpdatepwd(request, headers);
                // On success the sub content is unloaded through the UI thread dispatcher. On
                // failure the server message is shown as a toast.
                if (response.Success)
                {
                    ShowToast("修改成功！");
                    InvocationHelper.DispatchInUiThread(() =>
                    {
                        _containerProvider.Resolve<IEventAggregator>().GetEvent<UnLoadSubContentEvent>().Publish();
                    });
                }
                else
                {
                    ShowToast(response.ReturnMsg);
                }
            });
        }

        #region 钱箱连接设置
        public void InitCommand()
        {

        }

        /// <summary>
        /// 是否隐藏 读卡器
        /// </summary>
        private Visibility _isHideReadCard;

        public Visibility IsHideReadCard
        {
            get => _isHideReadCard;
            set
            {
                if (_isHideReadCard == value)
                    return;
                _isHideReadCard = value;
                RaisePropertyChanged(nameof(IsHideReadCard));
            }
        }
        /// <summary>
        /// Reloads payment parameters from the service and aligns zeroOpen with the stored
        /// IsAutoMaLing, so that ZeroSetting flips from the real state.
        /// </summary>
        public void SetBoolValue()
        {
            PayParameter = _posSettingService.GetSaleConfig(_containerProvider.Resolve<IScaleConfigService>());
            zeroOpen = PayParameter.IsAutoMaLing;
        }

        public void SetParamKeys(string viewName)
        {
            // viewName must be the exact name of an EnumSettingType member, or a ServiceException
            // is thrown. Only the two print style members trigger navigation, and any other member
            // does nothing.
            if (!Enum.TryParse(viewName, out EnumSettingType enumSource))
            {
                throw new ServiceException("参数错误，未知的功能代码：" + viewName);
            }

            var paramData = new NavigationParameters { };
            switch (enumSource)
            {
                case EnumSettingType.PRINT_TICKETSTYLE:
                    // Both targets are navigated by view name into MainSecondRegion through the
                    // region manager, not through NavManager.
                    _regionManager.RequestNavigate("MainSecondRegion", nameof(TemplateView)); break;
                case EnumSettingType.PRINT_LABELSTYLE:
                    _regionManager.RequestNavigate("MainSecondRegion", nameof(LabelTemplateView)); break;
            }
        }

        /// <summary>
        /// 副屏隐藏
        /// </summary>
        public void HideSecondView()
        {
            // Runs ReturnCommand, which publishes UnLoadSubContentEvent.
            ReturnCommand?.Execute();
        }

        private List<string> _cashBoxConnWayList;
        /// <summary>
        /// 钱箱连接方式
        /// </summary>
        public List<string> CashBoxConnWayList
        {
            get => _cashBoxConnWayList;
            set
            {
                if (Equals(_cashBoxConnWayList, value)) return;
                _cashBoxConnWayList = value;
                RaisePropertyChanged(nameof(CashBoxConnWayList));
            }
        }

        /// <summary>
        /// Backing field of ConnPortSelected. This is the entry saved as JSON in the cashBox row
        /// and used by the cash box test.
        /// </summary>
        private CashBoxConnPort connPortSelected;


        private ObservableCollection<CashBoxConnPort> _cashBoxConnPorts = new ObservableCollection<CashBoxConnPort>();
        /// <summary>
        /// 钱箱连接方式 列表
        /// </summary>
        public ObservableCollection<CashBoxConnPort> CashBoxConnPorts
        {
            get => _cashBoxConnPorts;
            set
            {
                if (Equals(_cashBoxConnPorts, value)) return;
                _cashBoxConnPorts = value;
                RaisePropertyChanged(nameof(CashBoxConnPorts));
            }
        }

        /// <summary>
        /// Static, so its value is shared by all instances of this view model and can be read
        /// without one. The ConnWaySelected setter writes it, and the test and save log messages
        /// read it.
        /// </summary>
        public static int OpenCashBoxWay = 0;

        private ObservableCollection<string> _comPorts = new ObservableCollection<string>();

        public DelegateCommand SaveCashBoxConfigCommand => new DelegateCommand(SaveCashBoxConfig);
        public DelegateCommand TestCashBoxConnCommand => new DelegateCommand(TestCashBoxConn);
        public DelegateCommand SaveCardReaderCommand => new DelegateCommand(SaveCardReader);

        /// <summary>
        /// 可使用的端口
        /// </summary>
        public ObservableCollection<string> ComPorts
        {
            get => _comPorts;
            set
            {
                if (Equals(_comPorts, value)) return;
                _comPorts = value;
                RaisePropertyChanged(nameof(ComPorts));
            }
        }

        private string cardPortSelected;

        /// <summary>
        /// 端口配置
        /// </summary>
        public string CardPortSelected
        {
            get => cardPortSelected;
            set
            {
                if (string.Equals(cardPortSelected, value))
                {
                    return;
                }

                cardPortSelected = value;
                RaisePropertyChanged(nameof(SaveCardReaderCommand));
                RaisePropertyChanged(nameof(CardPortSelected));
            }
        }

        private Visibility comPortsVisibility = Visibility.Collapsed;
        /// <summary>
        /// 串口配置可视
        /// </summary>
        public Visibility ComPortsVisibility
        {
            get => comPortsVisibility;
            set
            {
                if (comPortsVisibility == value)
                {
                    return;
                }

                comPortsVisibility = value;
                RaisePropertyChanged(nameof(ComPortsVisibility));
            }
        }

        /// <summary>
        /// Starts at -1, which matches neither case. The first assignment of 0 or 1 therefore
        /// always runs the setter's rebuild.
        /// </summary>
        private int connWaySelected = -1;

        /// <summary>
        /// 二级菜单选择方式（如串口可选枚举）
        /// </summary>
        public int ConnWaySelected
        {
            get => connWaySelected;
            set
            {
                if (connWaySelected == value)
                {
                    return;
                }

                connWaySelected = value;
                RaisePropertyChanged(nameof(SaveCashBoxConfigCommand));
                RaisePropertyChanged(nameof(ConnWaySelected));

                // Changing the connection way rebuilds the port list from scratch. Value 0 lists
                // every printer that can open a cash box. Value 1 sends an open command to the
                // scale's cash box and adds no devices. In both cases a final entry carrying only
                // ConnWayIndex is appended.
                CashBoxConnPorts.Clear();
                // This entry has just ConnWayIndex set, so its id keeps its default value.
                // SaveCashBoxConfig treats an id of 0 as the scale path.
                var refreshShow = new CashBoxConnPort { ConnWayIndex = value };
                switch (value)
                {
                    case 0:
                        //通过打印机
                        foreach (var item in _printerModulsService.GetOpenCashAllPrinter())
                        {
                            CashBoxConnPorts.Add(new CashBoxConnPort { ShowName = item.Item1, id = item.Item2 });

                        }
                        // GlobalData.OpenCashBoxType and the static OpenCashBoxWay are both set
                        // from the chosen way here, before anything is saved.
                        GlobalData.OpenCashBoxType = 0;
                        break;
                    case 1:
                        HardwareDevice.EleScale.ScaleManager.Instance.OpenCashBox();
                        //通过电子秤
                        GlobalData.OpenCashBoxType = 1;
                        break;
                }
                OpenCashBoxWay = value;
                CashBoxConnPorts.Add(refreshShow);

                // Always selects the first entry. Example: way 1 leaves only the appended entry,
                // so that entry with ConnWayIndex 1 is selected. Way 0 with two printers selects
                // the first printer.
                ConnPortSelected = CashBoxConnPorts.FirstOrDefault();
            }
        }

        /// <summary>
        /// 端口地址列表选择
        /// </summary>
        public CashBoxConnPort ConnPortSelected
        {
            // The selected entry is what TestCashBoxConn uses, and it is serialized into the
            // cashBox row on save.
            get => connPortSelected;
            set
            {
                if (Equals(connPortSelected, value))
                {
                    return;
                }
                connPortSelected = value;
                RaisePropertyChanged(nameof(SaveCashBoxConfigCommand));
                RaisePropertyChanged(nameof(TestCashBoxConnCommand));
                RaisePropertyChanged(nameof(ConnPortSelected));
            }
        }

        /// <summary>
        /// 加载钱箱默认配置
        /// </summary>
        private void InitCashBoxConfigInfo()
        {
            // The position in this list is the connection way: 0 for the printer and 1 for the
            // scale, matching the cases in ConnWaySelected.
            CashBoxConnWayList = new List<string>();
            CashBoxConnWayList.Add("通过收银打印机连接");
            CashBoxConnWayList.Add("通过收银秤连接");
        }

        /// <summary>
        /// 查询开钱箱方式
        /// </summary>
        public void QueryCashBoxConfig()
        {
            // Restores the saved cash box choice. With a saved scale way it stops after setting
            // the way. Otherwise the printer list is rebuilt on the UI thread and the saved
            // printer from the printer service is selected. Exceptions are passed to
            // ExceptionHandler instead of reaching the caller.
            try
            {
                var sql = @"select * from dictionary_table where Key='cashBox'";
                var entityBase = new Data.DAL.EntityBaseDAL<dictionary_table>();
                var cashBoxConfig = entityBase.GetBySql(sql);


                if (cashBoxConfig != null)
                {
                    // The deserialized entry is assigned first. The next assignment of
                    // ConnWaySelected replaces that selection with the first entry of the rebuilt
                    // list whenever the way actually changes.
                    ConnPortSelected = JsonConvert.DeserializeObject<CashBoxConnPort>(cashBoxConfig.Value);
                    //先和当前ui保持一致
                    ConnWaySelected = ConnPortSelected.ConnWayIndex;
                    // For the scale way no printer list is needed, so the method ends here.
                    if (ConnWaySelected == 1)
                    {
                        return;
                    }
                }

                // The printer id is read before the dispatch. The selection below is made from
                // this value, not from the saved JSON entry.
                var selectedPrinterId = _printerModulsService.SelectedOpenPrinterId();

                InvocationHelper.DispatchInUiThread(() =>
                {
                    CashBoxConnPorts.Clear();
                    foreach (var item in _printerModulsService.GetOpenCashAllPrinter())
                    {
                        CashBoxConnPorts.Add(new CashBoxConnPort { ShowName = item.Item1, id = item.Item2 });
                    }
                    if (selectedPrinterId.HasValue)
                    {
                        // Falls back to the first printer when the saved id is no longer in the
                        // list. With no saved id, no selection is made here.
                        ConnPortSelected = CashBoxConnPorts.FirstOrDefault(t => t.id == selectedPrinterId.Value);
                        ConnPortSelected ??= CashBoxConnPorts.FirstOrDefault();
                    }

                    // When the way was not already 0, for example the initial -1 with no saved
                    // row, this runs the setter. The setter rebuilds the list again and selects
                    // its first entry, replacing the selection made above.
                    ConnWaySelected = 0;
                });
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, "加载钱箱配置报错");
            }
        }

        /// <summary>
        /// 测试开钱箱
        /// </summary>
        private void TestCashBoxConn()
        {
            // Nothing is sent when nothing is selected. The device is picked by the ConnWayIndex
            // of the selected entry, and printer entries built from the printer list keep the
            // default index 0.
            if (ConnPortSelected == null) return;

            switch (ConnPortSelected.ConnWayIndex)
            {
                case 0:
                    _printerModulsService.OpenCash(ConnPortSelected.id);
                    break;
                case 1:
                    HardwareDevice.EleScale.ScaleManager.Instance.OpenCashBox();
                    break;
            }

            // The log message reports the static OpenCashBoxWay rather than the way of the entry
            // that was just tested.
            _logger.Info($"测试开钱箱完成:{OpenCashBoxWay}");
            Toast.Show("已发送了开钱箱指令");
        }

        /// <summary>
        /// 保存钱箱配置
        /// </summary>
        private void SaveCashBoxConfig()
        {
            // A non-zero id means a printer was chosen. An id of 0 is accepted only while the
            // scale way is selected. Any other case shows a toast and saves nothing.
            if (ConnPortSelected == null)
            {
                Toast.Show("请选择正确的设备");
                return;
            }
            if (ConnPortSelected.id != 0)
            {
                GlobalData.OpenCashBoxType = 0;
                _printerModulsService.UpdateOpenPrinter(ConnPortSelected.id);
            }
            else
            {
                //通过电子秤
                if (ConnWaySelected == 1)
                {
                    // Chosen only when the entry has no printer id and the scale way is active.
                    GlobalData.OpenCashBoxType = 1;
                }
                else
                {
                    Toast.Show("请选则正确的设备"); return;
                }
            }
            // The JSON of the selected entry is inserted or updated only after the checks above
            // pass.
            SaveOpenCashBox();

            // The log text is chosen from the static OpenCashBoxWay: 0 means printer, and any
            // other value means scale.
            var content = OpenCashBoxWay == 0 ? "通过打印机连接" : "通过秤连接";

            _logger.Debug($"设置开钱箱方式完成，钱箱打开方式：{content}");
            ShowToast("设置成功");

        }

        private void SaveOpenCashBox()
        {
            var sql = @"select * from dictionary_table where Key='cashBox'";
            var entityBase = new Data.DAL.EntityBaseDAL<dictionary_table>();
            var cashBoxConfig = entityBase.GetBySql(sql);

            var jsonConnPort = JsonConvert.SerializeObject(ConnPortSelected);
            // Inserts a new cashBox row with a fresh id from IdWorker when none exists. Otherwise
            // it updates the Value of the existing row.
            if (cashBoxConfig == null)
            {
                var model = new dictionary_table
                {
                    id = IdWorker.Instance.nextId(),
                    Key = "cashBox",
                    Value = jsonConnPort
                };
                entityBase.Insert(model);
                return;
            }
            cashBoxConfig.Value = jsonConnPort;
            entityBase.UpdateById(cashBoxConfig);
        }
        #endregion

        #region 读卡器
        private void SaveCardReader()
        {
            SaveCardReaderSetting();
            ShowToast("读卡器保存成功");
        }

        /// <summary>
        /// 保存读卡器设置
        /// </summary>
        private void SaveCardReaderSetting()
        {
            // Brand and port are stored together as one JSON value under the CardReaderBrand key
            // through DictionaryService.
            var reader = new CardReadItemSetting { BrandName = SelectCardReadBrand, PortName = CardPortSelected };
            var json = reader.ToJson();
            _dictionaryService.SaveConfig("CardReaderBrand", json);
        }

        private readonly DictionaryService _dictionaryService = new DictionaryService();
        /// <summary>
        /// 绑定读卡器信息
        /// </summary>
        public void BindCardReader()
        {
            // Without a saved setting, the first brand name and the first entry of ComPorts are
            // used. InitCard fills ComPorts, so it must run first, or the default port is null.
            var setting = _dictionaryService.GetConfigModel<CardReadItemSetting>("CardReaderBrand");
            if (setting == null)
            {
                SelectCardReadBrand = CardReadBrand.FirstOrDefault();
                CardPortSelected = ComPorts.FirstOrDefault();
            }
            else
            {
                SelectCardReadBrand = setting.BrandName;
                CardPortSelected = setting.PortName;
            }
        }

        public void InitCard()
        {
            // Replaces ComPorts with a new collection, which raises a change notice for the whole
            // list, then adds every port the helper reports.
            ComPorts = new ObservableCollection<string>();
            foreach (var item in global::Printer.HardwareDevice.Helper.SerialPortHelper.GetAllComPorts())
            {
                ComPorts.Add(item);
            }
        }
        #endregion

        #region 客显设置
        public DelegateCommand ConnClientShowCommand => new DelegateCommand(ConnClientShow);
        public DelegateCommand SaveClientShowInfoCommand => new DelegateCommand(SaveClientShowInfo);
        private List<string> _clientShowWays;
        /// <summary>
        /// 客显方式
        /// </summary>
        public List<string> ClientShowWays
        {
            get => _clientShowWays;
            set
            {
                if (Equals(_clientShowWays, value)) return;
                _clientShowWays = value;
                RaisePropertyChanged(nameof(ClientShowWays));
            }
        }
        private string _selectedClientShowWay;
        /// <summary>
        /// 选中的客显方式 <see cref="ClientShowWays" />
        /// </summary>
        public string SelectedClientShowWay
        {
            get => _selectedClientShowWay;
            set
            {
                if (_selectedClientShowWay == value)
                {
                    return;
                }
                _selectedClientShowWay = value;
                RaisePropertyChanged(nameof(ConnClientShowCommand));
                RaisePropertyChanged(nameof(SaveClientShowInfoCommand));
                RaisePropertyChanged(nameof(SelectedClientShowWay));
            }
        }
        private List<int> _baundRates;
        public List<int> BaundRates
        {
            get => _baundRates;
            set
            {
                if (Equals(_baundRates, value)) return;
                _baundRates = value;
                RaisePropertyChanged(nameof(BaundRates));
            }
        }
        private string[] _serialPorts;
        public string[] SerialPorts
        {
            get => _serialPorts;
            set
            {
                if (Equals(_serialPorts, value)) return;
                _serialPorts = value;
                RaisePropertyChanged(nameof(SerialPorts));
            }
        }
        private string _selectedSerialPort;
        /// <summary>
        /// <see cref="SerialPorts" />
        /// </summary>
        public string SelectedSerialPort
        {
            get => _selectedSerialPort;
            set
            {
                if (string.Equals(_selectedSerialPort, value))
                {
                    return;
                }
                _selectedSerialPort = value;
                RaisePropertyChanged(nameof(ConnClientShowCommand));
                RaisePropertyChanged(nameof(SaveClientShowInfoCommand));
                RaisePropertyChanged(nameof(SelectedSerialPort));
            }
        }
        private int _selectedBaundRate;
        /// <summary>
        ///  <see cref="BaundRates" />
        /// </summary>
        public int SelectedBaundRate
        {
            get => _selectedBaundRate;
            set
            {
                if (_selectedBaundRate == value)
                {
                    return;
                }
                _selectedBaundRate = value;
                RaisePropertyChanged(nameof(ConnClientShowCommand));
                RaisePropertyChanged(nameof(SaveClientShowInfoCommand));
                RaisePropertyChanged(nameof(SelectedBaundRate));
            }
        }

        private string[] _cardReadBrand;
        /// <summary>
        /// 读卡器品牌列表
        /// </summary>
        public string[] CardReadBrand
        {
            get => _cardReadBrand;
            set
            {
                if (Equals(_cardReadBrand, value)) return;
                _cardReadBrand = value;
                RaisePropertyChanged(nameof(CardReadBrand));
            }
        }
        private string _selectCardReadBrand;
        /// <summary>
        /// 选中的读卡器
        /// </summary>
        public string SelectCardReadBrand
        {
            get => _selectCardReadBrand;
            set
            {
                if (string.Equals(_selectCardReadBrand, value))
                {
                    return;
                }
                _selectCardReadBrand = value;
                RaisePropertyChanged(nameof(SaveCardReaderCommand));
                RaisePropertyChanged(nameof(SelectCardReadBrand));
            }
        }

        /// <summary>
        /// 查询客显配置
        /// </summary>
        public void SetCustomerShowInfo()
        {
            // Fills the customer display page from the clientShow row. With no row an empty
            // CustomerShowItem is used. The port list falls back to a single "NONE" entry when no
            // serial port is found. A missing port or a baud rate of 0 is replaced by the first
            // list entry.
            var sql = @"select * from dictionary_table where Key='clientShow'";
            var entityBase = new Data.DAL.EntityBaseDAL<dictionary_table>();
            var entity = entityBase.GetBySql(sql);

            CustomerShowItem customerShowItem;
            if (entity == null)
            {
                customerShowItem = new CustomerShowItem();
            }
            else
            {
                customerShowItem = JsonConvert.DeserializeObject<CustomerShowItem>(entity.Value);
            }

            // "NONE" is the first option. Later code compares SelectedClientShowWay and
            // SelectedSerialPort with "None" ignoring case, so this entry counts as no device.
            ClientShowWays = new List<string> { "None".ToUpper(), "通用客显" };
            // Falls back to "NONE" only when the JSON deserialized to null. An item created
            // because no row exists keeps whatever default Name that type has.
            SelectedClientShowWay = customerShowItem == null ? ClientShowWays[0] : customerShowItem.Name;

            BaundRates = InitBaunds();
            var ports = global::Printer.HardwareDevice.Helper.SerialPortHelper.GetAllComPorts();
            if (ports.IsNotNullAndEmpty())
            {
                SerialPorts = ports.ToArray();
            }

            // SerialPorts keeps its previous array when the helper finds no ports, and it is only
            // replaced by {"NONE"} if it is still null or empty.
            if (SerialPorts == null || SerialPorts.Length == 0)
            {
                SerialPorts = new[] { "None".ToUpper() };
            }

            // With no saved parameter the first port is used. A saved port that is null is also
            // replaced by the first port just below.
            SelectedSerialPort = customerShowItem?.Parameter != null ? customerShowItem.Parameter.serialPort : SerialPorts.FirstOrDefault();

            if (SelectedSerialPort == null)
            {
                SelectedSerialPort = SerialPorts.FirstOrDefault();
            }

            SelectedBaundRate = customerShowItem?.Parameter != null ? customerShowItem.Parameter.baundRate : BaundRates.FirstOrDefault();

            // 0 is treated as unset and replaced by the first baud rate from InitBaunds.
            if (SelectedBaundRate == 0)
            {
                SelectedBaundRate = BaundRates.FirstOrDefault();
            }
        }

        /// <summary>
        /// 保存客显设置
        /// </summary>
        private void SaveClientShowInfo()
        {
            // Saves the customer display settings, inserting or updating the clientShow row, then
            // applies them to CustomerShowUtils at runtime. Errors are only logged. The finally
            // block closes the sub content whether or not the save succeeded.
            try
            {
                var sql = @"select * from dictionary_table where Key='clientShow'";
                var entityBase = new Data.DAL.EntityBaseDAL<dictionary_table>();
                var entity = entityBase.GetBySql(sql);

                // A port of "None" in any letter case, or a null port, is stored as "COM1". Any
                // other port is stored as selected.
                var para = new GuestShowParameter
                {
                    serialPort = "None".Equals(SelectedSerialPort, StringComparison.OrdinalIgnoreCase) || SelectedSerialPort == null ? "COM1" : SelectedSerialPort,
                    baundRate = SelectedBaundRate
                };

                var customerShowSetting = new CustomerShowItem { Name = SelectedClientShowWay, Parameter = para };

                if (entity == null)
                {
                    var model = new dictionary_table
                    {
                        id = IdWorker.Instance.nextId(),
                        Key = "clientShow",
                        Value = JsonConvert.SerializeObject(customerShowSetting)
                    };

                    entityBase.Insert(model);
                }
                else
                {
                    entity.Value = JsonConvert.SerializeObject(customerShowSetting);
                    entityBase.UpdateById(entity);
                }

                // The runtime singleton is updated only after the database write, so a failed
                // write leaves the running settings unchanged.
                CustomerShowUtils.Instance.CustomerShowSetting = customerShowSetting;
                ShowToast("保存成功");

            }
            catch (Exception ex)
            {
                _logger.Error($"保存客显设置：{ex}");
            }
            finally
            {
                ReturnCommand?.Execute();
            }
        }

        /// <summary>
        /// 连接客显
        /// </summary>
        private void ConnClientShow()
        {
            // Refuses the test when either the port or the display way is "None" in any letter
            // case, so that the NONE placeholders cannot be tested.
            if ("None".Equals(SelectedSerialPort, StringComparison.OrdinalIgnoreCase) || "None".Equals(SelectedClientShowWay, StringComparison.OrdinalIgnoreCase))
            {
                ShowToast("当前POS机没有连接相关设备");
                return;
            }

            try
            {
                // The loading window is shown before the test, and the finally block closes it on
                // success, failure and exception alike.
                LoadingWindowHelper.ShowLoading();
                // The test uses the current selections, not the saved row, so unsaved choices can
                // be tried first.
                var result = CustomerShowUtils.Instance.Test(SelectedClientShowWay, SelectedSerialPort, SelectedBaundRate);

                if (result.Success)
                {
                    Toast.Show("已向客显发送了54321请查看是否正常显示");
                }
                else
                {
                    Toast.Show("测试失败：" + result.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"连接客显失败：{ex}");
                Toast.Show("连接失败：" + ex.Message);
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }

        }

        /// <summary>
        /// 加载客显设置
        /// </summary>
        public void QueryCustomerShow()
        {
            try
            {
                // Copies the saved clientShow settings into CustomerShowUtils without touching the
                // bound properties. A missing row or a null deserialization leaves the runtime
                // settings unchanged.
                var sql = @"select * from dictionary_table where Key='clientShow'";
                var entityBase = new Data.DAL.EntityBaseDAL<dictionary_table>();
                var entity = entityBase.GetBySql(sql);
                if (entity != null)
                {
                    var Setting = JsonConvert.DeserializeObject<CustomerShowItem>(entity.Value);
                    if (Setting != null)
                    {
                        CustomerShowUtils.Instance.CustomerShowSetting = Setting;
                    }

                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, "设置客显配置出错");
            }
        }
        #endregion

        #region 商品分类显示设置
        private ObservableCollection<ShowingCategory> levelOneCategorys;
        /// <summary>
        /// 一级分类
        /// </summary>
        public ObservableCollection<ShowingCategory> LevelOneCategorys
        {
            get => levelOneCategorys;
            set
            {
                if (Equals(levelOneCategorys, value)) return;
                levelOneCategorys = value;
                RaisePropertyChanged(nameof(LevelOneCategorys));
            }
        }
        private bool selectedAllCategory;
        private DelegateCommand _subTitleBarCloseCommand;
        private DelegateCommand _changeViewCommand;
        private ObservableCollection<QueryReportModel> _settingsList;
        private bool _isCashierSetting;
        private IRegionManager _regionManager;
        private readonly NavManager _navManager;

        public bool SelectedAllCategory
        {
            get => selectedAllCategory;
            set
            {
                if (selectedAllCategory == value)
                {
                    return;
                }
                selectedAllCategory = value;
                RaisePropertyChanged(nameof(SelectedAllCategory));

                // Pushes the new value into every first-level category. The check boxes built in
                // LoadCategory are bound to IsShow, so they can follow this value.
                // LevelOneCategorys must already be loaded when this setter runs.
                foreach (var item in LevelOneCategorys)
                {
                    item.IsShow = value;
                }
            }
        }

        private bool _isShowSecondCategory;

        public bool IsShowSecondCategory
        {
            get => _isShowSecondCategory;
            set
            {
                if (_isShowSecondCategory == value)
                {
                    return;
                }

                _isShowSecondCategory = value;
                RaisePropertyChanged(nameof(IsShowSecondCategory));
            }
        }

        /// <summary>
        /// Clears the grid, then builds one check box per top-level category. Each check box's
        /// IsChecked is bound two-way to IsShow of its category. Saved categories are matched by Id
        /// as a string, and a category with no saved entry starts unchecked. Example: saved Ids
        /// {"5"} with IsShow true gives a checked box for the category whose Id is 5 and unchecked
        /// boxes for the rest.
        /// </summary>
        public void LoadCategory(System.Windows.Controls.Primitives.UniformGrid uniform)
        {
            uniform.Children.Clear();
            var allCategory = _productCategoryService.GetSortedTopLevelCategories();
            var savedCategorys = _productSettingService.GetCategoryShow();
            IEnumerable<ShowingCategory> query = allCategory.Select(item =>
            {
                // Find returns the first saved entry with that Id. A missing entry or a null
                // IsShow both give false.
                var isShow = savedCategorys.Find(o => o.Id == item.Id.ToStringEx())?.IsShow ?? false;
                return ToShowingCategory(item, isShow);
            });
            LevelOneCategorys = new ObservableCollection<ShowingCategory>(query);
            if (LevelOneCategorys != null)
            {
                foreach (var item in LevelOneCategorys)
                {
                    // The check boxes use the borderCheckBox template from application resources.
                    // That resource must exist, or FindResource throws.
                    var check = new CustomCheckBox
                    {
                        Content = item.PcName,
                        Template = (System.Windows.Controls.ControlTemplate)Application.Current.FindResource("borderCheckBox"),
                        Margin = new Thickness(16, 17, 16, 2),
                        Height = 72,
                        FontSize = 18,
                    };

                    // 设置绑定到IsShow属性
                    var binding = new Binding("IsShow")
                    {
                        Source = item,
                        Mode = BindingMode.TwoWay,
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                    };
                    check.SetBinding(CustomCheckBox.IsCheckedProperty, binding);
                    uniform.Children.Add(check);
                }
            }
        }

        /// <summary>
        /// Maps a category DTO to the bindable display item, turning Id into a string so it matches
        /// the saved entries. A null DTO gives null.
        /// </summary>
        private ShowingCategory ToShowingCategory(PosProductCategoryDto productCategory, bool show)
        {
            if (productCategory != null)
            {
                return new ShowingCategory
                {
                    Id = productCategory.Id.ToStringEx(),
                    PcName = productCategory.PcName,
                    IsShow = show
                };
            }
            return null;
        }
        #endregion
        /// <summary>
        /// 查看其他菜单
        /// </summary>
        private ICommand _functionCommand;

        public ICommand FunctionCommand
        {
            get
            {
                return _functionCommand;
            }
            set
            {
                if (Equals(_functionCommand, value))
                {
                    return;
                }

                _functionCommand = value;
                RaisePropertyChanged(nameof(FunctionCommand));
            }
        }

        /// <summary>
        /// 密码修改命令
        /// </summary>
        private ICommand _modifyPwdCommad;

        public ICommand ModifyPwdCommad
        {
            get
            {
                return _modifyPwdCommad;
            }
            set
            {
                if (Equals(_modifyPwdCommad, value))
                {
                    return;
                }

                _modifyPwdCommad = value;
                RaisePropertyChanged(nameof(ModifyPwdCommad));
            }
        }
        #region 页面导航方法
        /// <summary>
        /// A navigation with the InternalNavigate parameter set to true is ignored, which keeps the
        /// current selection. Otherwise the method walks menuDic in its enumeration order and stops
        /// at the first pair the user has permission for. When a SettingsList entry has that pair's
        /// key as its Name, the entry is checked and its view loaded.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            const bool isResume = true;
            // isResume is the constant true, so the early return depends only on this parameter.
            var value = navigationContext.Parameters.GetValue<bool>("InternalNavigate");
            if (isResume && value)
            {
                return;
            }
            foreach (var item in menuDic)
            {
                if (PermissionsManager.Instance.IsCurrentUserHasMenu(item.Value, false))
                {
                    var queryReportModel = SettingsList.FirstOrDefault(a => a.Name == item.Key);
                    if (queryReportModel != null)
                    {
                        SetChecked(queryReportModel);
                        ChangeViewMethod();
                    }
                    // The loop breaks at the first permitted pair even when no SettingsList entry
                    // matched its key, so later pairs are not tried.
                    break;
                }
            }
        }

        /// <summary>
        /// Returning true lets Prism reuse this existing instance for every navigation request to
        /// this view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion

        /// <summary>
        /// Before the page is left, the global sale config is reloaded from the service, so payment
        /// changes take effect elsewhere. Exit is always allowed.
        /// </summary>
        public bool ValidateExit()
        {
            GlobalObject.SaleConfig = _posSettingService.GetSaleConfig(_containerProvider.Resolve<IScaleConfigService>());

            return true;
        }

    }





}
