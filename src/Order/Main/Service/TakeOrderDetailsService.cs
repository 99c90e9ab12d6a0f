/*
 * Builds SQL over ls_order_take_view joined to symedor_order, yielding an aggregate row of totals
 * and a paged list of orders, both scoped to the logged-in user's store. Detail lookups and the
 * refund detail lookup are delegated to OrderService. The store id is read from Global.UserInfo at
 * call time, so both queries need a logged-in user. String filters are inserted with single quotes
 * doubled by EscapeSql, and numbers are inserted as integers. Both queries limit orderSource to
 * the take-out and one-POS food sources.
 */
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Dtos.Order;
using Dapper;
using DapperExtensions;
using Infrastructure.Interfaces;
using MapsterMapper;
using Newtonsoft.Json;
using Order.Core.Models.OrderEntitys;
using DBHelper = Order.Data.Helper.DBHelper;
using Order.Infrastructure;
using Order.Main.Enums;
using Order.Main.Http;
using Order.Main.Models.Entities;
using Order.Main.Models.Http.Request;
using Order.Main.Models.Http.Response;
using Order.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Order.Main.Service
{
    /// <summary>
    /// 取餐订单明细 (原团餐订单)
    /// </summary>
    public class TakeOrderDetailsService
    {
        private readonly ILsLogger _logger;
        private readonly DBHelper _db;

        /// <summary>
        /// Detail lookups are passed through to this service unchanged.
        /// </summary>
        private readonly OrderService _orderService;

        public TakeOrderDetailsService(ILsLogger logger, DBHelper db, OrderService orderService)
        {
            _logger = logger;
            _db = db;
            _orderService = orderService;
        }

        /// <summary>
        /// 查询当前时间范围内的订单状态统计
        /// </summary>
        public OrderStatsResp GetTakeOrderStats(OrderManageListReq request)
        {
            // Because the WHERE filters on o.storeId, view rows without a matching symedor_order
            // are dropped despite the LEFT JOIN.
            StringBuilder sb = new StringBuilder();
            // Returns the count, the summed product number and the summed paid amount as one row.
            // With no matching rows, COUNT is 0 while both SUMs come back NULL.
            sb.Append($@"SELECT 
                    COUNT(*) as OrderNum,
                    SUM(otv.productNum) as productNum,
                    SUM(o.paidAmt) as PaidAmt 
                FROM ls_order_take_view otv 
                LEFT JOIN symedor_order o ON otv.orderNo = o.orderNo 
                WHERE o.storeId ={Global.UserInfo.user_info.storeId}");
            // The time filter applies only when both bounds are given, and both ends are
            // inclusive; a single bound is ignored.
            if (!string.IsNullOrEmpty(request.CreateTimeBegin) && !string.IsNullOrEmpty(request.CreateTimeEnd))
            {
                sb.Append($" AND otv.orderTime>='{EscapeSql(request.CreateTimeBegin)}' AND otv.orderTime <='{EscapeSql(request.CreateTimeEnd)}'");
            }
            // UNCOMPLETED keeps view rows whose status is not '0', and COMPLETED keeps status '0'.
            // Any other OrderType keeps status '0' or '4'.
            if (request.OrderType == (int)POSOrderTypeEnum.UNCOMPLETED)
            {
                sb.Append($" AND otv.orderStatus !='0' ");
            }
            else if (request.OrderType == (int)POSOrderTypeEnum.COMPLETED)
            {
                sb.Append($" AND otv.orderStatus ='0' ");
            }
            else
            {
                sb.Append($" AND (otv.orderStatus ='0' or otv.orderStatus ='4') ");
            }
            if (!string.IsNullOrEmpty(request.PayStatusEnum))
            {
                // ALL adds no filter, PAY_SUCCESS requires a paid order not in status 0, and
                // REFUND_SUCCESS requires order status 0. Any other non-empty value falls to the
                // default and keeps orders with payStatus 0.
                switch (request.PayStatusEnum)
                {
                    case "ALL":
                        break;
                    case "PAY_SUCCESS":
                        sb.Append($" AND o.orderStatus != 0 AND o.payStatus = 1 ");
                        break;
                    case "REFUND_SUCCESS":
                        sb.Append($" AND o.orderStatus = 0");
                        break;
                    default:
                        sb.Append($" AND o.payStatus = 0");
                        break;
                }
            }
            sb.Append($" AND otv.orderSource in({(int)RetailOrderSourceEnum.FOOD_TAKE_OUT},{(int)RetailOrderSourceEnum.FOOD_ONE_POS})");
            // The FoodType filter is added only when the value parses as a long; a non-numeric
            // value drops the filter.
            if (!string.IsNullOrEmpty(request.FoodType) && long.TryParse(request.FoodType, out var foodType))
            {
                sb.Append($" AND otv.foodType = {foodType}");
            }
            if (!string.IsNullOrEmpty(request.OrderNo))
            {
                sb.Append($" AND otv.OrderNo = '{EscapeSql(request.OrderNo)}'");
            }
            return _db.SelectOne<OrderStatsResp>(sb.ToString());
        }

        /// <summary>
        /// Returns one page of symedor_order rows for the current store's pickup orders, newest
        /// first.
        /// </summary>
        public List<OrderModel> QueryTakeOrderList(OpenOrderManageListReq openOrderManage, int pageIndex, int pageSize)
        {
            StringBuilder sb = new StringBuilder();
            // Only symedor_order columns are selected, and filtering on lpr.storeId drops view
            // rows that have no matching order.
            sb.Append($@"SELECT lpr.*
                FROM ls_order_take_view o 
                left join symedor_order lpr on o.orderNo=lpr.orderNo  
                WHERE  lpr.storeId ={Global.UserInfo.user_info.storeId} ");
            if (!string.IsNullOrEmpty(openOrderManage.CreateTimeBegin) && !string.IsNullOrEmpty(openOrderManage.CreateTimeEnd))
            {
                sb.Append($" AND o.orderTime>='{EscapeSql(openOrderManage.CreateTimeBegin)}' AND o.orderTime <='{EscapeSql(openOrderManage.CreateTimeEnd)}'");
            }
            // Unlike the stats query, this status filter is fixed, so view rows with status '0'
            // are always excluded.
            sb.Append($" AND o.orderStatus !='0' ");
            sb.Append($" AND o.orderSource in({(int)RetailOrderSourceEnum.FOOD_TAKE_OUT},{(int)RetailOrderSourceEnum.FOOD_ONE_POS})");
            if (!string.IsNullOrEmpty(openOrderManage.OrderNo))
            {
                sb.Append($" AND o.OrderNo = '{EscapeSql(openOrderManage.OrderNo)}'");
            }
            if (!string.IsNullOrEmpty(openOrderManage.CashierId))
            {
                sb.Append($" AND lpr.CashierId = '{EscapeSql(openOrderManage.CashierId)}'");
            }
            // pageIndex is 1-based: pageIndex 3 with pageSize 20 gives LIMIT 20 OFFSET 40, which
            // returns rows 41 to 60.
            sb.Append($" ORDER BY o.orderTime  DESC LIMIT {pageSize} OFFSET {(pageIndex - 1) * pageSize}");
            var list = _db.SelectList<OrderModel>(sb.ToString());
            // A null result becomes an empty list, so callers can iterate without a null check.
            if (list == null)
            {
                return new List<OrderModel>();
            }
            return list;
        }

        public LsOrderEntityDto GetTakeOrderDetail(string orderNo)
        {
            return _orderService.GetOrderEntity(orderNo);
        }

        /// <summary>
        /// Lists symedor_order rows whose refundOrderNo equals the given number.
        /// </summary>
        public List<SymeDorOrder> GetRefundOrderList(string orderNo)
        {
            string sql = $"";
            List<SymeDorOrder> symeDorOrders = null;
            try
            {
                 sql = $@"select * from symedor_order where refundOrderNo='{EscapeSql(orderNo)}'";
                symeDorOrders = _db.SelectList<SymeDorOrder>(sql);
            }
            catch (Exception ex)
            {
                // A failed query logs only the message and returns null, so callers get null on
                // error but a list on success.
                _logger.Error("查询数据库失败,错误信息：" + ex.Message);
            }
            return symeDorOrders;
        }

        //获取退款订单详情
        public LsOrderEntityDto GetRefundOrderEntity(string refundOrderNo)
        {
            return _orderService.GetRefundOrderEntity(refundOrderNo);
        }

        /// <summary>
        /// Applies the same quote doubling as PayService to every string filter above.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
