/*
 * Holds the filters of an order search and turns them into a SQL condition fragment. ToSql always
 * starts with the logged-in store's id and ends with paymentStatus = 1. Each other filter is added
 * only when set, on its own line beginning with and. Enum filters left at All, an empty or "-1"
 * Uno, an empty order number and DateTime.MinValue dates add nothing.
 */
using Product.Data.Sql;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Model;
using System;
using System.Text;

namespace Product.Data.Helper
{
    public class OrderSearchOption
    {
        /// <summary>
        ///     单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        ///     订单类型（已完成）
        /// </summary>
        public MiveDorSaleOrderType OrderType { get; set; } = MiveDorSaleOrderType.All;

        /// <summary>
        ///     订单来源
        /// </summary>
        public OrderSource Source { get; set; } = OrderSource.All;

        /// <summary>
        ///     配送方式：到店自提/配送
        /// </summary>
        public OrderReceiveType ReceiveType { get; set; } = OrderReceiveType.All;

        /// <summary>
        ///     查询起始日期
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 查询结束日期
        /// </summary>
        public DateTime EndTime { get; set; }


        /// <summary>
        ///     员工
        /// </summary>
        public string Uno { get; set; }

        /// <summary>
        ///     将搜索条件转换为SQL 片段
        /// </summary>
        /// <returns></returns>
        public string ToSql()
        {
            var stringBuilder = new StringBuilder();
            // Global.UserInfo must be a LoginConfirmResultData with user_info set; otherwise the
            // cast or member access throws.
            stringBuilder.AppendLine($" storeId={((LoginConfirmResultData)Global.UserInfo).user_info.storeId}");
            if (OrderType != MiveDorSaleOrderType.All)
            {
                stringBuilder.AppendLine($" and orderType={(int)OrderType}");
            }

            if (Source != OrderSource.All)
            {
                // Source and ReceiveType are written as quoted strings of their integer values,
                // while orderType is written as a bare number.
                stringBuilder.AppendLine($" and orderSource='{(int)Source}'");
            }

            if (ReceiveType != OrderReceiveType.All)
            {
                stringBuilder.AppendLine($" and postWay='{(int)ReceiveType}'");
            }

            if (!string.IsNullOrEmpty(Uno) && Uno != "-1")
            {
                stringBuilder.AppendLine($" and salesmanNo='{SqlHelper.Escape(Uno)}'");
            }

            // The text is escaped before the empty check, and the same escaped value is used in
            // all four comparisons. For example, A12 matches orderNo, memberNo or membermobileno
            // equal to A12, or a reversedOrderNo that starts with orderNo.Reverse().
            var orderNo = SqlHelper.Escape(OrderNo);
            if (StringExtensions.IsNotNullAndEmpty(orderNo))
            {
                stringBuilder.AppendLine(
                    $"and (orderNo='{orderNo}' or memberNo='{orderNo}' or membermobileno='{orderNo}' or reversedOrderNo like '{orderNo.Reverse()}%')");
            }

            // The default DateTime.MinValue means no bound; when set, both bounds are inclusive.
            if (StartTime != DateTime.MinValue)
            {
                stringBuilder.AppendLine($"and Saledate>='{StartTime.ToDateTimeString()}'");
            }

            if (EndTime != DateTime.MinValue)
            {
                stringBuilder.AppendLine($"and Saledate<='{EndTime.ToDateTimeString()}'");
            }
            //已付款
            stringBuilder.AppendLine("and paymentStatus = 1");
            // For example, with only Uno = "S1" set and a store id of 8, the result is "
            // storeId=8", " and salesmanNo='S1'" and "and paymentStatus = 1", each on its own
            // line.
            return stringBuilder.ToString();
        }
    }
}
