/*
 * Backs a Prism dialog that carries no data. Each of its three commands closes the dialog by
 * raising RequestClose with a different ButtonResult: Cancel for return, OK for confirm and None
 * for close. The caller can tell them apart only by that result.
 */
using Prism.Commands;
using Prism.Services.Dialogs;
using PropertyChanged;
using System;

namespace Product.Stock.ViewModels.Bullet
{
    /// <summary>
    /// 注册表
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class RegistrationViewModel : IDialogAware
    {
        public DelegateCommand ReturnCommand { get; set; }
        public DelegateCommand ConfireCommand { get; set; }
        public DelegateCommand CloseCommand { get; set; }
        public string Title => string.Empty;
        public event Action<IDialogResult> RequestClose;
        /// <summary>
        /// Binds each command to its private handler. None has a can-execute check, so all three
        /// stay enabled while the dialog is shown.
        /// </summary>
        public RegistrationViewModel()
        {
            ReturnCommand = new DelegateCommand(ReturnMethod);
            ConfireCommand = new DelegateCommand(ConfireMethod);
            CloseCommand = new DelegateCommand(CloseMethod);
        }
        /// <summary>
        /// Returning true lets any close request go through, whichever command raised it.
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
        private void ReturnMethod()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
        }
        private void ConfireMethod()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.OK));
        }
        private void CloseMethod()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.None));
        }
    }
}
