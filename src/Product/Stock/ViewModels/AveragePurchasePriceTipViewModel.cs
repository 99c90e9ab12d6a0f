/*
 * Backs a Prism dialog that only shows a tip. It holds a bindable title and one close command,
 * which asks the dialog service to close the dialog with an OK result. Opening parameters are not
 * read, and closing is never refused.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace Product.Stock.ViewModels
{
    public class AveragePurchasePriceTipViewModel : BindableBase, IDialogAware
    {
        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // The ordinal comparison means only a real change of characters raises
                // PropertyChanged for Title.
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                _title = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Title)));
            }
        }
        private DelegateCommand closeCmd;
        public event Action<IDialogResult> RequestClose;
        public bool CanCloseDialog()
        {
            return true;
        }
        public void OnDialogClosed()
        {

        }
        public void OnDialogOpened(IDialogParameters parameters)
        {
        }
        public AveragePurchasePriceTipViewModel() { }
        public ICommand CloseCmd
        {
            get
            {
                // The command is created on first read and then cached, so every binding gets the
                // same instance.
                if (closeCmd == null)
                {
                    closeCmd = new DelegateCommand(PerformCloseCmd);
                }

                return closeCmd;
            }
        }

        private void PerformCloseCmd()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.OK));
        }
    }
}
