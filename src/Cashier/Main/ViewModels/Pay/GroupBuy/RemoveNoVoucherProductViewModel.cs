/*
 * Backs a dialog that lists the TgProduct items passed in the "tgProduct" parameter with an
 * optional "Title" override, and closes itself through RequestClose with OK or Cancel. The dialog
 * service calls OnDialogOpened to fill DataModel before the list is shown.
 */
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.UIPro.Prompt;
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Shared.Language.Strings;
using Shared.Model;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.Common.Model;
using Cashier.Main.Models;
using Cashier.Main.Views;

namespace Cashier.Main.ViewModels.Pay.GroupBuy
{
    public class RemoveNoVoucherProductViewModel : IDialogAware
    {
        private readonly IContainerProvider _containerProvider;
        /// <summary>
        /// This dialog title is fixed text; a "Title" parameter changes only DataModel.Title.
        /// </summary>
        public string Title => $"该代金券不适用于以下商品";
        #region 属性


        public event Action<IDialogResult> RequestClose;

        public RemoveNoVoucherProductModel DataModel { get; set; }
        public DelegateCommand CancelCommand { get; set; }
        public DelegateCommand SubmitCommand { get; set; }
        public DelegateCommand CloseCommand { get; set; }

        #endregion
        #region 构造函数


        public RemoveNoVoucherProductViewModel(IContainerProvider containerProvider, IDialogService dialogService)
        {
            this._containerProvider = containerProvider;
            DataModel = new RemoveNoVoucherProductModel();
            CancelCommand = new DelegateCommand(Cancel);
            SubmitCommand = new DelegateCommand(Submit);
            // The close button is wired to Submit, so closing the window reports OK just like the
            // acknowledge button.
            CloseCommand = new DelegateCommand(Submit);
        }

        #endregion
        #region 命令执行程序
        private void Cancel()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
        }


        /// <summary>
        /// 我已知晓
        /// </summary>
        public void Submit()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.OK));
        }
        #endregion
        #region IDialogAware
        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            DataModel.TgProductsList = new List<TgProduct>();
            // The list comes straight from the "tgProduct" parameter and replaces the empty list
            // set on the line above.
            DataModel.TgProductsList = parameters.GetValue<List<TgProduct>>("tgProduct");
            // An empty list shows a success toast and returns before any "Title" parameter is
            // applied.
            if (!DataModel.TgProductsList.Any())
            {
                Toast.Show("代金券没有不可用商品",IconTypeEnum.Success);
                return;
            }
            // A "Title" parameter, when present, overrides the heading held in DataModel.
            if (parameters.ContainsKey("Title"))
            {
                DataModel.Title = parameters.GetValue<string>("Title");
            }
        }
        #endregion
    }
}
