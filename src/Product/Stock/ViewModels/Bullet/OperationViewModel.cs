/*
 * A Prism dialog view model with two outcomes: the return command closes the dialog with
 * ButtonResult.No and the confirm command closes it with ButtonResult.OK, both by raising
 * RequestClose for the dialog service. It reads no dialog parameters, keeps no state beyond its
 * two commands and lets the dialog close at any time.
 */
using Cashier.Common.Base;
using HandyControl.Tools;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Product.Stock.ViewModels.Bullet
{
    public class OperationViewModel : IDialogAware, INotifyPropertyChanged
    {
        private DelegateCommand _returnCommand;
        public DelegateCommand ReturnCommand
        {
            get { return _returnCommand; }
            set { if (Equals(_returnCommand, value)) return; _returnCommand = value; OnPropertyChanged(); }
        }
        private DelegateCommand _confireCommand;
        public DelegateCommand ConfireCommand
        {
            get { return _confireCommand; }
            set { if (Equals(_confireCommand, value)) return; _confireCommand = value; OnPropertyChanged(); }
        }


        /// <summary>
        /// Both commands are built here, so bindings find them as soon as the instance exists;
        /// their setters raise PropertyChanged only when the reference actually changes.
        /// </summary>
        public OperationViewModel()
        {
            ReturnCommand = new DelegateCommand(ReturnMethod);
            ConfireCommand = new DelegateCommand(ConfireMethod);
        }


        /// <summary>
        /// Closes with No, which a caller that checks for OK treats as a cancel.
        /// </summary>
        void ReturnMethod()
        {
            DialogResult result = new DialogResult(ButtonResult.No);
            RequestClose.Invoke(result);
        }
        void ConfireMethod()
        {
            DialogResult result = new DialogResult(ButtonResult.OK);
            RequestClose.Invoke(result);
        }


        /// <summary>
        /// An empty title leaves the dialog window caption blank.
        /// </summary>
        public string Title => string.Empty;

        public event Action<IDialogResult> RequestClose;

        public event PropertyChangedEventHandler PropertyChanged;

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

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters call this with no
        /// argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
