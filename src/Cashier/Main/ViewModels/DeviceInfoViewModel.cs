/*
 * Backs a mask view that shows the device id, terminal number, POS number and app version, copied
 * from global state each time the view is navigated to. The view closes through CloseCmd or when a
 * DeviceInfoViewCloseEvent is published. The handler is subscribed on arrival and unsubscribed on
 * leaving. Because IsNavigationTarget returns true the instance is reused, so the subscription is
 * guarded against duplicates.
 */
using Cashier.Core.Event;
using Cashier.Infrastructure.Global;
using Cashier.Main.Mask;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System.ComponentModel;
using System.Windows.Input;

namespace Cashier.Main.ViewModels
{
    public class DeviceInfoViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly NavManager _navManager;
        private readonly IEventAggregator _eventAggregator;

        private string curDeviceId;
        private string terminalNo;
        private string posNo;
        private string curVersion;
        private string activationCode;

        public string CurDeviceId
        {
            get => curDeviceId;
            set
            {
                // Raises a change only when the value differs by ordinal string comparison, and
                // the other setters follow the same pattern.
                if(string.Equals(curDeviceId, value)) return;

                curDeviceId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CurDeviceId)));
            }
        }

        public string TerminalNo
        {
            get => terminalNo;
            set
            {
                if (string.Equals(terminalNo, value)) return;

                terminalNo = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TerminalNo)));
            }
        }

        public string PosNo
        {
            get => posNo;
            set
            {
                if (string.Equals(posNo, value)) return;

                posNo = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PosNo)));
            }
        }

        public string CurVersion
        {
            get => curVersion;
            set
            {
                if (string.Equals(curVersion, value)) return;

                curVersion = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CurVersion)));
            }
        }

        public string ActivationCode
        {
            get => activationCode;
            set
            {
                if (string.Equals(activationCode, value)) return;

                activationCode = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ActivationCode)));
            }
        }

        private DelegateCommand closeCmd;
        /// <summary>
        /// Created once on first read and cached, so bindings always get the same command.
        /// </summary>
        public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(Close));

        public DeviceInfoViewModel(NavManager navManager, IEventAggregator eventAggregator) : base(null)
        {
            _navManager = navManager;
            _eventAggregator = eventAggregator;
        }

        public void Close()
        {
            // Closes whatever is shown in the MaskHost region.
            _navManager.CloseMask("MaskHost");
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance for later navigations.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Unsubscribing here stops a hidden instance from closing the mask when the event is
            // published later.
            _eventAggregator.GetEvent<DeviceInfoViewCloseEvent>().Unsubscribe(Close);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var closeEvent = _eventAggregator.GetEvent<DeviceInfoViewCloseEvent>();
            // The Contains check keeps a reused instance from subscribing Close twice.
            if (!closeEvent.Contains(Close)) closeEvent.Subscribe(Close);
            CurDeviceId = Common.Global.Global.DeviceInfo.DeviceId ;
            TerminalNo = Common.Config.PosInfo.TerminalNo;
            CurVersion = Common.Config.PosInfo.AppVersion;
            PosNo = Common.Config.PosInfo.PosNo;
            // The activation code is cleared on every arrival instead of being read from config.
            ActivationCode = "";
        }
    }
}
