/*
 * Turns takeout order data into printer jobs and builds takeout order detail models from remote
 * services. For a takeout receipt, PrinteTakeOutOrderByOrderNo first asks OrderDetailsService for
 * a stored entity and falls back to GetOrderDetail1. GetOrderDetail1 fetches the order from the
 * app order service and flattens it into an OrderDetailResp. PrinteTakeOutOrder then maps that
 * response to PrintOrderDetail for the printer module. After-sales notices and refund receipts are
 * mapped straight to printer models, and GetItems nets refund lines against sale lines into
 * receipt rows. Failures are logged and swallowed, so callers get null, false or a finished task
 * instead of an exception.
 */
using Order.Main.Models.TakeOrder;
using Infrastructure.Interfaces;
using Mapster;
using NLog.Targets;
using Order.Core.Interfaces;
using Order.Core.Models.Response;
using Order.Core.Models.TakeOrder;
using Order.Main.Models.Http.Response;
using Order.Main.Models.TakeOrder;
using Order.Main.OrderConsts;
using Printer.Core.Interface;
using Printer.Core.Models;
using Shared.Language.Helper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static DapperExtensions.Predicates;

namespace Order.Main.Service
{
    public class TakeOrderPrintService
    {
        private readonly ILsLogger _logger;
        /// <summary>
        /// Concrete service used as the first lookup for an already known order entity, before any
        /// remote request is made.
        /// </summary>
        private readonly OrderDetailsService _orderDetailsService;
        private readonly ITakeOrderService _takeOrderService;
        private readonly IAppOrderService _appOrderService;
        private readonly IPrinterModulsService _printerModulsService;

        public TakeOrderPrintService(ILsLogger logger,
          OrderDetailsService orderDetailsService,
          ITakeOrderService takeOrderService,
          IAppOrderService appOrderService,
          IPrinterModulsService printerModulsService
          )
        {
            _logger = logger;
            _printerModulsService = printerModulsService;
            _orderDetailsService = orderDetailsService;
            _takeOrderService = takeOrderService;
            _appOrderService = appOrderService;
        }
        /// <summary>
        /// 售后小票
        /// </summary>
        /// <param name="notice"></param>
        public void PrinteAfterSalesTaskOrder(Core.Models.TakeOrder.IotThirdOrderEventNotice notice, bool isRecover = false)
        {
            //这是封装请求售后详情的类型变量
            Printer.Core.Models.PrintRefundRequestInfo content = Mapster.TypeAdapter.Adapt<Printer.Core.Models.PrintRefundRequestInfo>(notice);
            // Exact string comparison: only an IotMessageType of "106" sets IsRevoke, and any
            // other value, including null, leaves it false.
            content.IsRevoke = notice.IotMessageType == "106";
            // The mapped notice is passed on as is; no fields other than IsRevoke are set by hand
            // here.
            _printerModulsService.PrintRefundRequest(content);
        }

        /// <summary>
        /// 外卖订单打印，先去缓存找，没有订单信息就发请求获取一遍
        /// </summary>
        /// <param name="orderNo"></param>
        public async Task PrinteTakeOutOrderByOrderNo(string orderNo, bool isRecover = false)
        {
            try
            {
                OrderDetailResp order = new OrderDetailResp();
                // The lookup result counts as missing when it is null or has an empty OrderNo, and
                // only then is a remote fetch made.
                order = _orderDetailsService.GetTaskOrderEntity(orderNo);
                if (order == null || string.IsNullOrEmpty(order.OrderNo))
                {
                    // GetOrderDetail1 returns null when the response fails or has no data.
                    // PrinteTakeOutOrder repeats the null and OrderNo check, so a failed fetch
                    // ends quietly without printing.
                    order = await GetOrderDetail1(orderNo);
                }

                // isRecover is passed through unchanged to the printer module.
                PrinteTakeOutOrder(order, isRecover);
            }
            catch (Exception ex)
            {
                // Errors from the lookup, the fetch or the print are logged here and not rethrown,
                // so the returned task always completes normally.
                _logger.Error(ex, "打印外卖订单异常");
            }
        }

        /// <summary>
        /// 获取订单详情信息(新方式)
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public async Task<OrderDetailResp> GetOrderDetail1(string orderNo)
        {
            // Starts as an empty entity, not null. If an exception happens partway through the
            // mapping, the catch returns this partly filled object. Callers decide from OrderNo
            // whether it is usable.
            OrderDetailResp orderEntity = new OrderDetailResp();
            try
            {
                var resp = await _appOrderService.GetServiceOrder(orderNo);
                // An unsuccessful response or missing ActualData makes the method return null at
                // the else branch below.
                if (resp.Success && resp.ActualData != null)
                {
                    // A fresh config is built on each call. It matches source and target property
                    // names without regard to case for the order, flow and detail pairs, so names
                    // that differ only in casing still map.
                    Mapster.TypeAdapterConfig config = new Mapster.TypeAdapterConfig();
                    //忽略大小写
                    config.ForType<Core.Models.Response.Order, Core.Models.OrderEntitys.SymeDorOrder>().NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
                    config.ForType<OrderFlowNewListItem, Core.Models.OrderEntitys.SymeDorOrderFlow>().NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
                    config.ForType<OrderDetailNewListItem, Core.Models.OrderEntitys.SymeDorOrderDetail>().NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
                    // Each part is mapped only when present, so a missing list becomes null. A
                    // missing order leaves OrderInfo null, and the first field read below then
                    // throws into the catch, which returns the entity with only IsLocal set.
                    var fetchedOrder = new Core.Models.OrderEntitys.OrderEntity()
                    {
                        OrderInfo = resp.ActualData.order?.Adapt<Core.Models.OrderEntitys.SymeDorOrder>(config),
                        OrderFlows = resp.ActualData.orderFlowNewList?.Adapt<List<Core.Models.OrderEntitys.SymeDorOrderFlow>>(config),
                        OrderProducts = resp.ActualData.orderDetailNewList?.Adapt<List<Core.Models.OrderEntitys.SymeDorOrderDetail>>(config)
                    };

                    var orderInfo = fetchedOrder.OrderInfo;
                    // Marks entities built by this fetch path, as opposed to ones returned by the
                    // first lookup.
                    orderEntity.IsLocal = true;
                    orderEntity.LocalStatus = orderInfo.LocalStatus;
                    orderEntity.Amt = orderInfo.Amt;
                    orderEntity.PosNo = orderInfo.PosNo;
                    orderEntity.ProdNum = orderInfo.ProdNum;
                    orderEntity.CashierId = orderInfo.CashierId;
                    orderEntity.CashierName = orderInfo.CashierName;
                    orderEntity.ConsumerName = orderInfo.ConsumerName;
                    orderEntity.ConsumerPhone = orderInfo.ConsumerPhone;
                    orderEntity.DiscAmt = orderInfo.DiscAmt;
                    orderEntity.MemberNo = orderInfo.MemberNo;
                    orderEntity.OrderNo = orderInfo.OrderNo;
                    orderEntity.Memo = orderInfo.Memo;
                    // The source name is fixed to OrderConst.CashRegister whatever channel the
                    // fetched order came from.
                    orderEntity.OrderSourceName = OrderConst.CashRegister;
                    orderEntity.OrderStatus = orderInfo.OrderStatus;
                    orderEntity.OrderTime = orderInfo.OrderTime;
                    // Refund status gives a Refund order type, and every other status gives Sale.
                    // GetItems and the product split below both branch on this.
                    orderEntity.OrderType = orderInfo.OrderStatus == (int)Cashier.Common.Enums.OrderStatusEnum.Refund ? (int)Enums.OrderType.Refund : (int)Enums.OrderType.Sale;
                    orderEntity.PaidAmt = orderInfo.PaidAmt;
                    orderEntity.PayStatus = orderInfo.PayStatus;
                    // Only a PayStatus of exactly 1 reads as "PAY_SUCCESS". Values such as 0 or 2
                    // both become "NOT_PAY".
                    orderEntity.PayStatusEnum = orderInfo.PayStatus == 1 ? "PAY_SUCCESS" : "NOT_PAY";
                    orderEntity.ProdAmt = orderInfo.ProdAmt;
                    orderEntity.ProdNum = orderInfo.ProdNum;
                    orderEntity.ReceiveAmt = orderInfo.ReceiveAmt;
                    orderEntity.RefundOrderNo = orderInfo.RefundOrderNo;
                    // The refund time shown on the receipt is taken from the order's TraceTime.
                    orderEntity.RefundOrderTime = orderInfo.TraceTime;
                    orderEntity.RefundPaidAmt = orderInfo.RefundPaidAmt;
                    // The stored refund reason value is turned into display text through
                    // LocalizationHelper, always using the zh-CN culture.
                    orderEntity.RefundReason = LocalizationHelper.GetStringByValue(orderInfo.RefundReason, "zh-CN");
                    orderEntity.RefundStatus = orderInfo.RefundStatus;
                    orderEntity.StoreId = orderInfo.StoreId;
                    orderEntity.StoreName = orderInfo.StoreName;
                    orderEntity.TraceNo = orderInfo.TraceNo;
                    orderEntity.MemberPoints = orderInfo.MemberPoints;
                    orderEntity.UesPoints = orderInfo.UesPoints;
                    orderEntity.MemberBalance = orderInfo.MemberBalance;
                    orderEntity.DeliveryPaidAmt = orderInfo.DeliveryPaidAmt;
                    orderEntity.TakeNo = orderInfo.TakeNo;
                    orderEntity.EstimateArrivalTime = orderInfo.EstimateArrivalTime;
                    orderEntity.FoodType = orderInfo.FoodType;
                    orderEntity.RecipientName = orderInfo.RecipientName;
                    orderEntity.RecipientPhone = orderInfo.RecipientPhone;
                    orderEntity.RecipientPhoneDesensitization = orderInfo.RecipientPhoneDesensitization;
                    orderEntity.RecipientAddress = orderInfo.RecipientAddress;
                    var orderProducts = fetchedOrder.OrderProducts;
                    var prodDetailList = new List<ProdDetail>();
                    var refundProdDetailList = new List<ProdDetail>();
                    // A null product list is treated as empty, which leaves both detail lists
                    // empty but not null.
                    foreach (var orderProduct in orderProducts ?? Enumerable.Empty<Core.Models.OrderEntitys.SymeDorOrderDetail>())
                    {
                        // Overwritten on every pass, so the order ends up with the last product's
                        // InvStatus. An empty list leaves the default value.
                        orderEntity.InvStatus = orderProduct.InvStatus;
                        // For a pure refund order, every product line goes into the refund list
                        // with its full Quantity and ProdPaidAmt, and the sale list stays empty.
                        if (orderEntity.OrderStatus == (int)Cashier.Common.Enums.OrderStatusEnum.Refund)//纯退款
                        {
                            refundProdDetailList.Add(new ProdDetail()
                            {
                                ProdPaidAmt = orderProduct.ProdPaidAmt,
                                ProdPrice = orderProduct.ProdPrice,
                                ProdUnitAmt = orderProduct.ProdUnitAmt,
                                ProductName = orderProduct.ProductName,
                                ProductType = orderProduct.ProductType,
                                SaleQuantity = orderProduct.Quantity,
                                UnitName = orderProduct.UnitName,
                                VipPrice = orderProduct.ProdPrice,
                                ProdSubtotalAmt = orderProduct.ProdSubtotalAmt,
                                prodSalesAmt = orderProduct.ProdSalesAmt,
                                prodsubtotalDiscAmt = orderProduct.ProdSubtotalDiscAmt,
                                originalSubtotalAmt = orderProduct.OriginalSubtotalAmt,
                                WeightWay = orderProduct.WeightWay,
                                ProductSaleNo = orderProduct.ProductSaleNo,
                                ProductId = orderProduct.ProductId.ToString(),
                                OrderProductNo = orderProduct.OrderProductNo,
                                SpecId = orderProduct.SpecId.ToString()
                            });
                        }
                        else
                        {
                            // For any other status, each product becomes a sale line. VipPrice is
                            // copied from ProdPrice, as it is in the refund branch.
                            prodDetailList.Add(new ProdDetail()
                            {
                                ProdPaidAmt = orderProduct.ProdPaidAmt,
                                ProdPrice = orderProduct.ProdPrice,
                                ProdUnitAmt = orderProduct.ProdUnitAmt,
                                ProductName = orderProduct.ProductName,
                                ProductType = orderProduct.ProductType,
                                SaleQuantity = orderProduct.Quantity,
                                UnitName = orderProduct.UnitName,
                                VipPrice = orderProduct.ProdPrice,
                                ProdSubtotalAmt = orderProduct.ProdSubtotalAmt,
                                prodSalesAmt = orderProduct.ProdSalesAmt,
                                prodsubtotalDiscAmt = orderProduct.ProdSubtotalDiscAmt,
                                originalSubtotalAmt = orderProduct.OriginalSubtotalAmt,
                                WeightWay = orderProduct.WeightWay,
                                ProductSaleNo = orderProduct.ProductSaleNo,
                                ProductId = orderProduct.ProductId.ToString(),
                                OrderProductNo = orderProduct.OrderProductNo,
                                SpecId = orderProduct.SpecId.ToString()
                            });
                            // A product with refunds also gets a refund line built from
                            // RefundQuantity and RefundProdPaidAmt, and its sale line is not
                            // reduced. For example, quantity 3 with RefundQuantity 1 gives a sale
                            // line of 3 plus a refund line of 1, and GetItems later nets these.
                            if (orderProduct.RefundQuantity > 0)
                            {
                                refundProdDetailList.Add(new ProdDetail()
                                {
                                    ProdPaidAmt = orderProduct.RefundProdPaidAmt,
                                    ProdPrice = orderProduct.ProdPrice,
                                    ProdUnitAmt = orderProduct.ProdUnitAmt,
                                    ProductName = orderProduct.ProductName,
                                    ProductType = orderProduct.ProductType,
                                    SaleQuantity = orderProduct.RefundQuantity,
                                    ProdSubtotalAmt = orderProduct.ProdSubtotalAmt,
                                    UnitName = orderProduct.UnitName,
                                    VipPrice = orderProduct.ProdPrice,
                                    prodSalesAmt = orderProduct.ProdSalesAmt,
                                    prodsubtotalDiscAmt = orderProduct.ProdSubtotalDiscAmt,
                                    originalSubtotalAmt = orderProduct.OriginalSubtotalAmt,
                                    WeightWay = orderProduct.WeightWay,
                                    ProductSaleNo = orderProduct.ProductSaleNo,
                                    ProductId = orderProduct.ProductId.ToString(),
                                    OrderProductNo = orderProduct.OrderProductNo,
                                    SpecId = orderProduct.SpecId.ToString()
                                });
                            }

                        }
                    }
                    // Both lists are assigned on every successful fetch, even when empty.
                    orderEntity.ProdDetailList = prodDetailList;
                    orderEntity.RefundProdDetailList = refundProdDetailList;

                    var orderFlows = fetchedOrder.OrderFlows;
                    var paidFlowList = new List<Main.Models.Http.Response.PayFlow>();
                    // A null flow list is treated as empty. Display names come from
                    // OrderConst.GetPayFlowDisplayName for each flow.
                    foreach (var orderFlow in orderFlows ?? Enumerable.Empty<Core.Models.OrderEntitys.SymeDorOrderFlow>())
                    {
                        paidFlowList.Add(new PayFlow()
                        {
                            ChangeAmt = orderFlow.ChangeAmt,
                            OrderNo = orderFlow.OrderNo,
                            PaidAmt = orderFlow.PaidAmt,
                            PayFlowNo = orderFlow.PayFlowNo,
                            PayName = OrderConst.GetPayFlowDisplayName(orderFlow),
                            PayTime = orderFlow.PayTime,
                            PaymentAmt = orderFlow.PaymentAmt,
                            PmSign = orderFlow.PmSign,
                            RefundAmt = orderFlow.RefundAmt
                        });
                    }
                    // The same flow list goes to RefundPayFlowList for refund orders and to
                    // PayFlowList otherwise. The other property is left as the entity constructed
                    // it.
                    if (orderEntity.OrderStatus == (int)Cashier.Common.Enums.OrderStatusEnum.Refund)
                    {
                        orderEntity.RefundPayFlowList = paidFlowList;
                    }
                    else
                    {
                        orderEntity.PayFlowList = paidFlowList;
                    }
                }
                else
                {
                    // Callers treat null as "not found". PrinteTakeOutOrder skips it without
                    // printing.
                    orderEntity = null;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged but not rethrown, so the method returns whatever
                // orderEntity holds at this point.
                _logger.Error(ex, "获取订单详情异常");
            }
            return orderEntity;
        }

        /// <summary>
        /// Builds a TakeOrderDetailModel from the takeout order service. It returns null on a
        /// failed response or on any exception, because the result is assigned only after every
        /// mapping step has finished.
        /// </summary>
        public async Task<TakeOrderDetailModel> GetOrderDetail(string orderNo)
        {
            TakeOrderDetailModel OrderDetail = null;
            try
            {
                var resp = await _takeOrderService.GetOrderDetailAsync(orderNo);
                if (resp.Success && resp.ActualData != null)
                {
                    //实体类转换，外卖实体和正常订单实体部分字段不一致
                    var tempdetail = new TakeOrderDetailModel
                    {
                        ProdDetailList = new List<ProdDetail>(),
                        RefundProdDetailList = new List<ProdDetail>(),
                        RefundPayFlowList = new List<Core.Models.TakeOrder.Response.RefundPayDetail>(),
                        OrderType = resp.ActualData.orderStatus == 0 ? (int)Enums.OrderType.Refund : (int)Enums.OrderType.Sale,
                        OrderNo = orderNo,
                        RefundStatus = resp.ActualData.refundStatus,
                        OrderStatus = resp.ActualData.orderStatus,
                        RecipientName = resp.ActualData.recipientName,
                        RecipientPhone = resp.ActualData.recipientPhone,
                        RecipientAddress = resp.ActualData.recipientAddress,
                        ReservationType = resp.ActualData.reservationType,
                        EstimateArrivalTime = resp.ActualData.estimateArrivalTime,
                        FoodType = resp.ActualData.foodType,
                        OrderTime = resp.ActualData.orderTime,
                        CompletedTime = resp.ActualData.completedTime,
                        PayTime = resp.ActualData.payTime,
                    };
                    // For immediate delivery, CalcOrderTime holds whole minutes elapsed since
                    // orderTime, truncated. An order at 12:00 read at 12:37:50 gives "37". An
                    // orderTime that cannot be parsed throws, and the method then returns null.
                    if (tempdetail.ReservationType == (int)global::Order.Core.Enums.ReservationType.立即送达)//立即
                    {
                        var ts = DateTime.Now - DateTime.Parse(resp.ActualData.orderTime);
                        tempdetail.CalcOrderTime = ((int)ts.TotalMinutes).ToString();
                    }
                    else if (tempdetail.ReservationType == (int)global::Order.Core.Enums.ReservationType.预定单)//预约
                    {
                        tempdetail.CalcOrderTime = resp.ActualData.orderTime;
                    }
                    tempdetail.TakeNo = resp.ActualData.takeNo;
                    tempdetail.ProdNum = resp.ActualData.prodNum;
                    tempdetail.Memo = resp.ActualData.memo;
                    // Amt is taken from receiveAmt rather than from a paid or product amount.
                    tempdetail.Amt = resp.ActualData.receiveAmt;
                    tempdetail.DiscAmt = resp.ActualData.discAmt;
                    tempdetail.DeliveryPaidAmt = resp.ActualData.deliveryPaidAmt;
                    tempdetail.PaidAmt = resp.ActualData.paidAmt;
                    tempdetail.CashierName = resp.ActualData.cashierName;
                    tempdetail.OutTradeNo = resp.ActualData.outTradeNo;
                    tempdetail.OrderChannel = resp.ActualData.orderChannel;
                    tempdetail.RecipientName = resp.ActualData.recipientName;
                    tempdetail.RecipientAddress = resp.ActualData.recipientAddress;
                    tempdetail.RecipientPhone = resp.ActualData.recipientPhone;
                    tempdetail.RecipientPhoneDesensitization = resp.ActualData.recipientPhoneDesensitization;

                    // Sale lines are added only when the list is present. WeightWay is fixed at 2,
                    // and ProdPaidAmt takes the original subtotal, not a paid amount.
                    resp.ActualData?.orderDetailCashiers?
                        .ForEach(x =>
                        {
                            var prod = new ProdDetail
                            {
                                ProductName = x.productName,
                                SaleQuantity = x.quantity,
                                ProdPrice = x.prodPrice,
                                WeightWay = 2,
                                ProdUnitAmt = x.prodUnitAmt,
                                ProdPaidAmt = x.originalSubtotalAmt,
                                ProductSaleNo = x.productSaleNo,
                                ProductId = x.productId.ToString(),
                                OrderProductNo = x.orderProductNo,
                                SpecId = x.specId.ToString(),
                            };
                            tempdetail.ProdDetailList.Add(prod);

                        });
                    // Refund lines differ from sale lines: ProdPaidAmt comes from prodSubtotalAmt
                    // and no ProdPrice is set.
                    resp.ActualData?.refundDetailCashiers?
                        .ForEach(x =>
                        {
                            var prod = new ProdDetail
                            {
                                ProductName = x.productName,
                                SaleQuantity = x.quantity,
                                WeightWay = 2,
                                ProdUnitAmt = x.prodUnitAmt,
                                ProdPaidAmt = x.prodSubtotalAmt,
                                ProductSaleNo = x.productSaleNo,
                                ProductId = x.productId,
                                OrderProductNo = x.orderProductNo,
                                SpecId = x.specId.ToString(),
                            };
                            tempdetail.RefundProdDetailList.Add(prod);
                        });

                    // Refund payment records are copied field by field into the list created in
                    // the initializer. A null source list leaves it empty.
                    resp.ActualData?.refundPayDetails?
                        .ForEach(x =>
                        {
                            var refund = new Core.Models.TakeOrder.Response.RefundPayDetail()
                            {
                                payFlowNo = x.payFlowNo,
                                payTime = x.payTime,
                                refundedAmt = x.refundedAmt,
                                afterSalesStatus = x.afterSalesStatus,
                                storeProcessingUserName = x.storeProcessingUserName,
                                userApplyDescription = x.userApplyDescription,
                            };
                            tempdetail.RefundPayFlowList.Add(refund);

                        });
                    tempdetail.RefundPaidAmt = resp.ActualData.refundPaidAmt;
                    tempdetail.RefundReason = resp.ActualData.refundReason;
                    // Assigned only here, after every step has succeeded, so an exception above
                    // leaves the result null.
                    OrderDetail = tempdetail;
                }
                else
                {
                    OrderDetail = null;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "获取订单详情异常");
            }
            return OrderDetail;
        }

        /// <summary>
        /// 打印外卖订单
        /// </summary>
        /// <param name="order"></param>
        /// <param name="isRecover"></param>
        public void PrinteTakeOutOrder(OrderDetailResp order, bool isRecover = false)
        {
            try
            {
                // Nothing is printed for a null order or one without an order number, which covers
                // both empty lookups and failed fetches.
                if (order == null || string.IsNullOrEmpty(order.OrderNo))
                {
                    return;
                }
                // Mapster copies properties with matching names from the response into the printer
                // model.
                var printData = Mapster.TypeAdapter.Adapt<PrintOrderDetail>(order);
                _printerModulsService.PrinteTakeOutOrder(printData, isRecover);
            }
            catch (Exception ex)
            {
                // Only the stack trace text is logged, and the exception does not reach the
                // caller.
                _logger.Error("外卖订单打印错误:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 打印外卖退款小票，按 printNum 打印份数；打印成功返回 true
        /// </summary>
        public Task<bool> PrintRefundTakeOutReceipt(PrintOrderReq req, PrintRefundOrderReq.ActualDataInfo actualData)
        {
            try
            {
                // Returns false without printing when there is no data or no order number.
                if (actualData == null || string.IsNullOrEmpty(actualData.OrderNo))
                {
                    return Task.FromResult(false);
                }
                var printData = Mapster.TypeAdapter.Adapt<PrintOrderDetail>(actualData);
                // A non-null refundTime replaces the mapped RefundOrderTime, and a null one keeps
                // the mapped value.
                printData.RefundOrderTime = actualData.refundTime ?? printData.RefundOrderTime;
                // Prints printNum copies of the same data. A printNum of zero or less prints
                // nothing but still returns true.
                for (int i = 0; i < req.printNum; i++)
                {
                    // Every copy is sent with isRecover set to false.
                    _printerModulsService.PrinteTakeOutOrder(printData, false);
                }
                // All work runs synchronously, and the result is wrapped in a completed task.
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"外卖退款小票打印错误:{req.orderNo}");
                // Any exception during mapping or printing is logged with the request's order
                // number and reported as false.
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Builds receipt rows as (product name, quantity, amount). Numbers are formatted with
        /// "G29", which drops trailing zeros, so 2.50m becomes "2.5". The result is an empty list
        /// when the relevant detail lists are null.
        /// </summary>
        private static List<Tuple<string, string, string>> GetItems(OrderDetailResp order)
        {
            var items = new List<Tuple<string, string, string>>();
            // For a refund order, the refund lines are listed as they are, without netting against
            // sales.
            if (order.OrderType == (int)Enums.OrderType.Refund)
            {
                if (order.RefundProdDetailList != null)
                {
                    foreach (var refundLine in order.RefundProdDetailList)
                    {
                        items.Add(Tuple.Create(refundLine.ProductName, refundLine.SaleQuantity.ToString("G29"), refundLine.ProdPaidAmt.ToString("G29")));
                    }
                }
            }
            else
            {
                // For a sale order, refunded quantity and amount are first totalled per key, made
                // by joining SpecId and ProductId as strings.
                Dictionary<string, (decimal, decimal)> keyValuePairs = new Dictionary<string, (decimal, decimal)>();
                if (order.RefundProdDetailList != null)
                {
                    foreach (var refundLine in order.RefundProdDetailList)
                    {
                        // This check passes when at least one of the two ids is non-empty. The
                        // sale-line check below needs both ids to be non-empty.
                        if (refundLine != null && !string.IsNullOrEmpty(refundLine.SpecId + refundLine.ProductId))
                        {
                            if (keyValuePairs.TryGetValue(refundLine.SpecId + refundLine.ProductId, out var existingValues))
                            {
                                // Repeated refunds of the same key add up in absolute value. For
                                // example, refunds of -1 at -10 and 1 at 10 total (2, 20).
                                keyValuePairs[refundLine.SpecId + refundLine.ProductId] = (Math.Abs(refundLine.SaleQuantity) + Math.Abs(existingValues.Item1), Math.Abs(refundLine.ProdPaidAmt) + Math.Abs(existingValues.Item2));
                            }
                            else
                            {
                                keyValuePairs[refundLine.SpecId + refundLine.ProductId] = (Math.Abs(refundLine.SaleQuantity), Math.Abs(refundLine.ProdPaidAmt));
                            }
                        }
                    }
                }
                if (order.ProdDetailList != null)
                {
                    foreach (var saleLine in order.ProdDetailList)
                    {
                        // Sale lines without both ids, and null lines, are left off the receipt
                        // entirely.
                        if (saleLine != null && !string.IsNullOrEmpty(saleLine.SpecId) && !string.IsNullOrEmpty(saleLine.ProductId))
                        {
                            if (keyValuePairs.TryGetValue(saleLine.SpecId + saleLine.ProductId, out var existingValues))
                            {
                                // A sale line whose paid amount equals its total refunded amount
                                // counts as fully refunded and is dropped. Otherwise the net is
                                // shown: a sale of 3 at 30 with refunds of 1 at 10 gives ("name",
                                // "2", "20").
                                if (saleLine.ProdPaidAmt != existingValues.Item2)
                                {
                                    items.Add(Tuple.Create(saleLine.ProductName, (saleLine.SaleQuantity - existingValues.Item1).ToString("G29"), (saleLine.ProdPaidAmt - existingValues.Item2).ToString("G29")));
                                }
                            }
                            else
                            {
                                // Sale lines with no matching refund are shown with their full
                                // quantity and paid amount.
                                items.Add(Tuple.Create(saleLine.ProductName, saleLine.SaleQuantity.ToString("G29"), saleLine.ProdPaidAmt.ToString("G29")));
                            }
                        }
                    }
                }
            }

            return items;
        }
    }
}
