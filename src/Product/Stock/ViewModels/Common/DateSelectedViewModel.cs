/*
 * A date picker view model that serves both as a Prism dialog and as a region navigation target.
 * Whichever entry point runs, OnDialogOpened or OnNavigatedTo, seeds SelectDate and then builds
 * the commands, so ConfirmCommand and CancelCommand stay null until one of them has been called.
 * The two commands test whether RequestClose has a subscriber to tell which mode is active. In
 * dialog mode the result goes back through RequestClose; otherwise it goes through the static
 * CallBack and the mask host region is closed.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Product.Core.Interfaces;
using System;

namespace Product.Stock.ViewModels.Common
{
    public class DateSelectedViewModel : BindableBase, Prism.Regions.INavigationAware, IDialogAware
    {
        private readonly INavRegionManager _navRegionManager;
        /// <summary>
        /// Static, so every instance shares it; only the navigation path reads it, and a null value
        /// just skips the notification.
        /// </summary>
        public static Action<DateTime> CallBack { get; set; }

        public DateSelectedViewModel(INavRegionManager navRegionManager)
        {
            _navRegionManager = navRegionManager;
        }

        #region "private property"

        #endregion

        #region "private command"

        #endregion

        #region "public property"

        DateTime _selectDate;
        public DateTime SelectDate
        {
            get { return _selectDate; }
            set
            {
                if (DateTime.Equals(_selectDate, value)) return;
                SetProperty(ref _selectDate, value);
            }
        }

        #endregion

        #region "public command"

        #endregion

        #region "public event"

        #endregion

        #region "private method"

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(ConfirmMethod);
            CancelCommand = new DelegateCommand(CloseMethod);
        }

        #region "command method"

        private void ConfirmMethod()
        {
            if (RequestClose != null)
            {
                // The date travels as query text in its default string form under the key
                // SeleteExprieDate, so a receiver gets text rather than a DateTime.
                var result = new DialogResult(ButtonResult.OK, new DialogParameters($"SeleteExprieDate={SelectDate}"));
                RequestClose(result);
            }
            else
            {
                CallBack?.Invoke(SelectDate);
                // CloseMethod takes its region branch here, since RequestClose was already found
                // null.
                CloseMethod();
            }
        }
        private void CloseMethod()
        {
            if (RequestClose != null)
            {
                Close();
            }
            else
            {
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "DateSelectedView", true);
            }
        }
        #endregion

        #endregion

        #region "public method"

        #endregion

        #region "IDialogAware"
        /// <summary>
        /// A null value here is what ConfirmMethod and CloseMethod take to mean navigation mode.
        /// </summary>
        public event Action<IDialogResult> RequestClose;

        System.Windows.Input.ICommand _cancelCommand;
        public System.Windows.Input.ICommand CancelCommand
        {
            get { return _cancelCommand; }
            private set
            {
                if (Equals(_cancelCommand, value)) return;
                SetProperty(ref _cancelCommand, value);
            }
        }

        System.Windows.Input.ICommand _confirmCommand;
        public System.Windows.Input.ICommand ConfirmCommand
        {
            get { return _confirmCommand; }
            private set
            {
                if (Equals(_confirmCommand, value)) return;
                SetProperty(ref _confirmCommand, value);
            }
        }

        public string Title { get { return "选择日期"; } }

        public bool IsNavigationTarget(Prism.Regions.NavigationContext navigationContext)
        {
            return true;
        }
        public void OnNavigatedFrom(Prism.Regions.NavigationContext navigationContext)
        {

        }
        public void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            SelectDate = DateTime.Now;
            // A missing parameter yields default(DateTime), which equals MinValue, so the current
            // time set just above stays.
            var date = navigationContext.Parameters.GetValue<DateTime>("Date");
            if (date != DateTime.MinValue)
            {
                SelectDate = date;
            }

            InitCommand();
        }
        private void Close()
        {
            // The event is invoked without a null check; its only caller, CloseMethod, reaches
            // this after confirming a subscriber.
            RequestClose(new DialogResult(ButtonResult.Cancel));
        }

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // Unlike the navigation path, the dialog path receives the date as a string; a null or
            // empty value falls back to the current time.
            var date = parameters.GetValue<string>("Date");
            if (!string.IsNullOrEmpty(date))
            {
                SelectDate = date.ToDateTime();
            }
            else
            {
                SelectDate = DateTime.Now;
            }
            InitCommand();
        }

        #endregion
    }
}
