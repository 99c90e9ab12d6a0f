/*
 * Shows the details of an earlier order in the MaskHost region. On navigation the order arrives as
 * JSON and is deserialized. SetOrderItems then turns its product lines into PreOrderItem rows and
 * computes the refunded and received totals. From this view the user can print the order or close
 * the view. A user with the returns permission can also open the refund view for a fully paid
 * order. Leaving the view clears every field, and because IsNavigationTarget always accepts, the
 * same instance is reused for the next order.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using Cashier.Common;
using Cashier.Common.Enums.PayEnums;

using Cashier.Dtos.Order;
using Cashier.Infrastructure;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Core.Interfaces;
using Prism.Common;
using Order.Core.Interfaces;
using HardwareDevice.Common.Enums;

namespace Cashier.Main.ViewModels.Goods
{
    public class PreOrderViewModel : MiveDorViewModelBase, INavigationAware
    {
        public PreOrderViewModel(INavRegionManager navRegionManager, IDialogService dialogService, IContainerProvider containerProvider, IRegionManager regionManager)
            : base(regionManager)
        {
            _containerProvider = containerProvider;
            _navRegionManager = navRegionManager;
            _dialogService = dialogService;
        }

        private readonly INavRegionManager _navRegionManager;
        private readonly IDialogService _dialogService;
        private readonly IContainerProvider _containerProvider;

        /// <summary>
        /// Holds the deserialized order from the navigation parameter; SetOrderItems reads its
        /// OrderProducts, and OnNavigatedFrom sets it back to null.
        /// </summary>
        LsOrderEntityDto _orderEntity;

        private SymeDorOrderDto _order;
        public SymeDorOrderDto Order
        {
            get => _order;
            set
            {
                if (_order != value)
                {
                    _order = value;
                    // The command properties and IsRefundButtonVisible are computed from Order, so
                    // their notifications are raised here too and bindings re-read them.
                    OnPropertyChanged(nameof(RefundCommand));
                    OnPropertyChanged(nameof(PrintCommand));
                    RaisePropertyChanged("Order");
                    RaisePropertyChanged("IsRefundButtonVisible");
                }
            }
        }

        private List<PreOrderItem> _orderItems;

        public List<PreOrderItem> OrderItems
        {
            get => _orderItems;
            set
            {
                if (Equals(_orderItems, value))
                {
                    return;
                }

                _orderItems = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the refunded total as text, which is empty when the refunded sum is zero.
        /// </summary>
        private string _ramount;

        public string Ramount
        {
            get => _ramount;
            set
            {
                if (string.Equals(_ramount, value, StringComparison.Ordinal))
                {
                    return;
                }

                _ramount = value;
                OnPropertyChanged();
            }
        }

        private decimal _receivedamount;

        public decimal Receivedamount
        {
            get => _receivedamount;
            set
            {
                if (decimal.Equals(_receivedamount, value))
                {
                    return;
                }

                _receivedamount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 退货按钮和面板可见
        /// </summary>
        public bool IsRefundButtonVisible
        {
            get => Order != null && Order.PayStatus == (int)PaymentStatus.FullyPaid;
        }

        public DelegateCommand RefundCommand
        {
            get => new DelegateCommand(Refund);
        }
        public DelegateCommand PrintCommand
        {
            get => new DelegateCommand(Print);
        }


        public DelegateCommand CloseCommand
        {
            get => new DelegateCommand(CloseMethod);
        }
        public void Refund()
        {
            // Without the order returns permission the method returns silently: there is no
            // navigation and the view stays open.
            if (!Common.PermissionsManager.Instance.IsCurrentUserHasResource(Common.Enums.Permissions.ResourceAuthKey.orderReturns))
            {
                return;
            }

            NavigationParameters param = new NavigationParameters();
            param.Add("OrderNo", Order.OrderNo);
            // The refund view opens in MainSecondRegion with the order number, and only after that
            // request is this view closed.
            _regionManager.RequestNavigate("MainSecondRegion", "OrderRefundView", param);
            CloseMethod();
        }
        public void Print()
        {
            _containerProvider.Resolve<IAppOrderService>().Print(Order.OrderNo, true);
        }


        public void SetOrderItems()
        {
            // Does nothing when no order is loaded or it has no product lines, so OrderItems and
            // the totals keep their previous values.
            if (_orderEntity == null || _orderEntity.OrderProducts!.IsNullOrEmpty())
            {
                return;
            }
            List<PreOrderItem> items = new List<PreOrderItem>();


            // Sums the refunds over all lines, e.g. line refunds of 5 and 7.5 give 12.5. That
            // total becomes Ramount and is subtracted from Order.PaidAmt to give Receivedamount.
            decimal ramount = _orderEntity.OrderProducts!
                 .Sum(x => x.RefundProdTotalPaidAmt).Round2Money(); ;
            //退款金额
            if (ramount == 0M)
            {
                Ramount = "";
            }
            else
            {
                Ramount = ramount.ToString();
            }

            //实付金额
            Receivedamount = this.Order.PaidAmt - ramount;



            foreach (var product in _orderEntity.OrderProducts!)
            {
                // Weighed products (WeightWay 1) get a ratio from GetRatio for their unit against
                // the configured weighing unit. Other products use 1, so their quantities pass
                // through unchanged.
                decimal ratio = product.WeightWay == 1 ? product.UnitName.GetRatio(Cashier.Infrastructure.Global.GlobalObject.SaleConfig.WeighUnitTypeNew) : 1M;
                PreOrderItem item = new PreOrderItem
                {
                    ProductName = product.ProductName
                };

                //如果是称重商品 按基础单位换算进行
                if (product.WeightWay == 1)
                {
                    item.ShowQuantity = product.SaleQuantity * ratio;
                    item.UnitName = Cashier.Infrastructure.Global.GlobalObject.SaleConfig.WeighUnitTypeNew;
                    item.ShowUnit = true;
                }
                else
                {
                    item.ShowQuantity = product.SaleQuantity;
                    item.UnitName = product.UnitName;
                }

                // A zero quantity is shown as 1, which also keeps the price division below from
                // dividing by zero.
                if (item.ShowQuantity == 0M)
                {
                    item.ShowQuantity = 1;
                }
                // Price comes from the full sold quantity, before a partial refund changes
                // ShowQuantity: 30 paid for 3 gives 10.
                item.Price = product.ProdPaidAmt / item.ShowQuantity;
                item.Money = product.ProdPaidAmt;

                if (product.RefundStatus == (int)Cashier.Model.Enums.RefundStatus.FullRefund)
                {
                    item.IsRefund = true;
                }

                items.Add(item);

                //退一半 生成一条退款明细
                if (product.RefundStatus == (int)Cashier.Model.Enums.RefundStatus.PartialRefund)
                {
                    // A partial refund splits the line in two. With 3 sold for 30 and 1 refunded
                    // for 10 (ratio 1), this row, already in the list, becomes quantity 2 and
                    // amount 20. A refunded row with quantity 1 and amount 10 follows it, and both
                    // rows keep the price of 10.
                    item.ShowQuantity = (product.SaleQuantity - product.RefundQuantity) * ratio;
                    item.Money = product.ProdPaidAmt - product.RefundProdTotalPaidAmt;

                    // Builds the refund row from the adjusted row via AdaptClone, then overwrites
                    // its flag, quantity and amount.
                    PreOrderItem refundItem = item.AdaptClone<PreOrderItem>();
                    refundItem.IsRefund = true;
                    refundItem.ShowQuantity = product.RefundQuantity * ratio;
                    refundItem.Money = product.RefundProdTotalPaidAmt;
                    items.Add(refundItem);
                }

            }
            OrderItems = items;
        }

        /// <summary>
        /// 关闭遮罩
        /// </summary>
        public void CloseMethod()
        {
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "PreOrderView");
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so Prism reuses this instance for every navigation to the view.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Resets all order state so a reused instance shows nothing from the previous order;
            // setting Order to null also refreshes IsRefundButtonVisible.
            _orderEntity = null;
            Order = null;
            OrderItems = null;
            Ramount = "";
            Receivedamount = 0M;

        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {


            // Reads the order JSON from PreviousPosOrder; if it is missing or empty, the view
            // keeps its cleared state.
            string orderJson = navigationContext.Parameters.GetValue<string>("PreviousPosOrder");
            if (!string.IsNullOrEmpty(orderJson))
            {
                _orderEntity = JsonConvert.DeserializeObject<LsOrderEntityDto>(orderJson);

                // Order must be set before SetOrderItems runs, because that method reads
                // Order.PaidAmt for Receivedamount.
                this.Order = _orderEntity.OrderInfo;
                SetOrderItems();
            }
        }
    }
}
