/*
 * Runs a modal text editor hosted in the "MaskHost" region. Navigation supplies the starting
 * remark and a callback. OK passes the edited Remark to that callback and then closes the region,
 * while Close and Cancel close it without calling back. Each arrival also raises IsMoveCursorToEnd
 * so that a bound view can place the caret.
 */
using System;
using System.Windows.Input;
using Infrastructure.Interfaces;
using Prism.Commands;
using Prism.Regions;

namespace Printer.Main.ViewModels.Template
{
    public class CustomLabelTextViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// Replaced on every navigation. If no "callback" parameter arrives it may be null, and
        /// OnOk then only closes.
        /// </summary>
        private Action<string> _remarkUpdatedCallback;
        private readonly IRegionManager _regionManager;

        private string remark = null;
        private bool isMoveCursorToEnd = false;

        public IRegionManager TRegionManager => _regionManager;

        public string Remark
        {
            get { return remark; }
            set
            {
                // Ordinal comparison, so identical text never raises a change notification.
                if (string.Equals(remark, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref remark, value);
            }
        }

        public bool IsMoveCursorToEnd
        {
            get { return isMoveCursorToEnd; }
            set
            {
                // Only ever set to true here and never reset, so arrivals after the first raise no
                // change.
                if (isMoveCursorToEnd == value)
                    return;
                SetProperty(ref isMoveCursorToEnd, value);
            }
        }

        private ICommand closeCmd;
        public ICommand CloseCmd
        {
            get
            {
                return closeCmd;
            }
            set
            {
                if (object.Equals(closeCmd, value))
                    return;
                closeCmd = value;
                OnPropertyChanged(nameof(CloseCmd));
            }
        }

        private ICommand cancelCmd;
        public ICommand CancelCmd
        {
            get
            {
                return cancelCmd;
            }
            set
            {
                if (object.Equals(cancelCmd, value))
                    return;
                cancelCmd = value;
                OnPropertyChanged(nameof(CancelCmd));
            }
        }

        private ICommand okCmd;
        public ICommand OkCmd
        {
            get
            {
                return okCmd;
            }
            set
            {
                if (object.Equals(okCmd, value))
                    return;
                okCmd = value;
                OnPropertyChanged(nameof(OkCmd));
            }
        }

        public CustomLabelTextViewModel(IRegionManager regionManager, IToast toast) : base(toast)
        {
            _regionManager = regionManager;

            CloseCmd = new DelegateCommand<object>(OnClose);
            // Cancel shares OnClose with Close, so the edited text is dropped and the callback is
            // not invoked.
            CancelCmd = new DelegateCommand<object>(OnClose);
            OkCmd = new DelegateCommand<object>(OnOk);
        }

        private void OnOk(object parameter)
        {
            // Called before the region closes, so the receiver gets the text while this view is
            // still hosted.
            _remarkUpdatedCallback?.Invoke(Remark);
            OnClose(parameter);
        }

        private void OnClose(object parameter)
        {
            _regionManager.CloseRegion("MaskHost", null, null, false);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var parameters = navigationContext.Parameters;
            Remark = parameters.GetValue<string>("remark");
            _remarkUpdatedCallback = parameters.GetValue<Action<string>>("callback");
            IsMoveCursorToEnd = true;
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for any navigation to the view.
        /// OnNavigatedTo then overwrites the previous remark and callback.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
