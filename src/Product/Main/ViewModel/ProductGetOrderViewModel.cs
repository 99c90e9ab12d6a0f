/*
 * Shows a list of pending orders passed in through navigation and lets the user pick one, delete
 * one, or clear them all, reporting each choice through static callbacks before closing
 * "ProductGetOrderView" in the "MaskHost" region. OnNavigatedTo fills ShowPosOrders and Count from
 * the "Orders" parameter. The commands then edit that collection and keep Count in step with it.
 * The view closes when an order is picked, when the last order is deleted, or when a clear is
 * confirmed. The callbacks are static, so every instance shares them, and the caller must set them
 * before these commands run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cashier.Dtos.Param;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Core.Interfaces;
using Product.Main.CommonHelper;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Service;

namespace Product.Main.ViewModel
{
    public class ProductGetOrderViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly INavRegionManager _navRegionManager;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Receives the Id of the order the user picks; it is invoked just before the view closes.
        /// </summary>
        [Obsolete("需优化")]
        public static Action<long> ResultCallback { get; set; }
        /// <summary>
        /// Receives the Id of each order removed one at a time through DelectedCommand.
        /// </summary>
        [Obsolete("需优化")]
        public static Action<long> DelectCallback { get; set; }
        /// <summary>
        /// Invoked once, after the user confirms clearing every order in the dialog.
        /// </summary>
        [Obsolete("需优化")]
        public static Action DelectAll { get; set; }
        
        private DelegateCommand _clearAllCommand;
        public DelegateCommand ClearAllCommand
        {
            get { return _clearAllCommand; }
            set { Set(ref _clearAllCommand, value); }
        }
        private DelegateCommand _closeCommand;
        public DelegateCommand CloseCommand
        {
            get { return _closeCommand; }
            set { Set(ref _closeCommand, value); }
        }
        private DelegateCommand<object> _delectedCommand;
        public DelegateCommand<object> DelectedCommand
        {
            get { return _delectedCommand; }
            set { Set(ref _delectedCommand, value); }
        }
        private DelegateCommand<object> _getOrderCommand;
        public DelegateCommand<object> GetOrderCommand
        {
            get { return _getOrderCommand; }
            set { Set(ref _getOrderCommand, value); }
        }
        private ObservableCollection<ShowPosOrderItem> _showPosOrders;
        public ObservableCollection<ShowPosOrderItem> ShowPosOrders
        {
            get { return _showPosOrders; }
            set { Set(ref _showPosOrders, value); }
        }
        /// <summary>
        /// Number of orders still listed; it starts at the incoming list's size and is decremented
        /// or zeroed alongside ShowPosOrders.
        /// </summary>
        private int _count;
        public int Count
        {
            get { return _count; }
            set { Set(ref _count, value); }
        }

        public ProductGetOrderViewModel(INavRegionManager navRegionManager
            , IDialogService dialogService)
        {
            _navRegionManager = navRegionManager;
            _dialogService = dialogService;

            ClearAllCommand = new DelegateCommand(ClearAllMethod);
            CloseCommand = new DelegateCommand(CloseMethod);
            DelectedCommand = new DelegateCommand<object>(DelectedMethod);
            GetOrderCommand = new DelegateCommand<object>(GetOrderMethod);
        }
        /// <summary>
        /// Expects the bound ShowPosOrderItem as parameter; it reports that item's Id first and
        /// then closes, so the caller handles the order once the view is gone.
        /// </summary>
        private void GetOrderMethod(object parameter)
        {
            ResultCallback?.Invoke((parameter as ShowPosOrderItem).Id);
            CloseMethod();
        }
        /// <summary>
        /// Removes the order locally before reporting its Id. When Count reaches zero (for example,
        /// one order left and deleted), the view closes because nothing remains to pick.
        /// </summary>
        private void DelectedMethod(object parameter) 
        {
            ShowPosOrders.Remove(parameter as ShowPosOrderItem);
            Count--;
            DelectCallback?.Invoke((parameter as ShowPosOrderItem).Id);
            if (Count == 0)
            {
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "ProductGetOrderView", true);
            }
        }
        private void CloseMethod()
        {
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "ProductGetOrderView", true);
        }

        /// <summary>
        /// Asks for confirmation through the "ClearOrderView" dialog; nothing changes until
        /// OnClearAllCallback sees OK.
        /// </summary>
        private void ClearAllMethod()
        {
            DialogParameters param = new DialogParameters();
            _dialogService.ShowDialog("ClearOrderView", null, OnClearAllCallback);
        }
        /// <summary>
        /// Any result other than OK, including a cancelled dialog, leaves the list, Count and
        /// callbacks untouched.
        /// </summary>
        private void OnClearAllCallback(IDialogResult result)
        {
            if (result.Result == ButtonResult.OK)
            {
                ShowPosOrders.Clear();
                Count = 0;
                DelectAll?.Invoke();
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "ProductGetOrderView", true);
            }
        }
        /// <summary>
        /// Returning true lets Prism reuse this instance when the view is navigated to again, so
        /// OnNavigatedTo replaces the previous list on the same object.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// If "Orders" is absent, the list and Count from the previous navigation stay as they
        /// were.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var orderList = navigationContext.Parameters.GetValue<List<ShowPosOrderItem>>("Orders");
            if (orderList != null)
            {
                ShowPosOrders = new ObservableCollection<ShowPosOrderItem>(orderList);
                Count = orderList.Count;
            }
        }
    }
}
