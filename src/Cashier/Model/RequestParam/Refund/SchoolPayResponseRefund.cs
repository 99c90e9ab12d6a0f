/*
 * Reply to a refund request, all strings; orderState holds one of the numeric codes in its summary
 * and stateMsg their readable text.
 */
namespace Cashier.Model.RequestParam.Refund;

public class SchoolPayResponseRefund
{
    /// <summary>
    /// 订单状态（1、订单创建或交易中2、交易成功3、订单流水异常需要查询4、已退款5、已撤销6、撤销中8、交易失败）
    /// </summary>
    public string orderState { get; set; }

    /// <summary>
    /// 订单状态描述，如：交易成功
    /// </summary>
    public string stateMsg { get; set; }

    public string merchantName { get; set; }
    public string merchantNo { get; set; }
    public string terminalNo { get; set; }
    public string terminalTrace { get; set; }
    public string terminalTime { get; set; }
    /// <summary>
    /// refundFee is text, so compare or add it only after parsing.
    /// </summary>
    public string refundFee { get; set; }
    public string endTime { get; set; }
    public string outTradeNo { get; set; }
    public string outRefundNo { get; set; }
}
