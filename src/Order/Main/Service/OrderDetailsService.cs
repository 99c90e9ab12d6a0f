/*
 * Serves a cashier's order screens from two sources: SQL queries on a local database through
 * DBHelper, and signed HTTP POSTs to the remote order and login services. The local queries read
 * the order tables, keyed by orderNo, and the dictionary_table row for the refund button. They
 * copy rows into response models, and several filter by the store id in
 * Cashier.Common.Global.Global.UserInfo, so user info must be loaded before they run. Most remote
 * methods build a body and headers with RequestBuilder.BuildRequest, send them with
 * MiveDorHttpClient.SendAsync and deserialize the reply; on any exception they log it and return
 * null. GetOrderNo and GetRefundOrderInfo sit on top and pick between these paths or wrap their
 * results.
 */
using Mapster;
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Dapper;
using DapperExtensions;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using Order.Core.Models.OrderEntitys;
using Order.Core.Models.Response;
using DBHelper = Order.Data.Helper.DBHelper;
using Order.Main.Enums;
using Order.Main.Http;
using Order.Main.Models;
using Order.Main.Models.Http.Request;
using Order.Main.Models.Http.Response;
using Order.Main.Models.StoreOrder;
using Order.Model.DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using ProdDetail = Order.Main.Models.Http.Response.ProdDetail;
using ApiResponse = Order.Main.Http.ApiResponse;

namespace Order.Main.Service
{
    /// <summary>
    /// 订单服务类
    /// </summary>
    public class OrderDetailsService
    {
        /// <summary>
        /// Used only inside catch blocks, so remote and local failures are logged here instead of
        /// being thrown to callers.
        /// </summary>
        private readonly ILsLogger _logger;
        /// <summary>
        /// Runs every local SQL statement in the class; rows are mapped onto models whose property
        /// names match the selected column names or aliases.
        /// </summary>
        private readonly DBHelper _db;
        /// <summary>
        /// Used only by GetRetundBuuton to read the 'ReturnButton' setting; writes go through raw
        /// SQL on _db instead.
        /// </summary>
        private readonly EntityBaseDAL<DictionaryTable> _dictionaryTableDal;


        /// <summary>
        /// All three dependencies are stored as given, with no null checks; each public method uses
        /// whichever of them it needs.
        /// </summary>
        public OrderDetailsService(
            ILsLogger logger, DBHelper db,
            EntityBaseDAL<DictionaryTable> dictionaryTableDal)
        {
            _logger = logger;
            _db = db;
            _dictionaryTableDal = dictionaryTableDal;
        }

        /// <summary>
        /// 获取退款按钮状态
        /// </summary>
        /// <returns></returns>
        public bool GetRetundBuuton()
        {
            // Reads the single setting row whose Key is 'ReturnButton'. A missing row counts as
            // enabled, so a fresh database shows the refund button.
            var dictionaryTable = _dictionaryTableDal.GetByWhere("Key='ReturnButton'");
            if (dictionaryTable == null) return true;
            // Only the exact text "False" disables the button, which is what false.ToString()
            // produces in SaveRetundBuuton; any other stored text, such as "false", is treated as
            // true.
            if (dictionaryTable.Value == "False") return false;

            return true;
        }

        /// <summary>
        /// 保存退款按钮状态
        /// </summary>
        /// <param name="value"></param>
        public void SaveRetundBuuton(bool value)
        {
            // Writes a fixed row with Id 2 and key ReturnButton. SQLite's INSERT OR REPLACE
            // deletes a row that clashes on a unique constraint and inserts the new one, so
            // repeated saves do not fail. value.ToString() yields "True" or "False", the form
            // GetRetundBuuton compares against.
            string sql =
                $"INSERT OR REPLACE INTO dictionary_table (Id, Key, Value) VALUES (2, 'ReturnButton', '{value.ToString()}')";
            _db.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 查询订单
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public bool IsLocalOrder(string orderNo)
        {
            // The order number is bound as a parameter, while the store id is written into the SQL
            // text from the logged-in user's info. The order counts as local only when its
            // localStatus is '2' or '3' and it belongs to this store.
            string sql    = $"select COUNT(*)  from symedor_order where orderNo=@orderNo  AND localStatus in ('2','3') AND storeId ={Cashier.Common.Global.Global.UserInfo.user_info.storeId}";
            // COUNT(*) always returns one row, so the result is 0 when nothing matches and true is
            // returned for any positive count.
            int    result = _db.SelectOne<int>(sql, new { orderNo });
            return result != 0;
        }

        /// <summary>
        /// 本地库查询退款的订单
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public RefundInfoResp GetRefundOrderByDB(string orderNo)
        {
            // Both lists are created up front, so callers get empty lists, not null, when the
            // order has no detail or flow rows.
            RefundInfoResp infoResp = new RefundInfoResp();
            infoResp.PayFlowList     = new List<RefundPayFlow>();
            infoResp.ProdDetailArray = new List<RefundProductDetail>();
            string orderSql = "select * from symedor_order where orderNo=@orderNo";
            var    refundOrder = _db.SelectOne<SymeDorOrder>(orderSql, new { orderNo });
            // When no order row exists the amount fields stay unset, but the detail and flow
            // queries below still run against the same orderNo.
            if (refundOrder != null)
            {
                infoResp.Amt             = refundOrder.Amt.ToString();
                infoResp.PaidAmt         = refundOrder.PaidAmt.ToString();
                infoResp.ProdPaidAmt     = refundOrder.ProdPaidAmt.ToString();
                // Each "Cb" amount is what is still refundable, paid minus already refunded. For
                // example PaidAmt 30 and RefundPaidAmt 10 give CbRefundPaidAmt "20".
                infoResp.CbRefundPaidAmt = (refundOrder.PaidAmt - refundOrder.RefundPaidAmt).ToString();
                infoResp.CbRefundPackagePaidAmt = (refundOrder.PackagePaidAmt - refundOrder.RefundPackagePaidAmt).ToString();
                infoResp.CbRefundProdPaidAmt    = (refundOrder.ProdPaidAmt - refundOrder.RefundProdPaidAmt).ToString();
                infoResp.RefundQuantity         = refundOrder.RefundQuantity.ToInt(0);
                infoResp.OrderStatus            = refundOrder.OrderStatus.ToString();
                infoResp.OrderSource            = refundOrder.OrderSource;
                infoResp.ConsumerName           = refundOrder.ConsumerName;
                infoResp.ConsumerPhone          = refundOrder.ConsumerPhone;
                infoResp.MemberNo               = refundOrder.MemberNo;
            }

            // Loads every product line of the order, including child lines; there is no
            // ProductSaleType filter here.
            string orderDetailSql    = "select * from symedor_order_detail where orderNo=@orderNo";
            var    orderDetailResult = _db.SelectList<SymeDorOrderDetail>(orderDetailSql, new { orderNo });
            if (orderDetailResult != null && orderDetailResult.Any())
            {
                foreach (var item in orderDetailResult)
                {
                    // Lines whose refunded quantity equals the sold quantity are left out, so only
                    // lines with something left to refund are offered.
                    if (item.RefundQuantity != item.SaleQuantity)
                    {
                        RefundProductDetail detail = new RefundProductDetail();
                        detail.ProductImgUrl = item.ProductImgUrl;
                        detail.CbRefundPaidAmount = (item.ProdPaidAmt - item.RefundProdPaidAmt).ToString();
                        // For example SaleQuantity 3 with RefundQuantity 1 gives CbRefundQuantity
                        // "2", and ProdPaidAmt 9 with RefundProdPaidAmt 3 gives CbRefundPaidAmount
                        // "6".
                        detail.CbRefundQuantity = (item.SaleQuantity - item.RefundQuantity).ToString();
                        detail.ProductId        = item.ProductId.ToString();
                        detail.WeightWay        = item.WeightWay.ToString();
                        detail.Quantity         = item.Quantity.ToString();
                        detail.ProductType      = item.ProductType.ToString();
                        detail.ProductSaleNo = item.ProductSaleNo.ToString();
                        detail.ProductName   = item.ProductName.ToString();
                        detail.ParentId      = item.ParentId.ToString();
                        detail.PaidAmount    = item.ProdPaidAmt.ToString();
                        detail.SaleQuantity  = item.SaleQuantity.ToString();
                        detail.CbProdOrderAmt = item.RefundProdOrderAmt.ToString();

                        infoResp.ProdDetailArray.Add(detail);
                    }
                }
            }

            //流水
            string orderFlowSql    = "select * from symedor_order_flow where orderNo=@orderNo AND payStatusCode=1 ";
            // Only flows with payStatusCode 1 are listed, so flows with any other status never
            // become refund options.
            var    orderFlowResult = _db.SelectList<SymeDorOrderFlow>(orderFlowSql, new { orderNo });
            if (orderFlowResult != null && orderFlowResult.Any())
            {
                foreach (var flow in orderFlowResult)
                {
                    var refundFlowModel = new RefundPayFlow();
                    refundFlowModel.PayName = flow.PayName;
                    refundFlowModel.PaidAmt = flow.PaidAmt.ToString();
                    refundFlowModel.PayType = flow.PayType.ToString();
                    refundFlowModel.PmSign  = flow.PmSign;
                    refundFlowModel.PayFlowNo = flow.PayFlowNo;
                    // RefundableAmt is the flow's paid amount minus what it has already refunded;
                    // PaidAmt 50 with RefundAmt 20 gives "30", and RefundedAmt gives "20".
                    refundFlowModel.RefundableAmt = (flow.PaidAmt - flow.RefundAmt).ToString();
                    refundFlowModel.RefundedAmt = flow.RefundAmt.ToString();
                    infoResp.PayFlowList.Add(refundFlowModel);
                }
            }

            // Returns the populated object even when all three queries found nothing, with empty
            // lists and unset amounts.
            return infoResp;
        }

        /// <summary>
        /// 查询本地库中退款订单列表，先查询销售单，然后查询退款单
        /// </summary>
        /// <param name="isRefund"></param>
        /// <returns></returns>
        public List<OrderNewResp> GetDBOrderList(string orderNo, bool isRefund)
        {
            //退款单OrderNo中存的时销售单的orderNo,就是销售单的订单号
            //销售单refundOrderNo 是退款单的订单号
            string sql = "";
            // The two branches follow the link between sale and refund rows in opposite
            // directions. With isRefund true, the given number is looked up as orderNo and that
            // row's refundOrderNo is returned under the alias OrderNo. With isRefund false, the
            // rows whose refundOrderNo equals the given number are returned with their own
            // OrderNo.
            if (isRefund)
            {
                //查询退款单
                sql = @"select refundOrderNo as OrderNo ," +
                      @"createDate as OrderTime" +
                      @", prodPaidAmt as paidAmt " +
                      "from symedor_order where orderNo=@orderNo ORDER BY createDate DESC";
            }
            else
            {
                //根据销售单测试,查询退款单数据
                sql = @"select OrderNo , createDate as OrderTime " +
                      ",prodPaidAmt as paidAmt " +
                      "from symedor_order where refundOrderNo=@orderNo ORDER BY createDate DESC";
            }

            // Dapper maps the aliased columns OrderNo, OrderTime and paidAmt onto OrderNewResp by
            // name, ignoring case; the result is ordered newest first by createDate.
            return _db.SelectList<OrderNewResp>(sql, new { orderNo });
        }

        /// <summary>
        /// 本地订单查询
        /// </summary>
        /// <param name="openOrderManage"></param>
        /// <returns></returns>
        public List<OrderManageListResp> QueryOrderList(OpenOrderManageListReq openOrderManage, int pageIndex, int pageSize)
        {
            // Every user-supplied value that goes into the WHERE clause is added to parameters.
            // Only the store id and the paging numbers are written into the SQL text.
            var parameters = new DynamicParameters();
            StringBuilder sqlStr = new StringBuilder();
            // The base filter keeps localStatus '2' or '3', the current store and orderSource
            // values other than 2 and 3; every optional condition below is ANDed onto it.
            sqlStr.Append($@"SELECT o.amt as amt,
                o.discAmt as discAmt,
                o.posNo  as   posNo, 
                o.memberNo as memberNo,
                o.orderSource as orderSource  ,
                o.orderStatus AS orderStatus,
                o.orderTime AS orderTime ,
                o.pmSign as PmSign,
                o.paidAmt as  paidAmt ,
                o.prodNum AS prodNum,
                o.refundStatus as refundStatus ,
                o.localStatus as localStatus,
                o.payStatus as PayStatus,
                o.storeId as storeId,
                o.orderNo as OrderNo
                FROM symedor_order o WHERE o.localStatus in ('2','3') AND o.storeId ={Cashier.Common.Global.Global.UserInfo.user_info.storeId} AND orderSource NOT IN(2,3)");
            
            // The time range applies only when both bounds are given; a single bound is ignored.
            // The bounds are passed as strings and compared against the stored orderTime values.
            if (!string.IsNullOrEmpty(openOrderManage.CreateTimeBegin) &&
                !string.IsNullOrEmpty(openOrderManage.CreateTimeEnd))
            {
                sqlStr.Append(" AND o.orderTime>=@createTimeBegin AND o.orderTime <=@createTimeEnd");
                parameters.Add("createTimeBegin", openOrderManage.CreateTimeBegin);
                parameters.Add("createTimeEnd", openOrderManage.CreateTimeEnd);
            }

            // OrderType "1" selects orderStatus '4', '5', or '1' with pmSign '06'; "2" selects
            // orderStatus '0'; any other non-empty value selects the union of both sets. An empty
            // value adds no status filter.
            if (!string.IsNullOrEmpty(openOrderManage.OrderType))
            {
                if (openOrderManage.OrderType == "1")
                {
                    sqlStr.Append(
                        " AND (o.orderStatus ='4' or o.orderStatus ='5' or (o.orderStatus ='1' and o.pmSign='06')) ");
                }
                else if (openOrderManage.OrderType == "2")
                {
                    sqlStr.Append(
                        " AND o.orderStatus ='0' ");
                }
                else
                {
                    sqlStr.Append(
                        " AND (o.orderStatus ='0' or o.orderStatus ='4' or o.orderStatus ='5' or (o.orderStatus ='1' and o.pmSign='06')) ");
                }
            }
            if (!string.IsNullOrEmpty(openOrderManage.CashierId))
            {
                sqlStr.Append(" AND o.cashierId =@cashierId ");
                parameters.Add("cashierId", openOrderManage.CashierId);
            }

            // A PmSign of "0" is treated the same as an empty one, so no payment-method filter is
            // applied.
            if (!string.IsNullOrEmpty(openOrderManage.PmSign) && openOrderManage.PmSign != "0")
            {
                sqlStr.Append(" AND o.pmSign =@pmSign ");
                parameters.Add("pmSign", openOrderManage.PmSign);
            }
            // "ALL" adds nothing. Any value not named in the switch falls into the default branch
            // and behaves like "NOT_PAY", filtering payStatus 0.
            if (!string.IsNullOrEmpty(openOrderManage.PayStatusEnum))
            {
                switch (openOrderManage.PayStatusEnum)
                {
                    case "ALL":
                        break;
                    case "PAY_SUCCESS":
                        //已支付可能是支付成功，也可能是已退款
                        sqlStr.Append(" AND o.orderStatus != 0 AND o.payStatus = 1 ");
                        break;
                    case "REFUND_SUCCESS":
                        //退款成功
                        sqlStr.Append(" AND o.orderStatus = 0");
                        break;
                    case "CANCEL":
                        //已取消
                        sqlStr.Append(" AND o.orderStatus = 5");
                        break;
                    case "NOT_PAY":
                    default:
                        sqlStr.Append(" AND o.payStatus = 0");
                        break;
                }
            }

            // The ABS in these bounds compares the magnitude of paidAmt, so a stored -12.5 passes
            // a minimum of 10. GetOrderStats compares the signed value, so the same bounds can
            // count different rows there.
            if (!string.IsNullOrEmpty(openOrderManage.MinPaidAmt))
            {
                sqlStr.Append(" AND ABS(CAST(o.paidAmt AS REA)) >= CAST(@minPaidAmt AS REA)");
                parameters.Add("minPaidAmt", openOrderManage.MinPaidAmt);
            }

            if (!string.IsNullOrEmpty(openOrderManage.MaxPaidAmt))
            {
                sqlStr.Append(" AND ABS(CAST(o.paidAmt AS REA)) <= CAST(@maxPaidAmt AS REA)");
                parameters.Add("maxPaidAmt", openOrderManage.MaxPaidAmt);
            }

            if (!string.IsNullOrEmpty(openOrderManage.OrderSource))
            {
                sqlStr.Append(" AND o.orderSource = @orderSource");
                parameters.Add("orderSource", openOrderManage.OrderSource);
            }
            //查询订单号
            if (!string.IsNullOrEmpty(openOrderManage.OrderNo))
            {
                // The search text matches an order when any of its flows has that value as
                // orderNo, payFlowNo, channelOrderNo or outTradeNo. An order with no flow rows
                // therefore never matches, even when its own orderNo is equal.
                sqlStr.Append(" AND EXISTS (   SELECT 1  FROM symedor_order_flow f   " +
                              " WHERE f.orderNo = o.orderNo" +
                              " AND (f.orderNo = @orderNo OR f.payFlowNo = @orderNo" +
                              " OR f.channelOrderNo = @orderNo OR f.outTradeNo = @orderNo))");
                parameters.Add("orderNo", openOrderManage.OrderNo);
            }
            // pageIndex is 1-based: pageIndex 3 with pageSize 20 gives LIMIT 20 OFFSET 40. Both
            // values are ints, so only numbers are written into the SQL.
            sqlStr.Append($" ORDER BY o.orderTime  DESC LIMIT {pageSize} OFFSET {((pageIndex-1)*pageSize)}");
            return _db.SelectList<OrderManageListResp>(sqlStr.ToString(), parameters);
        }

        /// <summary>
        /// 本地门店订单详情，含商品明细与已支付流水；本地没有该订单时返回null
        /// </summary>
        public OrderDetailModel GetStoreOrderDetail(string orderNo)
        {
            // Returns null only when the order row is missing; an order without product or flow
            // rows still yields a model.
            var orderInfo = _db.SelectOne<SymeDorOrder>("select * from symedor_order where orderNo=@orderNo", new { orderNo });
            if (orderInfo == null)
            {
                return null;
            }
            // Mapster copies the order row's matching properties onto a new OrderDetailModel; the
            // product and group-buy lists are then filled in by GetOrderProdDetails.
            var order = orderInfo.Adapt<OrderDetailModel>();
            var orderProducts = _db.SelectList<SymeDorOrderDetail>("select * from symedor_order_detail where orderNo=@orderNo", new { orderNo });
            // Only flows with payStatusCode 1 are loaded; GetOrderProdDetails uses them to find
            // each group-buy voucher's paid amount.
            var orderFlows = _db.SelectList<SymeDorOrderFlow>("select * from symedor_order_flow where orderNo=@orderNo AND payStatusCode=1 ", new { orderNo });
            // Passes the same orderProducts list twice in effect: it is used for the main lines
            // and also searched for each line's child rows.
            GetOrderProdDetails(order, orderProducts, orderFlows);
            return order;
        }

        /// <summary>
        /// 查询商品详情
        /// </summary>
        /// <param name="order"></param>
        /// <param name="orderProducts"></param>
        /// <param name="orderFlows"></param>
        public void GetOrderProdDetails(OrderDetailModel order,
            List<SymeDorOrderDetail> orderProducts,
            List<SymeDorOrderFlow> orderFlows)
        {
            // Four result lists are built: ordinary sale lines, ordinary refund lines, and a
            // group-buy list for each of the sale and refund views.
            var prodDetailList       = new List<OrderProductDetail>();
            var refundProdDetailList = new List<OrderProductDetail>();
            var                        groupBuyProductDetail = new List<GroupBuyOrderProductDetail>();
            var                        refundGroupBuyProductDetail = new List<GroupBuyOrderProductDetail>();
            bool hasGroupBuy = false;

            #region 非软折商品 RefundProdDetailList

            // Rows of type CommodityDiscount are child rows. They are never listed on their own
            // and are attached below to the main line that shares their ProductSaleNo.
            var refundDetails = orderProducts.Where(f => f.ProductSaleType != (int)ProductSaleType.CommodityDiscount);
            if (refundDetails != null && refundDetails.Any())
            {
                // Main lines are grouped by VerifyNo. Lines without a voucher fall into a null or
                // empty key group, and each non-empty key is one group-buy voucher.
                var prodDetailRet = orderProducts
                    .Where(p => p.ProductSaleType != (int)ProductSaleType.CommodityDiscount)
                    .GroupBy(p => p.VerifyNo)
                    .ToList();
                if (prodDetailRet != null && prodDetailRet.Any())
                {
                    foreach (var prodDetailItem in prodDetailRet)
                    {
                        string verifyNo    = prodDetailItem.Key;
                        var    prodDetails = prodDetailItem.ToList();
                        // Becomes true once any group has a non-empty VerifyNo and stays true; it
                        // decides at the end whether the group-buy lists are assigned.
                        hasGroupBuy = hasGroupBuy || !string.IsNullOrEmpty(verifyNo);

                        // The voucher name comes from the discount entry whose ActivityNumber
                        // equals the VerifyNo. The ?. operators leave it null when DiscDetailList
                        // is null or nothing matches.
                        var groupBuyDetail = new GroupBuyOrderProductDetail
                        {
                            VerifyNo = verifyNo,
                            VoucherName =
                                order.DiscDetailList
                                    ?.Find(f => f.ActivityNumber == verifyNo)
                                    ?.ActivityName,
                            VoucherCount = 1
                        };
                        // A separate shell is built for the refund view so that sale and refund
                        // totals accumulate independently for the same voucher.
                        var refundGroupBuyDetail = new GroupBuyOrderProductDetail
                        {
                            VerifyNo = verifyNo,
                            VoucherName =
                                order.DiscDetailList
                                    ?.Find(f => f.ActivityNumber == verifyNo)
                                    ?.ActivityName,
                            VoucherCount = 1
                        };
                        foreach (var item in prodDetails)
                        {
                            // Overwritten for every line, so the order ends up with the InvStatus
                            // of the last line processed.
                            order.InvStatus = item.InvStatus;
                            //子商品处理
                            var childProductList =
                                orderProducts.Where(p =>
                                    p.ProductSaleNo == item.ProductSaleNo &&
                                    p.ProductSaleType == (int)ProductSaleType.CommodityDiscount);

                            #region 订单详情

                            // For a refund order every line belongs to the refund view. Group-buy
                            // lines get their SaleQuantity made positive, so a -2 is shown as 2.
                            if (order.OrderTypeEnum == OrderType.Refund)
                            {
                                var productDetail = GetOrderProductDetailInfo(item, childProductList);
                                if (!string.IsNullOrEmpty(verifyNo))
                                {
                                    productDetail.SaleQuantity = Math.Abs(productDetail.SaleQuantity);
                                    refundGroupBuyDetail.ProductDetails.Add(productDetail);
                                    refundGroupBuyDetail.VoucherImg =  productDetail.GroupVoucherImg;
                                    // The refund voucher total adds originalSubtotalAmt, while the
                                    // sale voucher total below adds ProdSubtotalAmt.
                                    refundGroupBuyDetail.VoucherProductAmt += productDetail.originalSubtotalAmt;
                                }
                                else
                                {
                                    refundProdDetailList.Add(productDetail);
                                }
                                
                            }
                            else
                            {
                                // Sale lines go to the voucher group when they carry a VerifyNo
                                // and to the plain list otherwise. The voucher image is taken from
                                // the last line added.
                                var productDetail = GetOrderProductDetailInfo(item, childProductList);
                                if (!string.IsNullOrEmpty(verifyNo))
                                {
                                    groupBuyDetail.ProductDetails.Add(productDetail);
                                    groupBuyDetail.VoucherImg = productDetail.GroupVoucherImg;
                                    groupBuyDetail.VoucherProductAmt += productDetail.ProdSubtotalAmt;
                                }
                                else
                                {
                                    prodDetailList.Add(productDetail);
                                }

                                // A sale line that has been partly or fully refunded is also shown
                                // in the refund view. It is built as a second object so that the
                                // Math.Abs below does not change the sale copy.
                                if (item.RefundQuantity > 0.00M)
                                {
                                    var refundProductDetail = GetOrderProductDetailInfo(item, childProductList);
                                    if (!string.IsNullOrEmpty(verifyNo))
                                    {
                                        refundProductDetail.SaleQuantity = Math.Abs(refundProductDetail.SaleQuantity);
                                        refundGroupBuyDetail.ProductDetails.Add(refundProductDetail);
                                        refundGroupBuyDetail.VoucherImg = refundProductDetail.GroupVoucherImg;
                                        refundGroupBuyDetail.VoucherProductAmt +=
                                            refundProductDetail.originalSubtotalAmt;

                                    }
                                    else
                                    {
                                        refundProdDetailList.Add(refundProductDetail);
                                    }
                                }
                            }

                            #endregion
                        }
                        

                        // Groups without any lines are dropped. This removes the no-voucher group,
                        // whose lines went to prodDetailList, and voucher groups whose lines were
                        // all placed in the other view.
                        if (groupBuyDetail.ProductDetails != null &&
                            groupBuyDetail.ProductDetails.Any())
                        {
                            // The voucher amount is the PaidAmt of the paid flow whose OutTradeNo
                            // equals the VerifyNo, or 0 when there is none. Refund groups are not
                            // given a VoucherAmt.
                            groupBuyDetail.VoucherAmt = orderFlows
                                ?.Find(f => f.OutTradeNo == verifyNo)?.PaidAmt ?? 0;
                            groupBuyProductDetail.Add(groupBuyDetail);
                        }

                        // A refund group is kept only when at least one of its lines was refunded,
                        // or when the order itself is a refund order.
                        if (refundGroupBuyDetail.ProductDetails != null &&
                            refundGroupBuyDetail.ProductDetails.Any())
                        {
                            refundGroupBuyProductDetail.Add(refundGroupBuyDetail);
                        }
                    }
                }
            }

            #endregion

            // The plain lists are always assigned, and are empty when there are no main lines.
            order.ProdDetailList       = prodDetailList;
            order.RefundProdDetailList = refundProdDetailList;
            // The group-buy lists are assigned only when some line carried a VerifyNo; otherwise
            // those properties keep the value they had after the Mapster copy.
            if (hasGroupBuy)
            {
                order.GroupBuyProductDetail = groupBuyProductDetail;
                order.RefundGroupBuyProductDetail = refundGroupBuyProductDetail;
            }

        }

        /// <summary>
        /// 组装产品详情
        /// </summary>
        /// <param name="item"></param>
        /// <param name="childProductList"></param>
        /// <returns></returns>
        private OrderProductDetail GetOrderProductDetailInfo(SymeDorOrderDetail item,
            IEnumerable<SymeDorOrderDetail> childProductList)
        {
            // Copies one order line into the display model, field by field. VipPrice takes
            // ProdPrice, and the voucher image is computed for every line while
            // IsShowGroupVoucherImg decides whether it is shown.
            var productDetail = new OrderProductDetail
            {
                ProdPaidAmt      = item.ProdPaidAmt,
                ProdPrice        = item.ProdPrice,
                ProdUnitAmt      = item.ProdUnitAmt,
                ProductName      = item.ProductName,
                ProductType      = item.ProductType,
                SaleQuantity     = item.SaleQuantity,
                UnitName         = item.UnitName,
                VipPrice         = item.ProdPrice,
                ProdSubtotalAmt  = item.ProdSubtotalAmt,
                prodSalesAmt     = item.ProdSalesAmt,
                prodsubtotalDiscAmt = item.ProdSubtotalDiscAmt,
                originalSubtotalAmt = item.OriginalSubtotalAmt,
                WeightWay        = item.WeightWay,
                ProductSaleNo    = item.ProductSaleNo,
                ProductId        = item.ProductId.ToString(),
                OrderProductNo   = item.OrderProductNo,
                SpecId           = item.SpecId.ToString(),
                ProductSaleType  = item.ProductSaleType,
                ChildProductInfoList = GetChildProductList(childProductList),
                verifyNo = item.VerifyNo,
                productTag = item.ProductTag,
                prodOrderDiscAmt = item.ProdOrderDiscAmt,
                prodOrderAmt = item.ProdOrderAmt,
                GroupVoucherImg = GetGroupVoucherImg(item.ProductTag),
                IsShowGroupVoucherImg = !string.IsNullOrEmpty(item.VerifyNo)
            };
            // Builds a new object on each call, which lets GetOrderProdDetails use separate
            // instances for the sale and refund views of the same line.
            return productDetail;

        }

        /// <summary>
        /// Returns null, not an empty list, when there are no child rows, so ChildProductInfoList
        /// is null for lines without children.
        /// </summary>
        public List<ChildProductInfo> GetChildProductList(IEnumerable<SymeDorOrderDetail> childProducts, bool isRefund = false)
        {
            if (childProducts == null || !childProducts.Any())
            {
                return null;
            }

            List<ChildProductInfo> prodDetail = new List<ChildProductInfo>();
            foreach (var item in childProducts)
            {
                var product = new ChildProductInfo();
                product.productId = item.ProductId;
                product.productName = item.ProductName;
                product.productImgUrl = item.ProductImgUrl;
                product.productSaleNo = item.ProductSaleNo;
                // Quantities are shown as magnitudes, so negative stored values display as
                // positive. In refund mode the refunded quantity is used instead of the ordered
                // one.
                product.quantity = Math.Abs(isRefund ? item.RefundQuantity : item.Quantity);
                product.saleQuantity = Math.Abs(item.SaleQuantity);
                if (isRefund)
                {
                    // In refund mode a fully refunded child shows its whole SaleQuantity;
                    // otherwise it shows its RefundQuantity. For example SaleQuantity 2 with
                    // RefundQuantity 1, partly refunded, gives saleQuantity 1.
                    product.saleQuantity = Math.Abs(item.RefundStatus == (int)Cashier.Model.Enums.RefundStatus.FullRefund
                        ? item.SaleQuantity
                        : item.RefundQuantity);
                }
                product.unitName = item.UnitName;
                product.productType = item.ProductType.ToString();
                product.orderNo = item.OrderNo;
                product.specId = item.SpecId;
                prodDetail.Add(product);
            }

            return prodDetail;
        }

        /// <summary>
        /// 根据productTag 拿到团购券图片
        /// </summary>
        /// <param name="productTag"></param>
        /// <returns></returns>
        public string GetGroupVoucherImg(int productTag)
        {
            // Maps the line's productTag onto a WPF pack URI for a channel label image. Any tag
            // that matches none of the three GroupBuyChannelType cases gets the same image as the
            // second case.
            switch (productTag)
            {
                case (int)GroupBuyChannelType.DouYin:
                    return "pack://application:,,,/Cashier;component/images/Coupon/dy_lable@2x.png";
                case (int)GroupBuyChannelType.MeiTuan:
                    return "pack://application:,,,/Cashier;component/images/Coupon/mt_lable@2x.png";
                case (int)GroupBuyChannelType.TaoBao:
                    return "pack://application:,,,/Cashier;component/images/Coupon/tb_lable@2x.png";
                default:
                    return "pack://application:,,,/Cashier;component/images/Coupon/mt_lable@2x.png";
 
            }
        }


        /// <summary>
        /// 根据支付方式展示团购券小图标
        /// </summary>
        /// <param name="pmSign"></param>
        /// <returns></returns>
        public string GetGroupVoucherSmallImg(string pmSign) {
            // The pmSign string is first converted to a PmSignType by the PmsignToPaymentType
            // extension. The three group-voucher types get their own icons, and every other type
            // gets the generic payment icon.
            switch (pmSign.PmsignToPaymentType())
            {
                case PmSignType.GroupVoucher_DouYin:
                    return "pack://application:,,,/Cashier;component/images/Coupon/dy.png";
                case PmSignType.GroupVoucher_MeiTuan:
                    return "pack://application:,,,/Cashier;component/images/Coupon/mt.png";
                case PmSignType.GroupVoucher_TaoBao:
                    return "pack://application:,,,/Cashier;component/images/Coupon/tb.png";
                default:
                    return "pack://application:,,,/Cashier;component/images/Pay/Home/other.png";
            }
        }

        /// <summary>
        /// 根据订单查询任务的订单信息,
        /// </summary>
        /// <returns></returns>
        public OrderDetailResp GetTaskOrderEntity(string orderNo)
        {
            // An empty result is returned when orderNo is empty or the order is not found. Callers
            // can tell a hit by IsLocal, which is set to true only after the row is read.
            OrderDetailResp orderDetail = new OrderDetailResp();
            if (string.IsNullOrEmpty(orderNo))
            {
                return orderDetail;
            }

            // Any exception in the queries below is logged, and the object is returned with
            // whatever fields were set before the failure.
            try
            {
                string orderSql     = "select * from symedor_order where orderNo=@orderNo";
                var    orderDetails = _db.SelectOne<SymeDorOrder>(orderSql, new { orderNo });
                if (orderDetails == null)
                {
                    return orderDetail;
                }

                orderDetail.IsLocal                     = true;
                orderDetail.LocalStatus                 = orderDetails.LocalStatus;
                orderDetail.Amt                         = orderDetails.Amt;
                orderDetail.PosNo                       = orderDetails.PosNo;
                orderDetail.ProdNum                     = orderDetails.ProdNum;
                orderDetail.CashierId                   = orderDetails.CashierId;
                orderDetail.CashierName                 = orderDetails.CashierName;
                orderDetail.ConsumerName                = orderDetails.ConsumerName;
                orderDetail.ConsumerPhone               = orderDetails.ConsumerPhone;
                orderDetail.DiscAmt                     = orderDetails.DiscAmt;
                orderDetail.MemberNo                    = orderDetails.MemberNo;
                orderDetail.OrderNo                     = orderDetails.OrderNo;
                orderDetail.Memo                        = orderDetails.Memo;
                // The source name is the fixed cash-register constant whatever the stored
                // orderSource is.
                orderDetail.OrderSourceName             = OrderConsts.OrderConst.CashRegister;
                orderDetail.OrderStatus                 = orderDetails.OrderStatus;
                orderDetail.OrderTime                   = orderDetails.OrderTime;
                // OrderType is derived from the status: Refund when OrderStatus equals
                // OrderStatusEnum.Refund, Sale for every other status.
                orderDetail.OrderType                   = (int)(orderDetails.OrderStatus == (int)OrderStatusEnum.Refund ? OrderType.Refund : OrderType.Sale);
                orderDetail.PaidAmt                     = orderDetails.PaidAmt;
                orderDetail.PayStatus                   = orderDetails.PayStatus;
                // Only two outcomes are produced: "PAY_SUCCESS" when PayStatus equals
                // PayStatus.Paid, "NOT_PAY" for any other value.
                orderDetail.PayStatusEnum               = orderDetails.PayStatus == (int)Cashier.Model.Enums.PayStatus.Paid ? "PAY_SUCCESS" : "NOT_PAY";
                orderDetail.ProdAmt                     = orderDetails.ProdAmt;
                orderDetail.ProdNum                     = orderDetails.ProdNum;
                orderDetail.ReceiveAmt                  = orderDetails.ReceiveAmt;
                orderDetail.RefundOrderNo               = orderDetails.RefundOrderNo;
                orderDetail.RefundOrderTime             = orderDetails.RefundOrderTime;
                orderDetail.RefundPaidAmt               = orderDetails.RefundPaidAmt;
                orderDetail.RefundReason                = orderDetails.RefundReason;
                orderDetail.RefundStatus                = orderDetails.RefundStatus;
                orderDetail.StoreId                     = orderDetails.StoreId;
                orderDetail.StoreName                   = orderDetails.StoreName;
                orderDetail.TraceNo                     = orderDetails.TraceNo;
                orderDetail.MemberPoints                = orderDetails.MemberPoints;
                orderDetail.UesPoints                   = orderDetails.UesPoints;
                orderDetail.MemberBalance               = orderDetails.MemberBalance;
                orderDetail.DeliveryPaidAmt             = orderDetails.DeliveryPaidAmt;
                //外卖订单相关信息
                orderDetail.TakeNo                      = orderDetails.TakeNo;
                orderDetail.EstimateArrivalTime         = orderDetails.EstimateArrivalTime;
                orderDetail.FoodType                    = orderDetails.FoodType;
                orderDetail.RecipientName               = orderDetails.RecipientName;
                orderDetail.RecipientPhone              = orderDetails.RecipientPhone;
                orderDetail.RecipientPhoneDesensitization  = orderDetails.RecipientPhoneDesensitization;
                orderDetail.RecipientAddress            = orderDetails.RecipientAddress;
                orderDetail.PmSign                      = orderDetails.PmSign;
                string prodSql = "select * from symedor_order_detail where orderNo=@orderNo";
                var orderProducts = _db.SelectList<SymeDorOrderDetail>(prodSql, new { orderNo });
                List<ProdDetail> detailList = new List<ProdDetail>();
                List<ProdDetail> refundList = new List<ProdDetail>();
                // All rows, child rows included, are listed flat here, unlike GetOrderProdDetails,
                // which nests child rows under their main line.
                foreach (var orderProduct in orderProducts)
                {
                    // Overwritten per row, so the last row's InvStatus is kept.
                    orderDetail.InvStatus = orderProduct.InvStatus;
                    // For a refund order every line goes to the refund list, and SaleQuantity is
                    // filled from the row's Quantity.
                    if (orderDetail.OrderStatus == (int)OrderStatusEnum.Refund)
                    {
                        refundList.Add(new ProdDetail
                        {
                            ProdPaidAmt         = orderProduct.ProdPaidAmt,
                            ProdPrice           = orderProduct.ProdPrice,
                            ProdUnitAmt         = orderProduct.ProdUnitAmt,
                            ProductName         = orderProduct.ProductName,
                            ProductType         = orderProduct.ProductType,
                            SaleQuantity        = orderProduct.Quantity,
                            UnitName            = orderProduct.UnitName,
                            VipPrice            = orderProduct.ProdPrice,
                            ProdSubtotalAmt     = orderProduct.ProdSubtotalAmt,
                            prodSalesAmt     = orderProduct.ProdSalesAmt,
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
                        detailList.Add(new ProdDetail
                        {
                            ProdPaidAmt         = orderProduct.ProdPaidAmt,
                            ProdPrice           = orderProduct.ProdPrice,
                            ProdUnitAmt         = orderProduct.ProdUnitAmt,
                            ProductName         = orderProduct.ProductName,
                            ProductType         = orderProduct.ProductType,
                            SaleQuantity        = orderProduct.Quantity,
                            UnitName            = orderProduct.UnitName,
                            VipPrice            = orderProduct.ProdPrice,
                            ProdSubtotalAmt     = orderProduct.ProdSubtotalAmt,
                            prodSalesAmt     = orderProduct.ProdSalesAmt,
                            prodsubtotalDiscAmt = orderProduct.ProdSubtotalDiscAmt,
                            originalSubtotalAmt = orderProduct.OriginalSubtotalAmt,
                            WeightWay           = orderProduct.WeightWay,
                            ProductSaleNo =   orderProduct.ProductSaleNo,
                            ProductId = orderProduct.ProductId.ToString(),
                            OrderProductNo = orderProduct.OrderProductNo,
                            SpecId = orderProduct.SpecId.ToString()
                        });
                        // A sale line that has refunds is also added to the refund list, with the
                        // refunded paid amount and refunded quantity. For example a line that sold
                        // 3 with 1 refunded shows SaleQuantity 1 and ProdPaidAmt equal to
                        // RefundProdPaidAmt there.
                        if (orderProduct.RefundQuantity > 0.00M)
                        {
                            refundList.Add(new ProdDetail
                            {
                                ProdPaidAmt     = orderProduct.RefundProdPaidAmt,
                                ProdPrice       = orderProduct.ProdPrice,
                                ProdUnitAmt     = orderProduct.ProdUnitAmt,
                                ProductName     = orderProduct.ProductName,
                                ProductType     = orderProduct.ProductType,
                                SaleQuantity    = orderProduct.RefundQuantity,
                                ProdSubtotalAmt = orderProduct.ProdSubtotalAmt,
                                UnitName            = orderProduct.UnitName,
                                VipPrice            = orderProduct.ProdPrice,
                                prodSalesAmt     = orderProduct.ProdSalesAmt,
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

                orderDetail.ProdDetailList       = detailList;
                orderDetail.RefundProdDetailList = refundList;

                #region 支付流水

                //正常订单查询支付流水
                string PaySql = "select * from symedor_order_flow where orderNo=@orderNo and payStatusCode ==1 ";
                var    pays   = _db.SelectList<SymeDorOrderFlow>(PaySql, new { orderNo });
                var    payFlowList = new List<PayFlow>();
                //销售订单查到所有支付流水
                foreach (var flow in pays)
                {
                    payFlowList.Add(new PayFlow
                    {
                        ChangeAmt  = flow.ChangeAmt,
                        OrderNo    = flow.OrderNo,
                        PaidAmt    = flow.PaidAmt,
                        PayFlowNo  = flow.PayFlowNo,
                        PayName    = OrderConsts.OrderConst.GetPayFlowDisplayName(flow),
                        PayTime    = flow.PayTime,
                        PaymentAmt = flow.PaymentAmt,
                        PmSign     = flow.PmSign,
                        RefundAmt  = flow.RefundAmt
                    });
                }

                // The order's own flows go to RefundPayFlowList for a refund order and to
                // PayFlowList for a sale order.
                if (orderDetail.OrderStatus == (int)OrderStatusEnum.Refund)
                {
                    //退款单
                    orderDetail.RefundPayFlowList = payFlowList;
                }
                else
                {
                    //销售单
                    orderDetail.PayFlowList = payFlowList;
                }

                //查询退款订单
                if (orderDetail.OrderStatus != (int)OrderStatusEnum.Refund)
                {
                    // For a sale order, this loads the paid flows of the rows whose refundOrderNo
                    // equals this order number. The WHERE condition on lpo removes every flow
                    // without a matching order row, so the left join returns the same rows as an
                    // inner join.
                    string refundPaySql = @"select lpof.ChangeAmt as ChangeAmt, " +
                                          @"lpof.OrderNo as OrderNo," +
                                          @" lpof.PaidAmt as PaidAmt," +
                                          @" lpof.PayFlowNo as PayFlowNo," +
                                          @" lpof.PmSign as PmSign," +
                                          @" lpof.PayTime as PayTime," +
                                          @" lpof.PaymentAmt as PaymentAmt," +
                                          @" lpof.RefundAmt as RefundAmt, " +
                                          @" lpof.payName as PayName " +
                                          @"  from symedor_order_flow lpof left join symedor_order lpo On lpo.orderNo= lpof.orderNo " +
                                          " where lpo.refundOrderNo=@orderNo and payStatusCode ==1 ";
                    var paysList = _db.SelectList<SymeDorOrderFlow>(refundPaySql, new { orderNo });
                    // Any non-null result replaces RefundPayFlowList, so a sale order with no
                    // refund flows ends up with an empty list.
                    if (paysList != null)
                    {
                        //销售订单查到支付流水
                        orderDetail.RefundPayFlowList = new List<PayFlow>();
                        foreach (var flow in paysList)
                        {
                            orderDetail.RefundPayFlowList.Add(new PayFlow
                            {
                                ChangeAmt  = flow.ChangeAmt,
                                OrderNo    = flow.OrderNo,
                                PaidAmt    = flow.PaidAmt,
                                PayFlowNo  = flow.PayFlowNo,
                                PayName    = OrderConsts.OrderConst.GetPayFlowDisplayName(flow),
                                PayTime    = flow.PayTime,
                                PaymentAmt = flow.PaymentAmt,
                                PmSign     = flow.PmSign,
                                RefundAmt  = flow.RefundAmt
                            });
                        }
                    }
                }

                #endregion

                #region 支付优惠信息

                // Discounts are copied as name, amount, ProductSaleNo and ActivityType as text.
                // The list is assigned whenever the query result is not null, including when it is
                // empty.
                string discSql = "select * from symedor_order_discount where orderNo=@orderNo";
                var    discs   = _db.SelectList<SymeDorOrderDiscount>(discSql, new { orderNo });
                if (discs != null)
                {
                    List<DiscDetail> discDetail = new List<DiscDetail>();
                    foreach (var dr in discs)
                    {
                        discDetail.Add(new DiscDetail
                        {
                            ActivityName    = dr.ActivityName,
                            DiscAmt         = dr.DiscAmt,
                            ProductSaleNo   = dr.ProductSaleNo,
                            ActivityType    = dr.ActivityType.ToString()
                        });
                    }

                    orderDetail.DiscDetailList = discDetail;
                }

                #endregion
            }
            catch (Exception e)
            {
                // The message is logged under a method name that differs from this one; search for
                // that string when tracing these log entries.
                _logger.Error(e, "OrderService.GetOrder异常");
            }

            // Returns the possibly partial object in every case; this method never returns null.
            return orderDetail;
        }


        //订单统计
        public OrderStatsResp GetOrderStats(OrderManageListReq request){
            // Builds one aggregate query over the same base filter as QueryOrderList, with the
            // optional conditions also bound through parameters.
            var parameters = new DynamicParameters();
            StringBuilder sqlStr = new StringBuilder();
            // Returns a single row: COUNT of matching orders and two CASE-based sums of paidAmt
            // that are keyed on orderStatus and pmSign.
            sqlStr.Append($@"SELECT COUNT(*) as OrderNum,
                SUM(CASE WHEN o.orderStatus != '5' or (o.orderStatus ='1' and o.pmSign='06') THEN paidAmt ELSE 0 END) as PaidAmt,
                SUM(CASE WHEN o.orderStatus != '5' THEN paidAmt ELSE 0 END) as netRevenuesAmt  
                FROM symedor_order o WHERE o.localStatus in ('2','3') AND o.storeId ={Cashier.Common.Global.Global.UserInfo.user_info.storeId} AND orderSource NOT IN(2,3)");
            
            // As in QueryOrderList, the time range applies only when both bounds are present.
            if (!string.IsNullOrEmpty(request.CreateTimeBegin) && !string.IsNullOrEmpty(request.CreateTimeEnd))
            {
                sqlStr.Append(" AND o.orderTime>=@createTimeBegin AND o.orderTime <=@createTimeEnd");
                parameters.Add("createTimeBegin", request.CreateTimeBegin);
                parameters.Add("createTimeEnd", request.CreateTimeEnd);
            }

            // OrderType here is an int compared against the OrderType enum, while QueryOrderList
            // compares strings "1" and "2". The three status sets are the same as in that method.
            if (request.OrderType == (int)OrderType.Sale)//销售
            {
                sqlStr.Append(" AND (o.orderStatus ='4'  or o.orderStatus ='5' or (o.orderStatus ='1' and o.pmSign='06')) ");
            }
            else if (request.OrderType == (int)OrderType.Refund)  //退货
            {
                sqlStr.Append(" AND o.orderStatus ='0' ");
            }
            else
            {
                sqlStr.Append(" AND (o.orderStatus ='0' or o.orderStatus ='4' or o.orderStatus ='5' or (o.orderStatus ='1' and o.pmSign='06')) ");
            }

            // A PmSign of "0" again means no payment-method filter.
            if (!string.IsNullOrEmpty(request.PmSign) && request.PmSign != "0")
            {
                sqlStr.Append(" AND o.pmSign =@pmSign ");
                parameters.Add("pmSign", request.PmSign);
            }
            // The same switch as in QueryOrderList; unknown values fall into the default and
            // filter on payStatus 0.
            if (!string.IsNullOrEmpty(request.PayStatusEnum))
            {
                switch (request.PayStatusEnum)
                {
                    case "ALL":
                        break;
                    case "PAY_SUCCESS":
                        //已支付可能是支付成功，也可能是已退款
                        sqlStr.Append(" AND o.orderStatus != 0 AND o.payStatus = 1 ");
                        break;
                    case "REFUND_SUCCESS":
                        //退款成功
                        sqlStr.Append(" AND o.orderStatus = 0");
                        break;
                    case "CANCEL":
                        //已取消
                        sqlStr.Append(" AND o.orderStatus = 5");
                        break;
                    case "NOT_PAY":
                    default:
                        sqlStr.Append(" AND o.payStatus = 0");
                        break;
                }
            }

            if (!string.IsNullOrEmpty(request.MinPaidAmt))
            {
                // These bounds compare the signed paidAmt, unlike QueryOrderList, which compares
                // ABS(paidAmt).
                sqlStr.Append(" AND CAST(o.paidAmt AS REA) >= CAST(@minPaidAmt AS REA)");
                parameters.Add("minPaidAmt", request.MinPaidAmt);
            }

            if (!string.IsNullOrEmpty(request.MaxPaidAmt))
            {
                sqlStr.Append(" AND CAST(o.paidAmt AS REA) <= CAST(@maxPaidAmt AS REA)");
                parameters.Add("maxPaidAmt", request.MaxPaidAmt);
            }

            if (!string.IsNullOrEmpty(request.OrderSource))
            {
                sqlStr.Append(" AND o.orderSource = @orderSource");
                parameters.Add("orderSource", request.OrderSource);
            }
            //查询订单号
            if (!string.IsNullOrEmpty(request.OrderNo))
            {
                // Same flow-based number search as in QueryOrderList; orders without flows cannot
                // match.
                sqlStr.Append(" AND EXISTS (   SELECT 1  FROM symedor_order_flow f   " +
                              " WHERE f.orderNo = o.orderNo" +
                              " AND (f.orderNo = @orderNo OR f.payFlowNo = @orderNo" +
                              " OR f.channelOrderNo = @orderNo OR f.outTradeNo = @orderNo))");
                parameters.Add("orderNo", request.OrderNo);
            }
            // COUNT gives 0 when nothing matches, but SQL SUM over no rows yields NULL, so the
            // amount fields can come back empty.
            return _db.SelectOne<OrderStatsResp>(sqlStr.ToString(), parameters);
        }

        public SymeDorOrderExt GetOrderExtInfo(string orderNo)
        {
            // Reads the order's row from symedor_order_ext by orderNo.
            string orderSql = "select * from symedor_order_ext where orderNo=@orderNo";
            return _db.SelectOne<SymeDorOrderExt>(orderSql, new { orderNo });
        }


        /// <summary>
        /// 查询订单记录列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<BaseSlideListResultModel> QueryBaseSlideListResult(OpenOrderManageListReq request)
        {
            // Remote pattern shared by the methods below: the URL is built from
            // ApplicationConfig.OrderAddress, and BuildRequest returns the body and headers. The
            // reply text is deserialized with GetObject, and any exception is logged and turned
            // into null, so callers must treat null as failure.
            try
            {
                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/queryOrderList");
                // The request object is flattened with ToDictionary, so only what that conversion
                // produces is sent.
                var (requestUrl, headers) = RequestBuilder.BuildRequest(request.ToDictionary());
                var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
                return postResult.GetObject<BaseSlideListResultModel>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【订单】订单查询异常");
                return null;
            }
        }

        /// <summary>
        /// 查询订单退款
        /// </summary>
        /// <param name="orderNo">销售单订单号</param>
        /// <returns></returns>
        public async Task<GetRefundOrderResultModel> GetRefundOrder(string orderNo)
        {
            // Takes a sale order number and asks the service for its refund orders. GetOrderNo
            // uses the result as a list.
            try
            {
                var parm = new Dictionary<string, object>();
                parm.Add("orderNo",orderNo);

                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/getRefundOrder");
                var (requestUrl, headers) = RequestBuilder.BuildRequest(parm);
                var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
                return postResult.GetObject<GetRefundOrderResultModel>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【订单】查看退款单异常");
                return null;
            }
        }

        /// <summary>
        /// 查询销售单
        /// </summary>
        /// <param name="orderNo">退款单订单号</param>
        /// <returns></returns>
        public async Task<GetSaleOrderResultModel> GetSaleOrder(string orderNo)
        {
            // Takes a refund order number and asks the service for the sale order it came from.
            // GetOrderNo wraps the single result in a list.
            try
            {
                var parm = new Dictionary<string, object>();
                parm.Add("orderNo",orderNo);

                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/getSaleOrder");
                var (requestUrl, headers) = RequestBuilder.BuildRequest(parm);
                var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
                return postResult.GetObject<GetSaleOrderResultModel>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【订单】查看销售单异常");
                return null;
            }
        }
        /// <summary>
        /// 查询订单统计
        /// </summary>
        /// <returns></returns>
        public async Task<QueryOrderStatsResultModel> QueryOrderStats(OrderManageListReq request)
        {
            try
            {
                // Remote counterpart of GetOrderStats, sending the same request type.
                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/queryOrderStats");
                var (requestUrl, headers) = RequestBuilder.BuildRequest(request.ToDictionary());
                var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
                return postResult.GetObject<QueryOrderStatsResultModel>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【订单】订单管理统计异常");
                return null;
            }
        }
        /// <summary>
        /// 查询订单来源列表
        /// </summary>
        /// <returns></returns>
        public async Task<QueryOrderSourceListResultModel> QueryOrderSourceList()
        {
            try
            {
                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/queryOrderSourceList");
                // An EmptyReq is sent because the endpoint needs no parameters, but the request is
                // still signed through BuildRequest.
                var (requestUrl, headers) = RequestBuilder.BuildRequest(new EmptyReq());
                var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
                return postResult.GetObject<QueryOrderSourceListResultModel>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【订单】订单来源列表异常");
                return null;
            }
        }

        /// <summary>
        /// 查询收款方式列表
        /// </summary>
        /// <returns></returns>
        public async Task<QueryPmSignListResultModel> QueryPmSignList()
        {
            try
            {
                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/queryPmSignList");
                // Same no-parameter call as QueryOrderSourceList, against the payment-method list
                // endpoint.
                var (requestUrl, headers) = RequestBuilder.BuildRequest(new EmptyReq());
                var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
                return postResult.GetObject<QueryPmSignListResultModel>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【订单】收款方式列表异常");
                return null;
            }
        }

        public async Task<QueryCashierListResultModel> QueryCashierList(SlidingReq request)
        {
            try
            {
                // Builds its own signed envelope instead of using RequestBuilder. Paging is fixed
                // at page 1 with 100 entries, and the request argument is not read.
                var heads = new Dictionary<string, string>
                {
                    {"api_ver", "131"},
                    {"sign_type", ((int) SignType.MD5_PARTNER_ID).ToString()}
                };
                heads.Add("trace_no", Guid.NewGuid().ToString("N"));
                heads.Add("user_id", Cashier.Common.Global.Global.UserInfo.userId.ToString());
                heads.Add("pos_no", PosInfo.PosNo);
                heads.Add("pageNum", "1");
                heads.Add("pageSize", "100");

                // key_sign is computed over every entry added so far and then added itself; an
                // entry added after this line would not be covered by the signature.
                heads.Add("key_sign", KeySignUtil.KeySign(heads, PosInfo.PosToken));
                // The signed dictionary, key_sign included, is sent as the JSON body; the login
                // token goes separately in the Authorization header.
                var requestUrl = heads.ToJson();

                var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(
                        ApplicationConfig.ServerLoginAddress,
                        "/api/v2/user/h5OperatorList"), requestUrl,
                    new Dictionary<string, string>
                    {
                        {"Authorization", Cashier.Common.Global.Global.UserInfo.loginToken}
                    });
                return postResult.GetObject<QueryCashierListResultModel>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【订单】收银员列表异常");
                return null;
            }
        }

        /// <summary>
        /// 查询订单详情
        /// </summary>
        /// <param name="orderNo">订单号</param>
        /// <returns></returns>
        public async Task<GetOrderDetailResultModel> GetOrderDetail(string orderNo)
        {
            try
            {
                // Sends the single orderNo field; RefundOrderRequest calls the same endpoint with
                // a refund order number.
                var parm = new Dictionary<string, object>();
                parm.Add("orderNo",orderNo);

                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/getOrderDetail");
                var (requestUrl, headers) = RequestBuilder.BuildRequest(parm);
                var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
                return postResult.GetObject<GetOrderDetailResultModel>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【订单】订单详情查询异常");
                return null;
            }
        }

        /// <summary>
        /// 共享订单撤销
        /// </summary>
        /// <param name="orderNo">退款单订单号</param>
        /// <returns></returns>
        public async Task<ApiResponse> SharePayCancel(string orderNo)
        {
            // Unlike its neighbours this method has no try/catch, so network or parse exceptions
            // reach the caller. The reply is read with ToDynamicObject instead of GetObject.
            var parm = new Dictionary<string, object>();
            parm.Add("orderNo",orderNo);

            string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/sharePay/cancel");
            var (requestUrl, headers) = RequestBuilder.BuildRequest(parm);
            var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
            return postResult.ToDynamicObject<ApiResponse>();
        }

        /// <summary>
        /// 查询订单可退详情
        /// </summary>
        /// <param name="orderNo">订单号</param>
        /// <returns></returns>
        public async Task<RefundInfoRespResultModel> GetRefundInfo(string orderNo)
        {
            try
            {
                // Returns the service's refundable amounts and flows for the order;
                // GetRefundOrderInfo unwraps this result.
                var parm = new Dictionary<string, object>();
                parm.Add("orderNo",orderNo);

                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/getRefundInfo");
                var (requestUrl, headers) = RequestBuilder.BuildRequest(parm);
                var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
                return postResult.GetObject<RefundInfoRespResultModel>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【订单】订单详情查询异常");
                return null;
            }
        }

        /// <summary>
        /// 发起退款
        /// </summary>
        /// <param name="request"></param>
        public async Task<bool> Refund(RefundRequest request)
        {
            try
            {
                // Posts to the same refund endpoint as OrderRefund but reduces the reply to a
                // bool.
                var requestFields = request.ToDictionary();
                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/refund");
                var (requestUrl, headers) = RequestBuilder.BuildRequest(requestFields);
                var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
                bool result = false;
                // An empty or whitespace reply counts as failure with no toast; a parsed failure
                // shows the server's Message in a toast before returning false.
                if (!string.IsNullOrWhiteSpace(postResult))
                {
                    var value = postResult.ToDynamicObject<ApiResponse>();
                    result = value.Success;
                    if (!result)
                    {
                        Cashier.Common.Toast.Toast.Show(value.Message);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【退款异常】订单详情查询异常");
                // Exceptions also yield false, but only a log entry is written and no toast is
                // shown.
                return false;
            }
        }

        /// <summary>
        /// 订单退款
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns></returns>
        public async Task<RefundResp> OrderRefund(RefundRequest request)
        {   

            try
            {
                // Same endpoint as Refund, but "140" is passed to BuildRequest where the other
                // calls use its default. The full parsed RefundResp is returned so the caller can
                // inspect it.
                var parm = request.ToDictionary();
                string url              = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/refund");
                var (requestUrl, headers) = RequestBuilder.BuildRequest(parm, "140");
                var postResult          = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
                return postResult.GetObject<RefundResp>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【退款异常】订单详情查询异常");
                return null;
            }
        }

        /// <summary>
        /// 请求退款订单：按退款单号查询退款单详情（退款小票的打印内容）
        /// </summary>
        /// <param name="request">退款请求</param>
        /// <returns></returns>
        public async Task<PrintRefundOrderReq> RefundOrderRequest(RefundRequest request)
        {
            try
            {
                // Only RefundOrderNo from the request is sent; the getOrderDetail reply is
                // deserialized straight into the print model.
                var parm = new Dictionary<string, object>();
                parm.Add("orderNo", request.RefundOrderNo);

                string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/getOrderDetail");
                var (requestUrl, headers) = RequestBuilder.BuildRequest(parm);
                var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestUrl, headers);
                return postResult.GetObject<PrintRefundOrderReq>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【退款】退款单查询异常");
                return null;
            }
        }

        //查询退款手机号是否已经记录在老板存里
        public async Task<RefundPhoneResult> QueryRefundPhone(QueryRefundPhoneReq model) {
            // Starts as an empty result, so the method returns a blank object, not null, when the
            // service gives no data.
            RefundPhoneResult refundPhoneResult = new RefundPhoneResult();
            //需要请求用户中心拿退款手机号
            var headers = new Dictionary<string, string>
                    {
                    {"api_ver", "100"},
                    {"data", model.ToJson()},
                    {"sign_type", ((int) SignType.MD5_PARTNER_ID).ToString()},
                    {"pos_no",  Cashier.Common.Global.Global.UserInfo.user_info.posNo},
                    {"terminal_no",  PosInfo.TerminalNo}
                    };
            headers.Add("trace_no", Guid.NewGuid().ToString("N"));
            headers.Add("user_id", Cashier.Common.Global.Global.UserInfo.userId.ToString());
            headers.Add("key_sign", KeySignUtil.KeySign(headers, PosInfo.PosToken));
            var requestUrl = Newtonsoft.Json.JsonConvert.SerializeObject(headers);

            var heads = new Dictionary<string, string>
                    {
                        {"Authorization", Cashier.Common.Global.Global.UserInfo.loginToken}
                    };
            // The signed dictionary is serialized again as the body, and only the Authorization
            // header is sent alongside it.
            var body = Newtonsoft.Json.JsonConvert.SerializeObject(headers);
            var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress,"/open/merchant/queryRefundPhone"), body, heads);
            // There is no try/catch here, so a network failure throws to the caller.
            var response = postResult.GetObject<OrderResponseBase<RefundPhoneResult>>();
            if (response != null) {
                if (response.data != null)
                {
                    // The data field is itself a JSON string and is deserialized a second time
                    // into RefundPhoneResult.
                    refundPhoneResult = JsonConvert.DeserializeObject<RefundPhoneResult>(response.data);
                }
            }
            return refundPhoneResult;
        }


        //发送验证码
        public async Task<OrderResBase<string>> SendRefundSms(SendRefundSmsReq model) {
            // Same signed envelope as QueryRefundPhone but without terminal_no; key_sign must stay
            // the last entry added so the signature covers the others.
            var headers = new Dictionary<string, string>
                    {
                    {"api_ver", "100"},
                    {"data", model.ToJson()},
                    {"sign_type", ((int) SignType.MD5_PARTNER_ID).ToString()},
                    {"pos_no",  Cashier.Common.Global.Global.UserInfo.user_info.posNo}
                    };
        headers.Add("trace_no", Guid.NewGuid().ToString("N"));
        headers.Add("user_id", Cashier.Common.Global.Global.UserInfo.userId.ToString());
        headers.Add("key_sign", KeySignUtil.KeySign(headers, PosInfo.PosToken));
        var requestUrl = Newtonsoft.Json.JsonConvert.SerializeObject(headers);
        var heads = new Dictionary<string, string>
                    {
                        {"Authorization", Cashier.Common.Global.Global.UserInfo.loginToken}
                    };
            // Sent to the login server with the login token; the reply envelope is returned as
            // parsed, with no extra checks and no try/catch.
            var body = Newtonsoft.Json.JsonConvert.SerializeObject(headers);
            var postResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.ServerLoginAddress,"/open/merchant/sendCode"), body, heads);
            return postResult.GetObject<OrderResBase<string>>();
        }

    //获取本地库订单的列表（先查询销售单，然后查询退款单）
   public async Task<List<OrderNewResp>> GetOrderNo(bool isService, bool isRefund, string orderNo)
        {
            //退款单OrderNo中存的时销售单的orderNo,就是销售单的订单号
            //销售单refundOrderNo 是退款单的订单号
            var result = new List<OrderNewResp>();
            // isService chooses the remote service; otherwise the local database is read. In both
            // cases the caller gets a list, empty when nothing is found or a remote call fails.
            if (isService)
            {
                // For a refund order the linked sale order is fetched, a single object that is
                // added to the list. For a sale order the service's refund-order list is used
                // directly.
                if (isRefund)
                {
                    //退款订单中的orderNo是销售单的orderNo,所以查询退款订单时需要传退款订单号
                    var saleResultModel = await GetSaleOrder(orderNo);
                    if (saleResultModel != null && saleResultModel.ActualData != null)
                    {
                        result.Add(saleResultModel.ActualData);
                    }
                }
                else
                {
                    var refundResultModel = await GetRefundOrder(orderNo);
                    if (refundResultModel != null && refundResultModel.ActualData != null)
                    {
                        result = refundResultModel.ActualData;
                    }
                }
            }
            else
            {
                // The local path runs GetDBOrderList with the same isRefund meaning, and a null
                // result is replaced with an empty list.
                result = GetDBOrderList(orderNo,isRefund);
                if (result == null)
                {
                    return new List<OrderNewResp>();
                }
            }

            return result;
        }

        /// <summary>
        /// 获取服务端订单详情
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="isLocal"></param>
        /// <returns></returns>
        public async Task<Tuple<RefundInfoResp,string>> GetRefundOrderInfo(string orderNo, bool isLocal = false)
        {
            // The isLocal argument is not read; the data always comes from the remote
            // GetRefundInfo.
            var refundOrderInfo = await  GetRefundInfo(orderNo);
            // A failed reply with a message yields the data paired with that message. Every other
            // case, a null reply included, yields the data, or null, paired with an empty string.
            if ( refundOrderInfo!= null && !refundOrderInfo.Success && !string.IsNullOrEmpty(refundOrderInfo.Message))
            {
                return Tuple.Create(refundOrderInfo.ActualData, refundOrderInfo.Message);
            }
            return Tuple.Create(refundOrderInfo?.ActualData,"");
            
        }


    }
}
