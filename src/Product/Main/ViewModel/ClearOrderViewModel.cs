/*
 * Dialog view model that closes the dialog with Cancel from its return command and with OK from
 * its confirm command. The dialog's opener reads that ButtonResult.
 */
using Prism.Commands;
using Prism.Services.Dialogs;
using System;

namespace Product.Main.ViewModel
{
	public class ClearOrderViewModel : IDialogAware
    {
		public string Title => string.Empty;

		public event Action<IDialogResult> RequestClose;


		public DelegateCommand ReturnCommand { get; set; }

        public DelegateCommand ConfireCommand { get; set; }

        public ClearOrderViewModel()
        {
            ReturnCommand = new DelegateCommand(ReturnMethod);
            ConfireCommand = new DelegateCommand(ConfireMethod);
        }
        private void ReturnMethod()
        {
            // RequestClose is invoked without a null check, so the dialog service must have
            // subscribed before either command runs.
            RequestClose(new Prism.Services.Dialogs.DialogResult(ButtonResult.Cancel));
        }

        private void ConfireMethod()
        {
            RequestClose(new Prism.Services.Dialogs.DialogResult(ButtonResult.OK));
        }

        /// <summary>
        /// Closing is never refused.
        /// </summary>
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
    }
}
