/*
 * Backs the payment-terminal setup page. It lists COM ports and baud rates, applies the saved port
 * settings, and tests, trials or saves a connection through ObtarexPayManger. TryPayMethod takes a
 * type string: "0" tests the connection and shows a success toast, "1" opens the trial-payment
 * view, and "2" saves the settings, enables the payment mode and closes the sub-page. Ports are
 * listed on a background task, then put into ComPorts on the UI thread before InitData runs, so
 * the saved port is selected only once the list exists. IsConnect drives BackgroundImage and
 * OpenText through ChangeOpenText.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Cashier.Core.Event;
using Cashier.Infrastructure.Global;
using Cashier.Main.Business.Pay;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Model.Context;
using Cashier.Model.Obtarex;
using Cashier.Model.Pay;
using Cashier.Service.Interface;
using Cashier.UIPro.Controls;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using LocalizationHelper = Shared.Language.Helper.LocalizationHelper;
using Printer.HardwareDevice.Helper;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Regions;
using Shared.Model.Response;
using Toast = Cashier.UIPro.Prompt.Toast;

namespace Cashier.Main.ViewModels;

/// <summary>
/// IsNavigationTarget returns false, so every visit builds a new instance. The constructor and
/// OnNavigatedTo then both run InitCombox.
/// </summary>
public class SchoolPaySetViewModel : MiveDorViewModelBase, INavigationAware
{
    private readonly UserService userService = new UserService();
    private readonly IEventAggregator _eventAggregator;
    private readonly IMiveDorPayService _miveDorPayService;
    private readonly NavManager _navManager;

    /// <summary>
    /// Refilled in place with Clear and Add, so a bound ItemsSource keeps the same collection
    /// instance.
    /// </summary>
    private ObservableCollection<string> comPorts = new ObservableCollection<string>();

    public ObservableCollection<string> ComPorts
    {
        get { return comPorts; }
        set
        {
            if (Equals(comPorts, value))
                return;
            comPorts = value;
            OnPropertyChanged(nameof(ComPorts));
        }
    }

    private ObservableCollection<int> baundRates = new ObservableCollection<int>();

    public ObservableCollection<int> BaundRates
    {
        get { return baundRates; }
        set
        {
            if (Equals(baundRates, value))
                return;
            baundRates = value;
            OnPropertyChanged(nameof(BaundRates));
        }
    }

    /// <summary>
    /// Can hold a saved port name that is no longer in ComPorts. TryPayMethod rejects that case.
    /// </summary>
    private string selectedPort;

    public string SelectedPort
    {
        get { return selectedPort; }
        set
        {
            if (string.Equals(selectedPort, value, StringComparison.Ordinal))
                return;
            selectedPort = value;
            OnPropertyChanged(nameof(SelectedPort));
        }
    }

    private int selectedBaundRate;

    public int SelectedBaundRate
    {
        get { return selectedBaundRate; }
        set
        {
            if (selectedBaundRate == value)
                return;
            selectedBaundRate = value;
            OnPropertyChanged(nameof(SelectedBaundRate));
        }
    }

    private bool notTranGoods;

    public bool NotTranGoods
    {
        get { return notTranGoods; }
        set
        {
            if (notTranGoods == value) return;
            notTranGoods = value;
            OnPropertyChanged(nameof(NotTranGoods));
        }
    }

    private bool isUsb;

    public bool IsUsb
    {
        get { return isUsb; }
        set
        {
            if (isUsb == value) return;
            isUsb = value;
            OnPropertyChanged(nameof(IsUsb));
        }
    }

    private ICommand tryPayCommand;

    public ICommand TryPayCommand
    {
        get => tryPayCommand;
        private set
        {
            if (Equals(tryPayCommand, value))
                return;
            tryPayCommand = value;
            OnPropertyChanged(nameof(TryPayCommand));
        }
    }

    public bool _showPopupEx;

    public bool ShowPopupEx
    {
        get { return _showPopupEx; }
        set
        {
            if (_showPopupEx == value)
            {
                return;
            }

            SetProperty(ref _showPopupEx, value);
        }
    }

    public string SchoolPayText
    {
        get { return _schoolPayText; }
        set
        {
            if (string.Equals(_schoolPayText, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref _schoolPayText, value);
        }
    }

    public string SchoolPayTitle
    {
        get { return _schoolPayTitle; }
        set
        {
            if (string.Equals(_schoolPayTitle, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref _schoolPayTitle, value);
        }
    }

    /// <summary>
    /// Throttle for TryPayMethod. Because _lastLoadTime starts at DateTime.MinValue, the first call
    /// always passes.
    /// </summary>
    private readonly TimeSpan _loadThrottleTime = TimeSpan.FromMilliseconds(1000);
    private DateTime _lastLoadTime = DateTime.MinValue;

    private string _schoolPayText = "";
    private string _schoolPayTitle = "";

    /// <summary>
    /// Placeholder text. ChangeOpenText replaces it with the stored enabled or not-enabled text.
    /// </summary>
    private string openText = "启用";

    public string OpenText
    {
        get { return openText; }
        set
        {
            if (string.Equals(openText, value, StringComparison.Ordinal))
                return;
            openText = value;
            OnPropertyChanged(nameof(OpenText));
        }
    }

    public bool IsConnect
    {
        get { return _isConnect; }
        set
        {
            if (_isConnect == value)
            {
                return;
            }

            SetProperty(ref _isConnect, value);
            // ChangeOpenText runs only when IsConnect actually changes. OnNavigatedTo also calls
            // it directly to cover an unchanged value.
            ChangeOpenText();
        }
    }

    private bool _isConnect;

    private string backgroundImage;

    public string BackgroundImage
    {
        get { return backgroundImage; }
        set
        {
            if (string.Equals(backgroundImage, value, StringComparison.Ordinal))
                return;
            backgroundImage = value;
            OnPropertyChanged(nameof(BackgroundImage));
        }
    }

    public SchoolPaySetViewModel(IEventAggregator eventAggregator, NavManager navManager,
        IMiveDorPayService miveDorPayService)
    {
        // Starts port loading before the other fields are set. It uses only userService and the
        // logger, and its UI-thread part runs later.
        InitCombox();
        _navManager = navManager;
        _eventAggregator = eventAggregator;
         _miveDorPayService = miveDorPayService;
        // The command parameter is the type string that TryPayMethod switches on.
        TryPayCommand = new DelegateCommand<string>(TryPayMethod);
        // The disconnected image. ChangeOpenText later sets images as pack URIs.
        BackgroundImage = "/Cashier;component/Images/Setting/MiveDorSetting/obtarex@2x.png";
    }

    private void InitCombox()
    {
        BaundRates = new ObservableCollection<int>(InitBaunds());
        // COM port enumeration runs off the UI thread. If it throws, only an error is logged:
        // ComPorts keeps its old contents and InitData is not called from here.
        Task.Run(() =>
        {
            try
            {
                var ports = SerialPortHelper.GetAllComPorts();
                UIThreadHelper.BeginInvoke(() =>
                {
                    ComPorts.Clear();
                    foreach (var item in ports)
                    {
                        ComPorts.Add(item);
                    }

                    InitData();
                });
            }
            catch
            {
                _logger.Error("加载串口号失败");
            }
        });
    }

    private void ChangeOpenText()
    {
        // Chooses the image: connected with SchoolPay gives the school image, connected with any
        // other type gives the catering image, and disconnected gives the base image.
        if (IsConnect)
        {
            if (GlobalData.Instance.CurEduPayType == EduPayType.SchoolPay)
            {
                BackgroundImage =
                    "pack://application:,,,/Cashier;component/Images/Setting/MiveDorSetting/obtarexSchoolPay@2x.png";
            }
            else
            {
                BackgroundImage =
                    "pack://application:,,,/Cashier;component/Images/Setting/MiveDorSetting/obtarexCateringPay@2x.png";
            }
        }
        else
        {
            BackgroundImage = "pack://application:,,,/Cashier;component/Images/Setting/MiveDorSetting/obtarex@2x.png";
        }

        // OpenText follows the stored enabled flag, not the live connection.
        if (userService.SchoolPayOpen())
        {
            OpenText = "已启用";
        }
        else
        {
            OpenText = "未启用";
        }
    }

    private void InitData()
    {
        var schoolPaySetting = userService.SchoolPaySerial();
        // With no saved setting, only the baud rate defaults to 9600. The port stays unselected
        // and IsUsb keeps its value.
        if (schoolPaySetting == null)
        {
            SelectedBaundRate = 9600;
        }
        else
        {
            SelectedPort = schoolPaySetting.PortName;
            SelectedBaundRate = schoolPaySetting.ComBaudRate;
            IsUsb = schoolPaySetting.PortType == PortType.USB;
        }
    }

    private async void TryPayMethod(string type)
    {
        // Calls within 1000 ms of the last accepted one are ignored. For example, a call at 0 s is
        // accepted, one at 0.4 s returns here, and one at 1.2 s is accepted.
        if (DateTime.Now - _lastLoadTime < _loadThrottleTime)
        {
            return;
        }

        _lastLoadTime = DateTime.Now;

        // The port must be non-empty and present in the current ComPorts list.
        if (string.IsNullOrEmpty(SelectedPort) == true || ComPorts.Contains(SelectedPort) == false)
        {
            Toast.Show("请选择端口号", IconTypeEnum.Warning);
            return;
        }

        // Connects with only the port name and baud rate. Port type and NotTranGoods are used only
        // when saving.
        ObtarexPayManger.Instance.Connect(new SchoolPaySetting()
        {
            PortName = SelectedPort,
            ComBaudRate = SelectedBaundRate
        });
        ObtarexTerminalParaResult terminalpara = null;
        LoadingWindowHelper.ShowLoading("");
        // Waits for the terminal's parameters, with 3000 as the timeout argument, while the
        // loading overlay is shown.
        var connect = await ObtarexPayManger.Instance.GetTerminalParaOnce(3000);
        // A null or unsuccessful reply opens the info mask and marks the page disconnected. The
        // loading overlay is closed after this if/else.
        if (connect == null || connect.Success == false)
        {
            _navManager.RequestNavigate<SchoolPayInfoView>("MaskHost");
            IsConnect = false;
        }
        else
        {
            // An older device closes the loading overlay, shows an upgrade notice on the UI thread
            // and returns. IsConnect, the pay text, the global parameters and the events are then
            // left as they were.
            if (!connect.IsDevNewVer)
            {
                LoadingWindowHelper.CloseLoading();
                Cashier.Common.Util.UIThreadHelper.BeginInvoke(() =>
                {
                    CyMessageBox.Show("需升级后修改配置", "请联系客户经理在云付团餐通/云付校园通设备上操作升级",
                        CyMessageBoxButton.OK, LocalizationHelper.GetString("Common_GotIt"));
                });
                return;
            }

            if (type == "0")
            {
                Toast.Show("连接成功", IconTypeEnum.Success);
            }

            terminalpara = connect.TerminalInfo;
            IsConnect = true;
        }

        LoadingWindowHelper.CloseLoading();
        SetPayText();
        if (terminalpara != null)
        {
            // The global terminal parameters are replaced only after a successful reply. After a
            // failure the old value stays, but IsConnect is false, which blocks the branch below.
            Cashier.Common.Global.Global.SchoolTerminalPara = terminalpara;
        }

        // Types "0" and "1" publish the change here. Type "2" publishes it only after saving,
        // further down.
        if (type != "2")
        {
            _eventAggregator.GetEvent<SchoolPayParaChangeEvent>().Publish();
        }


        // Requires both stored terminal parameters and a live connection, so a failed attempt
        // never navigates or saves.
        if (Cashier.Common.Global.Global.SchoolTerminalPara != null && IsConnect == true)
        {
            var secondTitle = Shared.Language.Strings.Strings.sabeiCampusAccess;
            if (GlobalData.Instance.CurEduPayType == EduPayType.CateringPay)
            {
                secondTitle = Shared.Language.Strings.Strings.sabeiGroupMealAccess;
            }

            // The second-view title follows CurEduPayType: campus access by default, group-meal
            // access for CateringPay.
            _eventAggregator.GetEvent<Common.Event.UpdateSecondViewTitleEvent>().Publish(secondTitle);


            if (type == "1")
            {
                _navManager.RequestNavigate<SchoolPayTryView>("MaskHost");
            }
            else if (type == "2")
            {
                // Builds the saved setting from the current selections, with the port type taken
                // from IsUsb.
                SchoolPaySetting schoolPweSetting = new SchoolPaySetting();
                schoolPweSetting.EduPayType = GlobalData.Instance.CurEduPayType;
                schoolPweSetting.PortName = this.SelectedPort;
                schoolPweSetting.ComBaudRate = this.SelectedBaundRate;
                if (IsUsb == true)
                {
                    schoolPweSetting.PortType = PortType.USB;
                }
                else
                {
                    schoolPweSetting.PortType = PortType.SerialPort;
                }

                schoolPweSetting.NotTranGoods = NotTranGoods;
                userService.SaveSchoolPaySerial(schoolPweSetting);

                // The enabled flag is saved and OpenSchoolPay is awaited before the events are
                // published, so listeners see the new settings. The sub-page in MainSecondRegion
                // is then closed and a success toast is shown.
                userService.SaveSchoolPayOpen(true);
                await _miveDorPayService.OpenSchoolPay();



                _eventAggregator.GetEvent<SchoolPayParaChangeEvent>().Publish();
                SaleConfigChangedEvent publishEvent = _eventAggregator.GetEvent<SaleConfigChangedEvent>();
                publishEvent.Publish(GlobalObject.SaleConfig);
                _navManager.CloseSubNavigate("MainSecondRegion");
                Toast.Show((Cashier.Common.Global.GlobalData.Instance.CurEduPayType == EduPayType.SchoolPay
                    ? Shared.Language.Strings.Strings.sabeiCampusAccess
                    : Shared.Language.Strings.Strings.sabeiGroupMealAccess) + Shared.Language.Strings.Strings.saveAndConnect, IconTypeEnum.Success);
            }
        }
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return false;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // Closes any loading overlay still open, for example when the user leaves while
        // TryPayMethod is waiting on the terminal.
        LoadingWindowHelper.CloseLoading();
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        ShowPopupEx = navigationContext.Parameters.GetValue<bool>("ShowPopop");
        NotTranGoods = Cashier.Common.Global.Global.ObtarexNotTranGoods;
        SetPayText();
        // The connection state comes from the live manager, not from stored settings.
        IsConnect = !ObtarexPayManger.Instance.IsNotConnect();
        // Called explicitly because the IsConnect setter skips ChangeOpenText when the value is
        // unchanged.
        ChangeOpenText();
        // Lists the ports again on each visit, which also reapplies the saved selection.
        InitCombox();
    }

    private void SetPayText()
    {
        // When disconnected, the text joins both payment names with "/" and the title is empty.
        // When connected, it shows only the name for CurEduPayType, and the title matches it.
        if (ObtarexPayManger.Instance.IsNotConnect())
        {
            SchoolPayText = PayConsts.SchoolPayment + "/" + PayConsts.GroupMealPayment;
            SchoolPayTitle = "";
        }
        else
        {
            SchoolPayText = GlobalData.Instance.CurEduPayType == EduPayType.SchoolPay
                ? PayConsts.SchoolPayment
                : PayConsts.GroupMealPayment;
            SchoolPayTitle = SchoolPayText;
        }
    }
}
