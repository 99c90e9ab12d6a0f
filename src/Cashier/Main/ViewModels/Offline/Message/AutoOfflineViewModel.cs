/*
 * Backs the automatic offline notice shown in the OfflineNotice mask. Its close command dismisses
 * that mask, and its description command opens the offline description view in the MaskHost mask.
 * The navigation callbacks do nothing. Because IsNavigationTarget returns true, Prism may reuse an
 * existing instance instead of creating a new one.
 */
using Cashier.Main.Mask;
using Cashier.Main.Views;
using Cashier.Service.Sys.Setting;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System.Windows.Input;

namespace Cashier.Main.ViewModels.Offline.Message
{
    public class AutoOfflineViewModel : BindableBase, INavigationAware
    {
        private NavManager _navManager;
        private ICommand _closeCommand;
        private ICommand _offlineDescCommand;

        public ICommand CloseCommand
        {
            get { return _closeCommand; }
            private set
            {
                // Skips the change notification when the same command instance is assigned again.
                if (object.Equals(_closeCommand, value))
                {
                    return;
                }
                _closeCommand = value;
                OnPropertyChanged(nameof(CloseCommand));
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

        public AutoOfflineViewModel(NavManager navManager)
        {
            _navManager = navManager;
            CloseCommand = new DelegateCommand(CloseMethod);
            OfflineDescCommand = new DelegateCommand(OfflineDescMethod);
        }

        /// <summary>
        /// Leaves the OfflineNotice mask open and shows the description in the separate MaskHost
        /// mask.
        /// </summary>
        private void OfflineDescMethod()
        {
            _navManager.RequestNavigate<OfflineDescView>("MaskHost");
        }

        private void CloseMethod()
        {
            InternalClose();
        }

        private void InternalClose()
        {
            // Closes by mask name, the same OfflineNotice name the other offline notices use.
            _navManager.CloseMask("OfflineNotice");
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
    }
}
