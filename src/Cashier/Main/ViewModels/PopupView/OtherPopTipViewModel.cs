/*
 * Backs a prompt dialog whose title and message text are set once, in the constructor, from fixed
 * strings; the NavManager passed in is kept in a read-only field.
 */
using Cashier.Common.Enums;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Common.Models;
using Cashier.Core;
using Cashier.Core.ViewModel;
using Cashier.Interfaces;
using Cashier.Main.Business;
using Cashier.Main.Business.Product;
using Cashier.Main.Mask;
using Cashier.Core.Services.Dialog;
using Cashier.Service.Product;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System.Drawing.Printing;
using System.Net.NetworkInformation;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Timer = System.Timers.Timer;

namespace Cashier.Main.ViewModels.PopupView
{
    public class OtherPopTipViewModel : DialogViewModelBase, INavigationAware, IDialogViewModel
    {
        private readonly NavManager _navManager;

        public OtherPopTipViewModel(NavManager navManager)
        {
            _navManager = navManager;
            Title = "操作提示";
            Content = "暂未实现";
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
        }

        protected override void OnConfirm()
        {
        }

        protected override void OnClose()
        {
        }
    }
}
