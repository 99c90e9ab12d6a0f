/*
 * Keeps one current cashier order in memory and moves orders between that in-memory form and the
 * local SQLite tables symedor_order, symedor_order_detail, symedor_order_flow,
 * symedor_order_discount and symedor_order_ext. A sale starts with CreateOrder or with
 * GetOrder(..., true); both set the shared _order field. The Add, Remove and Save methods and most
 * payment setters then read and change that field, and many of them dereference it without a null
 * check, so they must run only after one of those two calls. The multi-table saves and refund
 * intake open their own connection and transaction, build INSERT OR REPLACE or UPDATE text by
 * reflection, and roll back and return false when a step throws. Payment-result handlers update a
 * flow row and then the header, and fall back to a single flow update when that path throws.
 */
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Dtos.Order;
using Cashier.Dtos.Pay;
using Dapper;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Order.Core.Extensions;
using Order.Core.Interfaces;
using Order.Core.Models.OrderEntitys;
using System.Reflection;

using Order.Core.Models.Response;
using Mapster;
using Order.Core.Enums;
using DBHelper = Order.Data.Helper.DBHelper;
using Infrastructure.Interfaces;
using Order.Main.Models.Http.Response;
using Order.Main.Models.Http.Request;
using System.Text;
using Member.Share.Models;
using Member.Share;
using Order.Main.Models;

namespace Order.Service
{
    /// <summary>
    /// Holds the current order in _order and owns every read and write of the five order tables in
    /// this class, plus the t_member_score delete in DeleteOrder.
    /// </summary>
    public class OrderService
    {
        readonly ILsLogger _logger;
        /// <summary>
        /// Source of connections (CreteConnection), table metadata (GetTableName,
        /// GetInsertableProperties) and the one-shot Select/Execute helpers, which run outside any
        /// transaction opened here.
        /// </summary>
        readonly DBHelper _db;
        /// <summary>
        /// Used only by SaveThridOrder, to send a warning when a third-party order cannot be
        /// written locally.
        /// </summary>
        readonly IWaringNotice _waringNotice;
        public OrderService(ILsLogger logger, DBHelper db, IWaringNotice waringNotice)
        {
            _logger = logger;
            _db = db;
            _waringNotice = waringNotice;
        }
        #region  设置黑名单字段
        /// <summary>
        /// 存储不需要修改的字段
        /// </summary>
        List<string> ignoreFields = new List<string>() { "localStatus".ToLower(), "posNo".ToLower(), "shiftNo".ToLower(), "foodType".ToLower(), "reservationType".ToLower(), "orderStatus".ToLower(), "payStatus".ToLower(), "packageType".ToLower(), };
        #endregion
        /// <summary>
        /// The current order. It is null until CreateOrder or a forced GetOrder runs, and IsEmpty
        /// reports exactly that. Methods such as AddProduct, Save and SetOrderSuccess read
        /// _order.OrderInfo directly and throw NullReferenceException while it is null.
        /// </summary>
        OrderEntity _order;

        /// <summary>
        /// 订单基本信息
        /// </summary>
        public SymeDorOrder OrderInfo
        {
            // Returns null rather than throwing when there is no current order, so callers can
            // probe it safely.
            get
            {
                if (IsEmpty)
                {
                    return null;
                }
                return _order.OrderInfo;
            }
        }

        /// <summary>
        /// 订单扩展信息
        /// </summary>
        public SymeDorOrderExt SymeDorOrderExt
        {
            // Same rule as OrderInfo: null with no current order, otherwise whatever extension
            // record the order currently holds, which may itself be null.
            get
            {

                if (IsEmpty)
                {
                    return null;
                }
                return _order.OrderExtInfo;
            }
        }

        /// <summary>
        /// 订单支付流水
        /// </summary>
        public IReadOnlyList<SymeDorOrderFlow> OrderFlows
        {
            // With no current order this yields an empty read-only list. With an order whose flow
            // list is null, the ?. yields null, so callers must handle both shapes.
            get
            {
                if (IsEmpty)
                {
                    return new List<SymeDorOrderFlow>().AsReadOnly();
                }

                return _order.OrderFlows?.AsReadOnly();
            }
        }
        /// <summary>
        /// 订单优惠
        /// </summary>
        public IReadOnlyList<SymeDorOrderDiscount> OrderDiscounts
        {
            // Same two cases as OrderFlows: empty list without an order, null when the order
            // exists but its discount list is null.
            get
            {

                if (IsEmpty)
                {
                    return new List<SymeDorOrderDiscount>().AsReadOnly();
                }
                return _order.OrderDiscounts?.AsReadOnly();
            }
        }


        /// <summary>
        /// 订单商品
        /// </summary>
        public IReadOnlyList<SymeDorOrderDetail> OrderProducts
        {
            // Same two cases as OrderFlows: empty list without an order, null when the order
            // exists but its product list is null.
            get
            {
                if (IsEmpty)
                {
                    return new List<SymeDorOrderDetail>().AsReadOnly();
                }

                return _order.OrderProducts?.AsReadOnly();
            }

        }

        /// <summary>
        /// 是否为空实体
        /// </summary>
        public bool IsEmpty => _order == null;
        /// <summary>
        /// 判断订单号是否存在
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public bool IsExistOrderNo(string orderNo)
        {
            // A database error is logged and reported as false, so callers cannot tell "not found"
            // from "query failed".
            try
            {
                const string existSql = @"select count(*) from symedor_order where orderNo=@orderNo ";
                // Any count above zero counts as existing, so duplicate header rows still give
                // true.
                var orderCount = _db.SelectOne<int>(existSql, new { orderNo = orderNo });

                if (orderCount > 0)
                    return true;

            }
            catch (Exception ex)
            {
                _logger.Error($"查询订单[{orderNo}]是否存在发生错误，错误原因:{ex}");
            }

            return false;
        }

        /// <summary>
        /// 根据订单号获取订单信息
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="forceChangeCurOrder">是否强制替换当前订单</param>
        /// <returns></returns>
        public OrderEntity GetOrder(string orderNo, bool forceChangeCurOrder = false)
        {

            // The method always returns a non-null entity. For a null or empty number it is a
            // fresh OrderEntity and no query runs.
            var order = new OrderEntity();

            if (string.IsNullOrEmpty(orderNo))
            {
                return order;
            }


            // Five separate queries, each on its own DBHelper call with no shared transaction. If
            // one throws, the later parts stay unset and the partly filled entity is still
            // returned after the error is logged.
            try
            {
                const string getOrderSql = @"select * from symedor_order where orderNo=@orderNo";
                order.OrderInfo = _db.SelectOne<SymeDorOrder>(getOrderSql, new { orderNo = orderNo });

                const string getOrderDetailSql = @"select * from symedor_order_detail where orderNo=@orderNo";
                order.OrderProducts = _db.SelectList<SymeDorOrderDetail>(getOrderDetailSql, new { orderNo = orderNo });

                const string getOrderFlowSql = @"select * from symedor_order_flow where orderNo=@orderNo";
                order.OrderFlows = _db.SelectList<SymeDorOrderFlow>(getOrderFlowSql, new { orderNo = orderNo });

                const string getOrderDiscountSql = @"select * from symedor_order_discount where orderNo=@orderNo";
                order.OrderDiscounts = _db.SelectList<SymeDorOrderDiscount>(getOrderDiscountSql, new { orderNo = orderNo });

                const string getOrderExtSql = @"select * from symedor_order_ext where orderNo=@orderNo";
                order.OrderExtInfo = _db.SelectOne<SymeDorOrderExt>(getOrderExtSql, new { orderNo = orderNo });
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "OrderService.GetOrder异常");
            }


            //是否强制替换当前订单
            if (forceChangeCurOrder && order.OrderInfo != null)
            {

                // The current order is replaced only when forcing is requested and a header row
                // was actually found. A missing order number therefore never clears or replaces
                // the order in progress. The log names the old and new numbers.
                if (!IsEmpty)
                {
                    _logger.Info("当前操作订单被替换，原订单号:" + _order.OrderInfo.OrderNo + ",新的订单号:" + orderNo);
                }
                // From here on every member that works on _order acts on this loaded entity,
                // including its lists, which are the same instances handed back to the caller.
                _order = order;
            }
            return order;
        }

        /// <summary>
        /// 根据order编号获取订单信息
        /// </summary>
        /// <param name="orderNo">订单号</param>
        /// <returns></returns>
        public LsOrderEntityDto GetOrderEntity(string orderNo)
        {
            // Unlike GetOrder, this reads all five tables in one round trip into DTO types, never
            // touches _order, and rethrows after logging.
            try
            {
                var orderEntity = new LsOrderEntityDto();
                var parameters = new { orderNo = orderNo };

                // 多条SQL语句，用分号分隔
                string combinedSql = @"
                    SELECT * FROM symedor_order WHERE orderNo = @orderNo;
                    SELECT * FROM symedor_order_detail WHERE orderNo = @orderNo;
                    SELECT * FROM symedor_order_flow WHERE orderNo = @orderNo;
                    SELECT * FROM symedor_order_discount WHERE orderNo = @orderNo;
                    SELECT * FROM symedor_order_ext WHERE orderNo = @orderNo;";

                // The Read calls below must stay in the same order as the five SELECTs, because
                // QueryMultiple hands back result sets strictly in sequence.
                using (var connection = _db.CreteConnection())
                {
                    // QueryMultiple返回多个结果集
                    using (var multi = connection.QueryMultiple(combinedSql, parameters))
                    {
                        // 读取第一个结果集的第一条
                        orderEntity.OrderInfo = multi.ReadFirstOrDefault<SymeDorOrderDto>();

                        // 读取第二个结果集
                        orderEntity.OrderProducts = multi.Read<SymeDorOrderDetailDto>().ToList();

                        // 读取第三个结果集
                        orderEntity.OrderFlows = multi.Read<SymeDorOrderFlowDto>().ToList();

                        // 读取第四个结果集
                        orderEntity.OrderDiscounts = multi.Read<SymeDorOrderDiscountDto>().ToList();

                        // 读取第五个结果集的第一条
                        orderEntity.OrderExtInfo = multi.ReadFirstOrDefault<SymeDorOrderExtDto>();
                    }
                }

                // When no header matches, OrderInfo and OrderExtInfo come back null and the three
                // lists come back empty.
                return orderEntity;
            }
            catch (Exception ex)
            {
                // 异常处理
                _logger.Error("查询订单信息失败：" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// 根据退货订单信息
        /// </summary>
        /// <param name="refundOrderNo"></param>
        /// <returns></returns>
        public LsOrderEntityDto GetRefundOrderEntity(string refundOrderNo, bool isQueryRefundOrderInfo = false)
        {
            // The header is looked up by the refundOrderNo column, but the four child tables are
            // filtered by orderNo = the given refund number. Child rows are therefore those stored
            // under the refund order's own number.
            try
            {
                var orderEntity = new LsOrderEntityDto();
                var parameters = new { refundOrderNo = refundOrderNo };

                // 多条SQL语句，用分号分隔
                var combinedSql = new StringBuilder();
                // This flag decides whether the batch has four or five statements. The read at 292
                // must use the same flag, or every later Read would land on the wrong result set.
                if (isQueryRefundOrderInfo)
                {
                    combinedSql.Append("SELECT * FROM symedor_order WHERE refundOrderNo = @refundOrderNo;");
                }
                combinedSql.Append(@" SELECT * FROM symedor_order_detail WHERE orderNo = @refundOrderNo;
                SELECT * FROM symedor_order_flow WHERE orderNo = @refundOrderNo;
                SELECT * FROM symedor_order_discount WHERE orderNo = @refundOrderNo;
                SELECT * FROM symedor_order_ext WHERE orderNo = @refundOrderNo;");


                using (var connection = _db.CreteConnection())
                {
                    // QueryMultiple返回多个结果集
                    using (var multi = connection.QueryMultiple(combinedSql.ToString(), parameters))
                    {
                        // When the flag is false, the first result set is the detail query, so the
                        // product read below consumes it and OrderInfo stays null.
                        if (isQueryRefundOrderInfo)
                        {
                            // 读取第一个结果集的第一条
                            orderEntity.OrderInfo = multi.ReadFirstOrDefault<SymeDorOrderDto>();
                        }
                        // 读取第二个结果集
                        orderEntity.OrderProducts = multi.Read<SymeDorOrderDetailDto>().ToList();
                        // 读取第三个结果集
                        orderEntity.OrderFlows = multi.Read<SymeDorOrderFlowDto>().ToList();
                        // 读取第四个结果集
                        orderEntity.OrderDiscounts = multi.Read<SymeDorOrderDiscountDto>().ToList();
                        // 读取第五个结果集的第一条
                        orderEntity.OrderExtInfo = multi.ReadFirstOrDefault<SymeDorOrderExtDto>();
                    }
                }

                // Failures are logged and rethrown, so callers see the database exception.
                return orderEntity;
            }
            catch (Exception ex)
            {
                // 异常处理
                _logger.Error("查询退货订单信息失败：" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// 创建订单，并生产订单号
        /// </summary>
        /// <param name="orderNo"></param>
        public void CreateOrder(string orderNo = null)
        {
            //生成订单时，release之前的订单
            _order = _order.InitOrder();

            // With no number supplied, a sale-type number comes from OrderNoHelper. A
            // caller-supplied number is used as is, without an existence check.
            if (string.IsNullOrEmpty(orderNo))
            {
                orderNo = OrderNoHelper.BuildOrderNo(MiveDorSaleOrderType.Sale);
            }

            // Id, OrderNo and CreateDate are set here once. They are exactly the three fields
            // SaveInfo's mapping ignores, so later header copies cannot overwrite them.
            _order.OrderInfo.Id = IdWorker.Instance.nextId();
            _order.OrderInfo.OrderNo = orderNo;
            _order.OrderInfo.CreateDate = DateTime.Now.ToDateTimeString();
            _logger.Info("创建订单，生成订单号" + orderNo);
        }

        /// <summary>
        /// 保存基本信息
        /// </summary>
        /// <param name="order"></param>
        public void SaveInfo(SymeDorOrder order)
        {
            // A new mapping config is built on each call. It copies every header property from the
            // argument onto the current header except Id, OrderNo and CreateDate. This requires a
            // current order.
            Mapster.TypeAdapterConfig config = new Mapster.TypeAdapterConfig();
            config.NewConfig<SymeDorOrder, SymeDorOrder>().Ignore(dest => dest.Id).Ignore(dest => dest.OrderNo).Ignore(dest => dest.CreateDate);
            //订单基本信息
            Mapster.TypeAdapter.Adapt(order, this._order.OrderInfo, config);
        }

        /// <summary>
        /// Logs the order, maps it into a new OrderEntity instance and saves that instance, so the
        /// write works on the mapped result rather than on _order itself.
        /// </summary>
        public bool Save()
        {
            _logger.Info("保存订单信息:" + _order.ToIgnoreJsn());
            var saveOrder = Mapster.TypeAdapter.Adapt<OrderEntity>(_order);

            return SaveOrderIntoDb(saveOrder);
        }

        /// <summary>
        /// 将订单数据保存到数据库中
        /// </summary>
        private bool SaveOrderIntoDb(OrderEntity _saveOrder)
        {
            // Writes the header, flows, products, discounts and extension in one transaction on a
            // fresh connection. Any exception rolls back every table and the method returns false.
            using (var conn = _db.CreteConnection())
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        #region 写入订单信息
                        // 写入订单信息
                        var (orderCommandText, orderProperties) = BuildInsertCommand(_saveOrder.OrderInfo);
                        // INSERT OR REPLACE means a re-save of an order replaces rows that clash
                        // on a key. Child rows no longer in the entity are not deleted by this
                        // method.
                        ExecuteSingleSql<SymeDorOrder>(orderCommandText, conn, transaction, orderProperties, _saveOrder.OrderInfo);
                        #endregion
                        #region 订单支付流水
                        // 写入订单流水,支付方式
                        var (orderFlowCommandText, orderFlowProperties) = BuildInsertCommand(new SymeDorOrderFlow());
                        // The blank instances passed to BuildInsertCommand only fix the generic
                        // type; column names come from typeof(T). A null or empty list writes
                        // nothing.
                        ExecuteListSql(orderFlowCommandText, conn, transaction, orderFlowProperties, _saveOrder.OrderFlows);
                        #endregion
                        #region 订单商品
                        // 写入订单商品
                        var (orderProductCommandText, orderProductProperties) = BuildInsertCommand(new SymeDorOrderDetail());

                        ExecuteListSql(orderProductCommandText, conn, transaction, orderProductProperties, _saveOrder.OrderProducts);

                        #endregion
                        #region 折扣优惠
                        // Discounts are written only when present, although ExecuteListSql would
                        // also skip an empty list.
                        if (_saveOrder.OrderDiscounts != null && _saveOrder.OrderDiscounts.Any())
                        {
                            var (orderDiscountCommandText, orderDiscountProperties) = BuildInsertCommand(new SymeDorOrderDiscount());
                            ExecuteListSql(orderDiscountCommandText, conn, transaction, orderDiscountProperties, _saveOrder.OrderDiscounts);
                        }

                        #endregion
                        #region 订单扩展
                        var (orderExtCommandText, orderExtProperties) = BuildInsertCommand(_saveOrder.OrderExtInfo);
                        // The type argument keeps the PropertyInfo overload. If OrderExtInfo is
                        // null, reading a property from it throws, and the whole save rolls back
                        // and returns false.
                        ExecuteSingleSql<SymeDorOrderExt>(orderExtCommandText, conn, transaction, orderExtProperties, _saveOrder.OrderExtInfo);

                        #endregion



                        // 提交事务
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        // 发生错误时回滚事务
                        transaction.Rollback();
                        // Only the message is logged. The rollback above undoes the header and
                        // every child table together.
                        _logger.Error("保存订单,错误原因:" + e.Message);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Update-only save for a return order and its source order. Each side is written only if
        /// its header row already exists, and both sides share one transaction, so both commit or
        /// neither does.
        /// </summary>
        private bool SaveOrderIntoDb(OrderEntity _saveOrder, OrderEntity scrOrder)
        {
            using (var conn = _db.CreteConnection())
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        // This existence check uses a separate DBHelper call, not the transaction.
                        // The number is embedded with SqlText quote escaping.
                        if (_db.SelectCount("select 1 from symedor_order where orderNo='" + SqlText(_saveOrder?.OrderInfo?.OrderNo) + "'") > 0)
                        {
                            #region 更新订单信息1

                            // The UPDATE skips id, the orderno key and every field in
                            // ignoreFields. Stored values such as localStatus, payStatus and
                            // orderStatus therefore survive this save.
                            var (orderCommandText1, orderProperties1) = this.BuildUpdateCommand(_saveOrder.OrderInfo,
                                _saveOrder.OrderInfo.OrderNo, "orderno", ignoreFields);
                            ExecuteSingleSql<SymeDorOrder>(orderCommandText1, conn, transaction, orderProperties1, _saveOrder.OrderInfo);
                            // A child table is replaced only when the in-memory list is non-empty:
                            // all its rows for the number are deleted, then the list is inserted.
                            // An empty or null list leaves the stored rows as they were.
                            if (_saveOrder.OrderFlows != null && _saveOrder.OrderFlows.Count > 0)
                            {
                                ExecSql("delete from symedor_order_flow", _saveOrder.OrderInfo.OrderNo, conn, transaction);

                                // 写入订单流水,支付方式
                                var (orderFlowCommandText, orderFlowProperties) = BuildInsertCommand(new SymeDorOrderFlow());
                                ExecuteListSql(orderFlowCommandText, conn, transaction, orderFlowProperties, _saveOrder.OrderFlows);
                            }


                            if (_saveOrder.OrderProducts != null && _saveOrder.OrderProducts.Count > 0)
                            {
                                ExecSql("delete from symedor_order_detail", _saveOrder.OrderInfo.OrderNo, conn, transaction);

                                // 写入订单商品
                                var (orderProductCommandText, orderProductProperties) = BuildInsertCommand(new SymeDorOrderDetail());
                                ExecuteListSql(orderProductCommandText, conn, transaction, orderProductProperties, _saveOrder.OrderProducts);
                            }


                            if (_saveOrder.OrderDiscounts != null && _saveOrder.OrderDiscounts.Any())
                            {
                                ExecSql("delete from symedor_order_discount", _saveOrder.OrderInfo.OrderNo, conn, transaction);

                                var (orderDiscountCommandText, orderDiscountProperties) = BuildInsertCommand(new SymeDorOrderDiscount());
                                ExecuteListSql(orderDiscountCommandText, conn, transaction, orderDiscountProperties, _saveOrder.OrderDiscounts);
                            }
                            #endregion

                        }
                        // Same update-and-replace sequence for the source order. The extension
                        // table is not touched by either side of this method.
                        if (_db.SelectCount("select 1 from symedor_order where orderNo='" + SqlText(scrOrder?.OrderInfo?.OrderNo) + "'") > 0)
                        {
                            #region 更新订单信息
                            var (orderCommandText, orderProperties) = BuildUpdateCommand(scrOrder.OrderInfo, scrOrder.OrderInfo.OrderNo, "orderno", ignoreFields);
                            ExecuteSingleSql<SymeDorOrder>(orderCommandText, conn, transaction, orderProperties, scrOrder.OrderInfo);

                            if (scrOrder.OrderFlows != null && scrOrder.OrderFlows.Count > 0)
                            {
                                ExecSql("delete from symedor_order_flow", scrOrder.OrderInfo.OrderNo, conn, transaction);

                                // 写入订单流水,支付方式
                                var (orderFlowCommandText, orderFlowProperties) = BuildInsertCommand(new SymeDorOrderFlow());
                                ExecuteListSql(orderFlowCommandText, conn, transaction, orderFlowProperties, scrOrder.OrderFlows);
                            }


                            if (scrOrder.OrderProducts != null && scrOrder.OrderProducts.Count > 0)
                            {
                                ExecSql("delete from symedor_order_detail", scrOrder.OrderInfo.OrderNo, conn, transaction);

                                // 写入订单商品
                                var (orderProductCommandText, orderProductProperties) = BuildInsertCommand(new SymeDorOrderDetail());
                                ExecuteListSql(orderProductCommandText, conn, transaction, orderProductProperties, scrOrder.OrderProducts);
                            }


                            if (scrOrder.OrderDiscounts != null && scrOrder.OrderDiscounts.Any())
                            {
                                ExecSql("delete from symedor_order_discount", scrOrder.OrderInfo.OrderNo, conn, transaction);

                                var (orderDiscountCommandText, orderDiscountProperties) = BuildInsertCommand(new SymeDorOrderDiscount());
                                ExecuteListSql(orderDiscountCommandText, conn, transaction, orderDiscountProperties, scrOrder.OrderDiscounts);
                            }
                            #endregion
                        }

                        // 提交事务
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        // 发生错误时回滚事务
                        transaction.Rollback();
                        _logger.Error("保存订单,错误原因:" + e.Message);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 保存退货订单到数据库
        /// </summary>
        /// <param name="_returnOrder">退货单信息</param>
        /// <param name="scrOrder">源订单信息</param>
        /// <returns></returns>
        public bool SaveReturnOrderIntoDb(OrderEntity _returnOrder, OrderEntity scrOrder)
        {
            //查询源订单是否存在
            int existCount = _db.SelectCount("select 1 from symedor_order where orderNo='" + SqlText(scrOrder?.OrderInfo?.OrderNo) + "'");

            // The source order's existence was checked above, before this connection opened and
            // outside the transaction. That count decides whether the source-order updates run.
            using (var conn = _db.CreteConnection())
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        if (existCount > 0)
                        {
                            // 构建动态 SQL 语句
                            var orderCommandTextBuilder = new StringBuilder();
                            // The parameter index is shared by the product and flow loops so every
                            // key name in the single batched command is unique. For example, two
                            // matched products and then one flow give @productSaleNo0,
                            // @productSaleNo1 and @payFlowNo2.
                            var keyParameters = new List<SqliteParameter>();
                            int paramIndex = 0;

                            // Each return product is matched to a source product on ProductSaleNo,
                            // SpecId and ProductId together. The values written are the source
                            // product's refund fields, already computed in memory by the caller,
                            // and are inlined as numbers. Only the keys are bound as parameters,
                            // and unmatched products are skipped.
                            foreach (var prod in _returnOrder.OrderProducts)
                            {
                                //更新源订单商品
                                var orderRefundProd = scrOrder.OrderProducts.FirstOrDefault(t => t.ProductSaleNo == prod.ProductSaleNo && t.SpecId == prod.SpecId && t.ProductId == prod.ProductId);
                                if (orderRefundProd != null)
                                {
                                    orderCommandTextBuilder.Append($"UPDATE symedor_order_detail SET  refundStatus = {orderRefundProd.RefundStatus}, refundProdPaidAmt = {orderRefundProd.RefundProdPaidAmt},refundPackagePaidAmt={orderRefundProd.RefundPackagePaidAmt}, refundProdTotalPaidAmt = {orderRefundProd.RefundProdTotalPaidAmt},\r\n                                            refundProdSalesAmt = {orderRefundProd.RefundProdSalesAmt}, refundQuantity = {orderRefundProd.RefundQuantity},refundProdDiscAmt = {orderRefundProd.RefundProdDiscAmt},refundProdOrderAmt = {orderRefundProd.RefundProdOrderAmt}\r\n                                        WHERE orderNo = @orderNo AND ProductSaleNo=@productSaleNo{paramIndex} AND SpecId=@specId{paramIndex} AND ProductId=@productId{paramIndex}; ");
                                    keyParameters.Add(new SqliteParameter($"@productSaleNo{paramIndex}", $"{orderRefundProd.ProductSaleNo}"));
                                    keyParameters.Add(new SqliteParameter($"@specId{paramIndex}", $"{orderRefundProd.SpecId}"));
                                    keyParameters.Add(new SqliteParameter($"@productId{paramIndex}", $"{orderRefundProd.ProductId}"));
                                    paramIndex++;
                                }
                            }

                            // Flows are matched on PmSign alone and the first match wins. The row
                            // is then updated by that source flow's PayFlowNo.
                            foreach (var pay in _returnOrder.OrderFlows)
                            {
                                //找到原订单支付记录更新退货
                                var orderRefundPay = scrOrder.OrderFlows.FirstOrDefault(t => t.PmSign == pay.PmSign);
                                if (orderRefundPay != null)
                                {
                                    orderCommandTextBuilder.Append($"UPDATE symedor_order_flow SET  refundStatus = {orderRefundPay.RefundStatus}, refundAmt = {orderRefundPay.RefundAmt} WHERE orderNo = @orderNo AND payFlowNo=@payFlowNo{paramIndex}; ");
                                    keyParameters.Add(new SqliteParameter($"@payFlowNo{paramIndex}", $"{orderRefundPay.PayFlowNo}"));
                                    paramIndex++;
                                }

                            }

                            //更新订单退货信息
                            orderCommandTextBuilder.Append($" UPDATE symedor_order SET  refundStatus = {scrOrder.OrderInfo.RefundStatus},  \r\n                                                               refundPaidAmt = {scrOrder.OrderInfo.RefundPaidAmt}, \r\n                                                               refundPackagePaidAmt = {scrOrder.OrderInfo.RefundPackagePaidAmt},\r\n                                                               refundProdPaidAmt = {scrOrder.OrderInfo.RefundProdPaidAmt},\r\n                                                               refundReason = @refundReason,\r\n                                                               refundQuantity = {scrOrder.OrderInfo.RefundQuantity}\r\n                                                                WHERE orderNo = @orderNo;\r\n                                                               ");

                            // The detail updates, flow updates and header update all run as one
                            // multi-statement command in the transaction. A result of zero is only
                            // logged; it does not stop the save.
                            using (SqliteCommand command = new SqliteCommand(orderCommandTextBuilder.ToString(), conn, transaction))
                            {
                                // A null refund reason is bound as an empty string. @orderNo is
                                // the source order number, which is shared by every statement in
                                // the batch.
                                command.Parameters.AddWithValue("@refundReason", (object)scrOrder.OrderInfo.RefundReason ?? "");
                                command.Parameters.AddWithValue("@orderNo", $"{scrOrder.OrderInfo.OrderNo}");
                                foreach (var keyParameter in keyParameters)
                                {
                                    command.Parameters.Add(keyParameter);
                                }
                                int updateResult = command.ExecuteNonQuery();
                                _logger.Info("修改订单信息 " + (updateResult > 0 ? "成功" : "失败"));
                            }
                        }




                        #region 订单信息

                        // 写入订单信息
                        var (orderCommandText, orderProperties) = BuildInsertCommand(new SymeDorOrder());

                        // The return order header goes in with INSERT OR REPLACE. Columns come
                        // from SymeDorOrder, the type of the blank instance above.
                        ExecuteSingleSql(orderCommandText, conn, transaction, orderProperties, _returnOrder.OrderInfo);
                        #endregion
                        #region 订单支付流水

                        // For the return order, each child table is deleted and reinserted only
                        // when its list has items. The return order's extension row is not written
                        // by this method.
                        if (_returnOrder.OrderFlows != null && _returnOrder.OrderFlows.Count > 0)
                        {
                            // 写入订单流水,支付方式
                            ExecSql("delete from symedor_order_flow", _returnOrder.OrderInfo.OrderNo, conn, transaction);

                            var (orderFlowCommandText, orderFlowProperties) = BuildInsertCommand(new SymeDorOrderFlow());
                            ExecuteListSql(orderFlowCommandText, conn, transaction, orderFlowProperties, _returnOrder.OrderFlows);
                        }
                        #endregion
                        #region 订单商品
                        if (_returnOrder.OrderProducts != null && _returnOrder.OrderProducts.Count > 0)
                        {
                            ExecSql("delete from symedor_order_detail", _returnOrder.OrderInfo.OrderNo, conn, transaction);

                            // 写入订单商品
                            var (orderProductCommandText, orderProductProperties) = BuildInsertCommand(new SymeDorOrderDetail());
                            ExecuteListSql(orderProductCommandText, conn, transaction, orderProductProperties, _returnOrder.OrderProducts);
                        }

                        #endregion
                        #region 折扣优惠
                        // Discounts follow the same delete-then-insert rule. When the source order
                        // was missing, only the return order rows from this point on are written.
                        if (_returnOrder.OrderDiscounts != null && _returnOrder.OrderDiscounts.Any())
                        {

                            ExecSql("delete from symedor_order_discount", _returnOrder.OrderInfo.OrderNo, conn, transaction);
                            var (orderDiscountCommandText, orderDiscountProperties) = BuildInsertCommand(new SymeDorOrderDiscount());
                            ExecuteListSql(orderDiscountCommandText, conn, transaction, orderDiscountProperties, _returnOrder.OrderDiscounts);
                        }
                        #endregion

                        // 提交事务
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        // 发生错误时回滚事务
                        transaction.Rollback();
                        // Any failure, including one in the source-order batch, rolls back the
                        // return order insert too.
                        _logger.Error("保存订单,错误原因:" + e.Message);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 保存第三方订单（存在则更新，不存在则写入）
        /// </summary>
        /// <param name="_saveOrder"></param>
        /// <returns></returns>
        public async Task<bool> SaveThridOrder(OrderEntity _saveOrder)
        {
            // Upsert for an order received from a third party. Existing orders get a header UPDATE
            // that keeps the ignoreFields columns, plus replacement of non-empty child lists. New
            // orders get a full insert including an extension row.
            using (var conn = _db.CreteConnection())
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        // Existence is checked through DBHelper outside the transaction, using the
                        // escaped order number.
                        if (_db.SelectCount("select 1 from symedor_order where orderNo='" + SqlText(_saveOrder?.OrderInfo?.OrderNo) + "'") > 0)
                        {
                            var (orderCommandText, orderProperties) = BuildUpdateCommand(_saveOrder.OrderInfo, _saveOrder.OrderInfo.OrderNo, "orderno", ignoreFields);
                            // On the update path the extension row is left untouched, even if the
                            // incoming entity carries one.
                            ExecuteSingleSql<SymeDorOrder>(orderCommandText, conn, transaction, orderProperties, _saveOrder.OrderInfo);

                            if (_saveOrder.OrderFlows != null && _saveOrder.OrderFlows.Count > 0)
                            {
                                ExecSql("delete from symedor_order_flow", _saveOrder.OrderInfo.OrderNo, conn, transaction);

                                // 写入订单流水,支付方式
                                var (orderFlowCommandText, orderFlowProperties) = BuildInsertCommand(new SymeDorOrderFlow());
                                ExecuteListSql(orderFlowCommandText, conn, transaction, orderFlowProperties, _saveOrder.OrderFlows);
                            }

                            if (_saveOrder.OrderProducts != null && _saveOrder.OrderProducts.Count > 0)
                            {
                                ExecSql("delete from symedor_order_detail", _saveOrder.OrderInfo.OrderNo, conn, transaction);

                                // 写入订单商品
                                var (orderProductCommandText, orderProductProperties) = BuildInsertCommand(new SymeDorOrderDetail());
                                ExecuteListSql(orderProductCommandText, conn, transaction, orderProductProperties, _saveOrder.OrderProducts);
                            }

                            if (_saveOrder.OrderDiscounts != null && _saveOrder.OrderDiscounts.Any())
                            {
                                ExecSql("delete from symedor_order_discount", _saveOrder.OrderInfo.OrderNo, conn, transaction);

                                var (orderDiscountCommandText, orderDiscountProperties) = BuildInsertCommand(new SymeDorOrderDiscount());
                                ExecuteListSql(orderDiscountCommandText, conn, transaction, orderDiscountProperties, _saveOrder.OrderDiscounts);
                            }
                        }
                        else
                        {
                            // 写入订单信息
                            var (orderCommandText, orderProperties) = BuildInsertCommand(_saveOrder.OrderInfo);
                            ExecuteSingleSql<SymeDorOrder>(orderCommandText, conn, transaction, orderProperties, _saveOrder.OrderInfo);

                            // 写入订单流水,支付方式
                            var (orderFlowCommandText, orderFlowProperties) = BuildInsertCommand(new SymeDorOrderFlow());
                            // On the insert path flows and products are inserted without a delete
                            // first. Null lists simply write nothing.
                            ExecuteListSql(orderFlowCommandText, conn, transaction, orderFlowProperties, _saveOrder.OrderFlows);

                            // 写入订单商品
                            var (orderProductCommandText, orderProductProperties) = BuildInsertCommand(new SymeDorOrderDetail());
                            ExecuteListSql(orderProductCommandText, conn, transaction, orderProductProperties, _saveOrder.OrderProducts);

                            if (_saveOrder.OrderDiscounts != null && _saveOrder.OrderDiscounts.Any())
                            {
                                var (orderDiscountCommandText, orderDiscountProperties) = BuildInsertCommand(new SymeDorOrderDiscount());
                                ExecuteListSql(orderDiscountCommandText, conn, transaction, orderDiscountProperties, _saveOrder.OrderDiscounts);
                            }

                            // 订单扩展
                            if (_saveOrder.OrderExtInfo == null)
                            {
                                _saveOrder.OrderExtInfo = new SymeDorOrderExt
                                {
                                    Id = IdWorker.Instance.nextId(),
                                    OrderNo = _saveOrder?.OrderInfo?.OrderNo,
                                    IsQuickPay = 0,
                                    IsN7 = 0
                                };
                            }
                            var (orderExtCommandText, orderExtProperties) = BuildInsertCommand(_saveOrder.OrderExtInfo);
                            ExecuteSingleSql<SymeDorOrderExt>(orderExtCommandText, conn, transaction, orderExtProperties, _saveOrder.OrderExtInfo);
                        }

                        // 提交事务
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        // Logs the full entity as JSON and awaits the warning notice before
                        // rolling back. The database work itself is synchronous; only the notice
                        // is awaited.
                        _logger.Error(e, "接单iot插入本地数据库失败,订单号:" + _saveOrder?.OrderInfo?.OrderNo + ",json=" + _saveOrder.ToJson());
                        await _waringNotice.NoticeMSgAsync("接单iot插入本地数据库失败,订单号:" + _saveOrder?.OrderInfo?.OrderNo + "  " + e.ToString(), false);
                        // 发生错误时回滚事务
                        transaction.Rollback();
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 保存退货订单
        /// </summary>
        /// <param name="order">退货单信息</param>
        /// <param name="srcOrder">源订单信息</param>
        /// <returns></returns>
        public bool SaveReturnOrder(OrderEntity order, OrderEntity srcOrder)
        {
            // Goes through the update-only two-order save. Neither order's header is inserted
            // here, so a return order without an existing row is not stored by this call.
            return SaveOrderIntoDb(order, srcOrder);
        }

        /*****************************                 执行sql语句  ********************************/
        /// <summary>
        /// 批量插入数据库
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="conn"></param>
        /// <param name="transaction"></param>
        /// <param name="propertyInfos"></param>
        /// <param name="datas"></param>
        /// <exception cref="Exception"></exception>
        private void ExecuteListSql<T>(string sql, SqliteConnection conn, SqliteTransaction transaction, IEnumerable<PropertyInfo> propertyInfos, List<T> datas) where T : class
        {
            // One command is reused for the whole list. Its parameters are rebuilt for each item
            // with names @PropertyName, matching BuildInsertCommand's placeholders, and null
            // values are bound as DBNull.
            try
            {
                // 创建SqliteCommand对象
                using (var command = new SqliteCommand(sql, conn, transaction))
                {
                    command.Parameters.Clear();

                    if (datas != null && datas.Any())
                    {
                        foreach (var data in datas)
                        {
                            command.Parameters.Clear(); // 清除之前的参数

                            foreach (var prop in propertyInfos)
                            {
                                object propValue = prop.GetValue(data) ?? DBNull.Value;
                                command.Parameters.AddWithValue("@" + prop.Name, propValue);
                            }

                            // 执行SQL语句
                            if (command.ExecuteNonQuery() <= 0)
                            {
                                // A row that reports no change is only logged with its JSON; it
                                // does not abort the batch.
                                _logger.Info("数据写入失败，" + data.ToJson());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("执行sql失败,失败原因：" + ex.Message);
                // Errors are logged and rethrown so the caller's catch can roll back its
                // transaction.
                throw;
            }

        }

        /// <summary>
        /// Binds the same parameter list to every item, so each execution uses identical values.
        /// The item itself appears only in the failure log.
        /// </summary>
        private void ExecuteListSql<T>(string sql, SqliteConnection conn, SqliteTransaction transaction, List<SqliteParameter> parameters, List<T> datas) where T : class
        {
            try
            {
                // 创建SqliteCommand对象
                using (var command = new SqliteCommand(sql, conn, transaction))
                {
                    command.Parameters.Clear();

                    if (datas != null && datas.Any())
                    {
                        foreach (var data in datas)
                        {
                            command.Parameters.Clear(); // 清除之前的参数

                            foreach (SqliteParameter param in parameters)
                            {
                                command.Parameters.Add(param);
                            }

                            // 执行SQL语句
                            if (command.ExecuteNonQuery() <= 0)
                            {
                                _logger.Info("数据写入失败，" + data.ToJson());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("执行sql失败,失败原因：" + ex.Message);
                throw;
            }

        }
        /// <summary>
        /// 单行插入
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="conn"></param>
        /// <param name="transaction"></param>
        /// <param name="propertyInfos"></param>
        /// <param name="data"></param>
        /// <exception cref="Exception"></exception>

        private void ExecuteSingleSql<T>(string sql, SqliteConnection conn, SqliteTransaction transaction, IEnumerable<PropertyInfo> propertyInfos, T data) where T : class
        {
            //单行数据
            using (var command = new SqliteCommand(sql, conn, transaction))
            {
                // Binds each listed property as @Name, with null as DBNull. The affected-row count
                // is ignored, and exceptions go straight to the caller's transaction handling.
                command.Parameters.Clear();

                foreach (var prop in propertyInfos)
                {
                    object propValue = prop.GetValue(data) ?? DBNull.Value;
                    command.Parameters.AddWithValue("@" + prop.Name, propValue);
                }

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 单行修改
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="conn"></param>
        /// <param name="transaction"></param>
        /// <param name="parameters"></param>
        /// <param name="data"></param>
        /// <exception cref="Exception"></exception>

        private void ExecuteSingleSql<T>(string sql, SqliteConnection conn, SqliteTransaction transaction, List<SqliteParameter> parameters, T data) where T : class
        {
            //单行数据
            using (var command = new SqliteCommand(sql, conn, transaction))
            {
                // Binds a ready-made parameter list, such as the one from BuildUpdateCommand. The
                // data argument does not take part in the command.
                command.Parameters.Clear();

                foreach (SqliteParameter param in parameters)
                {
                    command.Parameters.Add(param);
                }

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 创建sql写入语句
        /// </summary>
        /// <param name="t"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        private (string, IEnumerable<PropertyInfo>) BuildInsertCommand<T>(T t) where T : class
        {
            // Only the static type T matters; the instance serves for type inference, which is why
            // blank instances are passed for the child tables. Table name and insertable
            // properties come from DBHelper.
            Type type = typeof(T);
            var tableName = _db.GetTableName(type);

            // 获取可以插入的属性
            var properties = _db.GetInsertableProperties(type);

            // 构建SQL语句
            StringBuilder columnNames = new StringBuilder();
            StringBuilder paramNames = new StringBuilder();
            foreach (var property in properties)
            {
                columnNames.Append($"{property.Name},");
                paramNames.Append($"@{property.Name},");
            }
            // Trims the trailing commas. With properties Id and OrderNo the result is "INSERT OR
            // REPLACE INTO <table> (Id,OrderNo) VALUES (@Id,@OrderNo)". An empty property set
            // makes this decrement throw.
            columnNames.Length--;
            paramNames.Length--;


            return ($"INSERT OR REPLACE INTO {_db.GetTableName(type)} ({columnNames}) VALUES ({paramNames})", properties);
        }


        /// <summary>
        /// 创建更新 SQLite 数据的 SQL 语句
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="orderno"></param>
        /// <param name="conditionField"></param>
        /// <param name="ignoreFields"></param>
        /// <returns></returns>
        private (string, List<SqliteParameter>) BuildUpdateCommand<T>(T entity, string orderno, string conditionField = "orderno", List<string> ignoreFields = null) where T : class
        {
            // A null entity or a blank key value throws before any SQL is built. The callers catch
            // this in their transaction handler and roll back.
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            if (string.IsNullOrWhiteSpace(orderno))
                throw new ArgumentException("订单号不能为空", nameof(orderno));

            // Columns come from the public writable properties of T, excluding id and the
            // condition field, compared case-insensitively, rather than from DBHelper's insertable
            // set.
            Type type = typeof(T);
            var tableName = _db.GetTableName(type);

            // 获取实体的所有可写属性
            var properties = type.GetProperties()
                .Where(p => p.CanWrite &&
                           p.Name.ToLower() != "id" &&
                           p.Name.ToLower() != conditionField.ToLower())
                .ToList();

            if (ignoreFields != null)
            {
                // Property names are lower-cased before the lookup, so ignoreFields entries must
                // be lower case. The class list is built with ToLower for that reason.
                properties = properties.Where(p => !ignoreFields.Contains(p.Name.ToLower())).ToList();
            }

            // Throws when filtering leaves nothing. The check at 984 catches the case where every
            // remaining property is class-typed.
            if (properties.Count == 0)
                throw new InvalidOperationException("没有找到可更新的属性");

            // 构建 SET 部分
            var setClause = new StringBuilder();
            var parameters = new List<SqliteParameter>();

            // Properties whose type is a class other than string, such as nested lists, are
            // skipped, so only scalar and string columns reach the SET clause.
            foreach (var prop in properties)
            {
                object value = prop.GetValue(entity);

                // 跳过引用类型（class）但不是 string 的属性
                if (prop.PropertyType.IsClass && prop.PropertyType != typeof(string) && !prop.PropertyType.IsValueType)
                    continue;

                setClause.Append($"{prop.Name} = @{prop.Name},");
                parameters.Add(new SqliteParameter("@" + prop.Name, value ?? DBNull.Value));
            }

            if (setClause.Length == 0)
                throw new InvalidOperationException("没有有效的属性可以更新");

            // 移除最后一个逗号
            var command = setClause.ToString();
            // Drops the trailing comma. For example, "a = @a,b = @b," becomes "a = @a,b = @b".
            command = command.Remove(command.Length - 1);

            // 添加条件参数
            parameters.Add(new SqliteParameter("@" + conditionField, orderno));

            // The key is bound as @<conditionField>, for example @orderno. SQLite column names are
            // case-insensitive, so "orderno" matches the OrderNo column.
            return ($"UPDATE {tableName} SET {command} WHERE {conditionField} = @{conditionField}", parameters);
        }


        /// <summary>
        /// 删除订单(硬删除)
        /// </summary>
        /// <param name="orderNo">订单号</param>
        /// <returns></returns>
        public async Task<bool> DeleteOrder(string orderNo)
        {
            // Hard-deletes the order from six tables, including member score rows, with the
            // escaped number inlined through GetWhereOrderNo. The header is deleted last.
            _logger.Info("准备删除订单" + orderNo);
            bool result = true;
            try
            {
                var where = GetWhereOrderNo(orderNo);

                StringBuilder str = new StringBuilder();

                str.Append($"delete from t_member_score {where};");
                str.Append($"delete from symedor_order_ext {where};");
                str.Append($"delete from symedor_order_discount {where};");
                str.Append($"delete from symedor_order_flow {where};");
                str.Append($"delete from symedor_order_detail {where};");
                str.Append($"delete from symedor_order {where};");

                // All six deletes go out in one call, and the result is true only if the reported
                // count is above zero.
                result = await _db.ExecuteNonQueryAsync(str.ToString()) > 0;
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed without logging and reported as false.
                result = false;
            }
            return result;
        }



        /// <summary>
        /// 执行sql语句
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="orderNo"></param>
        /// <param name="conn"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public bool ExecSql(string sql, string orderNo, SqliteConnection conn, SqliteTransaction transaction)
        {
            // Appends the escaped orderNo filter to the given statement, so sql must not carry a
            // WHERE clause of its own.
            _logger.Info("执行语句:" + sql + "---" + orderNo);
            var result = true;

            try
            {
                string where = GetWhereOrderNo(orderNo);
                // sql must carry no WHERE of its own. For example, "delete from symedor_order_flow"
                // with order A'1 becomes "delete from symedor_order_flow  where orderNo='A''1' ".
                sql = $"{sql}" + $" {where}";
                using (var command = new SqliteCommand(sql, conn, transaction))
                {
                    // Returns true only when at least one row was affected. Deleting from an empty
                    // child table therefore returns false, and the delete-then-insert callers
                    // ignore this result.
                    result = command.ExecuteNonQuery() > 0;
                    return result;
                }
            }
            catch (Exception e)
            {
                // Errors are logged at Info level and returned as false rather than thrown, so a
                // transaction that calls this keeps going to its next step.
                _logger.Info(e.Message ?? "");
                result = false;
            }

            return result;

        }

        /// <summary>
        /// 执行sql语句
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="conn"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public bool ExecSql(string sql, SqliteConnection conn, SqliteTransaction transaction)
        {
            // Runs the statement exactly as given. It shares the error handling of the other
            // overload: false on no rows or on an exception.
            _logger.Info("执行语句:" + sql);
            var result = true;

            try
            {
                using (var command = new SqliteCommand(sql, conn, transaction))
                {
                    result = command.ExecuteNonQuery() > 0;
                    return result;
                }
            }
            catch (Exception e)
            {
                _logger.Info(e.Message ?? "");
                result = false;
            }

            return result;

        }

        /// <summary>
        /// 清理内存和硬盘订单信息
        /// </summary>
        public void ClearAll()
        {
            // Replaces the current order with whatever CloseOrder returns, so IsEmpty afterwards
            // depends on that result.
            _order = _order.CloseOrder();
        }

        /// <summary>
        /// 取得快照
        /// </summary>
        /// <returns></returns>
        public OrderEntity GetSnapshot()
        {
            // Returns null when there is no order. Otherwise it returns a new OrderEntity mapped
            // from the current order, not the live instance.
            if (IsEmpty) return null;

            var copy = Mapster.TypeAdapter.Adapt<OrderEntity>(_order);

            return copy;
        }

        /// <summary>
        /// 新增商品信息
        /// </summary>
        /// <param name="product"></param>
        public void AddProduct(SymeDorOrderDetail product)
        {
            // Stamps the current order number on the product and adds it in memory only. It
            // reaches the database on the next save. A current order with a non-null product list
            // is required.
            product.OrderNo = _order.OrderInfo.OrderNo;

            _order.OrderProducts.Add(product);
        }


        /// <summary>
        /// 清除订单商品
        /// </summary>
        public void ClearProduct()
        {
            // Does nothing when there is no current order.
            if (IsEmpty) return;

            _order.OrderProducts.Clear();

            // In memory, only product-level discounts are dropped; whole-order discounts stay.
            _order.OrderDiscounts.RemoveAll(x => x.DiscountType == (int)DiscountObject.ProductDiscount);

            var orderNo = _order.OrderInfo.OrderNo;
            _logger.Info("清空订单" + orderNo + "商品信息");
            // The database part runs only for a non-blank order number, so an unsaved
            // blank-numbered order is cleared in memory alone.
            if (!string.IsNullOrWhiteSpace(orderNo))
            {
                using (var conn = _db.CreteConnection())
                {
                    conn.Open();
                    using (var transaction = conn.BeginTransaction())
                    {
                        try
                        {
                            // One parameterized batch deletes the header row, every detail row and
                            // the discount rows with discountType 2 for the number.
                            string sql = "delete from symedor_order where orderNo = @orderNo; " +
                                         "delete from symedor_order_detail where orderNo = @orderNo; " +
                                         "delete from symedor_order_discount where orderNo = @orderNo and discountType=2; ";

                            using (var command = new SqliteCommand(sql, conn, transaction))
                            {
                                command.Parameters.AddWithValue("@orderNo", orderNo);
                                command.ExecuteNonQuery();
                            }

                            // 提交事务
                            transaction.Commit();
                        }
                        catch (Exception e)
                        {
                            // On failure the batch is rolled back, but the in-memory lists were
                            // already cleared above, so memory and database can then differ.
                            _logger.Error(e, "执行清空订单sql失败");
                            // 发生错误时回滚事务
                            transaction.Rollback();
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 移除数据库中的信息
        /// </summary>
        /// <param name="orderNo"></param>
        public void RemoveDbProduct(string orderNo)
        {
            try
            {
                // Only the symedor_order_detail rows for the number are deleted; the header row is
                // left.
                string sql = "delete from symedor_order_detail where orderNo = @orderNo ";
                // Only detail rows are deleted, and only the database is touched; the current
                // order's product list is unchanged. A null number is bound as an empty string.
                if (_db.ExecuteNonQuery(sql, new { orderNo = orderNo ?? "" }) > 0)
                {
                    _logger.Info("删除订单" + orderNo + "的商品信息成功");
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "删除订单" + orderNo + "的商品信息异常");
            }
        }


        /// <summary>
        /// 新增支付流水
        /// </summary>
        /// <param name="orderFlow"></param>
        public void AddPayFlow(SymeDorOrderFlow orderFlow)
        {
            // Memory-only. The flow gets the current order's number and is persisted by a later
            // save.
            orderFlow.OrderNo = _order.OrderInfo.OrderNo;

            _order.OrderFlows.Add(orderFlow);
        }

        /// <summary>
        /// 移除支付流水信息
        /// </summary>
        /// <param name="payFlowNo"></param>
        public void RemovePayFlow(string payFlowNo)
        {
            // Acts only when the flow exists in the current order; otherwise nothing is deleted.
            var remove = _order.OrderFlows.FirstOrDefault(p => p.PayFlowNo == payFlowNo);
            if (remove == null) return;

            _logger.Info("移除支付流水，payFlowNo：" + payFlowNo);


            // The database delete is keyed by payFlowNo alone, without the order number, and the
            // row is then removed from memory.
            var sql = "delete from symedor_order_flow where payFlowNo = @payFlowNo";
            _db.ExecuteNonQuery(sql, new { payFlowNo = payFlowNo ?? "" });

            _order.OrderFlows.Remove(remove);
        }


        /// <summary>
        /// 移除支付流水信息
        /// </summary>
        /// <param name="payFlowNo"></param>
        /// <param name="orderNo"></param>
        public void DeletePayFlow(string payFlowNo, string orderNo)
        {
            _logger.Info("移除支付流水，payFlowNo：" + payFlowNo);
            // Database-only delete keyed by flow number and order number together. The in-memory
            // flow list is not changed.
            var sql = "delete from symedor_order_flow where payFlowNo = @payFlowNo and orderNo=@orderNo ";
            _db.ExecuteNonQuery(sql, new { payFlowNo = payFlowNo, orderNo = orderNo });
        }

        #region 订单优惠相关

        /// <summary>
        /// 新增优惠
        /// </summary>
        /// <param name="orderDiscount"></param>
        public void AddDiscount(SymeDorOrderDiscount orderDiscount)
        {
            // Memory-only. The discount gets the current order's number and is written by a later
            // save or by SetOrderInfoDiscAmt.
            orderDiscount.OrderNo = _order.OrderInfo.OrderNo;

            _order.OrderDiscounts.Add(orderDiscount);
        }

        public SymeDorOrderDiscount AddDiscount(
            DiscountObject discountType,
            DiscountMode discountMode,
            int activityType,
            decimal discAmt,
            string productSaleNo = null,
            decimal? discountRatio = null,
            string memo = null,
            string activityNumber = "",
            string actName = "",
            int? labelType = null)
        {

            // Returns null when there is no current order, so callers such as AddDiscountDB must
            // check for null.
            if (IsEmpty)
            {
                return null;
            }

            ActivityType activityEnum = ActivityTypeUtils.GetActivityTypeEnum(activityType);

            //验证参数
            if (discountType == DiscountObject.ProductDiscount && string.IsNullOrWhiteSpace(productSaleNo))
            {
                throw new Exception($"单品优惠({discountType})必须传入productSaleNo");
            }

            // OffAmount mode is treated as the ratio mode and requires discountRatio. Other modes
            // carry the amount instead.
            bool isRatio = discountMode == DiscountMode.OffAmount;

            if (isRatio && discountRatio == null)
            {
                throw new Exception($"折扣类优惠({discountType})必须传入discountRatio");
            }

            var discount = new SymeDorOrderDiscount();
            discount.Id = IdWorker.Instance.nextId();
            discount.BrandGroupId = 0;
            // TenantId, StoreId, CashierId, CashierName and PosNo read the logged-in user without
            // null checks; only store name and code use ?.. A missing login therefore throws here.
            discount.TenantId = Global.UserInfo.user_info.tenantId;
            discount.StoreId = Global.UserInfo.user_info.storeId;
            discount.StoreName = Global.UserInfo?.user_info?.storeName;
            discount.StoreCode = Global.UserInfo?.user_info?.storeCode;
            discount.CreateTime = DateTime.Now.ToDateTimeString();
            discount.LabelType = labelType;
            discount.ActivityNumber = activityNumber;
            discount.UpdateTime = "";
            discount.CashierId = Global.UserInfo.userId.ToInt();
            discount.CashierName = Global.UserInfo.accountName;
            discount.PosNo = Global.UserInfo.user_info.posNo;

            discount.ActivityType = activityType;
            discount.ActivityName = actName;
            // DiscountFlowNo is a new GUID in "N" format, 32 hex digits without dashes.
            discount.DiscountFlowNo = Guid.NewGuid().ToString("N");

            // With no name given, the activity enum's description is used as the activity name.
            if (actName.IsNullOrEmpty())
            {
                discount.ActivityName = activityEnum.GetDescription();
            }



            discount.DiscountType = (int)discountType;

            discount.DiscountMode = (int)discountMode;
            // MemberPoint activities and ratio mode store discountRatio, and .Value throws if it
            // is null for a MemberPoint discount in a non-ratio mode. Every other case stores the
            // amount. Example: ReduceAmount with discAmt 5 stores 5 as the ratio.
            discount.DiscountRatio = activityEnum == ActivityType.MemberPoint ? discountRatio.Value :
                (isRatio ? discountRatio.Value : discAmt);

            discount.ProductSaleNo = productSaleNo;
            discount.DiscAmt = discAmt;

            discount.Memo = memo;
            // Sets DiscType, PayDisc and SubtotalDisc from the activity type before the discount
            // joins the order.
            FillExactDiscountType(discount, activityEnum);


            // The discount goes into the in-memory list and is returned to the caller.
            AddDiscount(discount);
            return discount;
        }
        /// <summary>
        /// 插入支付优惠
        /// </summary>
        /// <param name="discAmt"></param>
        private bool AddDiscountDB(decimal discAmt, string orderNo)
        {
            // Builds a whole-order PayDiscount for the amount, passing the amount as the ratio
            // too, and adds it to the current order in memory. Without a current order nothing is
            // written and the method returns true.
            bool result = true;
            var orderDiscounts = AddDiscount(DiscountObject.WholeDiscount, DiscountMode.ReduceAmount, (int)ActivityType.PayDiscount, discAmt, null, discAmt, null, "", "支付优惠");
            if (orderDiscounts != null)
            {
                // Explicit insert that writes the labelType column as an empty string literal
                // rather than binding the LabelType property.
                string insertSql = "INSERT OR REPLACE INTO symedor_order_discount (Id,BrandGroupId,StoreName,StoreCode,CashierId,CashierName,PosNo,OrderNo,ProductSaleNo,ActivityType,ActivityName,\r\n                                    DiscountType,DiscountMode,DiscountRatio,DiscAmt,ChannelAmt,StoreAmt,CreateTime,Memo,TenantId,StoreId,activityNumber,labelType,discountFlowNo,discType,payDisc,subtotalDisc,labelText) \r\n                                    VALUES (\r\n                                        @Id,\r\n                                        @BrandGroupId,\r\n                                        @StoreName,\r\n                                        @StoreCode,\r\n                                        @CashierId,\r\n                                        @CashierName,\r\n                                        @PosNo,\r\n                                        @OrderNo,\r\n                                        @ProductSaleNo,\r\n                                        @ActivityType,\r\n                                        @ActivityName,\r\n                                        @DiscountType,\r\n                                        @DiscountMode,\r\n                                        @DiscountRatio,\r\n                                        @DiscAmt,\r\n                                        @ChannelAmt,\r\n                                        @StoreAmt,\r\n                                        @CreateTime,\r\n                                        @Memo,\r\n                                        @TenantId,\r\n                                        @StoreId,\r\n                                        @ActivityNumber,\r\n                                        '',\r\n                                        @DiscountFlowNo,\r\n                                        @DiscType,\r\n                                        @PayDisc,\r\n                                        @SubtotalDisc,\r\n                                        @LabelText\r\n                                        )";
                int resultNums = _db.ExecuteNonQuery(insertSql, orderDiscounts);
                // Success is judged by affected rows. The in-memory discount stays even when the
                // insert fails.
                if (resultNums > 0)
                {
                    result = true;
                    _logger.Info($"订单[{orderNo}]存在支付优惠，写入优惠表成功，优惠金额：{discAmt}");
                }
                else
                {
                    result = false;
                    _logger.Info($"订单[{orderNo}]存在支付优惠，写入优惠表失败，优惠金额：{discAmt}");
                }
            }

            return result;

        }

        /// <summary>
        /// 清除优惠
        /// </summary>
        public void ClearDiscounts()
        {
            // Requires a current order. The discounts are logged as JSON before they are cleared.
            var orderNo = _order.OrderInfo.OrderNo;
            _logger.Info($"删除订单{orderNo}优惠数据：{_order.OrderDiscounts.ToJson()}");

            _order.OrderDiscounts.Clear();
            // Memory is cleared first. The database delete then removes every discount row for the
            // number when the number is non-blank.
            if (!string.IsNullOrWhiteSpace(orderNo))
            {
                string sql = "delete from symedor_order_discount where orderNo=@orderNo";
                // Only a negative count is logged as failure; deleting zero rows is not treated as
                // an error.
                if (_db.ExecuteNonQuery(sql, new { orderNo = orderNo }) < 0)
                {
                    _logger.Error($"删除订单{orderNo}的优惠数据失败");
                }
            }
        }
        /// <summary>
        /// 移除优惠
        /// </summary>
        /// <param name="discountId"></param>
        public void RemoveDiscount(long discountId)
        {
            // Memory-only removal by Id. Stored rows remain until the next delete-and-reinsert of
            // the discount table.
            var remove = _order.OrderDiscounts.FirstOrDefault(p => p.Id == discountId);
            if (remove == null) return;

            _logger.Info($"移除优惠，优惠ID：{discountId}");

            _order.OrderDiscounts.Remove(remove);
        }
        /// <summary>
        /// 移除优惠
        /// </summary>
        /// <param name="activityNumber">优惠编号</param>
        internal void RemoveDiscountByActivityNumber(string activityNumber)
        {
            _logger.Info("执行移除优惠，优惠编号：" + activityNumber);
            // The database delete is keyed by activityNumber alone, across all orders. The
            // in-memory removal uses ?. so it tolerates a null list, but it still requires _order.
            string sql = "delete from symedor_order_discount where activityNumber = @activityNumber ";
            _db.ExecuteNonQuery(sql, new { activityNumber = activityNumber });

            _order.OrderDiscounts?.RemoveAll(p => p.ActivityNumber == activityNumber);
        }
        #endregion

        #region 处理支付流水
        /// <summary>
        /// 设置支付流水为支付成功，
        /// </summary>
        /// <returns></returns>
        public void SetMobilePaySuccess(PayResultDataDto data)
        {
            // orderNo is captured before the update so the catch block can run the fallback. If
            // the failure happens before it is set, no fallback runs.
            string orderNo = string.Empty;
            try
            {
                // Without a current order, the flow is loaded from the database by terminal_trace
                // and updated directly.
                if (_order == null)
                {
                    var sql = @"select * from symedor_order_flow where payFlowNo=@payFlowNo";
                    var flow = _db.SelectOne<SymeDorOrderFlow>(sql, new { payFlowNo = data.terminal_trace });
                    orderNo = flow.OrderNo;
                    SetMobileFlowPayStatus(data, 1, flow);
                }
                else
                {
                    // With a current order, the flow is found in memory by cy_terminal_trace
                    // inside SetMobileFlowPayStatus. Nothing happens when the order has no flows.
                    if (_order.OrderFlows != null && _order.OrderFlows.Any())
                    {
                        orderNo = _order.OrderInfo.OrderNo;
                        SetMobileFlowPayStatus(data, 1);
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error($"更新订单流水[{data.terminal_trace}]为成功异常，异常原因：" + ex.Message);
                //备用方案
                if (!string.IsNullOrEmpty(orderNo))
                {
                    // SetMobileFlowPayStatus catches its own errors, so this fallback only covers
                    // failures before that call, such as the flow lookup. It uses the response's
                    // pay_trace and pay_type.
                    if (BackupPlan(orderNo, data.ResponseData.pay_trace, data.ResponseData.pay_type.ToInt(), 2) > 0)
                        _logger.Warn("备用方案更新订单状态为失败成功");
                }
            }
        }


        public bool SetSchoolPaySuccess(string traceNo, bool isSucces)
        {
            if (_order.OrderFlows.IsNotNullAndEmpty())
            {
                return false;
            }
            try
            {
                // Flow numbers are compared case-insensitively against the trace number.
                var flow = _order.OrderFlows.Where(x => string.Equals(x.PayFlowNo, traceNo, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (flow == null)
                {
                    _logger.Info("SchoolPay 订单支付流水不存在");
                    return false;
                }
                flow.UpdateTime = DateTime.Now.ToDateTimeString();


                // Pay type is set to 210 and the paid amount to the full payment amount. Status
                // code is 1 on success and 2 otherwise, set in memory before the database write.
                flow.PayType = 210;
                flow.PaidAmt = flow.PaymentAmt;
                flow.PayStatusCode = isSucces ? 1 : 2;
                // The new values are inlined into the statement; only the order and flow numbers
                // are bound as parameters.
                var upsql = $"update symedor_order_flow set updateTime='{flow.UpdateTime}',paidAmt={flow.PaidAmt},\r\n                        payStatusCode={flow.PayStatusCode},payType={flow.PayType} where orderNo=@orderNo and payFlowNo=@payFlowNo";
                if (_db.ExecuteNonQuery(upsql, new { orderNo = flow.OrderNo ?? "", payFlowNo = traceNo ?? "" }) > 0)
                {
                    _logger.Info("更新SchoolPay结果成功,订单[" + _order.OrderInfo.OrderNo + "]支付流水号" + flow.PayFlowNo);
                    return true;
                }
                else
                {
                    _logger.Info("更新SchoolPay结果失败,订单[" + _order.OrderInfo.OrderNo + "]支付流水号" + flow.PayFlowNo);
                }


            }
            catch (Exception ex)
            {
                _logger.Error(ex, _order.OrderInfo.OrderNo + "更新订单流水为成功异常");
                // On an exception, the fallback writes pay type 210 and the same status code
                // straight to the flow row.
                if (BackupPlan(_order.OrderInfo.OrderNo, traceNo, 210, isSucces ? 1 : 2) > 0)
                {
                    _logger.Warn(_order.OrderInfo.OrderNo + "备用方案更新订单主表及流水状态为成功完成");
                }
            }
            return false;
        }


        /// <summary>
        /// 设置支付流水为支付失败
        /// </summary>
        /// <returns></returns>
        public void SetMobilePayFail(PayResultDataDto data)
        {
            // Same lookup paths as SetMobilePaySuccess but with status code 2. An exception here
            // is only logged, with no fallback at this level.
            string orderNo = string.Empty;
            try
            {
                if (_order == null)
                {
                    var sql = "select * from symedor_order_flow where payFlowNo=@payFlowNo";
                    var flow = _db.SelectOne<SymeDorOrderFlow>(sql, new { payFlowNo = data.terminal_trace });
                    orderNo = flow.OrderNo;
                    SetMobileFlowPayStatus(data, 2, flow);
                }
                else
                {
                    if (_order.OrderFlows != null && _order.OrderFlows.Any())
                    {
                        orderNo = _order.OrderInfo.OrderNo;
                        SetMobileFlowPayStatus(data, 2);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "更新订单流水为失败异常");
            }
        }

        #endregion




        public bool SetOrderInfoDiscAmt(string orderNo)
        {

            if (string.IsNullOrEmpty(orderNo) && (_order.OrderInfo.OrderNo != orderNo))
            {
                return false;
            }

            // The header discount becomes the sum of every in-memory discount. For example,
            // discounts of 3.00 and 1.50 give 4.50. This is set in memory before any database
            // work.
            decimal discAmt = 0;
            if (_order.OrderDiscounts != null)
            {
                discAmt = _order.OrderDiscounts.Sum(o => o.DiscAmt);
                _order.OrderInfo.DiscAmt = discAmt;

                // A null discount list skips all database work, and the method returns true.
                using (var conn = _db.CreteConnection())
                {
                    conn.Open();
                    using (var transaction = conn.BeginTransaction())
                    {
                        try
                        {
                            var sqlSelectone = "select * from symedor_order where orderNo=@orderNo; ";
                            // The header lookup runs through DBHelper on another connection,
                            // outside this transaction. The discAmt update runs only if a header
                            // row is found.
                            var sqlSelect = _db.SelectOne<SymeDorOrder>(sqlSelectone, new { orderNo = orderNo ?? "" });
                            if (sqlSelect != null)
                            {


                                var sqlupdate = $"update symedor_order set discAmt={discAmt} where orderNo=@orderNo; ";
                                if (conn.Execute(sqlupdate, new { orderNo = orderNo ?? "" }, transaction) < 1)
                                {
                                    _logger.Info("OrderInfo中订单[" + _order.OrderInfo.OrderNo + "]信息修改失败");
                                }
                            }

                            //先删除优惠
                            if (_order.OrderDiscounts?.Any() == true)
                            {
                                // The stored discounts for the number are deleted and the full
                                // in-memory list reinserted, all inside the transaction.
                                var delDis = $"delete from symedor_order_discount where orderNo='{SqlText(orderNo)}'; ";
                                ExecSql(delDis, conn, transaction);
                                // 写入订单优惠
                                var (orderDiscountCommandText, orderDiscountProperties) = BuildInsertCommand(new SymeDorOrderDiscount());
                                ExecuteListSql(orderDiscountCommandText, conn, transaction, orderDiscountProperties, _order.OrderDiscounts);
                            }

                            // 提交事务
                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            // An exception is logged without detail and returns false. No commit
                            // happens on that path.
                            _logger.Error("设置订单[" + orderNo + "]优惠金额失败");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 更新为离线订单
        /// </summary>
        /// <param name="payFlowNo"></param>
        /// <returns></returns>
        public bool SetOfflineOrder(string payFlowNo)
        {

            using (var conn = _db.CreteConnection())
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        // Requires a current order. The flow must match both the flow number and
                        // the order number.
                        var orderNo = _order.OrderInfo.OrderNo;
                        var orderFlow = _order.OrderFlows.FirstOrDefault(f => f.PayFlowNo == payFlowNo && f.OrderNo == orderNo);
                        // A missing flow makes this assignment throw, which leads to rollback and
                        // false. Otherwise the flow's status becomes 1 in memory.
                        orderFlow.PayStatusCode = 1;
                        // Three updates in one transaction: the header's localStatus becomes 2,
                        // the flow's payStatusCode takes the value above, and the extension's
                        // isCashierSure becomes 1.
                        string sql = " update symedor_order set localStatus=2 where orderNo=@orderNo; " +
                                    $" update symedor_order_flow set payStatusCode = {orderFlow.PayStatusCode} where orderNo=@orderNo and payFlowNo=@payFlowNo; " +
                                     " update symedor_order_ext set isCashierSure = 1 where orderNo=@orderNo ; ";
                        using (var command = new SqliteCommand(sql, conn, transaction))
                        {
                            command.Parameters.AddWithValue("@orderNo", (object)orderNo ?? "");
                            command.Parameters.AddWithValue("@payFlowNo", (object)payFlowNo ?? "");
                            command.ExecuteNonQuery();
                        }

                        // 提交事务
                        transaction.Commit();
                        _logger.Info("订单[" + orderNo + "]设置离线订单成功,支付流水号：" + payFlowNo);
                        return true;
                    }
                    catch (Exception e)
                    {
                        // 发生错误时回滚事务
                        transaction.Rollback();
                        _logger.Error("订单设置离线订单失败，错误原因：" + e.Message);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
        /// <summary>
        /// 设置订单支付状态为已支付成功
        /// </summary>
        /// <returns></returns>
        public void SetOrderSuccess(bool isOffLineOrder = false, bool isEditPayStatus = true)
        {
            try
            {
                // Pay, modify and completed times are stamped in memory from the current clock
                // before the update is built.
                _order.OrderInfo.PayTime = DateTime.Now.ToFormattedDateTimeString();
                _order.OrderInfo.ModifyDate = DateTime.Now.ToDateTimeString();
                // PayStatus becomes 1 for online orders, and for offline orders only when
                // isEditPayStatus is true. An offline order with the flag false keeps its current
                // PayStatus.
                if (!isOffLineOrder || (isOffLineOrder & isEditPayStatus))
                {
                    _order.OrderInfo.PayStatus = 1;
                }
                // orderStatus 4 and localStatus 2 are set unconditionally.
                _order.OrderInfo.OrderStatus = 4;
                _order.OrderInfo.LocalStatus = 2;
                _order.OrderInfo.CompletedTime = DateTime.Now.ToFormattedDateTimeString();
                // The update also writes the in-memory member balance, points and experience.
                // Figures from SetOrderSetMemberInfo or SetOrderMemberInfo are stored only if that
                // ran before this call.
                var sql = $"update symedor_order set payTime='{_order.OrderInfo.PayTime}',completedTime='{_order.OrderInfo.CompletedTime}',modifyDate='{_order.OrderInfo.ModifyDate}',payStatus={_order.OrderInfo.PayStatus}, \r\n                     orderStatus={_order.OrderInfo.OrderStatus},localStatus={_order.OrderInfo.LocalStatus},\r\n                    memberBalance={_order.OrderInfo.MemberBalance},memberPoints={_order.OrderInfo.MemberPoints},uesPoints={_order.OrderInfo.UesPoints},givePoints={_order.OrderInfo.GivePoints},giveExperience= {_order.OrderInfo.GiveExperience}\r\n                    where orderNo=@orderNo ";

                // Both outcomes are logged at Warn level. Exceptions are logged and swallowed.
                if (_db.ExecuteNonQuery(sql, new { orderNo = _order.OrderInfo.OrderNo ?? "" }) > 0)
                {
                    _logger.Warn("订单[" + _order.OrderInfo.OrderNo + "]支付状态修改成功");
                }
                else
                {
                    _logger.Warn("订单[" + _order.OrderInfo.OrderNo + "]支付状态修改失败");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("更新订单" + _order.OrderInfo.OrderNo + "状态为成功失败，错误信息:" + ex.Message);
            }
        }

        /// <summary>
        /// 设置订单的会员余额、积分信息
        /// </summary>
        /// <returns></returns>
        public bool SetOrderMemberInfo(string orderNo, decimal curBalance, int curScore, int usePoint, int givePoint, int giveExperience, bool isUpdateBalance = true)
        {
            try
            {
                // An order without a member number returns true and writes nothing.
                if (_order.OrderInfo.MemberNo == null)
                {
                    return true;
                }
                // Memory is updated before the database. The WHERE clause uses the orderNo
                // argument, not necessarily the current order's number.
                _order.OrderInfo.MemberBalance = curBalance;
                _order.OrderInfo.MemberPoints = curScore;
                _order.OrderInfo.UesPoints = usePoint;
                _order.OrderInfo.GivePoints = givePoint;
                _order.OrderInfo.GiveExperience = giveExperience;

                var sql = new StringBuilder();
                // Points, used points, given points and experience are always written. The balance
                // column is added only when isUpdateBalance is true.
                sql.Append($"update symedor_order set memberPoints={curScore},uesPoints={usePoint},givePoints={givePoint},giveExperience={giveExperience} ");
                if (isUpdateBalance)
                {
                    sql.Append($",memberBalance ={curBalance} ");
                }
                sql.Append(" where orderno=@orderNo;");

                bool result = _db.ExecuteNonQuery(sql.ToString(), new { orderNo = orderNo ?? "" }) > 0;
                if (result)
                {
                    _logger.Info($"修改订单[{orderNo}]的会员余额:{curBalance}、积分:{curScore}、赠送积分:{givePoint}成功");
                }
                else
                {
                    _logger.Info($"修改订单[{orderNo}]的会员余额:{curBalance}、积分:{curScore}、赠送积分:{givePoint}失败");
                }
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error($"修改会员信息报错，错误原因：{ex}");
                return false;
            }
        }

        /// <summary>
        /// 设置分享付订单本地状态为完成
        /// </summary>
        public void SetShareOrderLocalStatus()
        {
            try
            {
                // Only localStatus 2 plus the completed and modify times are written; pay and
                // order status are unchanged.
                _order.OrderInfo.LocalStatus = 2;
                _order.OrderInfo.CompletedTime = DateTime.Now.ToFormattedDateTimeString();
                _order.OrderInfo.ModifyDate = DateTime.Now.ToDateTimeString();
                var sql = $"update symedor_order set localStatus={_order.OrderInfo.LocalStatus},completedTime='{_order.OrderInfo.CompletedTime}',modifyDate='{_order.OrderInfo.ModifyDate}'\r\n                    where orderNo=@orderNo ";

                if (_db.ExecuteNonQuery(sql, new { orderNo = _order.OrderInfo.OrderNo ?? "" }) > 0)
                {
                    _logger.Warn("分享付订单[" + _order.OrderInfo.OrderNo + "]支付状态修改成功");
                }
                else
                {
                    _logger.Warn("分享付订单[" + _order.OrderInfo.OrderNo + "]支付状态修改失败");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("更新订单" + _order.OrderInfo.OrderNo + "状态为成功失败，错误信息:" + ex.Message);
            }
        }

        /// <summary>
        /// 计算订单的会员余额、积分及经验信息
        /// </summary>
        public void SetOrderSetMemberInfo()
        {
            // Member figures are computed only for orders with a member number, and only in
            // memory. Nothing is written here.
            if (string.IsNullOrEmpty(_order.OrderInfo.MemberNo))
            {
                return;
            }

            MemberDetail member = MemberManager.Instance.GetMember();

            // Used points are each member-point discount's amount and ratio converted by GetScore,
            // summed, then converted with ToInt.
            int usePoints = _order.OrderDiscounts
                .Where(a => a.ActivityType == (int)ActivityType.MemberPoint)
                .Sum(a => MemberManager.Instance.GetScore(a.DiscAmt, a.DiscountRatio)).ToInt();

            // Balance paid is the sum of PaymentAmt over flows whose PmSign is "03". It is
            // subtracted from the balance held on the order.
            decimal balancePay = _order.OrderFlows.Where(a => a.PmSign == "03").Sum(a => a.PaymentAmt);

            _order.OrderInfo.MemberBalance = _order.OrderInfo.MemberBalance - balancePay;
            _order.OrderInfo.UesPoints = usePoints;

            // Points are given only when the threshold is positive and the paid amount reaches it.
            // SuperposeLimit 0 gives the flat GiveScore. SuperposeLimit 1 scales it: GiveScore 10,
            // threshold 100, paid 250 gives 10 × 2.5 = 25. Otherwise GivePoints keeps its prior
            // value.
            if (_order.OrderInfo.PaidAmt >= (decimal)member.Threshold && member.Threshold > 0)
            {
                if (member.SuperposeLimit == 0)
                {
                    _order.OrderInfo.GivePoints = member.GiveScore;
                }
                else if (member.SuperposeLimit == 1)
                {
                    _order.OrderInfo.GivePoints = ((decimal)member.GiveScore * (_order.OrderInfo.PaidAmt / (decimal)member.Threshold)).ToInt();
                }
            }

            // New point balance = stored points + given − used. Example: 500 + 25 − 100 = 425.
            _order.OrderInfo.MemberPoints = _order.OrderInfo.MemberPoints + _order.OrderInfo.GivePoints - usePoints;

            // Experience follows the same threshold and scaling rule with the experience fields.
            // The flat case returns early, which has no other effect since this is the last block.
            if (_order.OrderInfo.PaidAmt >= (decimal)member.ExperienceThreshold && member.ExperienceThreshold > 0)
            {
                if (member.ExperienceSuperposeLimit == 0)
                {
                    _order.OrderInfo.GiveExperience = member.GiveExperience;
                    return;
                }
                if (member.ExperienceSuperposeLimit == 1)
                {
                    _order.OrderInfo.GiveExperience = ((decimal)member.GiveExperience * (_order.OrderInfo.PaidAmt / (decimal)member.ExperienceThreshold)).ToInt();
                }
            }
        }

        /// <summary>
        /// 保存订单扩展信息
        /// </summary>
        /// <param name="ext"></param>
        public void SaveOrderExtInfo(SymeDorOrderExt ext)
        {
            // The current order gets a new extension instance mapped from the argument.
            _order.OrderExtInfo = Mapster.TypeAdapter.Adapt<SymeDorOrderExt>(ext);
        }

        /// <summary>
        /// 写入订单分摊结果
        /// </summary>
        /// <param name="order"></param>
        public void SetOrderStatusAsync(OrderEntity order)
        {
            // Writes allocation results from the given entity, not from _order. The header's
            // ProdPaidAmt and the extension's OrderStatus = 1 are set, then each product's
            // subtotal, order and paid allocation amounts by orderProductNo.
            var orderNo = order.OrderInfo.OrderNo;
            try
            {
                // Every value is inlined, and product amounts are quoted as strings. The number is
                // escaped with SqlText, and all statements go out in one call.
                string sql = $" update symedor_order set ProdPaidAmt={order.OrderInfo.ProdPaidAmt} where orderNo='{SqlText(orderNo)}';";
                sql = sql + " update symedor_order_ext set OrderStatus = 1 where orderNo='" + SqlText(orderNo) + "';";
                foreach (var product in order.OrderProducts)
                {
                    sql += $" update symedor_order_detail set prodSubtotalDiscAmt='{product.ProdSubtotalDiscAmt}',ProdSubtotalAmt='{product.ProdSubtotalAmt}',\r\n                                                 prodOrderDiscAmt='{product.ProdOrderDiscAmt}',prodOrderAmt='{product.ProdOrderAmt}',\r\n                                                 ProdDiscAmt='{product.ProdDiscAmt}',ProdPaidAmt='{product.ProdPaidAmt}' \r\n                                                 where orderNo='{SqlText(orderNo)}' and orderProductNo='{SqlText($"{product.OrderProductNo}")}';";
                }

                // Only a positive count is logged; failures are logged and swallowed, so the
                // caller gets no result.
                if (_db.ExecuteNonQuery(sql) > 0)
                {
                    _logger.Info("订单【" + order.OrderInfo.OrderNo + "】分摊完成");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "订单【" + order.OrderInfo.OrderNo + "】分摊写库失败");
            }
        }

        /// <summary>
        /// 分享付订单上传后修改本地状态
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public bool SetOrderInfoLocalStatus(string orderNo)
        {
            bool result = false;
            try
            {
                // Sets localStatus 3 and returns true only when a row changed. Errors are logged
                // and return false.
                string sql = "update symedor_order set localStatus=3 where orderNo=@orderNo";
                if (_db.ExecuteNonQuery(sql, new { orderNo = orderNo ?? "" }) > 0)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("分享付订单上传后修改本地状态失败，错误原因：" + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// 更新分享付订单二维码地址
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="url"></param>
        public void SetSharePayCodeUrl(string orderNo, string url)
        {
            try
            {
                string sql = "update symedor_order_ext set sharePayCodeUrl=@url where orderNo=@orderNo";
                // Null URL or number become empty strings. Only a negative count is logged as
                // failure.
                if (_db.ExecuteNonQuery(sql, new { url = url ?? "", orderNo = orderNo ?? "" }) < 0)
                {
                    _logger.Info("分享付订单二维码地址更新失败");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("分享付订单上传后修改本地状态失败，错误原因：" + ex.Message);
            }
        }

        /// <summary>
        /// 更新分享付订单状态
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="isSuccess"></param>
        /// <param name="iotData"></param>
        /// <returns></returns>
        public bool UpdateSharePayOrderStatus(string orderNo, bool isSuccess = true, IotSharePayOrderInfoDto iotData = null)
        {
            bool result = false;
            try
            {
                string sql = string.Empty;
                // Completed and modify times default to now. Completed time is replaced by the
                // incoming value when one is present.
                string completedTime = DateTime.Now.ToFormattedDateTimeString();
                string modifyDate = DateTime.Now.ToDateTimeString();
                int payStatusCode = isSuccess ? 1 : 2;
                var flowSet = new StringBuilder();
                var where = new StringBuilder();
                // The pay type comes from the incoming data, or 0 without it, and is then
                // converted with ServicePayTypeToLocal.
                int payType = iotData != null ? iotData.payType.ToInt() : 0;
                payType = System.StringExtensions.ServicePayTypeToLocal(payType);
                // With incoming data, the flow update also sets outTradeNo, channelOrderNo,
                // payTime and payType. Every update is additionally limited to the store.
                if (iotData != null)
                {
                    if (!string.IsNullOrEmpty(iotData.completedTime))
                    {
                        completedTime = iotData.completedTime;
                    }
                    flowSet.Append("outTradeNo=@outTradeNo,");
                    flowSet.Append("channelOrderNo=@channelOrderNo,");
                    flowSet.Append("payTime=@payTime,");
                    flowSet.Append($"payType='{payType}',");
                }
                where.Append(" and storeId=@storeId");

                // Missing incoming data makes the string fields empty through interpolation. The
                // store filter then falls back to the logged-in store id.
                var parameters = new
                {
                    outTradeNo = $"{iotData?.outTradeNo}",
                    channelOrderNo = $"{iotData?.channelOrderNo}",
                    payTime = $"{iotData?.payTime}",
                    completedTime = completedTime,
                    storeId = iotData != null ? $"{iotData.storeId}" : $"{Global.UserInfo?.user_info?.storeId}",
                    orderNo = orderNo ?? ""
                };

                // Success writes orderStatus 4 and payStatus 1. Failure writes orderStatus 5, plus
                // a fixed refund reason when there is no incoming data.
                if (isSuccess)
                {
                    sql = $"update symedor_order set orderStatus=4,payStatus=1,completedTime=@completedTime,payTime=@payTime,payType='{payType}',modifyDate='{modifyDate}' where orderNo=@orderNo {where}";
                }
                else
                {
                    var failSql = new StringBuilder();
                    failSql.Append($"update symedor_order set orderStatus=5,completedTime=@completedTime,modifyDate='{modifyDate}'");
                    if (iotData == null)
                    {
                        failSql.Append(",refundReason='商家主动取消订单' ");
                    }
                    failSql.Append($" where orderNo=@orderNo {where}");
                    sql = failSql.ToString();
                }

                // The flow row is updated only after the header update hits a row, and its own
                // count is ignored. Example without incoming data: "set
                // payStatusCode=1,updateTime='…' where orderNo=@orderNo  and storeId=@storeId".
                if (_db.ExecuteNonQuery(sql, parameters) > 0)
                {
                    string flowSql = $"update symedor_order_flow set {flowSet.ToString()} payStatusCode={payStatusCode},updateTime='{modifyDate}'  where orderNo=@orderNo {where}";
                    _db.ExecuteNonQuery(flowSql, parameters);
                    result = true;
                }
                else
                {
                    _logger.Error("分享付订单修改订单状态失败");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("分享付订单修改订单状态失败，错误原因：" + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// 根据活动类型填充优惠分类
        /// </summary>
        /// <param name="discount"></param>
        /// <param name="activityEnum"></param>
        private void FillExactDiscountType(SymeDorOrderDiscount discount, ActivityType activityEnum)
        {
            if (discount == null)
            {
                return;
            }

            // Maps the activity type to three flags (DiscType, PayDisc, SubtotalDisc). Item-level
            // offers and member points give 1,0,0. Order-level reductions give 1,0,1. Red
            // envelopes give 3,1,0. Pay discount gives 1,1,0. Coupon gives 2,0,1. Any other type
            // gives 1,0,0.
            switch (activityEnum)
            {
                case ActivityType.SpecialPrice:
                case ActivityType.ProductDiscount:
                case ActivityType.BuyGift:
                case ActivityType.SecondHalfPrice:
                case ActivityType.MemberPrice:
                case ActivityType.MemberPoint:
                    discount.DiscType = 1;
                    discount.PayDisc = 0;
                    discount.SubtotalDisc = 0;
                    return;
                case ActivityType.FullReduction:
                case ActivityType.FullDiscount:
                case ActivityType.OrderDiscount:
                case ActivityType.ManualDiscount:
                    discount.DiscType = 1;
                    discount.PayDisc = 0;
                    discount.SubtotalDisc = 1;
                    return;
                case ActivityType.RedEnvelope:
                case ActivityType.RedEnvelopeCode:
                    discount.DiscType = 3;
                    discount.PayDisc = 1;
                    discount.SubtotalDisc = 0;
                    return;
                case ActivityType.PayDiscount:
                    discount.DiscType = 1;
                    discount.PayDisc = 1;
                    discount.SubtotalDisc = 0;
                    return;
                case ActivityType.Coupon:
                    discount.DiscType = 2;
                    discount.PayDisc = 0;
                    discount.SubtotalDisc = 1;
                    return;
                default:
                    discount.DiscType = 1;
                    discount.PayDisc = 0;
                    discount.SubtotalDisc = 0;
                    return;
            }
        }

        /// <summary>
        /// 根据订单号生成条件语句
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        private string GetWhereOrderNo(string orderNo)
        {
            // Gives " where orderNo='…' " with spaces on both sides, so it can be appended
            // straight after a table name.
            var where = new StringBuilder();
            where.Append($" where orderNo='{SqlText(orderNo)}' ");
            return where.ToString();
        }

        /// <summary>
        /// 转义SQL字符串字面量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles each single quote so a value can sit inside a quoted literal; for example
            // A'1 becomes A''1. Null passes through as null.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// 获取当前订单的支付流水
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private SymeDorOrderFlow Orderflow(PayResultDataDto data)
        {
            // Matches the response's cy_terminal_trace case-insensitively. It throws when there is
            // no current order or no matching flow.
            var flow = _order?.OrderFlows?.FirstOrDefault(p => string.Equals(p.PayFlowNo, data.ResponseData.cy_terminal_trace, StringComparison.OrdinalIgnoreCase));
            if (flow == null)
            {
                throw new Exception("订单支付流水不存在");
            }
            return flow;
        }

        /// <summary>
        /// 设置移动支付流水的支付状态
        /// </summary>
        /// <param name="data"></param>
        /// <param name="payStatusCode"></param>
        /// <param name="flow"></param>
        private void SetMobileFlowPayStatus(PayResultDataDto data, int payStatusCode, SymeDorOrderFlow flow = null)
        {
            string orderNo = string.Empty;
            try
            {
                // Uses the flow loaded from the database when one is passed in; otherwise it looks
                // the flow up in the current order.
                var orderFlow = new SymeDorOrderFlow();
                if (flow != null)
                {
                    orderFlow = flow;
                }
                else
                {
                    orderFlow = Orderflow(data);
                }
                orderNo = orderFlow.OrderNo;
                orderFlow.PayTime = data.ResponseData.end_time.YMDHMSToReadable();
                orderFlow.UpdateTime = DateTime.Now.ToDateTimeString();
                orderFlow.OutTradeNo = data.ResponseData.out_trade_no;
                orderFlow.PayType = data.ResponseData.pay_type.ToInt();
                // PaymentAmt is taken from the response's total_fee, converted from fen with
                // FenToYuan. Pay time, out-trade and channel numbers and pay type are also copied
                // from the response.
                orderFlow.PaymentAmt = MoneyHelper.FenToYuan(data.ResponseData.total_fee.ToInt());
                orderFlow.ChannelOrderNo = data.ResponseData.channel_order_no;
                if (payStatusCode == 1)
                {
                    // On success, a discount is recorded when receipt_fee is present, positive and
                    // different from total_fee. For example, total 1000 and receipt 900 give
                    // FenToYuan(100). Otherwise the discount is 0. On failure DiscAmt keeps its
                    // previous value.
                    if (data.ResponseData.total_fee != data.ResponseData.receipt_fee && !string.IsNullOrWhiteSpace(data.ResponseData.receipt_fee) && data.ResponseData.receipt_fee.ToInt() > 0)
                    {
                        orderFlow.DiscAmt = MoneyHelper.FenToYuan(data.ResponseData.total_fee.ToInt() - data.ResponseData.receipt_fee.ToInt());
                    }
                    else
                    {
                        orderFlow.DiscAmt = 0;
                    }
                }
                // Paid amount is the payment amount minus the discount.
                orderFlow.PaidAmt = orderFlow.PaymentAmt - orderFlow.DiscAmt;
                orderFlow.PayStatusCode = payStatusCode;

                var parameters = new
                {
                    payTime = orderFlow.PayTime ?? "",
                    outTradeNo = orderFlow.OutTradeNo ?? "",
                    channelOrderNo = orderFlow.ChannelOrderNo ?? "",
                    orderNo = orderFlow.OrderNo ?? "",
                    payFlowNo = orderFlow.PayFlowNo ?? ""
                };

                // Amounts and status are inlined; text fields and keys are bound, with nulls as
                // empty strings.
                var sql = $"update symedor_order_flow set payTime=@payTime,updateTime='{orderFlow.UpdateTime}',outTradeNo=@outTradeNo,channelOrderNo=@channelOrderNo,paymentAmt={orderFlow.PaymentAmt},\r\n                    discAmt={orderFlow.DiscAmt},paidAmt={orderFlow.PaidAmt},payStatusCode={orderFlow.PayStatusCode},payType={orderFlow.PayType} where orderNo=@orderNo and payFlowNo=@payFlowNo";
                if (_db.ExecuteNonQuery(sql, parameters) > 0)
                {
                    _logger.Info("更新移动支付结果成功,订单[" + orderNo + "]支付流水号" + orderFlow.PayFlowNo);
                    if (orderFlow != null)
                    {
                        // The header's paid amount starts from the current order. It stays
                        // untouched unless a discount was found.
                        decimal paidAmt = _order?.OrderInfo?.PaidAmt ?? 0;
                        string discSql = string.Empty;
                        // With a discount and a current order, the header's DiscAmt grows by it
                        // and PaidAmt becomes ReceiveAmt minus that discount. Example: receive
                        // 10.00 and discount 1.00 give 9.00.
                        if (orderFlow.DiscAmt > 0)
                        {
                            var orderInfo = _order?.OrderInfo;
                            if (orderInfo != null)
                            {
                                orderInfo.DiscAmt += orderFlow.DiscAmt;
                                paidAmt = orderInfo.ReceiveAmt - orderFlow.DiscAmt;
                                orderInfo.PaidAmt = paidAmt;
                                discSql = $"paidAmt='{paidAmt}',discAmt='{orderInfo.DiscAmt}',";
                            }
                            // Adds a pay-discount to the current order in memory and inserts its
                            // row. Without a current order AddDiscountDB writes nothing.
                            AddDiscountDB(orderFlow.DiscAmt, orderNo);
                        }
                        // The header's payStatus takes the flow's status code. The discount
                        // columns are included only when discSql was built.
                        var orderSql = $"update symedor_order set {discSql} payTime=@payTime,modifyDate='{DateTime.Now.ToDateTimeString()}',payStatus={payStatusCode},channelOrderNo=@channelOrderNo where orderNo=@orderNo ";
                        // Only a negative count leads to this log line.
                        if (_db.ExecuteNonQuery(orderSql, parameters) < 0)
                        {
                            _logger.Info($"修改订单主表,订单[{orderNo}]支付状态为{payStatusCode}");
                        }
                    }
                }
                else
                {
                    _logger.Info("更新移动支付结果失败,订单[" + orderNo + "]支付流水号" + orderFlow.PayFlowNo);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, orderNo + "更新订单流水为成功异常");
                // On an exception the flow row is updated directly by order number and pay_trace.
                // An exception inside BackupPlan itself leaves this method.
                if (BackupPlan(orderNo, data.ResponseData.pay_trace, data.ResponseData.pay_type.ToInt(), payStatusCode) > 0)
                {
                    _logger.Warn(orderNo + "备用方案更新订单主表及流水状态为成功完成");
                }
            }
        }

        /// <summary>
        /// 备用方案：直接更新支付流水状态
        /// </summary>
        /// <returns></returns>
        private int BackupPlan(string orderNo, string pay_trace, int pay_type, int payStatusCode)
        {
            // One UPDATE sets pay type, status, and pay and update times to now. It returns the
            // affected count, and it has no catch, so errors reach the caller.
            return _db.ExecuteNonQuery($"update symedor_order_flow set payType={pay_type},payStatusCode={payStatusCode},PayTime='{DateTime.Now.ToDateTimeString()}',UpdateTime='{DateTime.Now.ToDateTimeString()}' where OrderNo=@orderNo and payFlowNo=@payFlowNo",
                new { orderNo = orderNo ?? "", payFlowNo = pay_trace ?? "" });
        }


        /// <summary>
        /// 修改退货反的订单状态为完成
        /// </summary>
        /// <returns></returns>
        public bool RefundTimeOutUpdateData(QueryOrderData refundOrderData)
        {

            using (var conn = _db.CreteConnection())
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        // Maps the queried order, flows and products into a new entity. Only the
                        // header is written, with INSERT OR REPLACE, in one transaction.
                        var _orderEntity = new OrderEntity();
                        _orderEntity.OrderFlows = new List<SymeDorOrderFlow>();
                        _orderEntity.OrderProducts = new List<SymeDorOrderDetail>();
                        _orderEntity.OrderInfo = new SymeDorOrder();
                        _orderEntity.OrderInfo = refundOrderData.order.Adapt<SymeDorOrder>();
                        _orderEntity.OrderFlows = refundOrderData.orderFlowNewList.Adapt<List<SymeDorOrderFlow>>();
                        _orderEntity.OrderProducts = refundOrderData.orderDetailNewList.Adapt<List<SymeDorOrderDetail>>();

                        var (orderCommandText, orderProperties) = BuildInsertCommand(_orderEntity.OrderInfo);
                        ExecuteSingleSql(orderCommandText, conn, transaction, orderProperties, _orderEntity.OrderInfo);

                        // 提交事务
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        // 发生错误时回滚事务
                        transaction.Rollback();
                        _logger.Error("更新退货订单信息失败,错误原因:" + e.Message);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 本机订单退款入库：在一个事务里按退款请求更新原订单头、退货商品行和退款流水的退款状态与金额。
        /// 本地没有原订单头时不写入，返回 false
        /// </summary>
        public bool WareHousing(RefundInfoResp info, RefundRequest request)
        {
            // Requires the source header to exist: a header update that hits no row rolls back and
            // returns false.
            return UpdateRefundedOrder(info, request, true);
        }

        /// <summary>
        /// 其他终端订单退款入库：本地有该订单（已同步下来）时同样更新；本地没有时无可更新，也算入库成功
        /// </summary>
        public bool OtherTerminalWareHousing(RefundInfoResp info, RefundRequest request)
        {
            // Does not require the source header: the line updates still run and the call reports
            // success.
            return UpdateRefundedOrder(info, request, false);
        }

        /// <summary>
        /// 退款时写入会员积分记录：退款单记下原订单会员，并按退款金额占原订单实付的比例扣回赠送积分（写为负数）。
        /// 原订单无会员、无赠送积分或实付为 0 时不写入
        /// </summary>
        public async Task<bool> RefundCreatePointsRecord(string orderNo, string refundOrderNo, string refundPaidAmt)
        {
            try
            {
                // Nothing is written, and true is returned, when the source order is missing, has
                // no member, gave no points or has zero paid amount. The last check also avoids
                // dividing by zero.
                var order = _db.SelectOne<SymeDorOrder>("select * from symedor_order where orderNo=@orderNo", new { orderNo });
                if (string.IsNullOrEmpty(order?.MemberNo) || order.GivePoints == 0 || order.PaidAmt == 0)
                {
                    return true;
                }
                // Points to take back are given points times the refunded share of the paid
                // amount. Example: 30 points, paid 100, refunded "40" gives 12, written as −12.
                int points = (order.GivePoints * refundPaidAmt.ToDecimal() / order.PaidAmt).ToInt();
                const string sql = "update symedor_order set memberNo=@memberNo,givePoints=@givePoints where orderNo=@refundOrderNo";
                // Writes to the refund order's own header row. The result is false when that row
                // does not exist yet.
                bool result = await _db.ExecuteNonQueryAsync(sql, new { memberNo = order.MemberNo, givePoints = -points, refundOrderNo }) > 0;
                _logger.Info($"退款单[{refundOrderNo}]写入会员[{order.MemberNo}]扣回积分:{points}{(result ? "成功" : "失败")}");
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error($"退款单[{refundOrderNo}]写入会员积分记录报错，错误原因：{ex}");
                return false;
            }
        }

        /// <summary>
        /// 整单退款时计算积分：退款单扣回原订单的全部赠送积分，并退还全部已用积分（均写为负数）
        /// </summary>
        public async Task<bool> RefundCalMemberPoints(string orderNo, string refundOrderNo)
        {
            try
            {
                // A missing source order returns false. Otherwise the refund header gets the
                // negated given and used points; for example 30 and 50 become −30 and −50.
                var order = _db.SelectOne<SymeDorOrder>("select * from symedor_order where orderNo=@orderNo", new { orderNo });
                if (order == null)
                {
                    return false;
                }
                const string sql = "update symedor_order set givePoints=@givePoints,uesPoints=@uesPoints where orderNo=@refundOrderNo";
                bool result = await _db.ExecuteNonQueryAsync(sql, new { givePoints = -order.GivePoints, uesPoints = -order.UesPoints, refundOrderNo }) > 0;
                _logger.Info($"整单退款单[{refundOrderNo}]扣回赠送积分:{order.GivePoints}、退还使用积分:{order.UesPoints}{(result ? "成功" : "失败")}");
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error($"整单退款单[{refundOrderNo}]计算积分报错，错误原因：{ex}");
                return false;
            }
        }

        private bool UpdateRefundedOrder(RefundInfoResp info, RefundRequest request, bool sourceRequired)
        {
            // Null refund data or request returns false before any SQL is built.
            if (info == null || request == null)
            {
                return false;
            }
            // The request's order number wins, and the response's is used only when it is null.
            // The header statement itself always filters on request.OrderNo.
            var orderNo = request.OrderNo ?? info.OrderNo;
            // Cumulative refunded quantity = Σ(SaleQuantity − CbRefundQuantity) + Σ requested
            // quantity. Example: sale 5 with CbRefundQuantity 3, plus 1 requested now, gives 3.
            var products = info.ProdDetailArray ?? new List<RefundProductDetail>();
            var refundProducts = request.RefundProdList ?? new List<RefundProduct>();
            // 退货后的累计退货数量：已退数量（销售数量 - 可退数量）加本次退货数量
            var refundQuantity = (int)(products.Sum(t => t.SaleQuantity.ToDecimal() - t.CbRefundQuantity.ToDecimal())
                                       + refundProducts.Sum(t => t.RefundQuantity.ToDecimal()));
            var detailSql = new StringBuilder();
            // A detail statement is built only for requested products whose ProductSaleNo appears
            // in the response. Unmatched products are skipped.
            foreach (var product in refundProducts)
            {
                var prod = products.FirstOrDefault(p => p.ProductSaleNo == product.ProductSaleNo);
                if (prod != null)
                {
                    detailSql.Append(SqlByOrderDetail(product, prod, orderNo));
                }
            }
            // Flow statements are built only for refund payments whose PayFlowNo appears in the
            // response's flow list.
            foreach (var refundPay in request.RefundPayDetail ?? new List<RefundPayDetail>())
            {
                var flow = info.PayFlowList?.FirstOrDefault(f => f.PayFlowNo == refundPay.PayFlowNo);
                if (flow != null)
                {
                    detailSql.Append(SqlByOrderFlow(refundPay, flow, orderNo));
                }
            }

            using (var conn = _db.CreteConnection())
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        int orderRows;
                        // The header update runs first, and its affected-row count decides whether
                        // the source order exists locally.
                        using (var command = new SqliteCommand(SqlByOrderInfo(info, request, refundQuantity), conn, transaction))
                        {
                            orderRows = command.ExecuteNonQuery();
                        }
                        // Only the required-source mode aborts on zero rows. In the other mode the
                        // line updates still run and may match nothing.
                        if (sourceRequired && orderRows == 0)
                        {
                            transaction.Rollback();
                            _logger.Info($"退款入库：本地没有原订单【{orderNo}】");
                            return false;
                        }
                        // All detail and flow statements go out as one multi-statement command in
                        // the same transaction.
                        if (detailSql.Length > 0)
                        {
                            using (var command = new SqliteCommand(detailSql.ToString(), conn, transaction))
                            {
                                command.ExecuteNonQuery();
                            }
                        }
                        transaction.Commit();
                        return true;
                    }
                    catch (Exception e)
                    {
                        transaction.Rollback();
                        _logger.Error("退款入库失败,错误原因:" + e.Message);
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// 根据传入的
        /// </summary>
        /// <param name="info"></param>
        /// <param name="request"></param>
        /// <param name="refundQuantity"></param>
        /// <returns></returns>
        private string SqlByOrderInfo(RefundInfoResp info, RefundRequest request, int refundQuantity, bool isTakeOut = false)
        {

            //进行判断退货数量是否等于销售数量
            decimal cbSaleQuantity = info.ProdDetailArray.Sum(t => t.WeightWay == "1" && !isTakeOut ? 1 : t.CbRefundQuantity.ToDecimal());
            // Compares total CbRefundQuantity, where a weight-way "1" product counts as 1 unless
            // isTakeOut, with the total requested quantity. Equal totals mean full refund,
            // otherwise partial. Example: 2 and 1 against a request of 2 and 1 gives 3 = 3, a full
            // refund.
            decimal refundSaleQuantity = request.RefundProdList.Sum(t => t.RefundQuantity.ToDecimal());

            int refundStatus = cbSaleQuantity == refundSaleQuantity ? (int)Cashier.Model.Enums.RefundStatus.FullRefund : (int)Cashier.Model.Enums.RefundStatus.PartialRefund;

            // Refunded paid amount = PaidAmt − CbRefundPaidAmt + this refund. Example: 100 − 60 +
            // 20 = 60.
            var refundPaiAmt = info.PaidAmt.ToDecimal() - info.CbRefundPaidAmt.ToDecimal() + request.RefundPaidAmt.ToDecimal();
            var refundPackagePaidAmt = info.PackagePaidAmt.ToDecimal() - info.CbRefundPackagePaidAmt.ToDecimal();
            // The product share is the refunded paid amount minus the package share. The package
            // share is PackagePaidAmt − CbRefundPackagePaidAmt.
            var refundProdPaidAmt = refundPaiAmt - refundPackagePaidAmt;
            // The reason is quote-escaped because it is inlined as a string literal.
            string refundReason = SqlText(request.RefundReason);

            return $" UPDATE symedor_order SET  refundStatus = {refundStatus},  \r\n                                                               refundPaidAmt = {refundPaiAmt}, \r\n                                                               refundPackagePaidAmt = {refundPackagePaidAmt},\r\n                                                               refundProdPaidAmt = {refundProdPaidAmt},\r\n                                                               refundReason = '{refundReason}',\r\n                                                               refundQuantity = {refundQuantity}\r\n                                                               " +
                $" WHERE orderNo = '{SqlText($"{request.OrderNo}")}';";
        }

        /// <summary>
        /// Builds the same full-or-partial status for ls_order_take_view from unweighted
        /// CbRefundQuantity sums.
        /// </summary>
        private string SqlByOrderTakeView(RefundInfoResp info, RefundRequest request, int refundQuantity)
        {

            //进行判断退货数量是否等于销售数量
            decimal cbSaleQuantity = info.ProdDetailArray.Sum(t => t.CbRefundQuantity.ToDecimal());
            decimal refundSaleQuantity = request.RefundProdList.Sum(t => t.RefundQuantity.ToDecimal());

            int refundStatus = cbSaleQuantity == refundSaleQuantity ? (int)Cashier.Model.Enums.RefundStatus.FullRefund : (int)Cashier.Model.Enums.RefundStatus.PartialRefund;

            string sql = $" UPDATE ls_order_take_view SET  refundStatus = {refundStatus}                                                   ";
            // The status value 2 also sets orderStatus to 0 in the view.
            if (refundStatus == 2)
            {
                sql += " ,orderStatus=0 ";
            }
            sql += $" WHERE orderNo = '{SqlText($"{request.OrderNo}")}';";
            return sql;
        }
        /// <summary>
        /// 修改订单详情信息
        /// </summary>
        /// <param name="product"></param>
        /// <param name="prod"></param>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        private string SqlByOrderDetail(RefundProduct product, RefundProductDetail prod, string orderNo, bool isTakeOut = false)
        {


            // The line is a full refund when its CbRefundQuantity equals the requested quantity,
            // compared as given without conversion. Otherwise it is partial.
            int refundStatus = prod.CbRefundQuantity == product.RefundQuantity ? (int)Cashier.Model.Enums.RefundStatus.FullRefund : (int)Cashier.Model.Enums.RefundStatus.PartialRefund;


            //退货金额累加退货结果金额
            var refundProdPaidAmt = prod.PaidAmount.ToDecimal() - prod.CbRefundPaidAmount.ToDecimal() + product.RefundPaidAmount.ToDecimal();

            //更新退货原商品订单金额
            var refundProdTotalPaidAmt = prod.PaidAmount.ToDecimal() - prod.CbRefundPaidAmount.ToDecimal() + product.RefundPaidAmount.ToDecimal();
            // Paid and total-paid both equal PaidAmount − CbRefundPaidAmount + requested. Sales
            // amount applies the same difference once more. Example: 50, 30, 10 give totals of 30,
            // and sales 30 − 30 + 10 = 10.
            var refundProdSalesAmt = refundProdTotalPaidAmt - prod.CbRefundPaidAmount.ToDecimal() + product.RefundPaidAmount.ToDecimal();

            // Weight-way "1" lines record the whole sale quantity. Other lines record SaleQuantity
            // − CbRefundQuantity + requested, e.g. 5 − 3 + 1 = 3. With isTakeOut, Quantity
            // replaces SaleQuantity.
            decimal refundQuantity = prod.WeightWay == "1" ? prod.SaleQuantity.ToDecimal() :
                prod.SaleQuantity.ToDecimal() - prod.CbRefundQuantity.ToDecimal() + product.RefundQuantity.ToDecimal();
            if (isTakeOut)
            {
                refundQuantity = prod.Quantity.ToDecimal() - prod.CbRefundQuantity.ToDecimal() + product.RefundQuantity.ToDecimal();
            }


            #region//修改原订单
            // The update is keyed by order number and ProductSaleNo, both escaped and inlined.
            // Every matching row gets the same values.
            var detailUpdateSql = $"UPDATE symedor_order_detail SET  refundStatus = {refundStatus}, refundProdPaidAmt = {refundProdPaidAmt}, refundProdTotalPaidAmt = {refundProdTotalPaidAmt},\r\n        refundProdSalesAmt = {refundProdSalesAmt},\r\n        refundQuantity = {refundQuantity}\r\n    WHERE orderNo = '{SqlText(orderNo)}' AND ProductSaleNo='{SqlText($"{prod.ProductSaleNo}")}'; \r\n";
            _logger.Info("修改原订单商品" + prod.ToJson());
            return detailUpdateSql;
            #endregion

        }

        /// <summary>
        /// 修改订单支付流水
        /// </summary>
        /// <param name="refundPay"></param>
        /// <param name="flow"></param>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        private string SqlByOrderFlow(RefundPayDetail refundPay, RefundPayFlow flow, string orderNo)
        {
            // The flow is a full refund when RefundableAmt equals the requested amount, compared
            // as given. Otherwise it is partial.
            int refundStatus = flow.RefundableAmt == refundPay.RefundAmt ? (int)Cashier.Model.Enums.RefundStatus.FullRefund : (int)Cashier.Model.Enums.RefundStatus.PartialRefund;

            // Cumulative refund = PaidAmt − RefundableAmt + requested. Example: 80 − 50 + 20 = 50.
            var refundAmt = flow.PaidAmt.ToDecimal() - flow.RefundableAmt.ToDecimal() + refundPay.RefundAmt.ToDecimal();

            #region//修改原订单支付流水
            // Keyed by order number and PayFlowNo, both escaped and inlined, and ended with a
            // semicolon so it can be batched.
            var flowUpdateSql = $"UPDATE symedor_order_flow SET  refundStatus = {refundStatus}, refundAmt = {refundAmt}\r\n    WHERE orderNo = '{SqlText(orderNo)}' AND payFlowNo='{SqlText($"{flow.PayFlowNo}")}'; ";
            _logger.Info("修改原订单商品" + refundPay.ToJson());
            return flowUpdateSql;
            #endregion

        }

    }
}
