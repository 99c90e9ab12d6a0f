/*
 * Turns order-screen button presses into order status changes. Most ICommand properties check a
 * permission where one is required, call CloseDetail, and then hand the order to
 * UpdateThirdOrderStatus for takeout orders or UpdateInStoreOrderStatus otherwise. Both update
 * methods follow the same sequence: change the status through TakeOrderService, re-read the order
 * detail, store its status and timestamps with UpdateOrder, and publish an OrderActionEvent.
 * Printing and refund navigation take their own short routes.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Extens;
using Cashier.Common.Toast;
using Cashier.UIPro.Windows;
using Order.Core.Enums;
using TemplatePrintType = Printer.Core.Enums.TemplatePrintType;
using Order.Core.Event;
using Order.Core.Models.TakeOrder;
using Order.Core.Models.TakeOrder.Request;
using Order.Main.Enums;
using Order.Main.Models.TakeOrder;
using Order.Main.Service;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Order.Main.ViewModels.TakeOrder;

/// <summary>
/// Holds no per-order state; every command receives the order it acts on as its parameter, so one
/// instance can serve any row in the list.
/// </summary>
public class OperateCommandHandler
{
    /// <summary>
    /// Injected services, assigned only in the constructor and shared by every command below.
    /// </summary>
    private IEventAggregator _eventAggregator;
    private IRegionManager _regionManager;
    private TakeOrderService _takeOrderService;
    private CallNumberQueueService _callNumberQueueService;
    private global::Infrastructure.Interfaces.ILsLogger _logger;
    private TakeOrderPrintService _takeOrderPrintService;

    public OperateCommandHandler(IEventAggregator eventAggregator, IRegionManager regionManager,
        TakeOrderService takeOrderService, CallNumberQueueService callNumberQueueService,
        global::Infrastructure.Interfaces.ILsLogger lsLogger, TakeOrderPrintService takeOrderPrintService)
    {
        _regionManager = regionManager;
        _eventAggregator = eventAggregator;
        _takeOrderService = takeOrderService;
        _callNumberQueueService = callNumberQueueService;
        _logger = lsLogger;
        _takeOrderPrintService = takeOrderPrintService;
    }

    /// <summary>
    /// Because this is an expression-bodied getter, each read builds a new DelegateCommand. It
    /// prints one ticket for the order itself or, for a refund receipt, one ticket per number that
    /// GetRefundOrderNo returns.
    /// </summary>
    public ICommand PrintCmd => new DelegateCommand<PrintTypeItem>(item =>
    {
        //订单信息、退款小票的打印
        _logger.Info("接单叫号-打印小票");
        List<string> strList = new List<string>() { item.OrderNo };
        if (item.Type == TemplatePrintType.退款小票)
        {
            strList = _takeOrderService.GetRefundOrderNo(item.OrderNo);
        }

        // If GetRefundOrderNo gives null, nothing is printed and no message is shown.
        if (strList != null)
        {
            // The flag passed is false only for orders still in WaitTake and true for every other
            // status; for example, an order in WaitPrep prints with true.
            foreach (var no in strList)
            {
                //不是待接单
                _takeOrderPrintService.PrinteTakeOutOrderByOrderNo(no, item.OrderStatus == (int)OrderTakeStatus.WaitTake ? false : true);
            }
        }
    });

    /// <summary>
    /// Needs the OrderCancel permission. Cancellation always goes through the third-party path,
    /// even when the order is not takeout.
    /// </summary>
    public ICommand CancelOrderCmd => new DelegateCommand<TakeOrderItem>(async item =>
        {
            // 权限验证:取消接单
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.OrderCancel, true))
            {
                return;
            }

            CloseDetail();
            // GetValueOrDefault turns a dialog closed without an answer (null) into false, so only
            // an explicit confirm cancels the order.
            if (CyMessageBox.Show("确认取消接单吗?", "", "取消接单").GetValueOrDefault())
            {
                await UpdateThirdOrderStatus(item.OrderNo, ThirdOrderStatus.Cancel, item);
            }
        }
    );

    /// <summary>
    /// Runs no permission check and changes no status. It only opens TakeOrderRefundView in
    /// MainSecondRegion and passes the order number under the key OrderNo, which the target view
    /// must read back by that exact key.
    /// </summary>
    public ICommand RefundOrderCmd => new DelegateCommand<TakeOrderItem>(async item =>
        {
            CloseDetail();
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("OrderNo", item.OrderNo);
            _regionManager.RequestNavigate("MainSecondRegion", "TakeOrderRefundView",
                parameters);
        }
    );

    /// <summary>
    /// Both paths set the local status to WaitPrep. Only the takeout path also prints the order and
    /// raises AcceptOrderEvent.
    /// </summary>
    public ICommand TakeOrderCmd => new DelegateCommand<TakeOrderItem>(async item =>
        {
            // 权限验证:接单
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.OrderAcceptTakeWay, true))
            {
                return;
            }

            CloseDetail();
            if (item.IsTakeout)
            {
                await UpdateThirdOrderStatus(item.OrderNo, ThirdOrderStatus.Take, item);
            }
            else
            {
                await UpdateInStoreOrderStatus(item.OrderNo, InStoreOrderStatus.Take, item);
            }
        }
    );

    /// <summary>
    /// Self-pickup takeout (FoodType.Pickup) is completed through the in-store Pick path. Other takeout
    /// orders only move to WaitSend via WaitReceive.
    /// </summary>
    public ICommand PickupFoodCmd => new DelegateCommand<TakeOrderItem>(async item =>
        {
            CloseDetail();
            if (item.IsTakeout)
            {
                if (item.FoodType == (int)FoodType.Pickup)
                {
                    // InStoreOrderStatus.Pick maps to COMPLETED locally, so a self-pickup takeout
                    // order skips WaitSend entirely.
                    await UpdateInStoreOrderStatus(item.OrderNo, InStoreOrderStatus.Pick, item);
                }
                else
                {

                    //更改第三方订单状态待取货
                    await UpdateThirdOrderStatus(item.OrderNo, ThirdOrderStatus.StoreOut, item);
                }
            }
            else
            {
                await UpdateInStoreOrderStatus(item.OrderNo, InStoreOrderStatus.Pick, item);
            }
        }
    );

    /// <summary>
    /// Makes the same transition as FinishedServeFoodCmd (both paths end at WaitSend) but skips the
    /// OrderReadyTakeWay permission check.
    /// </summary>
    public ICommand CallNumServeFoodCmd => new DelegateCommand<TakeOrderItem>(async item =>
        {
            CloseDetail();
            if (item.IsTakeout)
            {
                await UpdateThirdOrderStatus(item.OrderNo, ThirdOrderStatus.StoreOut, item);
            }
            else
            {
                await UpdateInStoreOrderStatus(item.OrderNo, InStoreOrderStatus.StoreOut, item);
            }
        }
    );

    /// <summary>
    /// Requires OrderReadyTakeWay. Both paths end at WaitSend and stamp ProdCplTime during the
    /// write-back.
    /// </summary>
    public ICommand FinishedServeFoodCmd => new DelegateCommand<TakeOrderItem>(async item =>
        {
            // 权限验证:备货完成
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.OrderReadyTakeWay, true))
            {
                return;
            }
            CloseDetail();
            if (item.IsTakeout)
            {
                await UpdateThirdOrderStatus(item.OrderNo, ThirdOrderStatus.StoreOut, item);
            }
            else
            {
                await UpdateInStoreOrderStatus(item.OrderNo, InStoreOrderStatus.StoreOut, item);
            }
        }
    );

    public ICommand CallNumberAgainCmd => new DelegateCommand<TakeOrderItem>(async item =>
        {
            CloseDetail();
        }
    );


    /// <summary>
    /// Always uses the third-party path. The order ends in Dispatched locally, and PickupTime is
    /// stamped with the time captured when the update started.
    /// </summary>
    public ICommand DispatchOrderCmd => new DelegateCommand<TakeOrderItem>(async item =>
        {
            // 权限验证:发起配送
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.OrderDeliveryTakeWay, true))
            {
                return;
            }

            CloseDetail();
            await UpdateThirdOrderStatus(item.OrderNo, ThirdOrderStatus.DeliveryStart, item);
        }
    );

    /// <summary>
    /// Requires OrderCompleteTakeWay. It maps to COMPLETED locally and shows the delivered toast on
    /// success.
    /// </summary>
    public ICommand ConfirmDeliveryCmd => new DelegateCommand<TakeOrderItem>(async item =>
        {
            // 权限验证:确认上门
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.OrderCompleteTakeWay, true))
            {
                return;
            }
            CloseDetail();
            await UpdateThirdOrderStatus(item.OrderNo, ThirdOrderStatus.DeliveryComplete, item);
        }
    );

    /// <summary>
    /// Runs a takeout status change in two phases and returns true only after both. Phase one asks
    /// TakeOrderService to move the order to a local status. Phase two re-reads the detail, writes
    /// its status and timestamps back with UpdateOrder, and notifies listeners. Exceptions are
    /// logged and turned into false rather than rethrown, so a command that ignores the result
    /// shows the user nothing further.
    /// </summary>
    public async Task<bool> UpdateThirdOrderStatus(string orderNo, ThirdOrderStatus status, OrderTakeViewEntityDto item)
    {
        bool result = false;
        try
        {
            LoadingWindowHelper.ShowLoading("");
            // Captured once, before any await, so every timestamp written in phase two
            // (UpdateTime, ProdCplTime, PickupTime) carries the same value: the moment the action
            // started, not when the service replied.
            string time = DateTime.Now.ToDateTimeString();
            bool updateResult = false;
            //本地数据库修改订单状态
            switch (status)
            {
                // The mapping is Take→WaitPrep, StoreOut→WaitSend, DeliveryStart→Dispatched,
                // DeliveryComplete→COMPLETED and Cancel→CancelOrder. A status outside these five
                // leaves updateResult false, so it ends at the failure toast and returns false.
                case ThirdOrderStatus.Take:
                    updateResult = await _takeOrderService.UpdateTakeStatusTakeWay(orderNo, (int)OrderTakeStatus.WaitPrep);
                    break;
                case ThirdOrderStatus.StoreOut:
                    updateResult = await _takeOrderService.UpdateTakeStatusTakeWay(orderNo, (int)OrderTakeStatus.WaitSend);
                    break;
                case ThirdOrderStatus.DeliveryStart:
                    updateResult = await _takeOrderService.UpdateTakeStatusTakeWay(orderNo, (int)OrderTakeStatus.Dispatched);
                    break;
                case ThirdOrderStatus.DeliveryComplete:
                    updateResult = await _takeOrderService.UpdateTakeStatusTakeWay(orderNo, (int)OrderTakeStatus.COMPLETED);
                    break;
                case ThirdOrderStatus.Cancel:
                    updateResult=await _takeOrderService.CancelOrder(orderNo);
                    break;
            }
            // The spinner is closed before the result is checked so the failure toast is not left
            // behind it. The detail fetch below runs without a spinner.
            LoadingWindowHelper.CloseLoading();

            if (!updateResult)
            {
                Toast.Show("更改订单状态失败");
                return result;
            }
            //拿到最新的订单详情
            var takeOrderDetail = await _takeOrderService.GetOrderDetailAsync(orderNo);
            // The status change has already been applied by this point. Returning here only skips
            // the write-back and the notification.
            if (!takeOrderDetail.Success)
            {
                Toast.Show("获取订单详情失败");
                return result;
            }

            var takeOrderDetailData = takeOrderDetail.ActualData;
            // The status that is stored and broadcast is the one the fetched detail reports, not
            // the one that was requested.
            var orderStatus = takeOrderDetailData.orderStatus;
            switch (status)
            {
                // Take is the only case that prints (with false, matching what PrintCmd passes for
                // WaitTake) and publishes AcceptOrderEvent. Both happen after the stored copy is
                // updated and NotifyUpdate has fired.
                case ThirdOrderStatus.Take:
                    //待备货
                    await _takeOrderService.UpdateOrder(orderNo,
                        new TakeOrderUpdateReq
                        {
                            OrderStatus = orderStatus,
                            UpdateTime = time,
                            TakeNo = takeOrderDetailData.takeNo,
                            DeliveryType = takeOrderDetailData.deliveryType
                        });
                    NotifyUpdate(orderNo, orderStatus, item.OrderSource);
                    Toast.Show("接单成功");
                    _takeOrderPrintService.PrinteTakeOutOrderByOrderNo(orderNo, false);
                    _eventAggregator.GetEvent<AcceptOrderEvent>().Publish(orderNo);
                    break;

                // Adds ProdCplTime on top of the fields that Take writes, carrying TakeNo and
                // DeliveryType over from the detail.
                case ThirdOrderStatus.StoreOut:
                    //待取货 出餐完成
                    await _takeOrderService.UpdateOrder(orderNo,
                        new TakeOrderUpdateReq
                        {
                            OrderStatus = orderStatus,
                            ProdCplTime = time,
                            UpdateTime = time,
                            TakeNo = takeOrderDetailData.takeNo,
                            DeliveryType = takeOrderDetailData.deliveryType
                        });
                    NotifyUpdate(orderNo, orderStatus, item.OrderSource);
                    break;
                // Stamps PickupTime. TakeNo is not sent in this request.
                case ThirdOrderStatus.DeliveryStart:
                    //发起配送
                    await _takeOrderService.UpdateOrder(orderNo,
                        new TakeOrderUpdateReq
                        {
                            OrderStatus = orderStatus,
                            PickupTime = time,
                            UpdateTime = time,
                            DeliveryType = takeOrderDetailData.deliveryType
                        });
                    NotifyUpdate(orderNo, orderStatus, item.OrderSource);

                    break;
                case ThirdOrderStatus.DeliveryComplete:
                    //配送完成
                    await _takeOrderService.UpdateOrder(orderNo,
                        new TakeOrderUpdateReq
                        {
                            OrderStatus = orderStatus,
                            UpdateTime = time,
                            DeliveryType = takeOrderDetailData.deliveryType
                        });
                    NotifyUpdate(orderNo, orderStatus, item.OrderSource);
                    Toast.Show("送达成功");
                    break;
                // Cancel writes RefundStatus Success and sends neither DeliveryType nor TakeNo.
                case ThirdOrderStatus.Cancel:
                    //取消订单
                    await _takeOrderService.UpdateOrder(orderNo,
                        new TakeOrderUpdateReq
                        {
                            OrderStatus = orderStatus,
                            RefundStatus = (int)RefundStatusEnum.Success,
                            UpdateTime = time
                        });
                    NotifyUpdate(orderNo, orderStatus, item.OrderSource);
                    Toast.Show("取消成功");
                    break;
                default:
                    LoadingWindowHelper.CloseLoading();
                    break;
            }

            // Reached only after both phases. An exception from UpdateOrder or NotifyUpdate jumps
            // to the catch block instead, so the method returns false.
            result = true;
        }
        catch (Exception e)
        {
            // Closing here covers an exception thrown in phase one, while the spinner was still
            // open.
            LoadingWindowHelper.CloseLoading();
            _logger.Error(e, "更新外卖订单出错：order:" + orderNo);
        }

        return result;
    }

    /// <summary>
    /// Uses the same two-phase flow for in-store orders, with three differences. Any status other
    /// than Take, StoreOut or Pick cancels the order. A failed detail fetch shows the service's own
    /// message. Take neither prints nor raises AcceptOrderEvent.
    /// </summary>
    public async Task<bool> UpdateInStoreOrderStatus(string orderNo, InStoreOrderStatus status,
        OrderTakeViewEntityDto item)
    {
        bool result = false;
        try
        {
            LoadingWindowHelper.ShowLoading("");
            string time = DateTime.Now.ToDateTimeString();
            bool updateResult = false;
            switch (status)
            {
                case InStoreOrderStatus.Take: //接单
                    updateResult = await _takeOrderService.UpdateTakeStatusTakeWay(orderNo, (int)OrderTakeStatus.WaitPrep);
                    break;
                case InStoreOrderStatus.StoreOut: //出餐完成
                    updateResult = await _takeOrderService.UpdateTakeStatusTakeWay(orderNo, (int)OrderTakeStatus.WaitSend);
                    break;
                case InStoreOrderStatus.Pick: //已取货
                    updateResult = await _takeOrderService.UpdateTakeStatusTakeWay(orderNo, (int)OrderTakeStatus.COMPLETED);
                    break;
                // Any unlisted InStoreOrderStatus lands here and cancels the order. A successful
                // cancel then falls to the default branch of the second switch and returns true
                // without writing back or notifying.
                default: //取消
                    updateResult = await _takeOrderService.CancelOrder(orderNo);
                    break;
            }
            LoadingWindowHelper.CloseLoading();

            if (!updateResult)
            {
                Toast.Show("更改订单状态失败");
                return result;
            }
            //订单详情
            var takeOrderDetail = await _takeOrderService.GetOrderDetailAsync(orderNo);
            LoadingWindowHelper.CloseLoading();
            if (!takeOrderDetail.Success)
            {
                Toast.Show(takeOrderDetail.Message);
                return result;
            }

            var takeOrderDetailData = takeOrderDetail.ActualData;
            var orderStatus = takeOrderDetailData.orderStatus;
            switch (status)
            {
                case InStoreOrderStatus.Take: //接单
                    //待备餐
                    await _takeOrderService.UpdateOrder(orderNo,
                        new TakeOrderUpdateReq
                        {
                            OrderStatus = orderStatus,
                            UpdateTime = time,
                            DeliveryType = takeOrderDetailData.deliveryType
                        });
                    NotifyUpdate(orderNo, orderStatus, item.OrderSource);
                    Toast.Show("接单成功");

                    break;
                // As on the takeout path, ProdCplTime is stamped. No TakeNo is sent for in-store
                // orders.
                case InStoreOrderStatus.StoreOut: //出餐完成
                    await _takeOrderService.UpdateOrder(orderNo,
                        new TakeOrderUpdateReq
                        {
                            OrderStatus = orderStatus,
                            ProdCplTime = time,
                            UpdateTime = time,
                            DeliveryType = takeOrderDetailData.deliveryType
                        });
                    NotifyUpdate(orderNo, orderStatus, item.OrderSource);

                    break;
                // Pick ends the order at COMPLETED. Self-pickup takeout orders coming from
                // PickupFoodCmd take this path too.
                case InStoreOrderStatus.Pick: //已取货
                    await _takeOrderService.UpdateOrder(orderNo,
                        new TakeOrderUpdateReq
                        {
                            OrderStatus = orderStatus,
                            UpdateTime = time,
                            DeliveryType = takeOrderDetailData.deliveryType
                        });
                    NotifyUpdate(orderNo, orderStatus, item.OrderSource);
                    Toast.Show("已取货");
                    break;
                default:
                    LoadingWindowHelper.CloseLoading();
                    break;
            }

            result = true;
        }
        catch (Exception e)
        {
            LoadingWindowHelper.CloseLoading();
            _logger.Error(e, "更新订单出错：order:" + orderNo);
        }

        return result;
    }

    /// <summary>
    /// Publishes a StatusUpdate OrderActionEvent whose payload holds only the order number and the
    /// status taken from the fetched detail.
    /// </summary>
    private void NotifyUpdate(string orderNo, int orderStatus, int? orderSource)
    {
        _eventAggregator.GetEvent<OrderActionEvent>().Publish(new OrderActionEventArgs()
        {
            OrderNo = orderNo,
            OrderStatus = orderStatus,
            Action = OrderActionEnum.StatusUpdate
        });
    }

    public async Task CallNum(OrderTakeViewEntityDto item)
    {
    }

    private void CloseDetail()
    {
    }
}
