using System.IO;
using System.Net.NetworkInformation;
using System.Printing;
using Cashier.Common.Event;
using Infrastructure.Interfaces;
using Printer.Model.Printer;
using Printer.Main.Service;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Strings;
using System.Collections;
using System.Timers;

namespace Printer.Main.ViewModels.Printer;

public class FixPrinterViewModel : BaseViewModel, INavigationAware
{
    private readonly IRegionManager _regionManager;

    private readonly PrinterVisualService _printerVisualService;
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// Cycles through the three waiting messages shown in InfoText, advancing once per failed
    /// Detection.
    /// </summary>
    private System.Collections.IEnumerator _enumerator;
    private System.Timers.Timer _timer;
    protected IRegionNavigationJournal? _journal;

    /// <summary>
    /// Help videos under the application folder; OnNavigatedTo picks this one for printer Type 1
    /// and the next one for Type 2.
    /// </summary>
    private readonly string USbVideo =
        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\audio\修复——USB打印机2.mp4");

    private readonly string NetWorkVideo =
        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\audio\修复——网络打印机2.mp4");

    private bool _isOnline;

    public bool IsOnline
    {
        get { return _isOnline; }
        set
        {
            if (_isOnline == value) return;
            SetProperty(ref _isOnline, value);
        }
    }

    private string _name;

    public string Name
    {
        get { return _name; }
        set
        {
            if (string.Equals(_name, value, StringComparison.Ordinal)) return;
            SetProperty(ref _name, value);
        }
    }

    private string _infoText = Strings.Fix_Connecting;

    public string InfoText
    {
        get { return _infoText; }
        set
        {
            if (string.Equals(_infoText, value, StringComparison.Ordinal)) return;
            SetProperty(ref _infoText, value);
        }
    }

    private PrinterSettingModel _printer;

    public PrinterSettingModel Printer
    {
        get { return _printer; }
        set
        {
            if (Equals(_printer, value)) return;
            SetProperty(ref _printer, value);
        }
    }

    private bool _reMedia;

    public bool ReMedia
    {
        get { return _reMedia; }
        set
        {
            if (_reMedia == value) return;
            SetProperty(ref _reMedia, value);
        }
    }

    private bool _isFirstStep;

    public bool IsFirstStep
    {
        get { return _isFirstStep; }
        set
        {
            if (_isFirstStep == value) return;
            SetProperty(ref _isFirstStep, value);
        }
    }

    private string _videoSource;

    public string VideoSource
    {
        get { return _videoSource; }
        set
        {
            if (string.Equals(_videoSource, value, StringComparison.Ordinal)) return;
            SetProperty(ref _videoSource, value);
        }
    }

    private int _timers;

    /// <summary>
    /// Counts Detection attempts since navigation, not timer ticks; a failure at 1 selects the
    /// media step and a failure above 1 selects the failed state.
    /// </summary>
    public int Timers
    {
        get { return _timers; }
        set
        {
            if (_timers == value) return;
            SetProperty(ref _timers, value);
        }
    }

    private bool _isFailed;

    public bool IsFailed
    {
        get { return _isFailed; }
        set
        {
            if (_isFailed == value) return;
            SetProperty(ref _isFailed, value);
        }
    }

    private bool _testNetWork;

    public bool TestNetWork
    {
        get { return _testNetWork; }
        set
        {
            if (_testNetWork == value) return;
            SetProperty(ref _testNetWork, value);
        }
    }

    private string _testNetWorkContext;

    public string TestNetWorkContext
    {
        get { return _testNetWorkContext; }
        set
        {
            if (string.Equals(_testNetWorkContext, value, StringComparison.Ordinal)) return;
            SetProperty(ref _testNetWorkContext, value);
        }
    }

    private bool _netFix;

    public bool NetFix
    {
        get { return _netFix; }
        set
        {
            if (_netFix == value) return;
            SetProperty(ref _netFix, value);
        }
    }

    public DelegateCommand CloseCommand { get; }

    public DelegateCommand ConfirmCommand { get; }

    public DelegateCommand ComplateCommand { get; }

    public DelegateCommand PalyCommand { get; }

    public DelegateCommand NetWorkCommand { get; }

    public DelegateCommand ReFixCommand { get; }

    public FixPrinterViewModel(IRegionManager regionManager, PrinterVisualService printerVisualService,
        IEventAggregator eventAggregator,
        IToast toast) : base(toast)
    {
        _regionManager = regionManager ?? throw new ArgumentNullException(nameof(regionManager));
        _printerVisualService = printerVisualService ?? throw new ArgumentNullException(nameof(printerVisualService));
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        CloseCommand = new DelegateCommand(CloseMethod);
        ConfirmCommand = new DelegateCommand(ConfirmMethod);
        ComplateCommand = new DelegateCommand(ComplateMethod);
        PalyCommand = new DelegateCommand(PalyMethod);
        NetWorkCommand = new DelegateCommand(NetWorkMethod);
        ReFixCommand = new DelegateCommand(ReFixMethod);

        _timer = new System.Timers.Timer(1000);
        _timer.Elapsed += FixChanged;

        var list = new List<string>()
            { Strings.Fix_Waiting_1, Strings.Fix_Waiting_2, Strings.Fix_Waiting_3 };
        // Enumerator over a local list; Detection resets it to the start once it has passed the
        // last message.
        _enumerator = list.GetEnumerator();
    }

    #region INavigationAware 实现

    public bool IsNavigationTarget(NavigationContext navigationContext) => true;

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // Stops polling when the view is left, so FixChanged no longer closes anything.
        _timer?.Stop();
        ReMedia = false;
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        if (navigationContext is null) throw new ArgumentNullException(nameof(navigationContext));
        _journal = navigationContext.NavigationService.Journal;
        NetFix = false;
        // Polling starts before the parameter check; FixChanged returns early while Printer is
        // null.
        _timer?.Start();
        IsOnline = NetworkInterface.GetIsNetworkAvailable();


        IsFailed = false;
        Timers = 0;
        ReMedia = false;
        IsFirstStep = true;
        TestNetWorkContext = Strings.Fix_Check_Net;

        // Without a "Printer" parameter the view shows a message and closes at once, and Detection
        // is never run.
        if (!navigationContext.Parameters.TryGetValue<PrinterSettingModel>("Printer", out var printerInfo))
        {
            Toast.Show(Strings.Fix_Err_No_Printer);
            CloseMethod();
            return;
        }

        Printer = printerInfo;
        Name = Printer?.ShowName ?? Strings.Fix_Unknown_Printer;
        if(Printer!=null)
        switch (Printer.Type)
        {
            case 1:
                VideoSource = USbVideo;
                break;
            case 2:
                VideoSource = NetWorkVideo;
                break;
            default:
                VideoSource = string.Empty;
                break;
        }


        Detection();
    }

    #endregion

    #region MethodCommand

    private void CloseMethod()
    {
        // Closes by publishing CloseMaskEvent with the "MaskHost" payload; the subscriber to that
        // event does the closing, not the navigation journal.
        _eventAggregator.GetEvent<CloseMaskEvent>().Publish("MaskHost");
    }

    /// <summary>
    /// Media step: resumes polling, shows the video and leaves the first step.
    /// </summary>
    private void FixMethod()
    {
        _timer?.Start();
        ReMedia = true;
        IsFirstStep = false;
    }

    /// <summary>
    /// Returns to the first step and checks again; when online, Timers is already at least 1 here,
    /// so a failure goes straight to IsFailed.
    /// </summary>
    private void ConfirmMethod()
    {
        _timer?.Stop();
        ReMedia = false;
        Name = Printer?.ShowName ?? Strings.Fix_Unknown_Printer;
        IsFirstStep = true;
        Detection();
    }

    private void ComplateMethod()
    {
        ReMedia = false;
    }

    private void PalyMethod()
    {
        ReMedia = true;
    }

    /// <summary>
    /// Each click flips TestNetWork. While it is on, the loop checks the network once a second; a
    /// second click turns it off and the loop ends after its current delay. When the network is
    /// found, NetFix is set, Detection runs and the button text returns to its normal label.
    /// </summary>
    private async void NetWorkMethod()
    {
        TestNetWork = !TestNetWork;
        TestNetWorkContext = TestNetWork ? Strings.Fix_Cancel_Check : Strings.Fix_Check_Net;
        if (TestNetWork)
            while (TestNetWork)
            {
                IsOnline = NetworkInterface.GetIsNetworkAvailable();
                if (!IsOnline)
                {
                    await Task.Delay(1000);
                    continue;
                }

                NetFix = true;
                Detection();
                TestNetWork = false;
                TestNetWorkContext = Strings.Fix_Check_Net;

                break;
            }
        else
        {
            TestNetWork = false;
            TestNetWorkContext = Strings.Fix_Check_Net;
        }
    }

    private void ReFixMethod()
    {
        IsFailed = false;
        Detection();
    }

    /// <summary>
    /// Returns at once while offline, without counting an attempt; otherwise it increments Timers
    /// and checks the printer once.
    /// </summary>
    private async void Detection()
    {
        if (!IsOnline) return;
        Timers++;
        var isTrue = false;
        if (Printer != null)
            if (_printerVisualService.GetPrinterStatusById(Printer.Id))
            {
                Toast.Show(Strings.Fix_Success_Title);
                // Called from a command on the UI thread, Invoke runs the block inline; polling
                // stops before the close is published.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    _timer?.Stop();
                    CloseMethod();
                });
                isTrue = true;
            }
            else
            {
                if (_enumerator != null)
                {
                    // At the end of the messages MoveNext returns false, so the enumerator is
                    // reset and moved onto the first one. Example: after the third message, the
                    // next failure shows the first again.
                    if (!_enumerator.MoveNext())
                    {
                        _enumerator.Reset();
                        _enumerator.MoveNext();
                    }

                    InfoText = _enumerator.Current?.ToString() ?? Strings.Fix_Connecting;
                }
            }

        if (!isTrue)
        {
            // A null Printer also counts as a failure here.
            if (Timers == 1)
                FixMethod();
            else
                IsFailed = true;
        }
    }

    #endregion

    #region 定时循环检测打印机是否在线

    /// <summary>
    /// Runs on a timer thread and keeps polling after failures; on success the UI changes and the
    /// close are marshalled to the dispatcher.
    /// </summary>
    private void FixChanged(object sender, ElapsedEventArgs e)
    {
        if (Printer == null) return;
        if (_printerVisualService.GetPrinterStatusById(Printer.Id))
        {
            Toast.Show(Strings.Fix_Printer_Success);
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                _timer?.Stop();
                ReMedia = false;
                CloseMethod();
            });
        }
    }

    #endregion
}
