/*
 * A base for dialog view models: Title and Content raise change notices through SetProperty, and
 * the three commands route to the abstract OnCancel, OnConfirm and OnClose that each subclass must
 * supply.
 */
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;

namespace Cashier.Core.Services.Dialog
{
    public abstract class DialogViewModelBase : BindableBase
    {
        private string? _title;

        public string? Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        private DelegateCommand? cancelCmd;
        private DelegateCommand? confirmCmd;
        private DelegateCommand? closeCmd;

        private string? _content;

        public string? Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value); }
        }

        public ICommand CancelCmd
        {
            get { return cancelCmd ?? (new DelegateCommand(OnCancel)); }
        }

        public ICommand ConfirmCmd
        {
            get { return confirmCmd ?? (new DelegateCommand(OnConfirm)); }
        }
        public ICommand CloseCmd
        {
            get { return closeCmd ?? (new DelegateCommand(OnClose)); }
        }

        /// <summary>
        /// The commands are built with no canExecute delegate, so they can always execute and these
        /// methods run on every invocation.
        /// </summary>
        protected abstract void OnCancel();
        protected abstract void OnConfirm();
        protected abstract void OnClose();
    }
}
