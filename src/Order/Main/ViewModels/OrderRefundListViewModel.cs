/*
 * Backs a dialog that lists refund-candidate orders passed in under "refundorders" and closes with
 * the user's choice. Selecting an order closes it with OK and that order's OrderNo under
 * "orderNo", while cancel closes it with Cancel and no parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Order.Main.Service;
using Prism.Commands;
using Prism.Common;
using Prism.Services.Dialogs;
using Order.Main.Models.Http.Request;
using Order.Main.Models.Http.Response;
using System.Windows;
using Order.Core.Extensions;
using DataGrid = System.Windows.Controls.DataGrid;
using Prism.Mvvm;
using System.Windows.Controls;

namespace Order.Main.ViewModels
{
    public class OrderRefundListViewModel : OrderViewModelBase, IDialogAware
    {
        public string Title => string.Empty;
        public event Action<IDialogResult> RequestClose;

        List<OrderNewResp> _ordersList;
        public List<OrderNewResp> OrdersList
        {
            get => _ordersList;
            set
            {
                if (_ordersList == value) return;
                _ordersList = value;
                OnPropertyChanged(nameof(OrdersList));
            }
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
            // The list comes entirely from the dialog opener under "refundorders"; the dialog does
            // no fetching of its own.
            OrdersList = parameters.GetValue<List<OrderNewResp>>("refundorders");
        }

        private DelegateCommand cancelCommand;
        /// <summary>
        /// Each command is created on first read and cached in its field, so every binding gets the
        /// same instance.
        /// </summary>
        public ICommand CancelCommand => cancelCommand ?? (cancelCommand = new DelegateCommand(Cancel));
        private void Cancel()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
        }

        DelegateCommand<OrderNewResp> _selectedOrderCommand;
        public ICommand SelectedOrderCommand => _selectedOrderCommand ?? (_selectedOrderCommand = new DelegateCommand<OrderNewResp>(SelectedOrder));
        /// <summary>
        /// The command parameter is the order row chosen in the view, and only its OrderNo is
        /// handed back to the dialog caller.
        /// </summary>
        private void SelectedOrder(OrderNewResp order)
        {
            //这里办要回传数据（退货订单的信息）
            DialogParameters parameters = new DialogParameters();
            parameters.Add("orderNo", order.OrderNo);
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, parameters));
        }
    }
}
