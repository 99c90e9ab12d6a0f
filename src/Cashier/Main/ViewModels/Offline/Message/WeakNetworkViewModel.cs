/*
 * Backs the weak-network notice in the OfflineNotice mask. On navigation it subscribes to
 * NetStatusChangeEvent and picks a text from GlobalData: an unstable-network message when the
 * internet counts as connected, and a disconnected message otherwise. Later status events close
 * the notice on reconnect or switch it to the disconnected text; navigating away unsubscribes. Its
 * commands close the notice, turn on offline mode through the network-check policy and then close,
 * or open the offline description in MaskHost.
 */
using Cashier.Common.Global;
using Cashier.Core.Event;
using Cashier.Interfaces;
using Cashier.Main.Business.Offline;
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Shared.Language.Strings;

using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace Cashier.Main.ViewModels.Offline.Message
{
    public class WeakNetworkViewModel : BindableBase, INavigationAware
    {
        private NavManager _navManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDispatcherService _dispatcherService;
        private string _weakDesc;
        private ICommand _closeCommand;
        private ICommand _offlineModeCommand;
        private ICommand _offlineDescCommand;
        public string WeakDesc
        {
            get => _weakDesc;
            set
            {
                if (string.Equals(_weakDesc, value, StringComparison.Ordinal))
                {
                    return;
                }
                _weakDesc = value;
                OnPropertyChanged(nameof(WeakDesc));
            }
        }



        public ICommand CloseCommand
        {
            get { return _closeCommand; }
            private set
            {
                if (object.Equals(_closeCommand, value))
                {
                    return;
                }
                _closeCommand = value;
                OnPropertyChanged(nameof(CloseCommand));
            }
        }

        public ICommand OfflineModeCommand
        {
            get { return _offlineModeCommand; }
            private set
            {
                if (object.Equals(_offlineModeCommand, value))
                {
                    return;
                }
                _offlineModeCommand = value;
                OnPropertyChanged(nameof(OfflineModeCommand));
            }
        }

        public ICommand OfflineDescCommand
        {
            get { return _offlineDescCommand; }
            private set
            {
                if (object.Equals(_offlineDescCommand, value))
                {
                    return;
                }
                _offlineDescCommand = value;
                OnPropertyChanged(nameof(OfflineDescCommand));
            }
        }

        /// <summary>
        /// Shell view model resolved from the container in the constructor and exposed for binding.
        /// </summary>
        private ShellViewModel _mainViewModel;
        public ShellViewModel MainViewModel
        {
            get => _mainViewModel;
            set
            {
                if (Equals(_mainViewModel, value))
                {
                    return;
                }

                // SetProperty stores the value and raises the change notification for
                // MainViewModel.
                SetProperty(ref _mainViewModel, value);
            }
        }

        /// <summary>
        /// Kept from the constructor, which resolves MainViewModel through it.
        /// </summary>
        private readonly IContainerProvider _containerProvider;
        public WeakNetworkViewModel(IContainerProvider containerProvider, NavManager navManager,
            IEventAggregator eventAggregator, IDispatcherService dispatcherService)
        {
            _containerProvider = containerProvider;
            _dispatcherService = dispatcherService;
            _eventAggregator = eventAggregator;
            _navManager = navManager;
            CloseCommand = new DelegateCommand(CloseMethod);
            OfflineDescCommand = new DelegateCommand(OfflineDescMethod);
            OfflineModeCommand = new DelegateCommand(OfflineModeMethod);

            MainViewModel = containerProvider.Resolve<ShellViewModel>();
        }

        /// <summary>
        /// Turns offline mode on before closing, the opposite of UserExitOfflineViewModel, which
        /// passes false.
        /// </summary>
        private void OfflineModeMethod()
        {
            TriggerNetworkCheckPolicy.Instance.SetOfflineModel(true);
            InternalClose();
        }

        private void OfflineDescMethod()
        {
            // Opens the description in MaskHost without closing the OfflineNotice mask.
            _navManager.RequestNavigate<OfflineDescView>("MaskHost");
        }

        private void CloseMethod()
        {
            InternalClose();
        }

        /// <summary>
        /// Every close path goes through here, so all of them target the OfflineNotice mask.
        /// </summary>
        private void InternalClose()
        {
            _navManager.CloseMask("OfflineNotice");
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<NetStatusChangeEvent>().Unsubscribe(NetStatusChange);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Paired with the unsubscribe in OnNavigatedFrom, so status events are handled only
            // while the notice is navigated to.
            _eventAggregator.GetEvent<NetStatusChangeEvent>().Subscribe(NetStatusChange);
            // For example, a connection that is up but slow shows the unstable message, and no
            // connection shows the disconnected one.
            WeakDesc = GlobalData.Instance.IsInternetConnected ? Shared.Language.Strings.Strings.网络不稳定 : Shared.Language.Strings.Strings.网络已断开;
        }

        public void NetStatusChange(bool isConnect)
        {
            // The body runs through the dispatcher because it changes bound text or closes the
            // mask.
            _dispatcherService.BeginInvoke(() =>
            {
                // Reconnecting removes the notice entirely instead of updating its text.
                if (isConnect)
                {
                    InternalClose();
                }
                else
                {
                    WeakDesc = Shared.Language.Strings.Strings.网络已断开;
                }
            });
        }
    }
}
