/*
 * Backs a prompt dialog in the "MaskHost_Pay" mask, with a fixed title and message set in the
 * constructor. Cancel, Confirm and Close all route to the private Close, which only closes that
 * mask, so every button has the same effect.
 */
using Cashier.Common.Models;
using Cashier.Core;
using Cashier.Core.ViewModel;
using Cashier.Interfaces;
using Cashier.Main.Business;
using Cashier.Main.Business.Product;
using Cashier.Main.Mask;
using Cashier.Core.Services.Dialog;
using Member.Share.Event;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System.ComponentModel.Design;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.ViewModels.PopupView
{
    public class MiveDorPopTipViewModel : DialogViewModelBase, INavigationAware, IDialogViewModel
    {
        private readonly NavManager _navManager;

        private readonly IEventAggregator _eventAggregator;

        public MiveDorPopTipViewModel(NavManager navManager , IEventAggregator eventAggregator)
        {
            _navManager = navManager;
            _eventAggregator = eventAggregator;
            Title = "操作提示";
            Content = "会员未登录，是否登录会员";
        }


        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        protected override void OnCancel()
        {
            this.Close();
        }

        protected override void OnConfirm()
        {
            this.Close();
        }

        protected override void OnClose()
        {
            this.Close();
        }

        /// <summary>
        /// Closes the mask by its region name; nothing is passed back to the caller.
        /// </summary>
        private void Close()
        {
            _navManager.CloseMask("MaskHost_Pay");
        }
    }
}
