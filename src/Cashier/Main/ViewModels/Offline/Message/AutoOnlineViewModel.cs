/*
 * Drives a short notice in the OfflineNotice mask that closes itself after a countdown. Each
 * navigation to it resets the countdown to 3, reads the NoDesc flag from the navigation parameters
 * and starts a one-second DispatcherTimer. Each tick decrements the countdown, and navigating away
 * stops and drops the timer. The close command dismisses the mask at once.
 */
using Cashier.Main.Mask;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace Cashier.Main.ViewModels.Offline.Message
{
    public class AutoOnlineViewModel : BindableBase, INavigationAware
    {
        private NavManager _navManager;
        private DispatcherTimer _closeTimer;

        /// <summary>
        /// Seconds left before the notice closes, exposed for binding through ColseSeconds.
        /// </summary>
        private int _colseSeconds;

        public int ColseSeconds
        {
            get => _colseSeconds;
            set
            {
                if (_colseSeconds == value)
                {
                    return;
                }
                _colseSeconds = value;
                OnPropertyChanged(nameof(ColseSeconds));
            }
        }

        private bool _noDesc;
        public bool NoDesc
        {
            get => _noDesc;
            set
            {
                if (_noDesc == value)
                {
                    return;
                }
                _noDesc = value;
                OnPropertyChanged(nameof(NoDesc));
            }
        }

        private ICommand _closeWindowCommand;
        public ICommand CloseWindowCommand
        {
            get { return _closeWindowCommand; }
            private set
            {
                if (object.Equals(_closeWindowCommand, value))
                {
                    return;
                }
                _closeWindowCommand = value;
                OnPropertyChanged(nameof(CloseWindowCommand));
            }
        }

        public AutoOnlineViewModel(NavManager navManager)
        {
            _navManager = navManager;
            CloseWindowCommand = new DelegateCommand(CloseWindowMethod);
        }

        private void CloseWindowMethod()
        {
            _navManager.CloseMask("OfflineNotice");
        }

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            // Trace: starting from 3, the ticks give 2, 1 and then 0, which closes the mask about
            // three seconds after navigation.
            ColseSeconds--;
            if (ColseSeconds <= 0)
            {
                CloseWindowMethod();
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Stopping here keeps a timer from an earlier navigation from ticking on after the
            // view is left.
            if (_closeTimer != null)
            {
                _closeTimer.Stop();
                _closeTimer = null;
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            ColseSeconds = 3;

            // UserExitOfflineViewModel passes true here when it opens this view after leaving
            // offline mode.
            var noDesc = navigationContext.Parameters.GetValue<bool>(nameof(NoDesc));
            NoDesc = noDesc;
            // A fresh timer is created on every navigation. Its one-second interval sets how fast
            // ColseSeconds counts down.
            _closeTimer = new DispatcherTimer();
            _closeTimer.Tick += CloseTimer_Tick;
            _closeTimer.Interval = new TimeSpan(0, 0, 0, 1);
            _closeTimer.Start();
        }
    }
}
