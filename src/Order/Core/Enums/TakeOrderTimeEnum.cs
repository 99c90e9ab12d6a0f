/*
 * Keys for the four takeout screens that each query a today and a this-month range, numbered 0 to
 * 3.
 */
using System.Collections.Generic;

namespace Order.Core.Enums
{
    public enum TakeOrderTimeEnum
    {
        OrderCard = 0, //看板——今日和本月
        OrderDetailCard = 1, //排行榜详情——今日和本月(商品、分类)
        OrderList = 2, //外卖单页面-今日和本月
        OrderListDetail = 3, //外卖单详情-今日和本月
    }
}
