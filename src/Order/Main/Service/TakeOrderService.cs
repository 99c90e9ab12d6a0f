/*
 * Backs the takeaway and pickup order screens with two data sources. Paged lists, call-number
 * lists and badge counts come from the local SQLite table ls_order_take_view. Status changes are
 * written to both ls_order_take_view and symedor_order inside one transaction. Order details,
 * after-sale handling, cancellation and take-way routing settings go to the ordering backend. Each
 * local query reads the logged-in store id from Global.UserInfo at call time and filters by it
 * only when it is positive. The service keeps no state of its own beyond its injected helpers.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using DapperExtensions;
using Dapper;
using Infrastructure.Interfaces;
using Member.Share.Enums;
using Mapster;
using Order.Core.Interfaces;
using Order.Core.Models.TakeOrder;
using Order.Core.Models.TakeOrder.Request;
using Order.Core.Models.TakeOrder.Response;
using DBHelper = Order.Data.Helper.DBHelper;
using Order.Main.Enums;
using Order.Main.Models;
using Order.Main.Models.Http.Request;
using Order.Main.Models.Http.Response;
using Order.Main.ViewModels.TakeOrder;
using Order.Service;
using Prism.Events;
using Printer.Core;
using Printer.Core.Models;
using System.Text;
using static Dapper.SqlMapper;
using Cashier.Common.Util;
using Cashier.Service.Http;
using System.Reflection.Metadata;
using Microsoft.Data.Sqlite;

namespace Order.Main.Service;

/// <summary>
/// Reads and writes the local ls_order_take_view and symedor_order tables and wraps the ordering
/// backend calls for takeaway and pickup orders. Most local queries are built as SQL text with
/// values escaped by EscapeSql; only UpdateOrder uses parameters. Backend calls post through the
/// static MiveDorHttpClient.SendAsync and map the reply with GetObject.
/// </summary>
public class TakeOrderService : ITakeOrderService
{
    private readonly ILsLogger _logger;
    private IEventAggregator _eventAggregator;
    /// <summary>
    /// Every local read and delete goes through this helper. UpdateOrder also uses it to open a raw
    /// SqliteConnection so that both tables can be changed in one transaction.
    /// </summary>
    private readonly DBHelper _dBHelper;
    private readonly MiveDorHttpClient _http;
    private readonly OrderService _orderService;


    public TakeOrderService(MiveDorHttpClient http, IEventAggregator eventAggregator, DBHelper dBHelper, OrderService orderService, ILsLogger lsLogger)
    {
        _http = http;
        _eventAggregator = eventAggregator;
        _dBHelper = dBHelper;
        _orderService = orderService;
        _logger = lsLogger;
    }

    /// <summary>
    /// Doubles each single quote so a value stays inside its '...' literal; for example O'Neil
    /// becomes O''Neil. A null input returns null, which string interpolation renders as empty
    /// text.
    /// </summary>
    private static string EscapeSql(string value) => value?.Replace("'", "''");


    /// <summary>
    /// 获取需要叫号的 堂食和自提餐饮订单数据
    /// </summary>
    public List<OrderTakeViewEntityDto> GetCallNumOrdersAsnyc(string startTime, string endTime)
    {
        try
        {
            // When storeId is 0 or less, the store clause below is skipped and every store's rows
            // match.
            var storeId = Global.UserInfo.user_info.storeId;
            StringBuilder sql = new StringBuilder();
            sql.AppendLine(" SELECT* FROM ls_order_take_view ");
            sql.AppendLine("WHERE 1=1 ");

            // The range clause is added only when startTime is set, and endTime is used only in
            // that case. The range is on orderTime here, while the page and count queries filter
            // on estimateArrivalTime.
            if (!string.IsNullOrEmpty(startTime))
            {
                sql.AppendLine($" AND orderTime BETWEEN '{EscapeSql(startTime)}' AND '{EscapeSql(endTime)}' ");
            }

            // Only rows with orderStatus 3, refundStatus below 2 and foodType 1 or 2 are
            // candidates for calling a number.
            sql.AppendLine(" AND orderStatus = 3 ");
            sql.AppendLine(" AND  refundStatus < 2 ");
            sql.AppendLine(" AND foodType In (1, 2) ");

            if (storeId > 0)
            {
                sql.AppendLine($" AND storeId = {storeId}");
            }

            var sqlStr = sql.ToString();
            return _dBHelper.SelectList<OrderTakeViewEntityDto>(sqlStr);

        }
        catch (Exception ex)
        {
            // Any database error is logged and turned into an empty list, so callers cannot tell a
            // failure from no orders.
            _logger.Error(ex, "根据条件获取订单视图表数据出错");
            return new List<OrderTakeViewEntityDto>();
        }

    }




    /// <summary>
    /// 根据条件获取 1，订单视图表数据
    /// </summary>
    /// <param name="param">取单参数</param>
    /// <returns>是否最后一页,返回pagesize数据</returns>
    public (bool isLastPage, List<OrderTakeViewEntityDto> Datas) GetTakeOrderPageList(TakeOrderSearchParam param)
    {
        // These defaults are what the caller gets if the query throws: an empty page flagged as
        // the last one.
        List<OrderTakeViewEntityDto> datas = new List<OrderTakeViewEntityDto>();
        bool isLastPage = true;

        try
        {
            // The status and food-type lists are joined into SQL IN lists. For example, [1, 2]
            // becomes "1, 2", which gives IN( 1, 2 ).
            string orderStatus = string.Join(", ", param.OrderStatus);
            string foodTypes = string.Join(", ", param.FoodTypes);
            var storeId = Global.UserInfo.user_info.storeId;
            int pageSize = param.PageSize;
            // PageNumber is 1-based. With PageSize 10 and PageNumber 3, the offset is 20.
            int offset = (param.PageNumber - 1) * param.PageSize;
            // One extra row is requested only to find out whether another page exists. It is never
            // returned.
            pageSize = pageSize + 1;

            StringBuilder sql = new StringBuilder();
            sql.AppendLine(" SELECT * FROM ls_order_take_view ");
            sql.AppendLine("WHERE 1=1");
            sql.AppendLine($" AND orderStatus In( {orderStatus} ) ");
            sql.AppendLine($" AND foodType In( {foodTypes}) ");
            if (!string.IsNullOrEmpty(param.StartTime))
            {
                sql.AppendLine($" AND estimateArrivalTime BETWEEN '{EscapeSql(param.StartTime)}' AND '{EscapeSql(param.EndTime)}' ");
            }
            // The nullable numeric filters are written straight into the SQL without quotes, and
            // each one is added only when it has a value.
            if (param.ReservationType != null)
            {
                sql.AppendLine($" AND reservationType = {param.ReservationType} ");
            }

            // This sets a strict upper bound on estimateArrivalTime and can be combined with the
            // BETWEEN range above.
            if (!string.IsNullOrEmpty(param.EstimateArrivalTime))
            {
                sql.AppendLine($" AND estimateArrivalTime < '{EscapeSql(param.EstimateArrivalTime)}' ");
            }

            if (param.OrderSource != null)
            {
                sql.AppendLine($" AND orderSource = {param.OrderSource} ");
            }

            if (param.DeliveryStatus != null)
            {
                sql.AppendLine($" AND deliveryStatus = {param.DeliveryStatus} ");
            }

            if (param.OrderChannel != null)
            {
                sql.AppendLine($" AND orderChannel = {param.OrderChannel} ");
            }

            if (param.FoodType != null)
            {
                sql.AppendLine($" AND foodType = {param.FoodType} ");
            }
            // A single search text is matched exactly against the order number, the take number
            // and the recipient phone.
            if (!string.IsNullOrWhiteSpace(param.OrderNo))
            {
                var orderNo = EscapeSql(param.OrderNo);
                sql.AppendLine($" AND (orderNo = '{orderNo}' or takeNo='{orderNo}' or recipientPhone='{orderNo}') ");
            }
            sql.AppendLine(" AND ( refundStatus < 2)");

            if (storeId > 0)
            {
                sql.AppendLine($"  AND storeId = {storeId}");
            }

            // Rows are returned oldest order first, so paging follows a stable orderTime sequence.
            sql.AppendLine($" ORDER BY orderTime ASC LIMIT {pageSize} OFFSET {offset}");

            var sqlStr = sql.ToString();

            var tempData = _dBHelper.SelectList<OrderTakeViewEntityDto>(sqlStr);

            // With PageSize 10, LIMIT is 11. If 11 rows come back, this is not the last page and
            // only the first 10 are returned. If 10 or fewer come back, they are all returned and
            // the page is marked last.
            isLastPage = tempData.Count <= param.PageSize;
            datas = isLastPage ? tempData : tempData.Take(param.PageSize).ToList();

            _logger.Info($"GetTakeOrderPageList：查询到{tempData.Count}条记录,是否最后一页：{isLastPage}");

        }
        catch (Exception ex)
        {
            _logger.Error(ex, "GetTakeOrderPageList：查询出错");
        }

        return (isLastPage, datas);
    }



    /// <summary>
    /// 获取取单页面：未接单，未叫号，未配送，未打包数量
    /// </summary>
    /// <param name="param">过滤条件</param>

    public CallNumOrderCount GetTakeOrderCount(TakeOrderSearchParam param)
    {
        // The query returns one aggregate row, and the column aliases name the CallNumOrderCount
        // properties they fill. Unlike the other view queries, it has no refundStatus filter. Only
        // the time range, ReservationType and store filters from param are applied, and exceptions
        // reach the caller.
        var storeId = Global.UserInfo.user_info.storeId;
        StringBuilder sql = new StringBuilder();
        sql.AppendLine(" SELECT COUNT(*) AS TotalNum, ");
        sql.AppendLine(" SUM(CASE WHEN orderStatus = 1 THEN 1 ELSE 0 END) AS WaitReceiveNum, ");
        sql.AppendLine(" SUM(CASE WHEN orderStatus = 2 THEN 1 ELSE 0 END) AS WaitServedNum, ");
        // WaitPickNum counts packed orders (status 3) with foodType 4. WaitSendNum counts status-3
        // orders with foodType 3, deliveryType 2 or 3, and deliveryStatus 0 or 5.
        sql.AppendLine(" SUM(CASE WHEN orderStatus = 3 AND foodType == 4  THEN 1 ELSE 0 END) AS WaitPickNum, ");
        sql.AppendLine(" SUM(CASE WHEN orderStatus = 3 AND foodType = 3 AND deliveryType IN(2, 3) AND deliveryStatus IN (0, 5) THEN 1 ELSE 0 END) AS WaitSendNum, ");
        sql.AppendLine(" SUM(CASE WHEN orderStatus = '6' THEN 1 ELSE 0 END) AS WaitDeliveryNum ");
        sql.AppendLine(" FROM ls_order_take_view ");
        sql.AppendLine("WHERE 1=1");

        if (!string.IsNullOrEmpty(param.StartTime))
        {
            sql.AppendLine($" AND estimateArrivalTime BETWEEN '{EscapeSql(param.StartTime)}' AND '{EscapeSql(param.EndTime)}' ");
        }
        if (param.ReservationType != null)
        {
            sql.AppendLine($" AND reservationType = {param.ReservationType} ");
        }
        if (storeId > 0)
        {
            sql.AppendLine($"  AND storeId = {storeId}");
        }
        var sqlStr = sql.ToString();
        return _dBHelper.SelectOne<CallNumOrderCount>(sqlStr);
    }


    /// <summary>
    /// 待受理和待退款订单数 
    /// </summary>
    /// <param name="param">过滤条件</param>
    public CallNumOrderCount GetOrderAndRefundCount(TakeOrderSearchParam param)
    {
        // The WHERE clause keeps only status 0 and 1, so TotalNum equals WaitRefundNum plus
        // WaitReceiveNum. Exceptions reach the caller.
        var storeId = Global.UserInfo.user_info.storeId;
        StringBuilder sql = new StringBuilder();
        sql.AppendLine(" SELECT COUNT(*) AS TotalNum, ");
        sql.AppendLine(" SUM(CASE WHEN orderStatus = 0 THEN 1 ELSE 0 END) AS WaitRefundNum, ");
        sql.AppendLine(" SUM(CASE WHEN orderStatus = 1 THEN 1 ELSE 0 END) AS WaitReceiveNum ");
        sql.AppendLine(" FROM ls_order_take_view ");
        sql.AppendLine("WHERE 1=1");
        sql.AppendLine(" AND orderStatus In(0 , 1) ");
        sql.AppendLine(" AND refundStatus < 2 ");

        if (storeId > 0)
        {
            sql.AppendLine($"  AND storeId = {storeId}");
        }
        var sqlStr = sql.ToString();
        return _dBHelper.SelectOne<CallNumOrderCount>(sqlStr);
    }



    /// <summary>
    /// 获取菜品份数和订单数量
    /// </summary>
    public CallNumberTotalOrderAndFood GetOrderAndFoodCount()
    {
        try
        {
            // The null-conditional chain falls back to store 0 when no user is logged in, which
            // drops the store filter instead of throwing.
            var storeId = Global.UserInfo?.user_info?.storeId ?? 0;
            StringBuilder sql = new StringBuilder();
            // SUM over zero rows yields NULL in SQL. COALESCE turns that into 0, so an empty table
            // gives 0 orders and 0 items.
            sql.AppendLine(" SELECT COUNT(*) AS TotalOrderNum, COALESCE(SUM(productNum), 0) AS TotalFoodNum ");
            sql.AppendLine(" FROM ls_order_take_view ");
            sql.AppendLine(" WHERE 1=1");
            sql.AppendLine(" AND orderStatus IN (1,2,3,6)   AND (refundStatus < 2) "); //待确认 已确认 已打包 待配送
            if (storeId > 0)
            {
                sql.AppendLine($"  AND storeId = {storeId}");
            }
            var sqlStr = sql.ToString();
            return _dBHelper.SelectOne<CallNumberTotalOrderAndFood>(sqlStr);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "获取菜品份数和订单数量出错");
        }
        // This is reached only after an exception, and it reports zero orders and zero items.
        return new CallNumberTotalOrderAndFood
        {
            TotalOrderNum = 0,
            TotalFoodNum = 0
        };
    }



    /// <summary>
    /// 通过IOT推送增加订单视图表数据
    /// </summary>
    /// <returns></returns>
    public async Task<bool> AddTakeOrderViewByIot(IotTakeOrderEventGet data)
    {

        return await Task.FromResult(true);

    }



    /// <summary>
    /// 根据订单明细保存订单视图表数据
    /// </summary>
    /// <param name="data"></param>
    public async Task<bool> SaveTakeOrderViewByDetail(OrderDetailResp data)
    {
        return await Task.FromResult(true);
    }

    /// <summary>
    /// 清空订单视图表
    /// </summary>
    /// <returns></returns>

    public async Task<bool> DeleteOrderViewData()
    {
        // The delete has no WHERE clause, so it removes every row for every store. It returns true
        // even when nothing was deleted and false only when the delete throws.
        try
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine(" delete ");
            sql.AppendLine(" FROM ls_order_take_view ");
            var sqlStr = sql.ToString();
            int deletedCount = _dBHelper.ExecuteNonQuery(sqlStr);
            _logger.Info($"切换账号删除订单视图表：删除{deletedCount}条");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "DeleteOrderViewData 删除订单视图表出错");
        }
        return false;

    }


    /// <summary>
    /// 订单删除
    /// </summary>
    /// <returns></returns>
    public async Task<bool> DeleteOrderTakeView(string orderNo)
    {
        // The result is true only when at least one row with that order number was removed.
        // Database errors are not caught here.
        var deleteSql = "delete from ls_order_take_view where orderno='" + EscapeSql(orderNo) + "'";
        int row = _dBHelper.ExecuteNonQuery(deleteSql);

        return row > 0 ? true : false;
    }


    /// <summary>
    /// 更新订单状态
    /// </summary>
    public async Task<bool> UpdateOrder(string orderNo, TakeOrderUpdateReq req)
    {
        // A status is required, which also guarantees that each table's UPDATE has at least one
        // SET clause.
        if (string.IsNullOrEmpty(orderNo) || !req.OrderStatus.HasValue)
            return false;

        // Both table updates share this connection and transaction, so they are committed or
        // rolled back together.
        using var conn = _dBHelper.CreteConnection();
        conn.Open();
        using var transaction = conn.BeginTransaction();

        try
        {
            // 定义需要更新的表
            string[] tables = { "ls_order_take_view", "symedor_order" };
            int updatedCount = 0;

            // The table names come from the fixed array above. UpdateTable puts them straight into
            // the SQL, while the values go in as parameters.
            foreach (var tableName in tables)
            {
                if (UpdateTable(tableName, orderNo, req, conn, transaction))
                {
                    updatedCount++;
                    _logger.Debug($"成功更新表: {tableName}, 订单号: {orderNo}");
                }
            }

            // The transaction is committed even when one table had no matching row. In that case
            // the other table's change is kept, but the method returns false.
            transaction.Commit();

            // With two tables, this is true only when both of them reported affected rows.
            return updatedCount > 1;
        }
        catch (Exception ex)
        {
            // UpdateTable rethrows its errors, so a failure on the second table also undoes the
            // change already made to the first.
            transaction.Rollback();
            _logger.Error(ex, $"UpdateOrder 更新订单视图表失败：orderNo:{orderNo}");
        }
        return false;
    }

    /// <summary>
    /// 更新单个订单表
    /// </summary>
    private bool UpdateTable(string tableName, string orderNo, TakeOrderUpdateReq req, SqliteConnection conn, SqliteTransaction transaction)
    {
        try
        {
            // 构建动态SQL
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append($"UPDATE {tableName} SET ");

            var parameters = new List<SqliteParameter>();
            var setClauses = new List<string>();
            int paramIndex = 0;

            // BuildUpdateFields fills setClauses and parameters in step and shares the paramIndex
            // counter, so each placeholder name is unique.
            BuildUpdateFields(tableName, req, setClauses, parameters, ref paramIndex);

            // Returning false here tells the caller that nothing changed in this table, without
            // raising an error.
            if (setClauses.Count == 0)
            {
                _logger.Debug($"表 {tableName} 无字段需要更新");
                return false;
            }

            sqlBuilder.Append(string.Join(", ", setClauses));
            sqlBuilder.Append(" WHERE orderno = @orderNo");
            // The order number is bound as its own named parameter, so it cannot clash with the
            // numbered @pN placeholders.
            parameters.Add(new SqliteParameter("@orderNo", orderNo));

            using var cmd = new SqliteCommand(sqlBuilder.ToString(), conn, transaction);
            cmd.Parameters.AddRange(parameters.ToArray());

            int affectedRows = cmd.ExecuteNonQuery();
            // Zero affected rows means no row had this order number, and the caller then does not
            // count this table.
            return affectedRows > 0;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"更新表 {tableName} 失败，订单号: {orderNo}");
            // After logging, the exception is rethrown so that UpdateOrder rolls back the whole
            // transaction.
            throw;
        }
    }




    /// <summary>
    /// 构建订单表更新字段
    /// </summary>
    private void BuildUpdateFields(string tableName, TakeOrderUpdateReq req, List<string> setClauses, List<SqliteParameter> parameters, ref int paramIndex)
    {
        // OrderStatus
        if (req.OrderStatus.HasValue)
        {
            // Each field that is present adds one "Column = @pN" clause and a parameter with the
            // same name, then advances the counter. For example, OrderStatus plus PickupTime gives
            // "OrderStatus = @p0, PickupTime = @p1" and leaves paramIndex at 2.
            setClauses.Add($"OrderStatus = @p{paramIndex}");
            parameters.Add(new SqliteParameter($"@p{paramIndex}", req.OrderStatus.Value));
            paramIndex++;
        }


        // RefundStatus
        if (req.RefundStatus.HasValue)
        {
            setClauses.Add($"RefundStatus = @p{paramIndex}");
            parameters.Add(new SqliteParameter($"@p{paramIndex}", req.RefundStatus.Value));
            paramIndex++;
        }


        // ProdCplTime
        if (!string.IsNullOrEmpty(req.ProdCplTime))
        {
            // The string fields are skipped when null or empty, so this path cannot set
            // ProdCplTime or PickupTime to an empty value.
            setClauses.Add($"ProdCplTime = @p{paramIndex}");
            parameters.Add(new SqliteParameter($"@p{paramIndex}", req.ProdCplTime));
            paramIndex++;
        }


        // PickupTime
        if (!string.IsNullOrEmpty(req.PickupTime))
        {
            setClauses.Add($"PickupTime = @p{paramIndex}");
            parameters.Add(new SqliteParameter($"@p{paramIndex}", req.PickupTime));
            paramIndex++;
        }


        // DeliveryType
        if (req.DeliveryType.HasValue)
        {
            setClauses.Add($"DeliveryType = @p{paramIndex}");
            parameters.Add(new SqliteParameter($"@p{paramIndex}", req.DeliveryType.Value));
            paramIndex++;
        }


        // DeliveryStatus
        if (req.DeliveryStatus.HasValue)
        {
            setClauses.Add($"DeliveryStatus = @p{paramIndex}");
            parameters.Add(new SqliteParameter($"@p{paramIndex}", req.DeliveryStatus.Value));
            paramIndex++;
        }
    }

    /// <summary>
    /// 根据订单号获取订单视图表对象
    /// </summary>
    /// <param name="orderNo"></param>
    /// <returns></returns>
    public OrderTakeViewEntityDto GetOrderEntity(string orderNo)
    {
        // The order number is escaped and placed in a quoted literal, and a single row is expected
        // back.
        string sql = " select * from ls_order_take_view where orderno='" + EscapeSql(orderNo) + "' ";
        return _dBHelper.SelectOne<OrderTakeViewEntityDto>(sql);
    }

    /// <summary>
    /// 获取退款订单号
    /// </summary>
    /// <param name="orderNo"></param>
    /// <returns></returns>
    public List<string> GetRefundOrderNo(string orderNo)
    {
        try
        {
            // This looks up symedor_order rows whose refundOrderNo is the given number and returns
            // their own order numbers, which may be none or several. On error it logs and returns
            // an empty list.
            string sql = " select orderNo from symedor_order where refundOrderNo='" + EscapeSql(orderNo) + "' ";
            return _dBHelper.SelectList<string>(sql);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"GetRefundOrderNo 获取退款订单号失败：orderNo:{orderNo}");
        }
        return new List<string>();
    }

    /// <summary>
    /// 获取订单详情
    /// </summary>
    /// <param name="orderNo"></param>
    /// <returns></returns>
    public async Task<OrderCashierDetailResp> GetOrderDetailAsync(string orderNo)
    {
        // The backend calls below share one pattern: build the URL from OrderAddress, wrap a
        // dictionary with RequestBuilder.BuildRequest, post it through the static
        // MiveDorHttpClient.SendAsync, and map the reply with GetObject.
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "open/order/take/getCashierOrderDetail");
        var model = new Dictionary<string, object>
        {
            { "orderNo", orderNo }
        };
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<OrderCashierDetailResp>();

    }

    /// <summary>
    /// 获取售后订单详情
    /// </summary>
    /// <param name="orderNo"></param>
    /// <returns></returns>
    public async Task<AfterSaleOrderDetailResp> GetAfterOrderDetailAsync(string aflterId, string orderNo)
    {
        // Both the after-sale id and the order number are sent to identify the after-sale record.
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/afterSale/detail");
        var model = new Dictionary<string, object>
        {
            { "afterSaleId", aflterId },
            { "orderNo", orderNo }
        };
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<AfterSaleOrderDetailResp>();
    }

    /// <summary>
    /// 获取配送路由器map
    /// </summary>
    /// <returns></returns>
    public async Task<StoreTakeWayConfigResp> GetTakeWayConfig()
    {
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/take/order/takeWayConfig");
        // The payload is empty, but BuildRequest still adds its standard envelope and headers.
        var model = new Dictionary<string, object>
        {

        };
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<StoreTakeWayConfigResp>();
    }

    /// <summary>
    /// 修改配送路由配置
    /// </summary>
    /// <param name="storeTakeWayConfig"></param>
    /// <returns></returns>
    public async Task<ApiResponse> UpdateTakeWayConfig(StoreTakeWayConfig storeTakeWayConfig)
    {
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/take/order/updateTakeWayConfig");
        // The configuration object is turned into a dictionary so it goes through the same request
        // builder as the hand-made payloads.
        var model = storeTakeWayConfig.ToDictionary();
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<ApiResponse>();
    }

    /// <summary>
    ///修改配送路由订单状态
    /// </summary>
    /// <param name="orderno"></param>
    /// <param name="orderStatus"></param>
    /// <returns></returns>
    public async Task<bool> UpdateTakeStatusTakeWay(string orderno, int orderStatus)
    {
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/take/updateStatusTakeWay");
        var model = new Dictionary<string, object>
        {
            { "orderNo", orderno },
            { "orderStatus", orderStatus }
        };
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        // Only the Success flag of the mapped ApiResponse is returned, so the caller loses any
        // message the backend sent.
        return response.GetObject<ApiResponse>().Success;
    }

    /// <summary>
    /// 退款后修改订单状态（仅退货时 targetFlag 为 3）
    /// </summary>
    public async Task<bool> RefundOnlyUpdateOrderStatus(string orderNo, int targetFlag)
    {
        // targetFlag is sent as given. Per the summary, it is 3 for return-only refunds.
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/take/refundUpdateStatus");
        var model = new Dictionary<string, object>
        {
            { "orderNo", orderNo },
            { "targetFlag", targetFlag }
        };
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<ApiResponse>().Success;
    }

    /// <summary>
    /// 修改退款单打印状态（0 已打印，1 未打印）
    /// </summary>
    public async Task<bool> UpdateOrderRefundStatus(string orderNo, int printStatus)
    {
        // In printStatus, 0 means printed and 1 means not printed, which is the reverse of a plain
        // true/false flag.
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/take/updateRefundPrintStatus");
        var model = new Dictionary<string, object>
        {
            { "orderNo", orderNo },
            { "printStatus", printStatus }
        };
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<ApiResponse>().Success;
    }

    /// <summary>
    /// 获取售后订单
    /// </summary>
    /// <param name="req"></param>
    /// <returns></returns>
    public async Task<AfterSaleListResp> GetAfterSaleList(AfterSaleListReq req)
    {
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/afterSale/list");
        var model = req.ToDictionary();
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<AfterSaleListResp>();
    }

    /// <summary>
    /// 同意退款
    /// </summary>
    /// <param name="orderno"></param>
    /// <param name="reason"></param>
    /// <returns></returns>
    public async Task<AgreeAfterResp> AgreeAfterSale(string orderno, string reason)
    {
        // This URL is built by plain concatenation instead of UrlHelper.CreateUrl. The order
        // number is sent under the key "id" with the fixed orderSource "02".
        string url = ApplicationConfig.OrderAddress + "/open/order/agreeAfterSale";
        var model = new Dictionary<string, object>
        {
            { "id", orderno },
            {"orderSource","02" }
        };
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<AgreeAfterResp>();
    }


    /// <summary>
    /// 取消订单
    /// </summary>
    /// <param name="orderno"></param>
    /// <returns></returns>
    public async Task<bool> CancelOrder(string orderno)
    {
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/cancel");
        // Cancellation sends the same fixed orderSource "02" that the after-sale calls use.
        var model = new Dictionary<string, object>
        {
            { "orderNo", orderno },
            { "orderSource", "02" }
        };
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<ApiResponse>().Success;
    }
    /// <summary>
    /// 拒绝退款
    /// </summary>
    /// <param name="orderno"></param>
    /// <param name="reason"></param>
    /// <returns></returns>
    public async Task<bool> RejectAfterSale(string orderno, string reason)
    {
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/refuseAfterSale");
        // Rejection uses the same "id" and orderSource keys as AgreeAfterSale and also carries the
        // reason text.
        var model = new Dictionary<string, object>
        {
            { "id", orderno },
            { "orderSource", "02" },
            { "reason", reason }

        };
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<ApiResponse>().Success;
    }


    /// <summary>
    /// 售后订单统计
    /// </summary>
    /// <returns></returns>
    public async Task<AfterSaleCountResp> GetAfterSaleCount()
    {
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/afterSale/count");
        // No model is passed, so only what BuildRequest adds by itself is sent.
        var (requestJson, headers) = RequestBuilder.BuildRequest();
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<AfterSaleCountResp>();
    }

    /// <summary>
    /// 通过订单号获取订单的视图列表
    /// </summary>
    /// <param name="orderNo"></param>
    /// <returns></returns>
    public async Task<LsOrderTakeViewResp> GetTakeOrderList(string orderNo)
    {
        string url = UrlHelper.CreateUrl(ApplicationConfig.OrderAddress, "/open/order/take/data");
        var model = new Dictionary<string, object>
        {
            { "orderNo", orderNo }
        };
        var (requestJson, headers) = RequestBuilder.BuildRequest(model);
        var response = await MiveDorHttpClient.SendAsync(System.Net.Http.HttpMethod.Post, url, requestJson, headers);
        return response.GetObject<LsOrderTakeViewResp>();
    }

    public async Task<DeviceFunctionQueryStatusResp> QueryTakeStatus()
    {
        // Unlike the other remote calls, this one goes to CoreAddress and builds its signed
        // envelope by hand. The function code is sent as the enum member's name.
        var model = new Dictionary<string, object>()
        {
            { "functionCode",DeviceFunction.MachineFoodHandler.ToString() }
        };

        // trace_no is a new GUID in "N" format, which is 32 hex digits without dashes, so every
        // request carries a distinct trace value. The payload itself travels as a JSON string
        // under "data".
        var head = new Dictionary<string, string>
        {
            {"api_ver","131" },
            {"sign_type","4" },
            {"trace_no",Guid.NewGuid().ToString("N") },
            {"user_id",Global.UserInfo.userId.ToString() },
            {"pos_no",PosInfo.PosNo },
            {"data",model.ToJson() },
        };
        // The signature is computed over the entries already present, using the POS token.
        // key_sign is added after that computation, so it is not part of its own input.
        head.Add("key_sign", KeySignUtil.KeySign(head, PosInfo.PosToken));

        // The whole header dictionary, including the signature, becomes the JSON body posted by
        // HttpHelper.
        var json = head.ToJson();

        string url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/h5/service/code/queryStatus");
        return await HttpHelper.PostChangeReturnType<DeviceFunctionQueryStatusResp>(url, json);
    }

    public bool ClearOpenTake()
    {
        // This removes the dictionary_table entry stored under the Consts.OpenTake key. It returns
        // true only when such a row existed and was deleted.
        string sql = "delete FROM dictionary_table where key='" + Consts.OpenTake + "' ";
        return _dBHelper.ExecuteNonQuery(sql) > 0;
    }
}
