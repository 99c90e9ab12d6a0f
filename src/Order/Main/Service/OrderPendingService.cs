/*
 * Tracks orders left unpaid after a failed payment and writes back the result of a payment retried
 * by scanning again. GetAllPendingOrders reads recent unpaid orders for a store from
 * symedor_order, then loads each order's goods from symedor_order_detail and its payment flows
 * from symedor_order_flow. It builds one PendingOrderInfo per order that passes the flow checks.
 * UpdateOrderFlow writes a retry result into symedor_order_flow first, and changes symedor_order
 * only when that update matched a row; it then reloads the order and runs the app order service's
 * share step. The two static helpers turn stored payment signs and date strings into the values
 * these view models need.
 */
using Cashier.Common.Extens;
using DBHelper = Order.Data.Helper.DBHelper;
using Order.Core.Models.OrderEntitys;
using Cashier.Dtos.Pay;
using Order.Main.Models;
using Order.Core.Enums;
using Order.Core.Interfaces;
using Infrastructure.Interfaces;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Order.Main.Service;

public class OrderPendingService
{
    private readonly ILsLogger _logger;
    private readonly DBHelper _db;
    private readonly IAppOrderService _appOrderService;
    private readonly IWaringNotice _waringNotice;

    public OrderPendingService(ILsLogger logger, DBHelper db, IAppOrderService appOrderService, IWaringNotice waringNotice)
    {
        _logger = logger;
        _db = db;
        _appOrderService = appOrderService;
        _waringNotice = waringNotice;
    }

    /// <summary>
    /// Maps the two-digit payment sign stored on orders and flows to a PaymentType. "999" maps to
    /// the catch-all other type. Any other value, including null, falls to 未知.
    /// </summary>
    public static PaymentType PmsignToPaymentType(string pmSign)
    {
        switch (pmSign)
        {
            case "01": return PaymentType.微信支付;
            case "02": return PaymentType.支付宝;
            case "03": return PaymentType.线下会员;
            case "04": return PaymentType.美团支付;
            case "05": return PaymentType.现金支付;
            case "06": return PaymentType.电子券;
            case "07": return PaymentType.代金券;
            case "08": return PaymentType.银行卡支付;
            case "09": return PaymentType.美团券码团购;
            case "10": return PaymentType.美团会员卡;
            case "11": return PaymentType.系统抹零;
            case "12": return PaymentType.储值卡支付;
            case "999": return PaymentType.其他支付;
            default: return PaymentType.未知;
        }
    }

    /// <summary>
    /// 异常待支付中，通过扫码重试
    /// </summary>
    /// <param name="payStatusCode">支付结果--0未支付，1已支付，2已退款</param>
    public int UpdateOrderFlow(string orderNo, long flowId, string payFlowNo, int payStatusCode, ResponsePayDto dic)
    {
        // Any exception from the updates or the share call is logged and returns 0, the same
        // result as when no flow row matched.
        try
        {
            //更新订单流水表
            string channelOrderNo = dic?.channel_order_no;
            string payType = dic?.pay_type;
            string outTradeNo = dic?.out_trade_no;
            string nowTime = DateTime.Now.ToFormattedDateTimeString();
            int flowRowCount = 0;
            string sql = "update symedor_order_flow set payStatusCode=@payStatusCode,payType=@payType,outTradeNo=@outTradeNo,channelOrderNo=@channelOrderNo where id=@flowId and payFlowNo=@payFlowNo ; ";
            string orderStr = string.Empty;
            // Only a paid result (1) also marks the order completed, by adding localStatus 2,
            // orderStatus 4 and completedTime to the order update. Any other status changes only
            // channelOrderNo and payStatus.
            if (payStatusCode == 1)
            {//支付成功
                orderStr = ",localStatus=2, orderStatus=4 ,completedTime=@completedTime";
            }
            string sqlOrder = $"update symedor_order set channelOrderNo=@channelOrderNo,payStatus=@payStatusCode {orderStr} where orderNo=@orderNo ";
            // The flow row must match both flowId and payFlowNo. If the pay flow number differs,
            // nothing is updated, the order table is left alone and the method returns 0.
            flowRowCount = _db.ExecuteNonQuery(sql, new { payStatusCode, payType, outTradeNo, channelOrderNo, flowId, payFlowNo });
            if (flowRowCount > 0)
            {
                _logger.Info($"异常订单[{orderNo}]更新流水表成功行数：{flowRowCount}");
                // Only one flow row is expected to match. A larger count sends a warning notice,
                // but processing still goes on.
                if (flowRowCount > 1)
                {
                    _waringNotice.NoticeMSgAsync($"异常逻辑,更新流水表成功行数大于1,订单号：{orderNo}",true);
                }
                //更新订单
                int orderRowCount = _db.ExecuteNonQuery(sqlOrder, new { channelOrderNo, payStatusCode, completedTime = nowTime, orderNo });//更新订单表
                // The order update's row count is the return value. Only a negative count is
                // logged as a failure. Zero still takes the success path, reloads the order and
                // runs ExecuteShare when the order is found.
                if (orderRowCount < 0) _logger.Info($"异常订单[{orderNo}]核验更新数据库失败,支付返回数据" + dic.ToJson()); else
                {
                    _logger.Info($"异常订单[{orderNo}]核验更新数据库成功,支付返回数据" + dic.ToJson());
                    OrderEntity? order = _appOrderService.GetOrderEntity(orderNo);
                    if (order is not null) _appOrderService.ExecuteShare(order);
                }
                return orderRowCount;
            }
            return flowRowCount;
        }
        catch (Exception ex)
        {
            _logger.Error($"异常订单修改订单流水报错，错误信息：{ex.Message}",null);
            return 0;
        }
    }

    /// <summary>
    /// 获取所有待处理订单，针对异常订单
    /// </summary>
    public ObservableCollection<PendingOrderInfo> GetAllPendingOrders(long storeId)
    { 
        var list = new ObservableCollection<PendingOrderInfo>();
        // Starts at midnight six days back, so the window covers today plus six full days. For
        // example, run on the 10th, it includes orders created from the 4th at 00:00.
        var startDate = DateTime.Now.AddDays(-6).Date;
        // Selects unpaid orders (payStatus 0) for this store whose localStatus is 0 or 3.
        var sql = $"select * from symedor_order WHERE storeId = {storeId} AND " +
                                $"payStatus = 0  AND  (localStatus = 0 OR localStatus = 3) AND " +
                                $"createDate >= '{startDate:yyyy-MM-dd}'";
        var isCancelOrder = _db.SelectList<SymeDorOrder>(sql, null);
        foreach (var job in isCancelOrder)
        {
            var pendingOrderInfo = new PendingOrderInfo();
            // Each entry shows a single payment line. It is built from the order's own PmSign and
            // PaidAmt, not from its flows.
            pendingOrderInfo.PayTypeInfoList.Add(new PayTypeInfo
            {
                PaymentType = PmsignToPaymentType(job.PmSign).GetDescription(),
                Amount = job.PaidAmt,
                PmSign = PmsignToPaymentType(job.PmSign)
            });
            pendingOrderInfo.ReceivableAmount = job.PaidAmt;
            // Sign "03" is the offline member payment, so the entry is flagged as a member order.
            if (job.PmSign == "03")
            {
                pendingOrderInfo.IsMember = true;
            }
            // A CreateDate that is not in "yyyy-MM-dd HH:mm:ss" form shows as DateTime.MinValue.
            pendingOrderInfo.OrderCreateTime = ConvertStringToDateTime(job.CreateDate);
            pendingOrderInfo.PosOrder = job;
            var sqlDetail = "select * from symedor_order_detail where orderNo=@orderNo  ;";
            var details = _db.SelectList<SymeDorOrderDetail>(sqlDetail, new { orderNo = job.OrderNo });
            foreach (var detail in details)
            {
                // Quantity is cast to int, so a quantity of 1.5 shows as 1.
                pendingOrderInfo.GoodsInfoList.Add(new GoodsInfo { GoodsName = detail.ProductName,GoodsQuantity=(int)detail.Quantity, 
                    UnitName = detail.UnitName}) ;
            }
            //查询支付信息
            var sqlFlow = "select * from symedor_order_flow where orderNo=@orderNo and payStatusCode in(0,1,2,3) order by createTime desc";
            // Loads the order's flows with status 0 to 3, newest first.
            List<SymeDorOrderFlow> orderFlows = _db.SelectList<SymeDorOrderFlow>(sqlFlow, new { orderNo = job.OrderNo });
            pendingOrderInfo.PosOrderFlow = orderFlows.Where(x => x.PayStatusCode != 1).ToList();
            if(pendingOrderInfo.PosOrderFlow.Any())
            {
                // An order is listed only if it has at least one flow not marked paid (status
                // other than 1) and none of its flows is a group-buy sign.
                var isGroupBuy = orderFlows.Any(x => x.PmSign.IsGroupBuy());
                if (!isGroupBuy)
                {
                    //该订单金额定是否一致，不一致的不显示
                    var moneyFlow = orderFlows.Sum(x => x.PaidAmt);
                    // The sum covers every fetched flow, paid ones included. The order is listed
                    // only when that total is at least the order's PaidAmt: flows of 30 and 20
                    // against a PaidAmt of 50 qualify, while 30 alone does not.
                    if (!(moneyFlow < job.PaidAmt))
                    {
                        if(orderFlows != null && orderFlows.Any())
                        list.Add(pendingOrderInfo);
                    }
                }
            }
        }
        return list;
    }


    /// <summary>
    /// Parses only the exact "yyyy-MM-dd HH:mm:ss" format with invariant culture. Null, blank or
    /// differently formatted input returns DateTime.MinValue instead of throwing.
    /// </summary>
    public static DateTime ConvertStringToDateTime(string dateString)
    {
        // 检查字符串是否为null或空
        if (string.IsNullOrWhiteSpace(dateString))
        {
            return DateTime.MinValue;
        }

        // 定义日期时间格式
        string format = "yyyy-MM-dd HH:mm:ss";

        // 尝试转换
        if (DateTime.TryParseExact(dateString, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime))
        {
            return dateTime; // 转换成功
        }
        else
        {
            // 转换失败
            return DateTime.MinValue;
        }
    }

}
