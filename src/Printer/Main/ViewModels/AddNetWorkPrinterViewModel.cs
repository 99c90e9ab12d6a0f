/*
 * View model for the page where a user enters a network printer's IPv4 address. Each navigation to
 * the page stores the navigation journal, starts a timed blink sequence and loads three image
 * paths from localized strings. The blink sequence runs on a background task and passes each frame
 * to the WPF dispatcher, because the flags it sets are bound to the view. The next-step command
 * checks the address, turns away one the printer service already reports, and opens the edit page
 * with a new network receipt printer model. The return and cancel commands both clear the stored
 * journal, so they need OnNavigatedTo to have run first.
 */
using Cashier.Common;
using Infrastructure.Interfaces;
using Printer.Main.Service;
using Prism.Commands;
using Prism.Regions;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Printer.Main.ViewModels
{
    public class AddNetWorkPrinterViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// 当前导航的历史记录
        /// </summary>
        private IRegionNavigationJournal _journal;

        private string networkScanImg;

        /// <summary>
        /// Image path for the scan picture, filled by Init from the localized strings; like the
        /// other setters here, it raises a change only when the value really changes.
        /// </summary>
        public string NetworkScanImg
        {
            get { return networkScanImg; }
            set
            {
                if (string.Equals(networkScanImg, value))
                {
                    return;
                }
                networkScanImg = value;
                this.OnPropertyChanged(nameof(NetworkScanImg));
            }
        }




        private string fistLineImg;

        public string FistLineImg
        {
            get { return fistLineImg; }
            set
            {
                if (string.Equals(fistLineImg, value))
                {
                    return;
                }
                fistLineImg = value;
                this.OnPropertyChanged(nameof(FistLineImg));
            }
        }


        private string secondLineImg;

        public string SecondLineImg
        {
            get { return secondLineImg; }
            set
            {
                if (string.Equals(secondLineImg, value))
                {
                    return;
                }
                secondLineImg = value;
                this.OnPropertyChanged(nameof(SecondLineImg));
            }
        }



        private Prism.Commands.DelegateCommand checkPrinterCommand;

        public Prism.Commands.DelegateCommand CheckPrinterCommand
        {
            get { return checkPrinterCommand; }
            set
            {
                if (object.Equals(checkPrinterCommand, value))
                {
                    return;
                }
                checkPrinterCommand = value;
                this.OnPropertyChanged(nameof(CheckPrinterCommand));
            }
        }

        private Prism.Commands.DelegateCommand returnCommand;

        public Prism.Commands.DelegateCommand ReturnCommand
        {
            get { return returnCommand; }
            set
            {
                if (object.Equals(returnCommand, value))
                {
                    return;
                }
                returnCommand = value;
                this.OnPropertyChanged(nameof(ReturnCommand));
            }
        }

        private Prism.Commands.DelegateCommand cancelCommand;

        public Prism.Commands.DelegateCommand CancelCommand
        {
            get { return cancelCommand; }
            set
            {
                if (object.Equals(cancelCommand, value))
                {
                    return;
                }
                cancelCommand = value;
                this.OnPropertyChanged(nameof(CancelCommand));
            }
        }


        private Prism.Commands.DelegateCommand nextStepCommand;

        public Prism.Commands.DelegateCommand NextStepCommand
        {
            get { return nextStepCommand; }
            set
            {
                if (object.Equals(nextStepCommand, value))
                {
                    return;
                }
                nextStepCommand = value;
                this.OnPropertyChanged(nameof(NextStepCommand));
            }
        }

        /// <summary>
        /// Each read of this property builds a new command around Back and stores it in
        /// backCommand.
        /// </summary>
        public ICommand BackCommand => backCommand = new DelegateCommand(Back);
        private DelegateCommand backCommand;

        private readonly IRegionManager _regionManager;
        public IRegionManager TRegionManager => _regionManager;

        /// <summary>
        /// The address the user typed; NextStepMethod validates it before any navigation.
        /// </summary>
        private string _networkIP;

        public string NetworkIP
        {
            get { return _networkIP; }
            set
            {
                if (string.Equals(_networkIP, value))
                {
                    return;
                }
                SetProperty(ref _networkIP, value);
            }
        }

        /// <summary>
        /// Line1_Show and Line2_Show start true, so both lines are visible until the first
        /// animation frame is posted.
        /// </summary>
        private bool line1_Show = true;

        public bool Line1_Show
        {
            get { return line1_Show; }
            set
            {
                if (line1_Show == value)
                {
                    return;
                }
                line1_Show = value;
                this.OnPropertyChanged(nameof(Line1_Show));
            }
        }


        private bool line2_Show = true;

        public bool Line2_Show
        {
            get { return line2_Show; }
            set
            {
                if (line2_Show == value)
                {
                    return;
                }
                line2_Show = value;
                this.OnPropertyChanged(nameof(Line2_Show));
            }
        }

        /// <summary>
        /// The TB flags mark which of the two steps is highlighted; both start false until the
        /// first animation frame sets TB_1_IsBlue.
        /// </summary>
        private bool _tB_1_IsBlue;

        public bool TB_1_IsBlue
        {
            get { return _tB_1_IsBlue; }
            set
            {
                if (_tB_1_IsBlue == value)
                {
                    return;
                }
                _tB_1_IsBlue = value;
                this.OnPropertyChanged(nameof(TB_1_IsBlue));
            }
        }

        private bool _tB_2_IsBlue;

        public bool TB_2_IsBlue
        {
            get { return _tB_2_IsBlue; }
            set
            {
                if (_tB_2_IsBlue == value)
                {
                    return;
                }
                _tB_2_IsBlue = value;
                this.OnPropertyChanged(nameof(TB_2_IsBlue));
            }
        }



        private Thread AnimationThread;
        private CancellationTokenSource _animationCts;

        /// <summary>
        /// 打印机硬件服务
        /// </summary>
        PrinterVisualService _printerVisualService;
        /// <summary>
        /// Builds the page title from two localized strings joined by a slash. CancelCommand is
        /// wired to ReturnMethod, the same handler as ReturnCommand.
        /// </summary>
        public AddNetWorkPrinterViewModel(IRegionManager regionManager, PrinterVisualService printerVisualService, IToast toast) : base(toast)
        {
            Title = Strings.AddPrinter + " / " + Strings.NetworkConnectPrinter;
            _printerVisualService = printerVisualService;
            ReturnCommand = new DelegateCommand(ReturnMethod);
            _regionManager = regionManager;
            NextStepCommand = new DelegateCommand(NextStepMethod);
            CancelCommand = new DelegateCommand(ReturnMethod);
            CheckPrinterCommand = new DelegateCommand(CheckPrinterMethod);
        }

        /// <summary>
        /// 打印机自检
        /// </summary>
        private void CheckPrinterMethod()
        {
            // Passes PrinterType "2" as a string parameter for the check page to read.
            _regionManager.RequestNavigate("PrinterMainRegion", "CheckPrinterView", new NavigationParameters()
            {
                {"PrinterType","2" }
            });
        }

        private void ReturnMethod()
        {
            // Clears the whole journal before leaving the page, so Back can no longer return here
            // afterwards.
            _journal.Clear();
            _regionManager.Cancel();
        }
        private void CancelMethod()
        {
            _regionManager.Cancel();
        }

        // 验证IPv4地址的正则表达式
        public bool IsValidIPv4(string ip)
        {
            Regex regex = new Regex(@"^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$");
            return regex.IsMatch(ip);
        }
        private void NextStepMethod()
        {
            // The null/empty test runs first, so IsValidIPv4 never gets a null string.
            if (string.IsNullOrEmpty(NetworkIP) || !IsValidIPv4(NetworkIP))
            {
                Toast.Show(LocalizationHelper.GetString("PirntNetWorkToast"));
                return;
            }
            // An address the printer service already reports is turned away before any model is
            // built.
            if (_printerVisualService.IsExitNetWorkPrinter(NetworkIP))
            {
                Toast.Show(LocalizationHelper.GetString("PrintNetWorkToast1"));
                return;
            }
            // Ip and Description both get the typed address, so the edit page opens with the
            // address as the default description.
            var model = new global::Printer.Model.NetWorkReceiptPrinter();
            model.Ip = NetworkIP;
            model.Description = NetworkIP;
            _regionManager.RequestNavigate("PrinterMainRegion", "EditPrinterView", new NavigationParameters()
            {
                {"PrinterBase",model }
            });

        }



        private void Back()
        {
            // The null check covers a Back press before OnNavigatedTo has stored a journal.
            if (_journal is not null && _journal.CanGoBack)
            {
                _journal.GoBack();
            }
        }
        /// <summary>
        /// Returning true makes Prism reuse this existing instance whenever this view is navigated
        /// to.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The journal is taken from the navigation service on every arrival. PlayAnimation
            // then restarts the sequence, because it cancels any run still going.
            _journal = navigationContext.NavigationService.Journal;
            PlayAnimation();
            Init();
        }

        private void Init()
        {
            NetworkScanImg = Strings.networkScanImg;
            FistLineImg = Strings.fistLineImg;
            SecondLineImg = Strings.secondLineImg;
        }

        /// <summary>
        /// Cancels any earlier run before starting a fresh one, so two sequences never write the
        /// flags at once.
        /// </summary>
        private void PlayAnimation()
        {
            StopAnimation();
            _animationCts = new CancellationTokenSource();
            var token = _animationCts.Token;
            // The body sleeps for one second between frames with Thread.Sleep, which blocks the
            // worker thread. Nine frames with eight pauses make about eight seconds in all. The
            // token is checked only in UpdateUI, so a cancel takes effect at the next frame, up to
            // one second later.
            Task.Run(async () =>
           {
               try
               {
                   // The first four frames highlight step one and switch Line1 on and off (shown,
                   // hidden, shown, hidden) while Line2 stays shown.
                   await UpdateUI(() =>
                   {
                       Line1_Show = true;
                       Line2_Show = true;
                       TB_1_IsBlue = true;
                       TB_2_IsBlue = false;
                   }, token);

                   Thread.Sleep(1000);
                   await UpdateUI(() =>
                   {
                       Line1_Show = false;
                       Line2_Show = true;
                       TB_1_IsBlue = true;
                       TB_2_IsBlue = false;
                   }, token);

                   Thread.Sleep(1000);
                   await UpdateUI(() =>
                   {
                       Line1_Show = true;
                       Line2_Show = true;
                       TB_1_IsBlue = true;
                       TB_2_IsBlue = false;
                   }, token);

                   Thread.Sleep(1000);
                   await UpdateUI(() =>
                   {
                       Line1_Show = false;
                       Line2_Show = true;
                       TB_1_IsBlue = true;
                       TB_2_IsBlue = false;
                   }, token);

                   Thread.Sleep(1000);
                   // The next five frames move the highlight to step two and blink Line2 while
                   // Line1 stays shown.
                   await UpdateUI(() =>
                   {
                       Line1_Show = true;
                       Line2_Show = true;
                       TB_1_IsBlue = false;
                       TB_2_IsBlue = true;
                   }, token);

                   Thread.Sleep(1000);
                   await UpdateUI(() =>
                   {
                       Line1_Show = true;
                       Line2_Show = false;
                       TB_1_IsBlue = false;
                       TB_2_IsBlue = true;
                   }, token);

                   Thread.Sleep(1000);
                   await UpdateUI(() =>
                   {
                       Line1_Show = true;
                       Line2_Show = true;
                       TB_1_IsBlue = false;
                       TB_2_IsBlue = true;
                   }, token);

                   Thread.Sleep(1000);
                   await UpdateUI(() =>
                   {
                       Line1_Show = true;
                       Line2_Show = false;
                       TB_1_IsBlue = false;
                       TB_2_IsBlue = true;
                   }, token);

                   Thread.Sleep(1000);
                   // The last frame leaves both lines shown with step two highlighted; the
                   // sequence does not repeat.
                   await UpdateUI(() =>
                   {
                       Line1_Show = true;
                       Line2_Show = true;
                       TB_1_IsBlue = false;
                       TB_2_IsBlue = true;
                   }, token);
               }
               catch (OperationCanceledException)
               {
               }
           }, token);

        }

        /// <summary>
        /// Throws OperationCanceledException if the run has been cancelled. Otherwise it runs the
        /// frame on the application dispatcher and waits for it to finish, because the bound
        /// properties must change on the UI thread. This needs Application.Current to be non-null.
        /// </summary>
        private async Task UpdateUI(Action action, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await Application.Current.Dispatcher.InvokeAsync(action);
        }

        private void StopAnimation()
        {
            // The null-conditional calls let this run before any animation has started. Setting
            // the field to null afterwards keeps a disposed source from being cancelled again.
            _animationCts?.Cancel();
            _animationCts?.Dispose();
            _animationCts = null;
        }
    }
}
