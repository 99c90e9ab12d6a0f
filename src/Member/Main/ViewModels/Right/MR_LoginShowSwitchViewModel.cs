/*
 * Confirmation dialog whose title, message and button text depend on the LoginShowMemberRight flag
 * passed when Prism opens it. The close command raises RequestClose with Cancel and the confirm
 * command raises it with OK, so the caller branches on the ButtonResult.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Helper;
using System.Windows.Input;

namespace Member.Main.ViewModels.Right
{
    public class MR_LoginShowSwitchViewModel : BindableBase, IDialogAware
    {
        public ICommand CloseCmd { get; set; }
        public ICommand SureCmd { get; set; }

        private string _confirmText;
        public string ConfirmText
        {
            get { return _confirmText; }
            set { SetProperty(ref _confirmText, value); }
        }

        private string _customTitle;
        public string CustomTitle
        {
            get { return _customTitle; }
            set { SetProperty(ref _customTitle, value); }
        }

        private string _customText;
        public string CustomText
        {
            get { return _customText; }
            set { SetProperty(ref _customText, value); }
        }

        public MR_LoginShowSwitchViewModel(IRegionManager regionManager)
        {
            CloseCmd = new DelegateCommand(CloseMethod);
            SureCmd = new DelegateCommand(SureMethod);
        }

        private void CloseMethod()
        {
            RequestClose(new DialogResult(ButtonResult.Cancel));
        }

        private void SureMethod()
        {
            RequestClose(new DialogResult(ButtonResult.OK));
        }

        #region IDialogAware属性 方法
        public event Action<IDialogResult> RequestClose;

        public string Title
        {
            // Empty, so the dialog host gets no window title; the visible heading comes from
            // CustomTitle instead.
            get { return string.Empty; }
        }

        public bool CanCloseDialog()
        {
            // Always true, so nothing here can stop the dialog from closing, whichever way the
            // close is requested.
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // True selects the texts for switching the feature off; false selects the texts for
            // switching it on. All three texts come from LocalizationHelper, so they follow the
            // current language.
            if (parameters.GetValue<bool>("LoginShowMemberRight"))
            {
                CustomTitle = LocalizationHelper.GetString("确认关闭会员权益");
                CustomText = LocalizationHelper.GetString("MR_LoginShowSwitchViewModel_Msg1");
                ConfirmText = LocalizationHelper.GetString("确认关闭");
            }
            else
            {
                CustomTitle = LocalizationHelper.GetString("确认开启会员权益");
                CustomText = LocalizationHelper.GetString("MR_LoginShowSwitchViewModel_Msg2");
                ConfirmText = LocalizationHelper.GetString("确认开启");
            }
        }
        #endregion
    }
}
