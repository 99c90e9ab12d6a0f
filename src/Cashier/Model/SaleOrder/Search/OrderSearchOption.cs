/*
 * Holds order-list filter choices and turns them into the body of a SQL WHERE clause, without the
 * WHERE keyword. Filters left at All, default or empty add nothing, while the store filter and
 * paymentStatus = 1 are always present.
 */
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Data.Sql;
using Cashier.Infrastructure.Global;
using Cashier.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;

namespace Cashier.Model.SaleOrder.Search
{
    public class OrderSearchOption
    {
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public MiveDorSaleOrderType OrderType { get; set; } = MiveDorSaleOrderType.All;

        /// <summary>
        /// 订单来源
        /// </summary>
        public OrderSource Source { get; set; } = OrderSource.All;
        /// <summary>
        /// 配送方式
        /// </summary>
        public OrderReceiveType ReceiveType { get; set; } = OrderReceiveType.All;
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public string Uno { get; set; }

        public Enums.TradeOrderType BusinessType { get; set; }

        public string ToSql()
        {
            StringBuilder sb = new StringBuilder();
            // Every later clause starts with "and", and AppendLine ends each one with a newline,
            // so clauses written without a leading space still stay separated.
            sb.AppendLine($" storeId={ShareData.StoreId}");
            if (OrderType != MiveDorSaleOrderType.All)
            {
                sb.AppendLine($" and orderType={(int)OrderType}");
            }

            if (Source != OrderSource.All)
            {
                // Source and receive type are compared as quoted numbers, e.g. orderSource='2',
                // while orderType and businessType are compared unquoted.
                sb.AppendLine($" and orderSource='{(int)Source}'");
            }
            if (ReceiveType != OrderReceiveType.All)
            {
                sb.AppendLine($" and postWay='{(int)ReceiveType}'");
            }
            // An empty salesman number or "-1" means any salesman.
            if (!string.IsNullOrEmpty(Uno) && Uno != "-1")
            {
                sb.AppendLine($" and salesmanNo='{SqlHelper.Escape(Uno)}'");
            }
            if (BusinessType != Enums.TradeOrderType.All)
            {
                sb.AppendLine($" and businessType={(int)BusinessType}");
            }
            var escapeOrderNo = SqlHelper.Escape(OrderNo);
            if (escapeOrderNo.IsNotNullAndEmpty())
            {
                // One search text matches exactly on order number, member number or member mobile,
                // or as a LIKE prefix on reversedOrderNo using escapeOrderNo.Reverse(); the text
                // is escaped before being quoted.
                sb.AppendLine($"and (orderNo='{escapeOrderNo}' or memberNo='{escapeOrderNo}' or membermobileno='{escapeOrderNo}' or reversedOrderNo like '{escapeOrderNo.Reverse()}%')");
            }
            // default(DateTime) marks an unset bound, and both bounds are inclusive.
            if (StartTime != default)
            {
                sb.AppendLine($"and Saledate>='{StartTime.ToDateTimeString()}'");
            }
            if (EndTime != default)
            {
                sb.AppendLine($"and Saledate<='{EndTime.ToDateTimeString()}'");
            }
            sb.AppendLine("and paymentStatus = 1");
            return sb.ToString();
        }
    }
}
