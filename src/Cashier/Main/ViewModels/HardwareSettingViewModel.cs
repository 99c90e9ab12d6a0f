/*
 * Backs the hardware settings page. It exposes commands that navigate to the electronic scale,
 * barcode scale, printer, secondary screen, customer display, cash box and school/group-meal
 * payment settings, plus bindable state for NFC reader mode, N7 verification binding, printer
 * counts and scale connection text. OnNavigatedTo keeps isInit set while it loads school-pay data,
 * the sale configuration and the barcode-scale count, so setters that normally save, prompt or
 * navigate stay quiet during loading. Later user changes go through Save, which writes
 * PayParameter via PosSettingService and publishes SaleConfigChangedEvent and
 * PayTypeN7ReloadEvent. Scale and printer status come in through event-aggregator subscriptions
 * and a printer callback registered in the constructor.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Core.Event;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Invocation;
using Cashier.Interfaces;
using Cashier.Main.Business.Pay;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.NFC;
using Cashier.Main.ViewModels.Pay;
using Cashier.Model.Context;
using Cashier.Model.Enums;
using Cashier.Model.N7HD;
using Cashier.Service.Interface;
using Cashier.Service.Sys.Setting;
using Cashier.UIPro.Windows;
using HardwareDevice.EleScale;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using Scales.Share.Dtos;
using Scales.Share.Interface;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cashier.Main.Views;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// Navigation-aware page view model; the INavigationAware members below drive loading and tie
    /// the school-pay event subscription to the page being shown.
    /// </summary>
    public class HardwareSettingViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly Prism.Events.IEventAggregator _eventAggregator;
        private readonly NavManager _navManager;
        private readonly IContainerProvider _containerProvider;
        private readonly IMiveDorPayService _miveDorPayService;
        private readonly IOperationCheck _operationCheck;
        /// <summary>
        /// While true, Save returns at once, UseN5N6 and UseN7DH skip the offline check, and
        /// SchoolPaySwitch skips its prompt, navigation and event; it is also set briefly whenever
        /// the switch reverts itself.
        /// </summary>
        private bool isInit = false;
        /// <summary>
        /// Set only while InitSchoolPayData copies the stored school-pay flag into SchoolPaySwitch,
        /// so that copy does not count as a user toggle.
        /// </summary>
        private bool externalValue = false;
        private readonly string _labelType = "";
        private readonly IScaleConfigService _scaleConfigService;
        private readonly Prism.Services.Dialogs.IDialogService _dialogService;
        /// <summary> 电子秤设置 </summary>
        private Prism.Commands.DelegateCommand electronicScaleCommand;
        /// <summary>电子秤设置/// </summary>
        public Prism.Commands.DelegateCommand ElectronicScaleCommand => electronicScaleCommand ?? (electronicScaleCommand = new Prism.Commands.DelegateCommand(ElectronicScaleMethod));

        /// <summary> 条码秤设置 </summary>
        private Prism.Commands.DelegateCommand barcodeScaleCommand;
        /// <summary>条码秤设置/// </summary>
        public Prism.Commands.DelegateCommand BarcodeScaleCommand => barcodeScaleCommand ?? (barcodeScaleCommand = new Prism.Commands.DelegateCommand(BarcodeScaleMethod));

        private Prism.Commands.DelegateCommand<string> receiptPrintCommand;
        /// <summary> 小票打印 </summary>
        public Prism.Commands.DelegateCommand<string> ReceiptPrintCommand => receiptPrintCommand ?? (receiptPrintCommand = new Prism.Commands.DelegateCommand<string>(ReceiptPrintMethod));

        private readonly Printer.Core.Interface.IPrinterModulsService _printModuleService;
        private Prism.Commands.DelegateCommand<string> secondaryScreenSettingCommand;
        /// <summary> 副屏设置 </summary>
        public Prism.Commands.DelegateCommand<string> SecondaryScreenSettingCommand => secondaryScreenSettingCommand ?? (secondaryScreenSettingCommand = new Prism.Commands.DelegateCommand<string>(SecondaryScreenMethod));

        private Prism.Commands.DelegateCommand<string> customerShowSettingCommand;
        /// <summary> 客显设置 </summary>
        public Prism.Commands.DelegateCommand<string> CustomerShowSettingCommand => customerShowSettingCommand ?? (customerShowSettingCommand = new Prism.Commands.DelegateCommand<string>(CustomerShowMethod));

        private Prism.Commands.DelegateCommand<string> openCashBoxSettingCommand;
        public Prism.Commands.DelegateCommand<string> OpenCashBoxSettingCommand => openCashBoxSettingCommand ?? (openCashBoxSettingCommand = new Prism.Commands.DelegateCommand<string>(OpenCashBoxSettingMethod));
        /// <summary>
        /// 绑定N7核销
        /// </summary>
        #region 收银机N7设置
        private Prism.Commands.DelegateCommand editN7Command;
        /// <summary>
        /// Assigned once in the constructor; the setter raises change notification so a later
        /// replacement would reach the binding.
        /// </summary>
        public Prism.Commands.DelegateCommand EditN7Command
        {
            get
            {
                return editN7Command;
            }
            set
            {
                if (Equals(editN7Command, value)) return;
                editN7Command = value;
                this.OnPropertyChanged(nameof(EditN7Command));
            }
        }
        private Prism.Commands.DelegateCommand delectN7Command;
        public Prism.Commands.DelegateCommand DelectN7Command
        {
            get
            {
                return delectN7Command;
            }
            set
            {
                if (Equals(delectN7Command, value)) return;
                delectN7Command = value;
                this.OnPropertyChanged(nameof(DelectN7Command));
            }
        }
        private readonly Scales.Share.Interface.IBarcodeScaleService _barcodeScaleService;

        /// <summary>
        /// A new command is built on every get; its string parameter is the view name handed to
        /// MoreSetting.
        /// </summary>
        public System.Windows.Input.ICommand MoreSettingCommand
        {
            get { return new Prism.Commands.DelegateCommand<string>(MoreSetting); }
        }

        private bool isShowSchool;
        public bool IsShowSchool
        {
            get
            {
                return isShowSchool;
            }
            set
            {
                if (isShowSchool == value) return; ;
                isShowSchool = value;
                this.OnPropertyChanged(nameof(IsShowSchool));
            }
        }


        private string _schoolPayText = "";
        public string SchoolPayText
        {
            get { return _schoolPayText; }
            set
            {
                if (string.Equals(_schoolPayText, value, StringComparison.Ordinal)) return;
                SetProperty(ref _schoolPayText, value);
            }
        }
        /// <summary>
        /// 校园支付开关
        /// </summary>
        private bool _schoolPaySwitch = false;
        /// <summary>
        /// Two-way bound switch whose setter reacts to user toggles; turning it on never persists
        /// here, only turning it off after confirmation does.
        /// </summary>
        public bool SchoolPaySwitch
        {
            get { return _schoolPaySwitch; }
            set
            {
                if (_schoolPaySwitch == value) return;
                SetProperty(ref _schoolPaySwitch, value);
                // Loading (isInit) and stored-value copies (externalValue) stop here, before the
                // prompt and the ReloadPaymentEvent below, so only user toggles go further.
                if (isInit || externalValue)
                    return;      //初始化完成之前，任然会赋值，阻拦该情况，只有初始化完成之后才能监听数据是否发生了变化
                // Turning on flips the switch straight back to off with isInit set, so the
                // recursive set stops at the check above, then opens the school-pay setting view
                // instead of saving.
                if (_schoolPaySwitch)
                {
                    isInit = true;
                    SchoolPaySwitch = !_schoolPaySwitch;
                    isInit = false;
                    MoreSetting("SchoolPaySetView");
                }
                else
                {
                    //提示一下：关闭之后需要重新连接
                    if (CyMessageBox.Show(Strings.reconnectionRequiredAfterClose, "", CyMessageBoxButton.OKCancel,
                            Strings.确认关闭) != true)
                    {
                        // The user cancelled closing: restore the switch to on, again guarded by
                        // isInit so the recursive set returns early.
                        isInit = true;
                        SchoolPaySwitch = !_schoolPaySwitch;
                        isInit = false;
                    }
                    else
                    {
                        // Confirmed close: persist the off state, then rebuild SerialInfo from the
                        // new field value.
                        _userService.SaveSchoolPayOpen(_schoolPaySwitch);
                        ChangeSchoolText();
                    }
                }
                // Runs once for every user toggle, including ones that were reverted, because the
                // inner reverting sets return before reaching this line.
                _eventAggregator.GetEvent<ReloadPaymentEvent>().Publish();
            }
        }

        private readonly UserService _userService = new UserService();
        private readonly PosSettingService _posSettingService = new PosSettingService();
        private bool _isEscaleConnect;
        public bool IsEscaleConnect
        {
            get { return _isEscaleConnect; }
            set
            {
                if (_isEscaleConnect == value)
                {
                    return;
                }
                _isEscaleConnect = value;
                OnPropertyChanged(nameof(IsEscaleConnect));
            }
        }

        private string _eScaleConnectTxt;
        public string EScaleConnectTxt
        {
            get => _eScaleConnectTxt;
            set
            {
                if (string.Equals(_eScaleConnectTxt, value, StringComparison.Ordinal)) return;
                _eScaleConnectTxt = value;
                OnPropertyChanged(nameof(EScaleConnectTxt));
            }
        }
        private string serialInfo;
        public string SerialInfo
        {
            get => serialInfo;
            set
            {
                if (string.Equals(serialInfo, value, StringComparison.Ordinal)) return;
                serialInfo = value;
                OnPropertyChanged(nameof(SerialInfo));
            }
        }
        private string _targetViewName;
        private Dictionary<string, System.Windows.FrameworkElement> settingTypes = null;
        /// <summary>
        /// 使用N5/N6
        /// </summary>
        private bool useN5N6 = false;
        public bool UseN5N6
        {
            get => useN5N6;
            set
            {
                if (useN5N6 == value)
                {
                    return;
                }
                useN5N6 = value;
                OnPropertyChanged(nameof(UseN5N6));
                // Turning it on while offline and not loading runs the offline check, and a
                // background task sets it back to false on the UI thread about 20 ms later; Save
                // below first stores true, then that later set passes through this setter again
                // and saves false.
                if (value && !GlobalData.Instance.IsOnline && !isInit)
                {
                    Task.Run(async () =>
                    {
                        await Task.Delay(20);
                        InvocationHelper.DispatchInUiThread(() =>
                        {
                            UseN5N6 = false;
                        });
                    });
                    _operationCheck.OfflineFuncCheck();
                }
                Save();
            }
        }

        /// <summary>
        /// 串口使用模式
        /// </summary>
        private bool isConsumer = false;
        public bool IsConsumer
        {
            get => isConsumer;
            set
            {
                if (isConsumer == value)
                {
                    return;
                }
                isConsumer = value;
                OnPropertyChanged(nameof(IsConsumer));
                // Save maps true to NFCType.ConsumerPattern and false to NFCType.CashierMode.
                Save();
            }
        }

        /// <summary>
        /// N7核销绑定门店ID
        /// </summary>
        private int n7StoreId = 0;
        public int N7StoreId
        {
            get => n7StoreId;
            set
            {
                if (n7StoreId == value)
                {
                    return;
                }
                n7StoreId = value;
                OnPropertyChanged(nameof(N7StoreId));
            }
        }
        /// <summary>
        /// 使用N7核销
        /// </summary>
        private bool useN7DH = false;
        public bool UseN7DH
        {
            get => useN7DH;
            set
            {
                if (useN7DH == value)
                {
                    return;
                }
                useN7DH = value;
                OnPropertyChanged(nameof(UseN7DH));
                // Same offline handling as UseN5N6: true is saved now, and the delayed reset to
                // false saves again.
                if (value && !GlobalData.Instance.IsOnline && !isInit)
                {
                    Task.Run(async () =>
                    {
                        await Task.Delay(20);
                        InvocationHelper.DispatchInUiThread(() =>
                        {
                            UseN7DH = false;
                        });
                    });
                    _operationCheck.OfflineFuncCheck();
                }
                Save();
            }
        }
        public int UnUsingNumb
        {
            get => _UnUsingNumb;
            set
            {
                if (_UnUsingNumb == value)
                {
                    return;
                }
                SetProperty(ref _UnUsingNumb, value);
            }
        }
        public int TotalNumb
        {
            get => _TotalNumb;
            set
            {
                if (_TotalNumb == value)
                {
                    return;
                }
                SetProperty(ref _TotalNumb, value);
            }
        }
        public System.Windows.Visibility IsPrintShow
        {
            get => _IsPrintShow;
            set
            {
                if (_IsPrintShow == value)
                {
                    return;
                }
                SetProperty(ref _IsPrintShow, value);
            }
        }
        public System.Windows.Visibility UnUsingShow
        {
            get => _UnUsingShow;
            set
            {
                if (_UnUsingShow == value)
                {
                    return;
                }
                SetProperty(ref _UnUsingShow, value);
            }
        }
        /// <summary>
        /// N7核销绑定门店code
        /// </summary>
        private string n7DHCode;
        public string N7DHCode
        {
            get => n7DHCode;
            set
            {
                if (string.Equals(n7DHCode, value, StringComparison.Ordinal))
                {
                    return;
                }
                n7DHCode = value;
                OnPropertyChanged(nameof(N7DHCode));
            }
        }
        /// <summary>
        /// Loaded in InitConfig; Save and OnCallback change this object in place and write it back,
        /// so it must be loaded by OnNavigatedTo before either runs.
        /// </summary>
        private Cashier.Infrastructure.Model.SaleConfig payParameter;
        public Cashier.Infrastructure.Model.SaleConfig PayParameter
        {
            get => payParameter;
            set
            {
                if (object.Equals(payParameter, value))
                {
                    return;
                }
                payParameter = value;
                OnPropertyChanged(nameof(PayParameter));
            }
        }
        private int _UnUsingNumb;
        private int _TotalNumb;
        private System.Windows.Visibility _IsPrintShow = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _UnUsingShow = System.Windows.Visibility.Collapsed;

        /// <summary> 是否展示 </summary>
        private bool _isShowCount;
        /// <summary> 是否展示 </summary>
        public bool IsShowCount
        {
            get { return _isShowCount; }
            set
            {
                if (_isShowCount == value)
                {
                    return;
                }
                _isShowCount = value;
                OnPropertyChanged(nameof(IsShowCount));
            }
        }

        /// <summary> 连接数 </summary>
        private int _count;
        /// <summary> 连接数 </summary>
        public int Count
        {
            get { return _count; }
            set
            {
                if (_count == value)
                {
                    return;
                }

                SetProperty(ref _count, value);
                // The count badge is visible only when at least one barcode scale exists.
                IsShowCount = Count > 0;
            }
        }

        /// <summary> 未连接数 </summary>
        private int _disconnectCount;
        /// <summary> 未连接数 </summary>
        public int DisconnectCount
        {
            get { return _disconnectCount; }
            set
            {
                if (_disconnectCount == value)
                {
                    return;
                }

                SetProperty(ref _disconnectCount, value);
            }
        }
        /// <summary>
        /// Time of the last accepted barcode-scale click; MinValue lets the first click through.
        /// </summary>
        private DateTime _lastClickTime = DateTime.MinValue;
        /// <summary>
        /// The base receives null. Scale status and stop events both refresh the electronic-scale
        /// text, the barcode-scale event carries a pair of counts, and the printer service reports
        /// its two counts through UpdatePrintCount.
        /// </summary>
        public HardwareSettingViewModel(IContainerProvider containerProvider, IMiveDorPayService miveDorPayService, IBarcodeScaleService barcodeScaleService, IRegionManager regionManager, Prism.Events.IEventAggregator eventAggregator, Printer.Core.Interface.IPrinterModulsService printerModulsService, NavManager navManager, IScaleConfigService scaleConfigService, Prism.Services.Dialogs.IDialogService dialogService, IOperationCheck operationCheck) : base(null)
        {
            this._containerProvider = containerProvider;
            this._scaleConfigService = scaleConfigService;
            this._regionManager = regionManager;
            this._eventAggregator = eventAggregator;
            this._navManager = navManager;
            this._dialogService = dialogService;
            _operationCheck = operationCheck;
            _barcodeScaleService = barcodeScaleService;
            _miveDorPayService = miveDorPayService;
            this.EditN7Command = new Prism.Commands.DelegateCommand(EditN7Method);
            this.DelectN7Command = new Prism.Commands.DelegateCommand(DelectN7Method);
            _printModuleService = printerModulsService;
            this._eventAggregator.GetEvent<UpdateScaleStatusEvent>().Subscribe(UpdateEScaleTxt);
            this._eventAggregator.GetEvent<UpdateBarcodeScaleTxtEvent>().Subscribe(UpdateBarcodeScaleTxt);
            this._eventAggregator.GetEvent<StopScaleEvent>().Subscribe(UpdateEScaleTxt);
            _printModuleService.PrinterChanged(UpdatePrintCount);
        }
        /// <summary>
        /// Example: userCount 2 and totalCount 5 give UnUsingNumb 3, so both the unused badge and
        /// the printer count show; totalCount 0 with userCount 0 gives UnUsingNumb 0 and hides
        /// both.
        /// </summary>
        private void UpdatePrintCount(int userCount, int totalCount)
        {
            TotalNumb = totalCount;
            UnUsingNumb = totalCount - userCount;
            if (UnUsingNumb > 0)
            {
                UnUsingShow = System.Windows.Visibility.Visible;
            }
            else
            {
                UnUsingShow = System.Windows.Visibility.Collapsed;
            }
            if (totalCount > 0)
            {
                IsPrintShow = System.Windows.Visibility.Visible;
            }
            else
            {
                IsPrintShow = System.Windows.Visibility.Collapsed;
            }
        }

        private void EditN7Method()
        {
            // Opens the N7 binding dialog; OnCallback applies the chosen terminal.
            _dialogService.ShowDialog(nameof(N7BindingView), null, OnCallback);
        }

        private void DelectN7Method()
        {
            // On confirmation the code is cleared, and Save then also empties N7UserId because
            // N7DHCode is null.
            var result = CyMessageBox.Show(Strings.解绑提示, $@"{Strings.确认要解除}'{N7DHCode}'{Strings.与收银机的绑定关系吗}?", Strings.Confirm);
            if (result == true)
            {
                N7DHCode = null;
                Save();
            }

        }

        /// <summary>
        /// Only OK applies: the chosen terminal's MAC becomes the bound code and its number goes
        /// into N7TerminalId, then Save stamps the current user id because the code is now
        /// non-null.
        /// </summary>
        private void OnCallback(Prism.Services.Dialogs.IDialogResult result)
        {
            if (result.Result != Prism.Services.Dialogs.ButtonResult.OK)
            {
                return;
            }

            var data = result.Parameters.GetValue<ShowN7HDCombox>("result");
            N7DHCode = data.TerminalMac;
            this.PayParameter.N7TerminalId = data.TerminalNo;
            Save();
        }
        /// <summary>
        /// 点击确认按钮之后的回调
        /// </summary>
        /// <param name="result"></param>
        #endregion

        #region 外设设置
        public void ElectronicScaleMethod()              //电子秤设置
        {
            // Opens the electronic-scale view in the main second region with a title parameter.
            var pl = new NavigationParameters();
            pl.Add("Title", "EScale");
            _navManager.IRegionManager.RequestNavigate("MainSecondRegion", nameof(Scales.Main.View.AddElectronicScaleView), pl);
        }
        public void BarcodeScaleMethod()              //条码秤设置
        {
            // Ignores clicks less than one second after the last accepted one; for example, a
            // second click 0.4 s later returns here without navigating or updating the timestamp.
            if ((DateTime.Now - _lastClickTime).TotalSeconds < 1)
            {
                return;
            }
            _lastClickTime = DateTime.Now;
            var pl = new NavigationParameters();
            pl.Add("Title", "条码秤");
            _navManager.IRegionManager.RequestNavigate("MainSecondRegion", nameof(Scales.Main.View.BarCodeScale.BarcodeMainView), pl);
            System.Windows.Input.Keyboard.ClearFocus();
        }
        public void ReceiptPrintMethod(string strViewName)              //小票打印设置
        {
            // strViewName is not used; both targets are fixed, with the printer shell requested in
            // MainSecondRegion before the printer list in PrinterMainRegion.
            _regionManager.RequestNavigate("MainSecondRegion", nameof(Printer.Main.Views.PrinterMainView));
            _regionManager.RequestNavigate("PrinterMainRegion", nameof(Printer.Main.Views.PrinterView));
        }
        #endregion

        #region 副屏设置
        public void SecondaryScreenMethod(string strViewName)              //副屏设置
        {
            // Forwards the bound view name to MoreSetting, as the customer display and cash box
            // commands below do.
            MoreSetting(strViewName);
        }

        public void CustomerShowMethod(string strViewName)              //客显设置
        {
            MoreSetting(strViewName);
        }

        public void OpenCashBoxSettingMethod(string strViewName)              //开钱箱设置
        {
            MoreSetting(strViewName);
        }

        /// <summary>
        /// Records the target and calls AuthoritySettingResult with true, so for a non-empty name
        /// navigation goes ahead and a null or empty name does nothing.
        /// </summary>
        private void MoreSetting(string viewName)
        {
            _targetViewName = viewName;
            AuthoritySettingResult(true, viewName);
        }

        private void AuthoritySettingResult(bool obj, string viewName)
        {
            if (obj && !string.IsNullOrEmpty(viewName))
            {//如果验证通过的话，进行验证
                SetParamKeys(viewName);
            }

        }

        public void SetParamKeys(string viewName)
        {
            // Names that are not EnumSettingType members throw ServiceException; a member with no
            // case below does nothing.
            if (!Enum.TryParse(viewName, out EnumSettingType settingType))
                throw new ServiceException("参数错误，未知的功能代码：" + viewName);

            var pl = new NavigationParameters();
            var plInternal = new NavigationParameters();
            // The InternalNavigate flag goes only to the view in the work region, while the
            // SecondView shell gets only the title.
            plInternal.Add("InternalNavigate", true);
            switch (settingType)
            {
                case EnumSettingType.ViceScreenSetView:
                    pl.Add("Title", "SubScreenSettings");
                    _navManager.RequestNavigate<Cashier.Main.Views.SecondView>("MainSecondRegion", pl);
                    _navManager.RequestNavigate<Cashier.Main.Views.ViceScreenSetView>("MainSecondWorkRegion", plInternal);
                    break;

                case EnumSettingType.ClientShowSetView:
                    pl.Add("Title", "CustomerDisplay");
                    _navManager.RequestNavigate<Cashier.Main.Views.SecondView>("MainSecondRegion", pl);
                    _navManager.RequestNavigate<Cashier.Main.Views.ClientShowSetView>("MainSecondWorkRegion", plInternal);
                    break;

                case EnumSettingType.CashBoxView:
                    pl.Add("Title", "CashBox");
                    _navManager.RequestNavigate<Cashier.Main.Views.SecondView>("MainSecondRegion", pl);
                    _navManager.RequestNavigate<Cashier.Main.Views.CashBoxView>("MainSecondWorkRegion", plInternal);
                    break;

                case EnumSettingType.SchoolPaySetView:
                    // The title key follows the current education pay type, and a combined campus
                    // and group-meal key replaces it when the device is not connected; the
                    // school-pay view itself gets no parameters.
                    var title = GlobalData.Instance.CurEduPayType == EduPayType.SchoolPay ? "sabeiCampusAccess" : "sabeiGroupMealAccess";
                    if (ObtarexPayManger.Instance.IsNotConnect())
                    {
                        title = "sabeiCampusAndGroupMealAccess";
                    }

                    pl.Add("Title", title);
                    _navManager.RequestNavigate<Cashier.Main.Views.SecondView>("MainSecondRegion", pl);
                    _navManager.RequestNavigate<Cashier.Main.Views.SchoolPaySetView>("MainSecondWorkRegion");
                    break;
            }
        }


        #endregion

        #region NavigationTarget

        /// <summary>
        /// Always reuses this instance on navigation.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Undoes the subscription made in OnNavigatedTo, so school-pay changes reload this
            // page only while it is shown and repeat visits subscribe just once at a time.
            _eventAggregator.GetEvent<SchoolPayParaChangeEvent>().Unsubscribe(InitSchoolPayData);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            this.externalValue = false;
            // isInit is raised before any loader sets properties and cleared only after all three
            // finish, so loading never triggers Save, prompts or offline checks.
            this.isInit = true;
            _eventAggregator.GetEvent<SchoolPayParaChangeEvent>().Subscribe(InitSchoolPayData);
            SchoolPayText = PayConsts.GroupMealPayment + '/' + PayConsts.SchoolPayment;
            InitSchoolPayData();
            InitConfig();
            QueryBarcodeScaleCount();
            this.isInit = false;

        }

        #endregion

        private void InitConfig()
        {
            // Gets the sale configuration from PosSettingService and copies its NFC, consumer-mode
            // and N7 fields into the bound properties.
            this.PayParameter = _posSettingService.GetSaleConfig(_containerProvider.Resolve<IScaleConfigService>());
            UseN5N6 = this.PayParameter.IsNFC;
            IsConsumer = this.PayParameter.NFCType == NFCType.ConsumerPattern;
            UseN7DH = this.PayParameter.IsOpenN7DH;
            N7DHCode = this.PayParameter.N7DHCode;
            // A binding stored under another user id is dropped from the view and N7UserId is
            // cleared in memory only; nothing is written here because isInit is set, and the next
            // Save persists it.
            if(!Global.UserInfo.userId.Equals(PayParameter.N7UserId))
            {
                PayParameter.N7UserId = "";
                N7DHCode = null;
            }
            UpdateEScaleTxt();
        }

        private void UpdateEScaleTxt()
        {
            // With no scale configuration the text is emptied and IsEscaleConnect keeps its
            // previous value.
            var config = _scaleConfigService.GetScaleConfig();
            if (config != null)
            {
                EScaleConnectTxt = ScaleManager.Instance.IsConnect ? Strings.Setting_DeviceReady : Strings.未连接;
                IsEscaleConnect = ScaleManager.Instance.IsConnect;
            }
            else
            {
                EScaleConnectTxt = string.Empty;
            }
        }

        private void QueryBarcodeScaleCount()
        {
            var tenantId = Global.UserInfo.user_info.tenantId;
            var storeId = Global.UserInfo.user_info.storeId;
            // Example: four scales, one with isConnected 0, give Count 4 and DisconnectCount 1,
            // and the count badge shows.
            var beans = _barcodeScaleService.GetAllBarcodeScale(tenantId, storeId);
            Count = beans.Count;
            DisconnectCount = beans.Count(p => p.isConnected == 0);
        }

        /// <summary>
        /// Item1 is the total number of scales and Item2 the number disconnected.
        /// </summary>
        private void UpdateBarcodeScaleTxt(Tuple<int, int> tuple)
        {
            Count = tuple.Item1;
            DisconnectCount = tuple.Item2;
        }

        /// <summary>
        /// Writes the bound settings back into PayParameter and saves it; skipped while isInit is
        /// set.
        /// </summary>
        private void Save()
        {
            if (isInit)
            {
                return;
            }
            PayParameter.IsNFC = UseN5N6;
            PayParameter.NFCType = IsConsumer ? NFCType.ConsumerPattern : NFCType.CashierMode;
            // When NFC is enabled but not initialized, it tries to load the reader; on failure
            // IsNFC is saved as false while UseN5N6 still shows true.
            if (UseN5N6 && GlobalNfc.NfcStatus != NfcStatus.Initialized)
            {
                if (!_containerProvider.Resolve<NFCHandle>().LoadNFC())
                {
                    this.PayParameter.IsNFC = false;
                }
            }
            PayParameter.IsOpenN7DH = this.useN7DH;
            // N7UserId records the current user only while a terminal is bound, and is emptied
            // otherwise.
            if (N7DHCode != null)
            {
                PayParameter.N7UserId = Global.UserInfo.userId;
            }
            else
            {
                PayParameter.N7UserId = "";
            }
            PayParameter.N7DHCode = N7DHCode;
            _posSettingService.SaveSaleConfig(PayParameter);
            // Subscribers receive a clone of the saved configuration, then the N7 pay type reload
            // event follows.
            _eventAggregator.GetEvent<SaleConfigChangedEvent>().Publish(this.PayParameter.AdaptClone());
            _eventAggregator.GetEvent<PayTypeN7ReloadEvent>().Publish();
        }



        /// <summary>
        /// Reloads the school-pay section whenever SchoolPayParaChangeEvent fires, as well as on
        /// navigation.
        /// </summary>
        private void InitSchoolPayData()
        {
            // The section shows only when a school-pay serial exists; the stored open flag is
            // copied in with externalValue set, so the setter neither prompts nor publishes.
            if (_userService.SchoolPaySerial() != null)
            {
                externalValue = true;
                SchoolPaySwitch = _userService.SchoolPayOpen();
                externalValue = false;
                IsShowSchool = true;
                ChangeSchoolText();
            }
            else
            {
                IsShowSchool = false;
                SerialInfo = "";
            }
        }

        private void ChangeSchoolText()
        {
            // Builds one of four status lines from connection state and the switch field. Example:
            // switch on, device connected, SchoolPay type gives the campus name, connected,
            // enabled; when disconnected the pay-type name is left out.
            var schoolKey = GlobalData.Instance.CurEduPayType == EduPayType.SchoolPay ? Strings.sabeiCampusAccess : Strings.sabeiGroupMealAccess;
            if (_schoolPaySwitch)
            {
                if (!ObtarexPayManger.Instance.IsNotConnect())
                {
                    SerialInfo = schoolKey + Strings.已连接 + "," + Strings.devicePaymentEnabled;
                }
                else
                {
                    SerialInfo = Strings.未连接 + "," + Strings.devicePaymentEnabled;
                }
            }
            else
            {
                if (!ObtarexPayManger.Instance.IsNotConnect())
                {
                    SerialInfo = schoolKey + Strings.已连接 + "," + Strings.devicePaymentDisabled;
                }
                else
                {
                    SerialInfo = Strings.未连接 + "," + Strings.devicePaymentDisabled;
                }
            }
        }
    }
}
