/*
 * Lets the user pick whether to add a pack (combined) product or a single product, as a Prism
 * dialog. Each choice closes the dialog with ButtonResult.OK and a "type" parameter holding the
 * matching PackType value. The close command also returns OK, but without that parameter. The
 * three commands are created on first read and then reused.
 */
using System;
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Infrastructure.Enums;
using System.Windows.Input;

namespace Product.Main.ViewModel.Pack
{
    public class AddPackTypeViewModel : Model.ProductBaseViewModel, IDialogAware
    {
        private DelegateCommand addPackCommand;

        /// <summary>
        /// 添加组合商品
        /// </summary>
        public ICommand AddPackCommand
        {
            get
            {
                // The command is created on the first read and cached, so every binding gets the
                // same instance.
                if (addPackCommand == null)
                {
                    addPackCommand = new DelegateCommand(AddPack);
                }

                return addPackCommand;
            }
        }

        private DelegateCommand addSingleCommand;
        /// <summary>
        /// 添加单一商品
        /// </summary>
        public ICommand AddSingleCommand
        {
            get
            {
                if (addSingleCommand == null)
                {
                    addSingleCommand = new DelegateCommand(AddSingle);
                }

                return addSingleCommand;
            }
        }

        private DelegateCommand closeCommand;

        /// <summary>
        /// 关闭
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new DelegateCommand(Close);
                }

                return closeCommand;
            }
        }

        public AddPackTypeViewModel()
        {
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
            var code = parameters.GetValue<string>("barcode");
        }

        public string Title { get; }
        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// The caller tells the two choices apart only by the "type" parameter, because both report
        /// ButtonResult.OK.
        /// </summary>
        private void AddPack()
        {
            IDialogParameters parameters = new DialogParameters();
            parameters.Add("type", PackType.Pack);
            this.RequestClose?.Invoke(new DialogResult(ButtonResult.OK, parameters));
        }
        
        private void AddSingle()
        {
            IDialogParameters parameters = new DialogParameters();
            parameters.Add("type", PackType.Single);
            this.RequestClose?.Invoke(new DialogResult(ButtonResult.OK, parameters));
        }


        /// <summary>
        /// Closing reports ButtonResult.OK with no parameters, so a caller has to check for a
        /// missing "type" key rather than rely on the button result.
        /// </summary>
        private void Close()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.OK));
        }
    }
}
