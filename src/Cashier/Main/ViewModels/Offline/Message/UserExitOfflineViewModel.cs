/*
 * Backs the dialog in the OfflineNotice mask that asks whether to leave offline cashier mode. It
 * has two buttons whose texts and actions depend on whether the internet was connected when the
 * dialog opened. On navigation it records that state, fills the texts and subscribes to
 * OfflineChangeEvent; navigating away unsubscribes. Leaving offline mode closes this dialog,
 * switches the network-check policy out of offline mode and opens AutoOnlineView in the same mask.
 * An event reporting that the app is no longer offline simply closes the dialog.
 */
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Interfaces;
using Cashier.Main.Business.Offline;
using Cashier.Main.Mask;
using Cashier.Main.Views.Offline.Message;
using Cashier.Service.Sys.Setting;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Windows.Input;

namespace Cashier.Main.ViewModels.Offline.Message
{
    public class UserExitOfflineViewModel : BindableBase, INavigationAware
    {
        private NavManager _navManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDispatcherService _dispatcherService;
        /// <summary>
        /// Snapshot taken in InitView. The button handlers use it, so a connectivity change after
        /// the dialog opened does not swap their actions.
        /// </summary>
        private bool _networkConnected;
        private string _bodyDesc;
        private string _mainBtnDesc;
        private string _secondBtnDesc;
        private ICommand _mainBtnCommand;
        private ICommand _secondBtnCommand;

        private readonly PosSettingService _posSettingService = new PosSettingService();

        public string BodyDesc
        {
            get => _bodyDesc;
            set
            {
                if (string.Equals(_bodyDesc, value, StringComparison.Ordinal))
                {
                    return;
                }
                _bodyDesc = value;
                OnPropertyChanged(nameof(BodyDesc));
            }
        }

        public string MainBtnDesc
        {
            get => _mainBtnDesc;
            set
            {
                if (string.Equals(_mainBtnDesc, value, StringComparison.Ordinal))
                {
                    return;
                }
                _mainBtnDesc = value;
                OnPropertyChanged(nameof(MainBtnDesc));
            }
        }

        public string SecondBtnDesc
        {
            get => _secondBtnDesc;
            set
            {
                if (string.Equals(_secondBtnDesc, value, StringComparison.Ordinal))
                {
                    return;
                }
                _secondBtnDesc = value;
                OnPropertyChanged(nameof(SecondBtnDesc));
            }
        }

        public ICommand MainBtnCommand
        {
            get { return _mainBtnCommand; }
            private set
            {
                if (object.Equals(_mainBtnCommand, value))
                {
                    return;
                }
                _mainBtnCommand = value;
                OnPropertyChanged(nameof(MainBtnCommand));
            }
        }
        public ICommand SecondBtnCommand
        {
            get { return _secondBtnCommand; }
            private set
            {
                if (object.Equals(_secondBtnCommand, value))
                {
                    return;
                }
                _secondBtnCommand = value;
                OnPropertyChanged(nameof(SecondBtnCommand));
            }
        }

        public UserExitOfflineViewModel(NavManager navManager, IDispatcherService dispatcherService, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _dispatcherService = dispatcherService;
            _navManager = navManager;
            InitCommand();
        }

        private void InitCommand()
        {
            MainBtnCommand = new DelegateCommand(MainBtnMethod);
            SecondBtnCommand = new DelegateCommand(SecondBtnMethod);
        }

        /// <summary>
        /// Mirror of MainBtnMethod: with no connection, the second button is the one that leaves
        /// offline mode, matching the captions set in InitView.
        /// </summary>
        private void SecondBtnMethod()
        {
            if (!_networkConnected)
            {
                EnterOfflineModel();
            }
            else
            {
                InternalClose();
            }
        }

        /// <summary>
        /// When connected, the main button carries the confirm-exit caption and leaves offline
        /// mode. When disconnected, it carries the not-yet caption and only closes.
        /// </summary>
        private void MainBtnMethod()
        {
            if (_networkConnected)
            {
                EnterOfflineModel();
            }
            else
            {
                InternalClose();
            }
        }

        private void EnterOfflineModel()
        {
            // Closing first clears the OfflineNotice mask before AutoOnlineView is navigated into
            // that same mask.
            InternalClose();
            // Passing false switches the policy out of offline mode.
            TriggerNetworkCheckPolicy.Instance.SetOfflineModel(false);

            NavigationParameters navigationParameters = new NavigationParameters();
            // Makes AutoOnlineViewModel set its NoDesc flag to true for this notice.
            navigationParameters.Add(nameof(AutoOnlineViewModel.NoDesc), true);
            _navManager.RequestNavigate<AutoOnlineView>("OfflineNotice", navigationParameters);
        }

        private void InternalClose()
        {
            _navManager.CloseMask("OfflineNotice");
        }

        private void InitView()
        {
            // Read once per navigation from GlobalData; both the captions below and the later
            // button actions follow this value.
            _networkConnected = GlobalData.Instance.IsInternetConnected;
            if (_networkConnected)
            {
                // The body text is the same in both branches; only the button captions differ.
                BodyDesc = Shared.Language.Strings.Strings.当前网络不稳定建议使用离线收银模式;
                MainBtnDesc = Shared.Language.Strings.Strings.确认退出;
                SecondBtnDesc = Shared.Language.Strings.Strings.暂不;
            }
            else
            {
                BodyDesc = Shared.Language.Strings.Strings.当前网络不稳定建议使用离线收银模式;
                MainBtnDesc = Shared.Language.Strings.Strings.暂不退出;
                SecondBtnDesc = Shared.Language.Strings.Strings.退出离线收银;
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<OfflineChangeEvent>()
              .Unsubscribe(OfflineChange);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Subscribed here and unsubscribed in OnNavigatedFrom, so OfflineChange only reacts
            // while this dialog is navigated to.
            _eventAggregator.GetEvent<OfflineChangeEvent>()
                .Subscribe(OfflineChange);
            InitView();
        }

        private void OfflineChange(bool isOffline)
        {
            // The close runs through the dispatcher because it changes the UI. An event with
            // isOffline true leaves the dialog open.
            _dispatcherService.BeginInvoke(() =>
            {
                if (!isOffline)
                {
                    InternalClose();
                }
            });
        }
    }
}
