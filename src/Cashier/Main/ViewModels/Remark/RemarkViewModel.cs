/*
 * Backs a remark-editing view shown in the "MaskHost" region. Navigation supplies the starting
 * text under "remark" and a callback under "callback", and the view binds to Remark. OkCmd passes
 * the current text to that callback before closing. CloseCmd and CancelCmd both close without
 * calling back, so an edit is discarded unless it is confirmed. Because IsNavigationTarget returns
 * true, a later navigation reuses this instance and replaces both the text and the callback.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Prism.Commands;
using Prism.Regions;
using Prism.Mvvm;
using Product.Core.Interfaces;

namespace Cashier.Main.ViewModels.Remark
{
    public class RemarkViewModel : MiveDorViewModelBase,INavigationAware
    {
        /// <summary>
        /// Stored by OnNavigatedTo and read only by OnOk; when navigation supplied no callback it
        /// stays null, and confirming just closes the view.
        /// </summary>
        private Action<string> _remarkUpdatedCallback;
        public INavRegionManager _navRegionManager;
        #region property
        /// <summary>
        /// 注入的公共RegionManager
        /// </summary>
        public IRegionManager TRegionManager
        {
            get { return _regionManager; }
        }

        private string remark;
        public string Remark
        {
            get { return remark; }
            set
            {
                // The ordinal comparison keeps an identical string from raising a change
                // notification, so assigning the same text again does nothing.
                if (string.Equals(remark, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref remark, value);
            }
        }

        private bool isMoveCursorToEnd;
        /// <summary>
        /// Gets a value indicating whether is move cursor to last character on text changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if is move cursor to last character on text changed; otherwise, <c>false</c>.
        /// </value>
        public bool IsMoveCursorToEnd
        {
            get { return isMoveCursorToEnd; }
            set
            {
                if (isMoveCursorToEnd == value)
                {
                    return;
                }
                SetProperty(ref isMoveCursorToEnd, value);
            }
        }
        private ICommand closeCmd;
        public ICommand CloseCmd
        {
            get { return closeCmd; }
            set
            {
                // Each command setter raises PropertyChanged only when a different instance is
                // assigned; the constructor assigns each command once.
                if (Equals(closeCmd, value)) return;
                closeCmd = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CloseCmd)));
            }
        }
        private ICommand cancelCmd;
        public ICommand CancelCmd
        {
            get { return cancelCmd; }
            set
            {
                if (Equals(cancelCmd, value)) return;
                cancelCmd = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CancelCmd)));
            }
        }
        private ICommand okCmd;
        public ICommand OkCmd
        {
            get { return okCmd; }
            set
            {
                if (Equals(okCmd, value)) return;
                okCmd = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(OkCmd)));
            }
        }
        #endregion
        public RemarkViewModel(IRegionManager regionManager, INavRegionManager navRegionManager)
            : base(regionManager)
        {
            _navRegionManager = navRegionManager;
            // Close and Cancel share OnClose, so both leave the caller's remark untouched.
            CloseCmd = new DelegateCommand<object>(OnClose);
            CancelCmd = new DelegateCommand<object>(OnClose);
            OkCmd = new DelegateCommand<object>(OnOk);
        }

        private void OnOk(object parameter)
        {
            // The callback runs before the region closes, so the caller receives the new text
            // while the view is still open; for example, editing "a" to "ab" and pressing OK
            // invokes the callback with "ab" and then closes the view.
            _remarkUpdatedCallback?.Invoke(Remark);
            OnClose(parameter);
        }

        private void OnClose(object parameter)
        {
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "RemarkView", true);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var parameters = navigationContext.Parameters;
            this.Remark = parameters.GetValue<string>("remark");

            _remarkUpdatedCallback = parameters.GetValue<Action<string>>("callback");

            // This is set after Remark is loaded so the view can place the caret after the last
            // character of the preloaded text.
            IsMoveCursorToEnd = true;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }



    }
}
