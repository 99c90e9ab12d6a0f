/*
 * Handles IoT push messages for takeaway orders: new orders, status changes and refunds. Each
 * public handler first makes sure the ls_order_take_view table has a row for the order, writing
 * one from the message or from a remote lookup. It then stores or updates the full order in the
 * local order tables, and SaveLocalOrder is the shared step that turns a remote order response
 * into a local entity. Unless the message is marked expired, a handler then plays a voice notice,
 * shows a popup, publishes a list-refresh event on the UI thread, and prints when automatic
 * printing is enabled.
 */
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Infrastructure.Enums;
using Dapper;
using Mapster;
using Newtonsoft.Json.Linq;
using NLog;
using Order.Core.Attr;
using Order.Core.Enums;
using Order.Core.Event;
using Order.Core.Interfaces;
using Order.Core.Models;
using Order.Core.Models.OrderEntitys;
using Order.Core.Models.Response;
using Order.Core.Models.TakeOrder;
using DBHelper = Order.Data.Helper.DBHelper;
using Order.Service;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Prism.Common;
using System.Collections.Concurrent;
using Infrastructure.Interfaces;
using ResponseOrder = Order.Core.Models.Response.Order;

namespace Order.Main.Service
{
    /// <summary>
    /// Keeps no per-order state between calls; every handler reads what it needs from the database
    /// or from the remote order service, so the handlers can be called independently.
    /// </summary>
    public class TakeOrderIotService:ITakeOrderIotService
    {
        private readonly ILsLogger _logger;
        /// <summary>
        /// Set once in the constructor; every publish in this class runs inside a
        /// UIThreadHelper.BeginInvoke callback.
        /// </summary>
        private IEventAggregator _eventAggregator=null;
        /// <summary>
        /// Runs raw SQL and builds insert and update commands from entity objects; its calls here
        /// are synchronous and return affected-row counts.
        /// </summary>
        private readonly DBHelper _dBHelper;
        /// <summary>
        /// Remote lookup of full order details by order number; callers check Success and non-null
        /// ActualData before using a result.
        /// </summary>
        private readonly IAppOrderService _appOrderService;
        private readonly OrderService _orderService;
        /// <summary>
        /// Plays the voice announcements for takeaway events.
        /// </summary>
        private readonly CallNumberQueueService _callNumberService;
        /// <summary>
        /// Prints takeaway and after-sales receipts when automatic printing is on.
        /// </summary>
        private readonly TakeOrderPrintService _takeOrderPrintService;
        /// <summary>
        /// Shows a warning to the operator when a new-order row cannot be stored or its details
        /// cannot be saved.
        /// </summary>
        private readonly IWaringNotice _waringNotice;

        public TakeOrderIotService(IEventAggregator eventAggregator, DBHelper dBHelper, IAppOrderService appOrderService
,
            OrderService orderService, ILsLogger lsLogger, CallNumberQueueService callNumberService, TakeOrderPrintService takeOrderPrintService,
            IWaringNotice waringNotice)
        {
            _eventAggregator = eventAggregator;
            this._dBHelper = dBHelper;
            this._appOrderService = appOrderService;
            this._orderService = orderService;
            this._logger = lsLogger;
            this._callNumberService = callNumberService;
            this._takeOrderPrintService = takeOrderPrintService;
            this._waringNotice = waringNotice;
        }

        /// <summary>
        /// 新订单iot推送业务处理-订单生成
        /// 收到新单：
        //1.先插入ls_order_take_view表
        //2.查订单详情--保存到本地  调用保存本地新单方法
        //3.执行语音播报、新单弹窗
        //4.自动接单模式打印已支付订单
        //5.事件聚合器推送新单,需要刷新订单列表
        /// </summary>
        /// <param name="iot"></param>
        /// <param name="isMessageExpired"></param>
        /// <returns></returns>
        public async Task<bool> OrderComing(IotTakeOrderEventGet iot, bool isMessageExpired)
        {
            // A message without an order number cannot be keyed into any table, so it is rejected
            // before the database is touched.
            if (iot == null ||
            string.IsNullOrWhiteSpace(iot.OrderNo))
                return false;

            try
            {
                //1.插入接单表
                var takeView = iot.Adapt<LsOrderTakeView>();
                // The product list is kept as a JSON string column, because the view row stores it
                // flat rather than as child rows.
                takeView.ProductListJson = iot.ProductList.ToJson();
                // OrderSource is overwritten after mapping, so the value that SaveOrderTakeView
                // also writes is stored whatever the message carried.
                takeView.OrderSource = 2;
                var sqlIns = _dBHelper.BuildInsertCommand(takeView);
                // A count of zero means the view row was not stored; the handler then warns and
                // stops without fetching details or notifying anyone.
                var resIns = _dBHelper.ExecuteNonQuery(sqlIns.strSql, sqlIns.parameter);
                if (resIns == 0)
                {
                    _logger.Info("插入接单表失败:" + iot.ToJson());
                    await _waringNotice.NoticeMSgAsync("插入接单表失败:" + iot.ToJson(), true);
                    return false;
                }

                //2.本地库插入新订单
                Task.Run(async () =>
                {
                    // This block runs on a thread-pool task that is not awaited, so OrderComing
                    // returns as soon as the view row is inserted, and failures in it reach only
                    // the log through the catch below.
                    try
                    {
                        //2.1请求order/open/get/order查询新单完整信息,保存到本地库
                        var order = await SaveLocalOrder(iot.OrderNo, true);
                        // A null order is only logged and warned about; the notification and print
                        // steps below still run.
                        if (order == null)
                        {
                            _logger.Info($"接单插入本地库失败open/get/order返回空:" + iot.OrderNo);
                            await _waringNotice.NoticeMSgAsync("接单插入本地库失败open/get/order返回空:" + iot.OrderNo, true);
                        }

                        //消息已经过期:不再播报、弹窗和打印
                        if (isMessageExpired)
                        {
                            // Expired messages still get their order stored locally but skip the
                            // sound, popup, list refresh and printing.
                            return;
                        }

                        //3.1执行消息播报
                        var messageType = ThirdOrderEventType.None;
                        // Only an OrderStatus above 1 selects the paid notification; otherwise
                        // messageType stays None, and the sound plays only when GetCount on the
                        // chosen type is above zero.
                        if (iot.OrderStatus > 1)
                        {
                            messageType = ThirdOrderEventType.PaidNotification;
                        }

                        if (messageType.GetCount() > 0)
                        {
                            _logger.Info($"sendNotice 外卖单语音--{messageType}: orderNo={iot.OrderNo}");
                            // The third argument is true here, while SendNotice passes false for
                            // status and refund messages.
                            _callNumberService.AudioNoticeMessage(messageType, 0, true);
                        }

                        // The popup and the list refresh are queued on the UI thread without
                        // waiting for them to run.
                        UIThreadHelper.BeginInvoke(() =>
                        {
                            //弹窗消息通知
                            SendThirdOrderNotify(100.ToString(), iot.OrderChannel.ToInt(), iot.OrderNo);

                            //推送刷新列表
                            _eventAggregator.GetEvent<OrderActionEvent>().Publish(new OrderActionEventArgs()
                            {
                                OrderNo = iot.OrderNo,
                                OrderStatus = iot.OrderStatus,
                                Action = OrderActionEnum.NewOrder
                            });
                        });

                        //4自动接单模式打印已支付订单
                        if (Global.IsAutoAcceptOrderPrint && messageType == ThirdOrderEventType.PaidNotification)
                        {
                            if (order == null)
                            {
                                order = await SaveLocalOrder(iot.OrderNo, true);
                            }

                            // The second argument is false in both print calls in this class.
                            _takeOrderPrintService.PrinteTakeOutOrderByOrderNo(iot.OrderNo, false);
                        }

                    }
                    catch (Exception ex)
                    {
                        // Errors are only logged here, because the caller has already been given
                        // true.
                        _logger.Error(ex, "接单入本地库失败");
                    }
                });

                // True means only that the view row was inserted and the background processing was
                // started.
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("iot接单执行失败", ex);
                return false;
            }
        }


        /// <summary>
        /// Fetches the full order unless the caller passes a response it already holds, converts it
        /// into an OrderEntity and saves it through SaveThridOrder. It returns null when the lookup
        /// fails or the save reports false, so callers cannot tell those two cases apart.
        /// </summary>
        public async Task<OrderEntity> SaveLocalOrder(string orderNo, bool isNew, QueryOrderResp res = null)
        {

            //1请求order/open/get/order查询新单完整信息
            if (res == null)
                res = await _appOrderService.GetServiceOrder(orderNo);
            // Only a successful response with data is converted; otherwise the failure is logged
            // and null is returned.
            if (res.Success && res.ActualData != null)
            {

                // A new Mapster config is built on each call so the remote property names map onto
                // the local entities ignoring case.
                var config = new TypeAdapterConfig();
                config.ForType<ResponseOrder, SymeDorOrder>()
                        .NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
                config.ForType<OrderFlowNewListItem, SymeDorOrderFlow>()
                        .NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
                config.ForType<OrderDetailNewListItem, SymeDorOrderDetail>()
                        .NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);

                //2转换订单
                var order = new OrderEntity()
                {
                    OrderInfo = res.ActualData.order?.Adapt<SymeDorOrder>(config)

                };
                // Every order saved through this path gets LocalStatus 3 and a new local id from
                // IdWorker, apart from the remote order's own identifiers.
                order.OrderInfo.LocalStatus = 3;
                order.OrderInfo.Id = IdWorker.Instance.nextId();
                // A missing flow list becomes an empty list, so the id loop and the save still
                // work.
                order.OrderFlows = res.ActualData.orderFlowNewList?.Adapt<List<SymeDorOrderFlow>>(config) ?? new List<SymeDorOrderFlow>();
                foreach (var flow in order.OrderFlows)
                {
                    flow.Id = IdWorker.Instance.nextId();
                }

                // Only new orders are tied to the current shift; the status path passes false here
                // and leaves ShiftNo as mapped.
                if (isNew)
                {
                    order.OrderInfo.ShiftNo = Global.ShiftNo;
                }

                //更新posno
                res.ActualData.orderDetailNewList?.ForEach(x => { x.posNo = order.OrderInfo?.PosNo; });

                //明细表
                order.OrderProducts = res.ActualData.orderDetailNewList?.Adapt<List<SymeDorOrderDetail>>(config) ?? new List<SymeDorOrderDetail>();
                // Each detail row gets its own local id, and the posNo copied onto the source
                // items before mapping makes the details carry the same PosNo as the order header.
                foreach (var prods in order.OrderProducts)
                {
                    prods.Id = IdWorker.Instance.nextId();
                }

                //order/ext表
                order.OrderExtInfo = new SymeDorOrderExt()
                {
                    Id = IdWorker.Instance.nextId(),
                    OrderNo = orderNo,
                    IsQuickPay = 0,
                    IsN7 = 0
                };

                // The ext row is always created fresh with both flags 0 and is keyed by the
                // requested orderNo, not by the number inside the response.
                var isSaved = await _orderService.SaveThridOrder(order);
                if (!isSaved)
                    return null;

                return order;

            }
            else
            {
                _logger.Info("接单iot查询订单完整信息失败,未插入原始单号");
                return null;
            }

        }

        /// <summary>
        /// 接单状态变更推送
        /// 1.补偿插入接单表,本地无订单则查询并保存到本地
        /// 2.更新外卖单状态：更新ls_order_take_view和ls_pos_order
        /// 3.执行语音播报、订单弹窗、刷新列表
        /// 4.开启自动打印:售后单打印售后订单
        /// </summary>
        /// <param name="notice"></param>
        /// <param name="isMessageExpired"></param>
        /// <returns></returns>
        public async Task<bool> OrderComingUpdate(IotThirdOrderEventNotice notice, bool isMessageExpired)
        {
            // Same guard as OrderComing: with no order number there is nothing to update.
            if (notice == null ||
             string.IsNullOrWhiteSpace(notice.OrderNo))
                return false;

            try
            {
                //1插入接单表
                await SaveOrderTakeView(notice.OrderNo);

                //2本地无订单则查询并保存到本地
                var order = _orderService.GetOrder(notice.OrderNo);
                // An empty OrderInfo or OrderNo from GetOrder is treated as the order not being
                // stored locally.
                if (order.OrderInfo == null || string.IsNullOrEmpty(order.OrderInfo.OrderNo))
                {

                    // isNew is false here, so an order that arrives late through a status message
                    // is not given the current shift.
                    order = await SaveLocalOrder(notice.OrderNo, false);

                    // If the order can be neither found locally nor fetched, no table is updated
                    // and false is returned.
                    if (order == null)
                        return false;
                }


                order.OrderInfo.OrderStatus = notice.OrderStatus;
                order.OrderInfo.DeliveryStatus = notice.DeliveryStatus;
                order.OrderInfo.TakeNo = notice.TakeNo;

                // One batch updates both the view row and the symedor_order row for the same order
                // number; the numeric statuses are written into the text, while takeNo and orderNo
                // are bound parameters, and updateTime uses the local clock in yyyy-MM-dd HH:mm:ss
                // format.
                var sql = $" update ls_order_take_view set orderStatus={notice.OrderStatus},deliveryStatus={notice.DeliveryStatus}, takeNo=@takeNo, updateTime='{DateTime.Now.DateToString("yyyy-MM-dd HH:mm:ss")}' where orderNo=@orderNo;";
                sql += $" update symedor_order set orderStatus={notice.OrderStatus}, deliveryStatus={notice.DeliveryStatus}, takeNo=@takeNo where orderNo=@orderNo; ";
                var parameters = new DynamicParameters();
                parameters.Add("takeNo", notice.TakeNo);
                parameters.Add("orderNo", notice.OrderNo);
                var resUp = _dBHelper.ExecuteNonQuery(sql, parameters);
                // Zero affected rows ends the handler with false before any notice is sent.
                if (resUp == 0)
                {
                    _logger.Info("接单iot状态变更失败:" + notice.ToJson());
                    return false;
                }

                //消息已经过期
                if (isMessageExpired)
                {
                    // Expired messages still update the tables but return before the sound, popup
                    // and refresh.
                    return true;
                }

                // The message type is a numeric string; SendNotice and SendThirdOrderNotify each
                // parse it and do nothing when it does not map to a known event type.
                var messageType = notice.IotMessageType;

                SendNotice(messageType, notice.OrderNo);

                UIThreadHelper.BeginInvoke(() =>
                {
                    SendThirdOrderNotify(notice.IotMessageType, 0, notice.OrderNo);

                    _eventAggregator.GetEvent<OrderActionEvent>().Publish(new OrderActionEventArgs()
                    {
                        OrderNo = notice.OrderNo,
                        OrderStatus = notice.OrderStatus,
                        Action = OrderActionEnum.StatusUpdate
                    });
                });

                //订单打印
                if (Global.IsAutoAcceptOrderPrint)
                {
                    //105	外卖售后 售后申请通过 打印售后订单保存订单
                    //106	外卖售后 商家主动退款打印售后订单保存订单                
                    if (notice.IotMessageType == "105" || notice.IotMessageType == "106")
                    {
                        // Only these two after-sales types print here; other status changes print
                        // nothing even with automatic printing on.
                        _takeOrderPrintService.PrinteAfterSalesTaskOrder(notice, false);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                _logger?.Error(ex, "接单状态变更执行失败");
                return true;
            }
        }

        //播报
        private void SendNotice(string messageType, string orderNo)
        {
            // Voice announcement for status and refund messages; a type that cannot be parsed or
            // mapped is skipped without logging.
            var messageTypeOb = ConvertToThirdOrderEventType(messageType);
            if (messageTypeOb != null &&
                 messageTypeOb.Value.GetCount() > 0)
            {
                _logger.Info($"sendNotice 外卖单语音--{messageTypeOb}: orderNo={orderNo}");
                _callNumberService.AudioNoticeMessage(messageTypeOb.Value, 0, false);
            }
        }
        /// <summary>
        /// Publishes the popup event; the status and refund handlers pass channel 0, and
        /// OrderComing passes the message's own channel.
        /// </summary>
        private void SendThirdOrderNotify(string messageType, int OrderChannel, string orderNo)
        {
            var messageTypeOb = ConvertToThirdOrderEventType(messageType);
            if (messageTypeOb != null &&
                 messageTypeOb.Value.GetCount() > 0)
            {
                _eventAggregator.GetEvent<ThirdOrderMessageEvent>().Publish(new ThirdOrderNotify()
                {
                    OrderEventType = messageTypeOb.Value,
                    OrderChannel = OrderChannel,
                    OrderNo = orderNo
                });
            }
        }
        /// <summary>
        /// Returns null when the string is not an integer or when ToThirdOrderEventType gives no
        /// value for it; for example "abc" fails TryParse and yields null.
        /// </summary>
        private ThirdOrderEventType? ConvertToThirdOrderEventType(string messageType)
        {
            ThirdOrderEventType? messageTypeOb = null;
            if (Int32.TryParse(messageType, out var res))
            {
                var messageTypeTemp = res.ToThirdOrderEventType();
                if (messageTypeTemp.HasValue)
                {
                    messageTypeOb = messageTypeTemp.Value;
                }
            }

            return messageTypeOb;
        }

        /// <summary>
        /// 退款单状态变更推送
        /// 原单+售后单都入本地库
        /// 需要更新售后单到接单视图
        /// 退款完成:推送刷新列表
        /// 其他退款状态:查询售后单完整信息并更新接单视图表
        /// 语音播报、弹窗并推送售后消息
        /// </summary>
        /// <param name="refund"></param>
        /// <param name="isMessageExpired"></param>
        /// <returns></returns>
        public async Task<bool> OrderComingRefund(IotThirdOrderEventRefund refund, bool isMessageExpired)
        {
            // The guard checks only the original order number; the refund order number is used
            // below without being checked.
            if (refund == null ||
             string.IsNullOrWhiteSpace(refund.OrderNo))
                return false;

            try
            {
                //1插入接单表：refundOrderNo：售后单单号，orderNo：原单单号
                await SaveOrderTakeView(refund.RefundOrderNo);

                //2.原单入本地库
                var orderReturn = await SaveLocalOrder(refund.OrderNo, true);
                // The original order is fetched and passed to SaveLocalOrder as new on every
                // refund message, whether or not it is already stored, and a failure stops refund
                // handling.
                if (orderReturn == null)
                {
                    _logger.Info("接单iot退款订单保存失败");
                    return false;
                }

                // Stops when the saved original order has no header or no order number.
                if (orderReturn.OrderInfo == null || string.IsNullOrEmpty(orderReturn.OrderInfo.OrderNo))
                {
                    _logger.Info("接单iot保存退款订单失败:" + refund.ToJson());
                    return false;
                }
                //3售后单本地没有则保存到本地，已有则更新状态

                var order = _orderService.GetOrder(refund.RefundOrderNo);
                // Held so that the view rewrite further down can reuse this response instead of
                // requesting the refund order a second time.
                QueryOrderResp orderRes = null;
                // A refund order unknown locally is fetched and saved as not new; one already
                // stored only has its refund status and order status updated.
                if (order.OrderInfo == null || string.IsNullOrEmpty(order.OrderInfo.OrderNo))
                {
                    orderRes = await _appOrderService.GetServiceOrder(refund.RefundOrderNo);
                    order = await SaveLocalOrder(refund.RefundOrderNo, false, orderRes);
                }
                else
                {
                    var sqlRefundUp = $" update symedor_order set refundStatus={refund.RefundStatus},orderStatus={refund.OrderStatus}  where orderNo=@orderNo; ";
                    var refundParameters = new DynamicParameters();
                    refundParameters.Add("orderNo", refund.RefundOrderNo);
                    var resUpRefund = _dBHelper.ExecuteNonQuery(sqlRefundUp, refundParameters);
                    // Zero rows here ends handling before the view table or any notice is touched.
                    if (resUpRefund == 0)
                    {
                        _logger.Info("接单退款iot推送更新原订单状态失败");
                        return false;
                    }
                }

                //任何情况更新视图表
                var sqlUpAft = $" update ls_order_take_view set orderStatus={refund.OrderStatus}, updateTime='{DateTime.Now.DateToString("yyyy-MM-dd HH:mm:ss")}' where orderNo=@orderNo;";
                // The view row keyed by the refund order number gets the new status and time; if
                // no row matches, this is only logged and handling continues.
                var viewParameters = new DynamicParameters();
                viewParameters.Add("orderNo", refund.RefundOrderNo);
                var resUpAft = _dBHelper.ExecuteNonQuery(sqlUpAft, viewParameters);
                if (resUpAft == 0)
                {
                    _logger.Info("接单退款iot推送更新接单表状态失败");
                }

                //退款完成直接刷新列表
                //其他状态更新接单表
                if (refund.RefundStatus == (int)RefundStatusEnum.Success)
                {
                    // For a completed refund, expired messages end here; the refresh is published
                    // for the original order number with OrderStatus 0.
                    if (isMessageExpired)
                    {
                        return true;
                    }
                    UIThreadHelper.BeginInvoke(() =>
                    {
                        _eventAggregator.GetEvent<OrderActionEvent>().Publish(new OrderActionEventArgs()
                        {
                            OrderNo = refund.OrderNo,
                            OrderStatus = 0,
                            Action = OrderActionEnum.StatusUpdate
                        });
                    });
                }
                else
                {
                    // Reuses the response fetched when the refund order was first saved, and
                    // fetches it only if it was not needed then.
                    if (orderRes == null)
                    { orderRes = await _appOrderService.GetServiceOrder(refund.RefundOrderNo); }
                    if (orderRes.Success && orderRes.ActualData != null && orderRes.ActualData.order != null)
                    {
                        //订单退款比较特殊,需要更新接单视图表的
                        var orderResTemp = orderRes.ActualData.order;
                        // The view row is rebuilt from the refund order's full data in the same
                        // way as in SaveOrderTakeView, except that OrderSource keeps the remote
                        // value here.
                        var orderTemp = new LsOrderTakeView()
                        {
                            OrderNo = orderResTemp.orderNo,
                            TakeNo = orderResTemp.takeNo,
                            StoreId = orderResTemp.storeId.ToString(),
                            StoreName = orderResTemp.storeName,
                            TenantId = orderResTemp.tenantId.ToString(),
                            OrderStatus = orderResTemp.orderStatus,
                            OrderSource = orderResTemp.orderSource,
                            DeliveryStatus = orderResTemp.deliveryStatus,
                            EstimateArrivalTime = orderResTemp.estimateArrivalTime,
                            ChannelOrderNo = orderResTemp.channelOrderNo,
                            ReservationType = orderResTemp.reservationType,
                            RecipientPhone = orderResTemp.recipientPhone,
                            RecipientAddress = orderResTemp.recipientAddress,
                            FoodType = orderResTemp.foodType,
                            OrderChannel = orderResTemp.orderChannel,
                            RecipientName = orderResTemp.recipientName,
                            Memo = orderResTemp.memo,
                            OrderTime = orderResTemp.orderTime,
                            UpdateTime = DateTime.Now.DateToString("yyyy-MM-dd HH:mm:ss"),
                            DataStatus = 0,
                            DeliveryType = orderResTemp.deliveryType,
                            PickupTime = orderResTemp.pickUpTime,
                            ProdCplTime = orderResTemp.prodCplTime
                        };

                        var products = new List<TakeOrderProduct>();
                        // Product names and quantities are flattened into the JSON column; with no
                        // details the list stays empty, which gives a ProductNum of 0.
                        if (orderRes.ActualData.orderDetailNewList.IsNotNullAndEmpty())
                        {
                            foreach (var prod in orderRes.ActualData.orderDetailNewList)
                            {
                                products.Add(new TakeOrderProduct
                                {
                                    Name = prod.productName,
                                    Num = prod.quantity.ToString(),
                                });
                            }
                        }

                        // Quantities pass through a string and back through ToInt, so quantities
                        // of 2 and 3 give a ProductNum of 5.
                        orderTemp.ProductNum = products.Sum(x => x.Num.ToInt());
                        orderTemp.ProductListJson = products.ToJson();

                        // The update is matched on the orderno column, with the refund order
                        // number as its value.
                        var sql = _dBHelper.BuildUpdateCommand(orderTemp, refund.RefundOrderNo, "orderno");
                        var resUp = _dBHelper.ExecuteNonQuery(sql.strSql, sql.parameter);

                        if (resUp == 0)
                        {
                            _logger.Info("退款更新接单表失败:");
                            return false;
                        }
                    }
                }

                //消息已经过期
                if (isMessageExpired)
                {
                    // Expired non-completed refunds have had their tables updated and return
                    // before any notice.
                    return true;
                }

                // Only a TriggerSource of 1 plays the voice notice; the popup and the after-sales
                // event below are sent for any source.
                if (refund.TriggerSource == 1)
                    SendNotice(refund.IotMessageType, refund.OrderNo);

                UIThreadHelper.BeginInvoke(() =>
                {
                    // The popup is keyed by the original order number, while the after-sales event
                    // carries the refund order number.
                    SendThirdOrderNotify(refund.IotMessageType, 0, refund.OrderNo);

                    _logger.Info("推送售后消息:原订单号" + refund.RefundOrderNo);
                    //推送售后消息
                    _eventAggregator.GetEvent<AfterOrderNotifyEvent>().Publish(refund.RefundOrderNo);

                });

                orderRes = null;
                return true;
            }
            catch (Exception ex)
            {
                _logger?.Error(ex, "接单退款执行失败");
                return true;
            }
        }



        //插入接单表
        private async Task<bool> SaveOrderTakeView(string orderNo)
        {
            // Makes sure a view row exists for an order number: an existing row returns early, and
            // otherwise the full order is fetched and a compensating row is inserted; the handlers
            // ignore the returned flag.
            if (string.IsNullOrEmpty(orderNo))
            {
                return false;
            }
            // Single quotes in the order number are doubled before the number is placed into the
            // count query.
            var orderTakecount = _dBHelper.SelectCount($" select count(*) from ls_order_take_view where orderNo='{orderNo.Replace("'", "''")}';");
            // Any existing row, including one written by OrderComing, means no remote call is
            // made.
            if (orderTakecount > 0)
            {
                return true;
            }

            var orderResView = await _appOrderService.GetServiceOrder(orderNo);
            if (orderResView.Success && orderResView.ActualData != null && orderResView.ActualData.order != null)
            {
                //补偿插入接单视图表
                var orderResTemp = orderResView.ActualData.order;
                var orderTemp = new LsOrderTakeView()
                {
                    OrderNo = orderResTemp.orderNo,
                    TakeNo = orderResTemp.takeNo,
                    StoreId = orderResTemp.storeId.ToString(),
                    StoreName = orderResTemp.storeName,
                    TenantId = orderResTemp.tenantId.ToString(),
                    OrderStatus = orderResTemp.orderStatus,
                    OrderSource = orderResTemp.orderSource,
                    DeliveryStatus = orderResTemp.deliveryStatus,
                    EstimateArrivalTime = orderResTemp.estimateArrivalTime,
                    ChannelOrderNo = orderResTemp.channelOrderNo,
                    ReservationType = orderResTemp.reservationType,
                    RecipientPhone = orderResTemp.recipientPhone,
                    RecipientAddress = orderResTemp.recipientAddress,
                    FoodType = orderResTemp.foodType,
                    OrderChannel = orderResTemp.orderChannel,
                    RecipientName = orderResTemp.recipientName,
                    Memo = orderResTemp.memo,
                    OrderTime = orderResTemp.orderTime,
                    UpdateTime = DateTime.Now.DateToString("yyyy-MM-dd HH:mm:ss"),
                    DataStatus = 0,
                    DeliveryType = orderResTemp.deliveryType,
                    PickupTime = orderResTemp.pickUpTime,
                    ProdCplTime = orderResTemp.prodCplTime
                };
                // OrderSource is overwritten after mapping with the same value OrderComing stores.
                orderTemp.OrderSource = 2;

                var products = new List<TakeOrderProduct>();
                if (orderResView.ActualData.orderDetailNewList.IsNotNullAndEmpty())
                {
                    foreach (var prod in orderResView.ActualData.orderDetailNewList)
                    {
                        products.Add(new TakeOrderProduct
                        {
                            Name = prod.productName,
                            Num = prod.quantity.ToString(),
                        });
                    }
                }

                // Same quantity sum as in the refund path; quantities 1, 1 and 4 give 6.
                orderTemp.ProductNum = products.Sum(x => x.Num.ToInt());
                orderTemp.ProductListJson = products.ToJson();

                var sql = _dBHelper.BuildInsertCommand(orderTemp);
                var resUp = _dBHelper.ExecuteNonQuery(sql.strSql, sql.parameter);

                if (resUp == 0)
                {
                    _logger.Info("补偿插入接单表失败:" + orderNo);
                    return true;
                }
                else
                {
                    _logger.Info("补偿插入接单表成功:" + orderNo);
                    return false;
                }
            }
            else
            {
                // A failed remote lookup leaves no view row, and the calling handler carries on
                // regardless.
                return false;
            }
        }
    }
}
