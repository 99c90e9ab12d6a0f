/*
 * Backs a login-side view that shows a title built from the app name. Its only action sends
 * LoginRightRegion back to the user-and-password login view. It keeps no other state and does
 * nothing on navigation.
 */
using Cashier.Common.Global;
using Infrastructure;
using Infrastructure.Enums;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using System;
using Shared.Language.Helper;
using static Shared.Language.Helper.LocalizationHelper;

namespace Cashier.Main.ViewModels.Login
{
    public class LoginRetailcateringViewModel : BindableBase, INavigationAware
    {
        IRegionManager _regionManager;

        /// <summary>
        /// The localized "loginRetail3" format is filled with the app name each time the property
        /// is read. This property never raises a change notification.
        /// </summary>
        public string LoginRetail3Title => string.Format(GetString("loginRetail3"), GlobalData.Instance.AppName);

        private DelegateCommand _backCommand;

        public DelegateCommand BackCommand
        {
            get => _backCommand;
            set
            {

                if (object.Equals(_backCommand, value)) return;
                _backCommand = value;
                RaisePropertyChanged(nameof(BackCommand));
            }
        }

        public LoginRetailcateringViewModel(IRegionManager regionManager)
        {
            _regionManager = regionManager;
            BackCommand = new DelegateCommand(Back);

        }

        private void Back()
        {
            // Navigation goes through the injected region manager to the LoginRightRegion region.
            _regionManager.RequestNavigate("LoginRightRegion", "LoginUserPasswordView");
        }
        /// <summary>
        /// Returning true makes Prism reuse this instance for each navigation to the view.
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

        }
    }
}
