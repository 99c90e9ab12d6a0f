/*
 * Backs a tip shown in the MaskHost mask whose only action is a close command that dismisses that
 * mask.
 */
using System;
using System.Windows.Input;
using Cashier.Main.Mask;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;

namespace Cashier.Main.ViewModels.Offline.Message
{
    public class CannotOfflinePayTipViewModel : BindableBase, INavigationAware
    {
        private NavManager _navManager;
        private ICommand _closeCommand;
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

        public CannotOfflinePayTipViewModel(NavManager navManager)
        {
            _navManager = navManager;
            CloseCommand = new DelegateCommand(CloseMethod);
        }


        /// <summary>
        /// Unlike the other offline notices, this one closes MaskHost instead of OfflineNotice.
        /// </summary>
        private void CloseMethod()
        {
            _navManager.CloseMask("MaskHost");
        }

        /// <summary>
        /// Returning false makes Prism create a new instance for each navigation instead of reusing
        /// this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
    }
}
