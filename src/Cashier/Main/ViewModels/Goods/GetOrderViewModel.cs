/*
 * Lists the held orders passed in under the "Orders" navigation parameter and lets the cashier
 * delete one, clear them all, or take one back into the cart. OnNavigatedTo stores the
 * pos_hangOrder_info records, and InitData turns each record into a ShowPosOrderItem row for
 * display. The bound commands then act on IHangOrderServer by order id. After each change that
 * reaches the store, they call RefreshHangOrder on the ShoppingCartViewModel resolved from the
 * container, so the cart's held-order state follows. Clearing all orders and taking an order both
 * end in CloseMethod, which chooses the mask to close from the configured business version.
 */
using Cashier.Dtos.Order;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Main.Business;
using Cashier.Main.Business.Order;
using Cashier.Main.Mask;
using Cashier.Model.DbEntity;
using Cashier.Model.Order;
using Cashier.UI;
using Cashier.UIPro.Windows;
using DryIoc;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using Cashier.Common;
using HardwareDevice.Common.Enums;

namespace Cashier.Main.ViewModels.Goods
{
    public class GetOrderViewModel : BindableBase, INavigationAware
    {
        private NavManager _navManager;
        private readonly IHangOrderServer _hangOrderServer;
        private readonly IContainerProvider _containerProvider;

        private ICommand _closeCommand;
        public ICommand CloseCommand
        {
            get { return _closeCommand; }
            private set
            {
                if (Equals(_closeCommand, value))
                {
                    return;
                }
                _closeCommand = value; OnPropertyChanged(nameof(CloseCommand));
            }
        }
        private ICommand _clearAllCommand;
        public ICommand ClearAllCommand
        {
            get { return _clearAllCommand; }
            private set
            {
                if (Equals(_clearAllCommand, value))
                {
                    return;
                }
                _clearAllCommand = value; OnPropertyChanged(nameof(ClearAllCommand));
            }
        }
        private ICommand _deleteOrderCommand;
        public ICommand DeleteOrderCommand
        {
            get { return _deleteOrderCommand; }
            private set
            {
                if (Equals(_deleteOrderCommand, value))
                {
                    return;
                }
                _deleteOrderCommand = value; OnPropertyChanged(nameof(DeleteOrderCommand));
            }
        }
        private ICommand _getOrderCommand;
        public ICommand GetOrderCommand
        {
            get { return _getOrderCommand; }
            private set
            {
                if (Equals(_getOrderCommand, value))
                {
                    return;
                }
                _getOrderCommand = value; OnPropertyChanged(nameof(GetOrderCommand));
            }
        }
        private ICommand _selectOrderItemCommand;
        public ICommand SelectOrderItemCommand
        {
            get { return _selectOrderItemCommand; }
            private set
            {
                if (Equals(_selectOrderItemCommand, value))
                {
                    return;
                }
                _selectOrderItemCommand = value; OnPropertyChanged(nameof(SelectOrderItemCommand));
            }
        }
        /// <summary>
        /// The commands only resolve services from _containerProvider when they execute, so
        /// creating them in InitCommand before _containerProvider is assigned never touches the
        /// unset field.
        /// </summary>
        public GetOrderViewModel(NavManager navManager, IEventAggregator eventAggregator, IHangOrderServer hangOrderServer, IContainerProvider containerProvider)
        {
            _navManager = navManager;
            _hangOrderServer = hangOrderServer;
            InitCommand();//初始化命令
            _containerProvider = containerProvider;
        }
        /// <summary>
        /// InitData replaces this with a new collection on each navigation in, and OnNavigatedFrom
        /// empties it. DeleteOrderMethod removes single rows in place, so the list updates without
        /// a rebuild.
        /// </summary>
        private ObservableCollection<ShowPosOrderItem> _showPosOrderItems;

        public ObservableCollection<ShowPosOrderItem> ShowPosOrderItems
        {
            get { return _showPosOrderItems; }
            set
            {
                if (Equals(_showPosOrderItems, value))
                {
                    return;
                }
                _showPosOrderItems = value; OnPropertyChanged(nameof(ShowPosOrderItems));
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        void InitCommand()
        {
            // DeleteOrderCommand and GetOrderCommand receive the tapped ShowPosOrderItem as their
            // command parameter.
            CloseCommand = new DelegateCommand(CloseMethod);
            ClearAllCommand = new DelegateCommand(ClearAllMethod);
            DeleteOrderCommand = new DelegateCommand<ShowPosOrderItem>(DeleteOrderMethod);
            GetOrderCommand = new DelegateCommand<ShowPosOrderItem>(GetOrderMethod);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void CloseMethod()
        {
            // Supermarket mode closes the "SuperMarket_SelectGoods" mask and returns early; every
            // other business version closes "MaskHost".
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.SuperMarket)
            {
                _navManager.CloseMask("SuperMarket_SelectGoods");
                return;
            }
            _navManager.CloseMask("MaskHost");
        }

        /// <summary>
        /// 清空全部
        /// </summary>
        private void ClearAllMethod()
        {
            // Clearing is attempted only when the OK/Cancel box returns true. CloseMethod at the
            // end runs either way, so cancelling also closes the view.
            if (CyMessageBox.Show(Strings.OKCancelDialog14, Strings.OKCancelDialog15, CyMessageBoxButton.OKCancel, Strings.Confirm_Clear1))
            {
                var list = _hangOrderServer.GetAllOrder();
                bool showMsg = false;
                // Held orders that already carry payment flows are skipped and remembered, and the
                // rest are deleted one by one, so a partial clear still removes every order
                // without flows. Example: with three held orders, one of them with a payment flow,
                // only that one stays stored and the warning is shown.
                foreach (var order in list)
                {
                    var orderInfo = order.HangOrderInfo.ToObject<HangOrderDataInfo>();
                    if (orderInfo.OrderFlows.IsNotNullAndEmpty())
                    {
                        showMsg = true;
                        continue;
                    }
                    _hangOrderServer.DelteOne(order.id);
                }
                // ClearAll is reached only when nothing was skipped, so it never runs while an
                // order with payment flows is still stored.
                if (showMsg)
                {
                    CyMessageBox.Show("单据含支付信息不能删除", CyMessageBoxButton.OK, Strings.Common_GotIt);
                }
                else
                {
                    _hangOrderServer.ClearAll();
                }
                // The refresh runs after every confirmed clear, whether or not some orders were
                // kept.
                _containerProvider.Resolve<ShoppingCartViewModel>().RefreshHangOrder();
            }
            CloseMethod();
        }

        /// <summary>
        /// 删除单个
        /// </summary>
        private void DeleteOrderMethod(ShowPosOrderItem item)
        {
            if (item == null)
            {
                return;
            }

            // The confirmation text embeds item.TotalMoney, which is the display string already
            // formatted by InitData, not a raw number.
            if (CyMessageBox.Show(Strings.OKCancelDialog16, string.Format(Strings.OKCancelDialogFormat1, item.TotalMoney), CyMessageBoxButton.OKCancel, Strings.Common_ConfirmDelete))
            {
                // The stored record is read here only to check for payment flows. If PickUpOrder
                // returns null, the check is skipped and the delete by id still goes ahead.
                var order = _hangOrderServer.PickUpOrder(item.HangOrderID);
                if (order != null)
                {
                    var orderInfo = order.HangOrderInfo.ToObject<HangOrderDataInfo>();
                    if (orderInfo.OrderFlows.IsNotNullAndEmpty())
                    {
                        CyMessageBox.Show("单据含支付信息不能删除", CyMessageBoxButton.OK, Strings.Common_GotIt);
                        return;
                    }
                }
                // Both the store and the on-screen collection are updated, so the row disappears
                // without a rebuild. Unlike clear-all and taking an order, deleting leaves the
                // view open.
                _hangOrderServer.DelteOne(item.HangOrderID);
                ShowPosOrderItems.Remove(item);
                _containerProvider.Resolve<ShoppingCartViewModel>().RefreshHangOrder();
            }
        }

        /// <summary>
        /// 取单
        /// </summary>
        private void GetOrderMethod(ShowPosOrderItem item)
        {
            if (item == null)
            {
                return;
            }
            // The record is read and handed to ShoppingCartService.CheckOutPosOrderInternal before
            // DelteOne removes it. The order is therefore passed on before it leaves the
            // held-order store, and only then is the cart view refreshed and the view closed.
            var order = _hangOrderServer.PickUpOrder(item.HangOrderID);
            var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
            shoppingCartService.CheckOutPosOrderInternal(order);
            _hangOrderServer.DelteOne(item.HangOrderID);
            _containerProvider.Resolve<ShoppingCartViewModel>().RefreshHangOrder();
            CloseMethod();

        }

        /// <summary>
        /// Replaced by the "Orders" navigation parameter on each OnNavigatedTo and read only by
        /// InitData.
        /// </summary>
        private List<pos_hangOrder_info> orderInfos = new List<pos_hangOrder_info>();

        /// <summary>
        /// Maps each stored record to a display row by deserializing its HangOrderInfo text to
        /// HangOrderDataInfo. The ShopCart in that result supplies the operator, receivable amount,
        /// quantity and item lines. A record whose ShopCart is null produces no row at all.
        /// </summary>
        private void InitData()
        {
            List<ShowPosOrderItem> posOrderItems = new List<ShowPosOrderItem>();

            if (orderInfos.IsNotNullAndEmpty())
            {
                for (int i = 0; i < orderInfos.Count; i++)
                {
                    pos_hangOrder_info posOrder = orderInfos[i];
                    var order = orderInfos[i].HangOrderInfo.ToObject<HangOrderDataInfo>().ShopCart;
                    var hangOrderItems = order?.ShoppingCartItems;
                    if (order != null)
                    {
                        ShowPosOrderItem item = new ShowPosOrderItem();
                        item.HangOrderID = posOrder.id;
                        // Index is the position in orderInfos, not in the shown list, so a skipped
                        // record leaves a gap in the numbering.
                        item.Index = i;
                        // hangOrderTime is text, and DateTime.Parse throws if it cannot be read.
                        // The time is shown as month-day and 24-hour time, without the year.
                        item.Date = DateTime.Parse(posOrder.hangOrderTime).ToString("MM-dd HH:mm:ss");
                        item.Person = order.OprName;
                        item.TotalMoney = order.CurOrderReceivableamount.ToString("N2").FormatCurrency();
                        // The length is measured on the string after FormatCurrency. A result of 9
                        // or more characters gets font size 16, and 8 or fewer gets 18.
                        if (item.TotalMoney.Length > 8)
                        {
                            item.FontSize = 16;
                        }
                        else
                        {
                            item.FontSize = 18;
                        }
                        // The total-pieces line appears only when the cart has more than one line.
                        // Its number comes from CurOrderQuatity, not from the line count.
                        if (hangOrderItems != null && hangOrderItems.Count > 1)
                        {
                            item.TotalNum = $"{LocalizationHelper.GetStringByValue("共", "zh-CN")}{order.CurOrderQuatity.ToString()}{LocalizationHelper.GetStringByValue("件", "zh-CN")}";
                            item.TotalVisibility = Visibility.Visible;
                        }
                        else
                        {
                            item.TotalVisibility = Visibility.Collapsed;
                        }

                        item.MemberVisibility = Visibility.Collapsed;
                        for (int j = 0; j < (hangOrderItems?.Count ?? 0); j++)
                        {

                            if (j < 3)
                            {
                                var saleQty = hangOrderItems[j].SaleQuantity;

                                // For multi-unit items, the sale quantity is scaled by the ratio
                                // for the configured weigh unit, and that unit name is appended
                                // after the number. The "0.###" format keeps up to three decimals,
                                // so 1.5 shows as x1.5 and 2 as x2.
                                if (hangOrderItems[j].WeightWay == (int)UnitType.Multi)
                                {
                                    saleQty *= hangOrderItems[j].UnitName.GetRatio(GlobalObject.SaleConfig.WeighUnitTypeNew);
                                }

                                var orderItemUnit = "x" + saleQty.ToString("0.###");

                                if (hangOrderItems[j].WeightWay == (int)UnitType.Multi)
                                {
                                    orderItemUnit += GlobalObject.SaleConfig.WeighUnitTypeNew;
                                }

                                item.OrderItems.Add(new OrderItem()
                                {
                                    Name = hangOrderItems[j].ShowName,
                                    Unit = orderItemUnit,
                                    EllipsisVisibility = Visibility.Collapsed
                                });
                            }
                            else if (j == 3)
                            {
                                item.OrderItems.Add(new OrderItem()
                                {
                                    Name = "...",
                                    EllipsisVisibility = Visibility.Visible
                                });
                            }
                            else
                            {
                                break;
                            }

                        }
                        posOrderItems.Add(item);
                    }
                }
            }
            // A fresh collection replaces the old one before rows are added, so rows from an
            // earlier visit never remain.
            ShowPosOrderItems = new ObservableCollection<ShowPosOrderItem>();
            foreach (var item in posOrderItems)
            {
                ShowPosOrderItems.Add(item);
            }
        }

        #region INavigationAware
        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to the view. This is
        /// why OnNavigatedTo rebuilds the list and OnNavigatedFrom clears it.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// 导航离开时触发
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            ShowPosOrderItems.Clear();
        }

        /// <summary>
        /// 导航到此页面时触发
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // InitData reads orderInfos, so this assignment must come before it.
            orderInfos = navigationContext.Parameters.GetValue<List<pos_hangOrder_info>>("Orders");
            InitData();
        }
        #endregion
    }
}
