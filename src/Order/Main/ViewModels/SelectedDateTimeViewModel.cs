/*
 * Dialog view model for choosing a start and end time. OnDialogOpened copies the "start" and "end"
 * parameters into the two properties, Confirm sends the current values back under the same keys
 * with OK, and Cancel closes with Cancel and no parameters. Both commands are built lazily on
 * first read and then reused.
 */
using System;
using System.Windows.Input;
using Order.Main.Models;
using Prism.Commands;
using Prism.Services.Dialogs;

namespace Order.Main.ViewModels
{
    /// <summary>
    /// 选择时间
    /// </summary>
    public class SelectedDateTimeViewModel : OrderViewModelBase, IDialogAware
    {
        private DateTime _endDateTime;

        private DateTime _startDateTime;
        private DelegateCommand? cancelCommand;
        private DelegateCommand? confirmCommand;
        public string Title => string.Empty;

        public event Action<IDialogResult>? RequestClose;

        public bool CanCloseDialog()
        {
            // Closing is never refused.
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            StartDateTime = parameters.GetValue<DateTime>("start");
            EndDateTime = parameters.GetValue<DateTime>("end");
        }

        public DateTime EndDateTime
        {
            get => _endDateTime;
            set
            {
                if (DateTime.Equals(_endDateTime, value)) return;
                // The field is set before the notifications, so bindings that react to
                // ConfirmCommand or EndDateTime read the new value; the ConfirmCommand
                // notification returns the same cached command.
                _endDateTime = value;
                RaisePropertyChanged(nameof(ConfirmCommand));
                RaisePropertyChanged(nameof(EndDateTime));
            }
        }

        public DateTime StartDateTime
        {
            get => _startDateTime;
            set
            {
                if (DateTime.Equals(_startDateTime, value)) return;
                _startDateTime = value;
                RaisePropertyChanged(nameof(ConfirmCommand));
                RaisePropertyChanged(nameof(StartDateTime));
            }
        }

        public ICommand CancelCommand
        {
            get { return cancelCommand ?? (cancelCommand = new DelegateCommand(Cancel)); }
        }

        private void Cancel()
        {
            RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
        }

        public ICommand ConfirmCommand
        {
            get { return confirmCommand ?? (confirmCommand = new DelegateCommand(Confirm)); }
        }

        private void Confirm()
        {
            // The keys match those read in OnDialogOpened, so the caller reads results with the
            // same names it used to pass them in.
            var result = new DialogParameters();
            result.Add("start", StartDateTime);
            result.Add("end", EndDateTime);
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, result));
        }
    }
}
