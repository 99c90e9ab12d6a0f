/*
 * Backs a Prism dialog where the user picks a multi-spec type. The left choice returns
 * MultiSpecType.WeightBased and the right one returns CountBased, each under the "type" parameter
 * with ButtonResult.OK, while Close returns ButtonResult.No with no parameters.
 */
using Prism.Commands;
using Prism.Services.Dialogs;
using Product.Infrastructure.Enums;
using Product.Model;
using System;


namespace Product.Main.ViewModel.Pack
{
    public class SelectAddTypeViewModel : ProductBaseViewModel, IDialogAware
    {
        public string Title => "选择修改类型";

        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Each read of these properties builds a new DelegateCommand, so every binding gets its
        /// own instance.
        /// </summary>
        public DelegateCommand CloseCommand => new DelegateCommand(Close);
        public DelegateCommand SelectLeftClickCommand => new DelegateCommand(SelectLeftClick);
        public DelegateCommand SelectRightClickCommand => new DelegateCommand(SelectRightClick);

        public SelectAddTypeViewModel()
        {
        }

        public void SelectLeftClick()
        {
            DialogParameters parameters = new DialogParameters();
            parameters.Add("type", MultiSpecType.WeightBased);
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, parameters));
        }

        public void SelectRightClick()
        {
            DialogParameters parameters = new DialogParameters();
            parameters.Add("type", MultiSpecType.CountBased);
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, parameters));
        }
        private void Close()
        {
            // This result carries no "type" parameter; callers find it only on OK results.
            RequestClose(new DialogResult(ButtonResult.No));
        }

        /// <summary>
        /// Always returns true, so the dialog never blocks its own closing.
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
